using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentConverters
{
	/// <summary>
	/// Serializable because it crosses the module boundary as a value; Fields may be null or empty,
	/// so converters should check it.
	/// </summary>
	[Serializable]
	public struct DocumentFieldsXml
	{
		/// <summary>
		/// Название xml-файла с полями объекта
		/// </summary>
		public const string XmlFileName = "fddocfields.xml";
		/// <summary>
		/// Категория объекта
		/// </summary>
		public String Category;
		/// <summary>
		/// Поля объекта
		/// </summary>
		public Field[] Fields;
	}
	/// <summary>
	/// A converter receives a batch of objects together with their field values as XML structures.
	/// </summary>
	public interface IConverter
	{
		/// <summary>
		/// Уведомляет конвертер о том, что его нужно запустить
		/// </summary>
		/// <param name="objects">Массив документов</param>
		/// <param name="xmlFields">Структура со значениями полей объекта</param>
		void NotifyOnObjectsAdded(OID[] objects, DocumentFieldsXml[] xmlFields);
	}
}
