/*
 * Remembers the employees chosen in a modal selection dialog between calls.
 */
using System.Windows.Forms;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	class ReportSourceEmployees
	{
		IWin32Window _ParentWindow;
		DS.OID[] _SelectedEmployees = null;

		public ReportSourceEmployees( IWin32Window parentWindow )
		{
			this._ParentWindow = parentWindow;
		}

		public DS.OID[] SelectedEmployees
		{
			get
			{
				return this._SelectedEmployees;
			}
			set
			{
				this._SelectedEmployees = value;
			}
		}

		/// <summary>
		/// Opens the dialog with the current selection. On OK the selection is taken from the
		/// dialog's department control; any other result keeps the earlier value.
		/// </summary>
		public void SelectEmployees( Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession sess )
		{
            using( EmployeeSelectionForm form = new EmployeeSelectionForm(sess, this.SelectedEmployees) )
			{
			if( form.ShowDialog() != System.Windows.Forms.DialogResult.OK )
			{
				return;
			}
			this.SelectedEmployees = form.DepartmentControl.SelectedItems;
			}
		}
	}
}
