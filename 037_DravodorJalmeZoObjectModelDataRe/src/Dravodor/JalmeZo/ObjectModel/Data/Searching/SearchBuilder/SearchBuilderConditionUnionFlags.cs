using System;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
	/// <summary>
	/// Определяет поведение элемента управления "Конструктор условий поиска"
	/// при условном объединении выражений.
	/// </summary>
	[Flags]
	public enum SearchBuilderConditionUnionFlags
	{
		/// <summary>
		/// Предпочитается объединять выражения с помощью логического оператора "И".
		/// </summary>
		PreferAnd = 0,
		/// <summary>
		/// Предпочитается объединять выражения с помощью логического оператора "ИЛИ".
		/// </summary>
		PreferOr = 1,
		/// <summary>
		/// Доступен выбор типа логического оператора.
		/// </summary>
		Visible = 2,
		/// <summary>
		/// Выбор типа логического оператора недоступен.
		/// </summary>
		Disabled = 4,
	}
}
