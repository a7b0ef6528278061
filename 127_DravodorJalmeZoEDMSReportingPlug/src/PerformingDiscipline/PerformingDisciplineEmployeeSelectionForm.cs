/*
 * Shows a dialog for picking several departments and employees from a DepartmentControl2. The
 * constructor builds the controls and stores the session and the preselected OIDs. On Load these
 * are pushed into the control: session, multi-select, preselection, then Refresh. Callers read the
 * user's choice through the DepartmentControl property after the dialog closes with OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    /// <summary>
    /// Форма, предоставляющая выбор подразделений и служащих
    /// </summary>
    public class PerformingDisciplineEmployeeSelectionForm : Form
    {
        public PerformingDisciplineEmployeeSelectionForm(IJalmeZoSession session, DS.OID[] selectedEmployees)
        {
            InitializeComponent();

            _Session = session;
            _SelectedOIDs = selectedEmployees;
        }

        #region Public properties

        /// <summary>
        /// Exposes the inner control so the caller can read its selection; the form itself keeps no
        /// result.
        /// </summary>
        public DepartmentControl2 DepartmentControl
        {
            get { return _DepartmentControl; }
        }
        #endregion //Public properties

        #region Event handlers

        private void PerformingDisciplineEmployeeSelectionForm_Load(object sender, EventArgs e)
        {
            // The session is set before SelectedItems and Refresh, so the control has a data
            // source when it loads and marks items.
            _DepartmentControl.Session = _Session;
            // Multi-select is enabled before the preselection is assigned, which allows several
            // preselected OIDs to stay marked.
            _DepartmentControl.MultiSelect = true;
            _DepartmentControl.SelectedItems = _SelectedOIDs;
            _DepartmentControl.Refresh();
        }
        #endregion //Event handlers

        #region Form methods

        /// <summary>
        /// Освобождение неуправляемых ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация объектов
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformingDisciplineEmployeeSelectionForm));
            _CancelButton = new Button();
            _OKButton = new Button();
            _DepartmentControl = new DepartmentControl2();
            _InfoLabel = new Label();
            SuspendLayout();
            // 
            // _CancelButton
            // 
            resources.ApplyResources(_CancelButton, "_CancelButton");
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Name = "_CancelButton";
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(_OKButton, "_OKButton");
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.Name = "_OKButton";
            _OKButton.UseVisualStyleBackColor = true;
            // 
            // _DepartmentControl
            // 
            resources.ApplyResources(_DepartmentControl, "_DepartmentControl");
            _DepartmentControl.Name = "_DepartmentControl";
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(_InfoLabel, "_InfoLabel");
            _InfoLabel.Name = "_InfoLabel";
            // 
            // PerformingDisciplineEmployeeSelectionForm
            // 
            AcceptButton = _OKButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _CancelButton;
            Controls.Add(_InfoLabel);
            Controls.Add(_DepartmentControl);
            Controls.Add(_OKButton);
            Controls.Add(_CancelButton);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PerformingDisciplineEmployeeSelectionForm";
            Load += new EventHandler(PerformingDisciplineEmployeeSelectionForm_Load);
            ResumeLayout(false);
        }
        #endregion //Form methods

        #region Variables

        private IJalmeZoSession _Session;
        /// <summary>
        /// Массив OID выбранных служащих
        /// </summary>
        private DS.OID[] _SelectedOIDs;
        #endregion //Variables

        #region Controls

        private System.ComponentModel.IContainer components;
        private Button _CancelButton;
        private Button _OKButton;
        private DepartmentControl2 _DepartmentControl;
        private Label _InfoLabel;
        #endregion //Controls
    }
}
