/*
 * Declares one search line: its control, the attribute it searches on, its value editors, an
 * optional restriction, a change event and Clear.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	/// <summary>
	/// строка полнотекстового поиска
	/// </summary>
	public interface ISearchLine
	{
		Control SearchLineControl { get; }
		bool SimpleSearch { get; set; }
		IAttributeDescriptionHolder Attribute { get; set; }
		IObjectPropertyValueEditControl[] EditControls { get; }
		/// <summary>
		/// Restriction is nullable, so a line can give no restriction; check HasValue before use.
		/// </summary>
		DS.TableRestriction? Restriction { get; }
		event EventHandler OnValueChanged;
		/// <summary>
		/// Чистит контрол
		/// </summary>
		void Clear();
	}
}
