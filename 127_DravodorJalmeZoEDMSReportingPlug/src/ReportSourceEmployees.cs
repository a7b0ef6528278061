/*
 * Keeps the chosen employees between runs of the employee selection dialog nested in
 * BaseReportForm. It passes the current choice in and replaces it only when the dialog closes with
 * OK.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.FUIS;

using DravodorSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
	class ReportSourceEmployees
	{
		#region Private fields

		private IWin32Window _ParentWindow;
        /// <summary>
        /// Null until the first confirmed dialog.
        /// </summary>
        private DS.OID[] _SelectedEmployees;

        #endregion

		#region public ReportSourceEmployees(IWin32Window parentWindow)

		public ReportSourceEmployees(IWin32Window parentWindow)
		{
			_ParentWindow = parentWindow;
		}

        #endregion

        #region properties

        public DS.OID[] SelectedEmployees
        {
            get { return _SelectedEmployees; }
            set { _SelectedEmployees = value; }
        }

        #endregion

        #region public functions

        /// <summary>
        /// The new selection comes from the dialog's DepartmentControl and is read before the using
        /// block disposes the form. Cancel leaves SelectedEmployees unchanged.
        /// </summary>
        public void SelectEmployees(IJalmeZoSession sess)
        {
            using (BaseReportForm.EmployeeSelectionForm f = new BaseReportForm.EmployeeSelectionForm(sess, this.SelectedEmployees))
            {
                if (f.ShowDialog() != DialogResult.OK)
                    return;

                this.SelectedEmployees = f.DepartmentControl.SelectedItems;
            }
        }

        #endregion
	}
}
