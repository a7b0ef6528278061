using System;

namespace JalmeZo.WebApi.Interfaces.Tasks
{
	/// <summary>
	/// Действия с задачей
	/// </summary>
	[Flags]
	public enum TaskActions
	{
		/// <summary>
		/// Нет действий
		/// </summary>
		None = 0x00000000,
		/// <summary>
		/// Отмена
		/// </summary>
		Cansel = 0x00000001,
		/// <summary>
		/// Закрытие
		/// </summary>
		Close = 0x00000002,
		/// <summary>
		/// На исполнение с автоматическим завершением
		/// </summary>
		ForExecutionAutomaticClosing = 0x00000004,
		/// <summary>
		/// На исполнение с завершением вручную
		/// </summary>
		ForExecutionManualClosing = 0x00000008,
		/// <summary>
		/// Экспертиза
		/// </summary>
		Examination = 0x00000010,
		/// <summary>
		/// Визирование
		/// </summary>
		Signing = 0x00000020,
		/// <summary>
		/// Регистрация
		/// </summary>
		Registration = 0x00000040,
		/// <summary>
		/// Резолюция
		/// </summary>
		Resolution = 0x00000080,
		/// <summary>
		/// Согласование
		/// </summary>
		Approval = 0x00000100,
		/// <summary>
		/// Сохранение отчёта
		/// </summary>
		SaveReport = 0x00000200,
		/// <summary>
		/// Сохранение содержания
		/// </summary>
		SaveContent = 0x00000400,
	}

	/// <summary>
	/// Результат действия с задачей
	/// </summary>
	[Flags]
	public enum TaskActionsResult
	{
		/// <summary>
		/// Не задан
		/// </summary>
		None = 0x00000000,
		/// <summary>
		/// Положительный результат
		/// </summary>
		True = 0x00000001,
		/// <summary>
		/// Отрицательный результат
		/// </summary>
		False = 0x00000002,
	}
}
