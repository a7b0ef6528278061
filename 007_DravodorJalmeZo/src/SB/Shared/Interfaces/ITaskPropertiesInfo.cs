using DS;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	/// <summary>Описывает методы и свойства, которые предоставляет внешний модуль SolutionBuilder для работы с заданиями</summary>
	public interface ITaskPropertiesInfo
	{
		/// <summary>OID папки хранения заданий</summary>
		OID TaskArchiveFolderID { get; }
		/// <summary>Идентификатор типа задания "Исполнить"</summary>
		OID TaskTypeIDStandart { get; }
		/// <summary>Идентификатор типа задания "На согласование"</summary>
		OID TaskTypeIDForApproval { get; }
		/// <summary>Идентификатор категории задания (используется в случае, если задание имеет автоматический тип, например - "Согласовать")</summary>
		OID TaskCategoryID { get; }
		/// <summary>Идентификатор поля задания "Вид документа"</summary>
		TPropertyTag DocumentType { get; }
		/// <summary>Идентификатор поля задания "Автор"</summary>
		TPropertyTag Author { get; }
		/// <summary>Идентификатор поля задания "Качество"</summary>
		TPropertyTag QualityMark { get; }
		/// <summary>Идентификатор поля задания "Тема"</summary>
		TPropertyTag Subject { get; }
		/// <summary>Идентификатор поля задания "Текст задания"</summary>
		TPropertyTag Text { get; }
		/// <summary>Идентификатор поля задания "Дата создания"</summary>
		TPropertyTag CreationDate { get; }
		/// <summary>Идентификатор поля задания "Дата исполнения плановая"</summary>
		TPropertyTag PlannedExecutionDate { get; }
		/// <summary>Идентификатор поля задания "Дата исполнения фактическая"</summary>
		TPropertyTag ActualExecutionDate { get; }
		/// <summary>Идентификатор поля задания "Связанные документы"</summary>
		TPropertyTag LinkedDocuments { get; }
		/// <summary>Идентификатор поля задания "Предыдущие задания"</summary>
		TPropertyTag PreviousTasks { get; }
		/// <summary>Идентификатор поля задания "Заметки"</summary>
		TPropertyTag Notes { get; }
		/// <summary>Идентификатор поля задания "Исполнитель"</summary>
		TPropertyTag Executor { get; }
		/// <summary>Идентификатор поля задания "Дата доклада о выполненном задании"</summary>
		TPropertyTag ExecutorReportDate { get; }
		/// <summary>Идентификатор поля задания "Дата одобрения выполнения задания"</summary>
		TPropertyTag ExecutorExaminationDate { get; }
		/// <summary>Идентификаторы полей задания</summary>
		TPropertyTag[] TaskFieldsTags { get; }
		/// <summary>
		/// Tag of the task field that links the task to the document it is based on.
		/// </summary>
		TPropertyTag BasedOnDocument { get; }
	}
}
