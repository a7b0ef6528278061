/*
 * Remembers the assigned types chosen in a modal selection dialog between calls.
 */
using System.Windows.Forms;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	class ReportSourceAssignedType
	{
		IWin32Window _ParentWindow;
		DS.OID[] _SelectedAssignedTypes = null;

		public ReportSourceAssignedType( IWin32Window parentWindow )
		{
			this._ParentWindow = parentWindow;
		}

		public DS.OID[] SelectedAssignedTypes
		{
			get
			{
				return this._SelectedAssignedTypes;
			}
			set
			{
				this._SelectedAssignedTypes = value;
			}
		}

		/// <summary>
		/// Opens the dialog preloaded with the current selection. Only an OK result replaces it, so
		/// Cancel keeps the earlier choice, which is null before any OK.
		/// </summary>
		public void SelectAssignedTypes( Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession sess )
		{
			using( AssignedTypeSelectionForm form = new AssignedTypeSelectionForm(sess, this.SelectedAssignedTypes) )
			{
				if( form.ShowDialog() != System.Windows.Forms.DialogResult.OK )
				{
					return;
				}
				this.SelectedAssignedTypes = form.SelectedItems;
			}
		}
	}
}
