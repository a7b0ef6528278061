/*
 * Dialog for picking employees in a department control. The constructor stores the session and the
 * preselected IDs, and the Load handler hands them to the control in multi-select mode and
 * refreshes it.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
    /// <summary>
    /// Выбор сотрудника.
    /// </summary>
    public partial class EmployeeSelectionForm : Form
    {
        private IJalmeZoSession _Session;

        private DS.OID[] _SelectedOIDs;

        public EmployeeSelectionForm(IJalmeZoSession session, DS.OID[] selectedEmployees)
        {
            InitializeComponent();
            this._Session = session;
            this._SelectedOIDs = selectedEmployees;
        }

        /// <summary>
        /// Exposes the control itself, so its selection can be read after the dialog closes.
        /// </summary>
        public ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2 DepartmentControl
        {
            get
            {
                return this._DepartmentControl;
            }
        }

        /// <summary>
        /// При загрузке.
        /// </summary>
        /// <param name="sender">Кто отправил сигнал.</param>
        /// <param name="e">Параметры.</param>
        private void EmployeeSelectionForm_Load(object sender, EventArgs e)
        {
            // The control is configured only when the form loads, not in the constructor. The
            // session is set before the selection, and the refresh comes last.
            _DepartmentControl.Session = _Session;
            _DepartmentControl.MultiSelect = true;
            _DepartmentControl.SelectedItems = _SelectedOIDs;
            _DepartmentControl.Refresh();
        }
    }
}
