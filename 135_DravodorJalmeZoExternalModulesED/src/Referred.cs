using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	///  Описание задачи для исполнителя.
	///
	///  Не нужен без связанных задач как класс.
	///
	///  Этот класс используется для пересылки вместе с элементом письма задачи.
	/// </summary>
	[Serializable]
    [System.ComponentModel.DesignerCategory("code")]
  public class TaskNumber
  {
    /// <summary>
    /// Дата некалендарного контроля (продления сроков контроля) исполнения поручения по документу - таблица 45
    /// </summary>
    [XmlAttribute(DataType = "date")]
		public DateTime taskDate { get; set; }

    /// <summary>
    /// Регистрационные данные документа, который содержит ссылку на эту задачу
    /// из таблицы 38.
    /// </summary> 
    [XmlText]
		public string Value { get; set; }

  }

	/// <summary>
	///  Ссылка на связанный документ
	/// </summary>
	[Serializable]
    [System.ComponentModel.DesignerCategory("code")]
  public class Referred
  {
    /// <summary>
    /// Регистрационные данные связанного документа
    /// </summary>
		public RegNumber RegNumber { get; set; }

    /// <summary>
    /// Данные о связанной задаче
    /// </summary>
		public TaskNumber TaskNumber { get; set; }

    /// <summary>
    /// Идентификатор связанного документа
    /// </summary>
    [XmlAttribute]
		public string idnumber { get; set; }

    /// <summary>
    /// Тип связи
    /// </summary>
    [XmlAttribute]
		public string retype { get; set; }

  }
}
