using System;
using JalmeZo.WebApi.Interfaces.Attaches;

namespace JalmeZo.WebApi.Interfaces.Mails
{
	/// <summary>
	/// Описание адресата
	/// </summary>
	public class AddressDescription
	{
		/// <summary>
		/// Имя
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Тип описания сообщения
		/// </summary>
		public string Type { get; set; }
		/// <summary>
		/// Адрес
		/// </summary>
		public string Address { get; set; }
	}

	/// <summary>
	/// Полное описание почтового сообщения
	/// </summary>
	public class AdvancedMailDescriptor
	{
		/// <summary>
		/// OID сообщения
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// OID папки сообщения
		/// </summary>
		public string FolderID { get; set; }
		/// <summary>
		/// Содержание письма
		/// </summary>
		public string Subject { get; set; }
		/// <summary>
		/// От
		/// </summary>
		public AddressDescription From { get; set; }
		/// <summary>
		/// От имени
		/// </summary>
		public AddressDescription Behalf { get; set; }
		/// <summary>
		/// Перечень получателей
		/// </summary>
		public AddressDescription[] Recipients { get; set; }
		/// <summary>
		/// Дата получения
		/// </summary>
		public DateTime RecieveDate { get; set; }
		/// <summary>
		/// Тело сообщения
		/// </summary>
		public byte[] Body { get; set; }
		/// <summary>
		/// Перечень вложений
		/// </summary>
		public AttachDescriptor[] Attaches { get; set; }
	}

	/// <summary>
	/// Перечень адресов по группе "Получатели" (может содержать подгруппы)
	/// </summary>
	public class ContactRecord
	{
		/// <summary>
		/// OID папки, которой соответствует группа
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// Имя группы
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// Перечень адресов группы
		/// </summary>
		public AddressDescription[] AddressDescriptions { get; set; }
	}

	/// <summary>
	/// Описатель почтового сообщения
	/// </summary>
	public class MailDescriptor
	{
		/// <summary>
		/// OID сообщения
		/// </summary>
		public string OID { get; set; }
		/// <summary>
		/// OID папки сообщения
		/// </summary>
		public string FolderID { get; set; }
		/// <summary>
		/// Тема сообщения
		/// </summary>
		public string Subject { get; set; }
		/// <summary>
		/// Приоритет
		/// 0 - низкий, 1 - обычный, 2 - высокий, если null, то пусто
		/// </summary>
		public int? Mark { get; set; }
		/// <summary>
		/// От кого
		/// </summary>
		public string From { get; set; }
		/// <summary>
		/// Кому
		/// </summary>
		public string To { get; set; }
		/// <summary>
		/// Дата получения
		/// </summary>
		public DateTime RecieveDate { get; set; }
		/// <summary>
		/// Признак наличия вложения к сообщению
		/// </summary>
		public bool HasAttach { get; set; }
		/// <summary>
		/// Признак прочитанного сообщения
		/// </summary>
		public bool IsRead { get; set; }
	}
}
