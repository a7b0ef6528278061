using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Dom;
using Dravodor.JalmeZo.ObjectModel.UserInterface.Controls.SearchBuilder;
using Dravodor.JalmeZo.ObjectModel.UserInterface.Controls.SearchBuilder.Dom;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Attributes;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder
{
	/// <summary>
	/// Представляет интерфейс элемента управления "Конструктор условий поиска".
	/// </summary>
	public interface ISearchBuilder
	{
		/// <summary>
		/// Текущий сеанс пользователя.
		/// </summary>
		IJalmeZoSession Session { get; set; }

		/// <summary>
		/// Возвращает или задает доступные владельцам атрибутов категории.
		/// </summary>
		ICategoryDescriptionHolder[] Categories { get; set; }

		/// <summary>
		/// Возвращает или задает доступные атрибуты.
		/// </summary>
		IAttributeDescriptionHolder[] Attributes { get; set; }

		/// <summary>
		/// Определяет поведение элемента управления "Конструктор условий поиска"
		/// при условном объединении выражений.
		/// </summary>
		SearchBuilderConditionUnionFlags ConditionUnionFlags { get; set; }

		/// <summary>
		/// Возвращает или задает выражение.
		/// </summary>
		SearchBuilder.Dom.Expression Expression { get; set; }

		/// <summary>
		/// Выполняет сброс состояния.
		/// </summary>
		void Clear();

		/// <summary>
		/// Происходит при сбросе состояния.
		/// </summary>
		event EventHandler Cleared;

		/// <summary>
		/// Происходит при изменении выражения.
		/// </summary>
		event EventHandler ExpressionChanged;

		/// <summary>
		/// Возвращает значение, определяющее, имеет ли редактор какие
		/// нибудь условия или редактор пуст.
		/// </summary>
		bool HasConditions { get; }

		/// <summary>
		/// Определяет, видна ли кнопка "Продолжить поиск".
		/// </summary>
		bool SearchButtonVisible { get; set; }

		/// <summary>
		/// Происходит при нажатии кнопки "Быстрый поиск".
		/// </summary>
		event EventHandler SearchButtonPressed;

		/// <summary>
		/// Определяет, видны ли скрытые атрибуты в дереве документной структуры.
		/// </summary>
		bool ShowHiddenAttributes { get; }
	}
}
