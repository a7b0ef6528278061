using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.SB.Shared.Interfaces
{
	/// <summary>Описывает методы и свойства, которые предоставляет внешний модуль SolutionBuilder для работы с заданиями</summary>
	public interface ITaskSubsystem
	{
		/// <summary>Папка для хранения заданий, соответствующая текущему рабочему контексту</summary>
		IObjectHolder TaskArchive { get; }
		/// <summary>Справочник типов заданий, соответствующий текущему рабочему контексту</summary>
		IObjectHolder TaskTypesDictionary { get; }
		/// <summary>Тип задания по умолчанию из справочника типов заданий, соответствующего текущему рабочему контексту</summary>
		IObjectHolder DefaultTaskType { get; }
		/// <summary>Тип задания "Исполнить"</summary>
		IObjectHolder TaskTypeExecution { get; }
		/// <summary>Тип задания "Рассмотреть"</summary>
		IObjectHolder TaskTypeExamination { get; }
		/// <summary>Тип задания "Подписать"</summary>
		IObjectHolder TaskTypeSigning { get; }
		/// <summary>Тип задания "Регистрировать"</summary>
		IObjectHolder TaskTypeRegistration { get; }
		/// <summary>Тип задания "Рассмотреть и вынести резолюцию"</summary>
		IObjectHolder TaskTypeResolution { get; }
		/// <summary>Тип задания "На согласование"</summary>
		IObjectHolder TaskTypeApproval { get; }
	}
}
