using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	/// <summary>
	/// контроллер добавления строки полнотекстового поиска
	/// </summary>
	public interface ISearchControl : IPersistComponentSettings
	{
		/// <summary>
		/// The root control that is placed on the form.
		/// </summary>
		Control SearchControl { get; }
		ISearchLine SelectedSearchLine { get; }
		/// <summary>
		/// True when the search runs as a single full-text line rather than per attribute.
		/// </summary>
		bool SimpleSearch { get; }

		/// <summary>
		/// Чистит информацию в контроллере поиска
		/// </summary>
		void Clear();

		/// <summary>
		/// Null means no filter is built from the current input.
		/// </summary>
		DS.TableRestriction? Restriction { get; }
		IAttributeDescriptionHolder SelectedAttribute { get; }

		Button SearchButton { get; }
		Button ClearButton { get; }
		CheckBox SearchInEmbeddedObjects { get; }
		TableLayoutPanel Panel { get; }

		/// <summary>
		/// Provides attributes, session and restriction building; the control depends on it being
		/// set before it searches.
		/// </summary>
		ISearchControlSite SearchControlSite { get; set; }

		bool EnableObjectSelectButton { get; set; }

		/// <summary>
		/// Устанавливается в true если требуется отключить возможность запуска поиска по таймауту
		/// </summary>
		bool DisableSearchByTimeout { get; set; }

		/// <summary>
		/// Raised when the user starts a search explicitly.
		/// </summary>
		event EventHandler OnSearchRequested;

		/// <summary>
		/// Вызывается по истечении таймаута после последнего изменения данных
		/// </summary>
		event EventHandler OnSearchRequestedByTimeout;

		event EventHandler OnClearRequested;

		event EventHandler OnKeyDownPressed;
	}

	/// <summary>
	/// Host of a search control that turns entered values into restrictions.
	/// </summary>
	public interface ISearchControlSite
	{
		/// <summary>
		/// Builds one restriction across all fields from the given values; null means no
		/// restriction could be built.
		/// </summary>
		DS.TableRestriction? BuildSearchAllFieldsRestrict(string[] values);
		IAttributeDescriptionHolder[] Attributes { get; }
		IJalmeZoSession Session { get; }
		Dictionary<DS.TPropertyTag, DS.TableRestriction> AttributesRestricts { get; }
	}
}
