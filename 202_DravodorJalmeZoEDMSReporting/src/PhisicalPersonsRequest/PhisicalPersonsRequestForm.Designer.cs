namespace Dravodor.JalmeZo.EDMS.Reporting.PhisicalPersonsRequest
{
    partial class PhisicalPersonsRequestForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.BindingSource ControlInformationBindingSource;
	    private System.Windows.Forms.BindingSource ControlReportBindingSource;
	    private System.Windows.Forms.BindingSource ControlBindingSource;
	    
	    private System.Windows.Forms.Label _LabelEndOfPeriod;
		private System.Windows.Forms.NumericUpDown _NumericUpDownDeadlineReminders;
	    private System.Windows.Forms.Label _LabelBeginOfPeriod;
	    private System.Windows.Forms.GroupBox _GroupBoxReportingPeriod;
		private System.Windows.Forms.DateTimePicker _DateTimePickerEndOfPeriod;
		private System.Windows.Forms.DateTimePicker _DateTimePickerBeginOfPeriod;
		private Dravodor.JalmeZo.EDMS.Reporting.Components.Progress _ProgressBar;
		private System.Windows.Forms.Label _LabelTratmentType;
		private System.Windows.Forms.ComboBox _ComboBoxTratmentType;
		private System.Windows.Forms.Label _LabelDeadlineReminders;
		private System.Windows.Forms.SplitContainer _SplitContainer;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.DepartmentControl 
			                                      _DepartmentControl;
		private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhisicalPersonsRequestForm));
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._DepartmentControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.DepartmentControl();
			this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
			this.ControlInformationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ControlReportBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this._LabelEndOfPeriod = new System.Windows.Forms.Label();
			this._NumericUpDownDeadlineReminders = new System.Windows.Forms.NumericUpDown();
			this._LabelBeginOfPeriod = new System.Windows.Forms.Label();
			this._GroupBoxReportingPeriod = new System.Windows.Forms.GroupBox();
			this._DateTimePickerEndOfPeriod = new System.Windows.Forms.DateTimePicker();
			this._DateTimePickerBeginOfPeriod = new System.Windows.Forms.DateTimePicker();
			this._LabelTratmentType = new System.Windows.Forms.Label();
			this._ComboBoxTratmentType = new System.Windows.Forms.ComboBox();
			this._LabelDeadlineReminders = new System.Windows.Forms.Label();
			this.ControlBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this._ProgressBar = new Dravodor.JalmeZo.EDMS.Reporting.Components.Progress();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ControlInformationBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ControlReportBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDeadlineReminders)).BeginInit();
			this._GroupBoxReportingPeriod.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.Name = "_SplitContainer";
			// 
			// _SplitContainer.Panel1
			// 
			resources.ApplyResources(this._SplitContainer.Panel1, "_SplitContainer.Panel1");
			this._SplitContainer.Panel1.Controls.Add(this._DepartmentControl);
			// 
			// _SplitContainer.Panel2
			// 
			resources.ApplyResources(this._SplitContainer.Panel2, "_SplitContainer.Panel2");
			this._SplitContainer.Panel2.Controls.Add(this._ReportViewer);
			// 
			// _DepartmentControl
			// 
			resources.ApplyResources(this._DepartmentControl, "_DepartmentControl");
			this._DepartmentControl.Columns = null;
			this._DepartmentControl.DepartamentSelect = false;
			this._DepartmentControl.DisabledItems = new DS.OID[0];
			this._DepartmentControl.DistributionListsVisiblity = true;
			this._DepartmentControl.Filter = false;
			this._DepartmentControl.HideList = false;
			this._DepartmentControl.HideTree = false;
			this._DepartmentControl.MultiSelect =  false;
			this._DepartmentControl.Name = "_DepartmentControl";
			this._DepartmentControl.UserOID = ((DS.OID)(resources.GetObject("_DepartmentControl.UserOID")));
			// 
			// _ReportViewer
			// 
			resources.ApplyResources(this._ReportViewer, "_ReportViewer");
			reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlInformation";
			reportDataSource1.Value = this.ControlInformationBindingSource;
			reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_PhisicalPersonsRequest_ControlReport";
			reportDataSource2.Value = this.ControlReportBindingSource;
			this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
			this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
			this._ReportViewer.Name = "_ReportViewer";
			// 
			// _LabelEndOfPeriod
			// 
			resources.ApplyResources(this._LabelEndOfPeriod, "_LabelEndOfPeriod");
			this._LabelEndOfPeriod.Name = "_LabelEndOfPeriod";
			// 
			// _NumericUpDownDeadlineReminders
			// 
			resources.ApplyResources(this._NumericUpDownDeadlineReminders, "_NumericUpDownDeadlineReminders");
			this._NumericUpDownDeadlineReminders.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._NumericUpDownDeadlineReminders.Name = "_NumericUpDownDeadlineReminders";
			this._NumericUpDownDeadlineReminders.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// _LabelBeginOfPeriod
			// 
			resources.ApplyResources(this._LabelBeginOfPeriod, "_LabelBeginOfPeriod");
			this._LabelBeginOfPeriod.Name = "_LabelBeginOfPeriod";
			// 
			// _GroupBoxReportingPeriod
			// 
			resources.ApplyResources(this._GroupBoxReportingPeriod, "_GroupBoxReportingPeriod");
			this._GroupBoxReportingPeriod.Controls.Add(this._LabelEndOfPeriod);
			this._GroupBoxReportingPeriod.Controls.Add(this._LabelBeginOfPeriod);
			this._GroupBoxReportingPeriod.Controls.Add(this._DateTimePickerEndOfPeriod);
			this._GroupBoxReportingPeriod.Controls.Add(this._DateTimePickerBeginOfPeriod);
			this._GroupBoxReportingPeriod.Name = "_GroupBoxReportingPeriod";
			this._GroupBoxReportingPeriod.TabStop = false;
			// 
			// _DateTimePickerEndOfPeriod
			// 
			resources.ApplyResources(this._DateTimePickerEndOfPeriod, "_DateTimePickerEndOfPeriod");
			this._DateTimePickerEndOfPeriod.Name = "_DateTimePickerEndOfPeriod";
			// 
			// _DateTimePickerBeginOfPeriod
			// 
			resources.ApplyResources(this._DateTimePickerBeginOfPeriod, "_DateTimePickerBeginOfPeriod");
			this._DateTimePickerBeginOfPeriod.Name = "_DateTimePickerBeginOfPeriod";
			// 
			// _LabelTratmentType
			// 
			resources.ApplyResources(this._LabelTratmentType, "_LabelTratmentType");
			this._LabelTratmentType.Name = "_LabelTratmentType";
			// 
			// _ComboBoxTratmentType
			// 
			resources.ApplyResources(this._ComboBoxTratmentType, "_ComboBoxTratmentType");
			this._ComboBoxTratmentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ComboBoxTratmentType.FormattingEnabled = true;
			this._ComboBoxTratmentType.Name = "_ComboBoxTratmentType";
			// 
			// _LabelDeadlineReminders
			// 
			resources.ApplyResources(this._LabelDeadlineReminders, "_LabelDeadlineReminders");
			this._LabelDeadlineReminders.Name = "_LabelDeadlineReminders";
			// 
			// _ProgressBar
			// 
			resources.ApplyResources(this._ProgressBar, "_ProgressBar");
			this._ProgressBar.Maximum = 100;
			this._ProgressBar.Name = "_ProgressBar";
			this._ProgressBar.Step = 10;
			this._ProgressBar.Value = 0;
			// 
			// PhisicalPersonsRequestForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._NumericUpDownDeadlineReminders);
			this.Controls.Add(this._GroupBoxReportingPeriod);
			this.Controls.Add(this._ProgressBar);
			this.Controls.Add(this._LabelTratmentType);
			this.Controls.Add(this._ComboBoxTratmentType);
			this.Controls.Add(this._LabelDeadlineReminders);
			this.Name = "PhisicalPersonsRequestForm";
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			this._SplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ControlInformationBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ControlReportBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDeadlineReminders)).EndInit();
			this._GroupBoxReportingPeriod.ResumeLayout(false);
			this._GroupBoxReportingPeriod.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
