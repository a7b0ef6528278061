namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    partial class BaseExecutorsReportForm
    {
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ErrorProvider _ErrorProvider1;
        protected System.Windows.Forms.SplitContainer _SplitContainer2;
        protected Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;
        protected System.Windows.Forms.GroupBox _GroupBox_ReportingPeriod;
        protected Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components.Progress _ProgressBar;
        protected System.Windows.Forms.Label _LabelEndOfPeriod;
        protected System.Windows.Forms.Label _LabelBeginOfPeriod;
        protected System.Windows.Forms.DateTimePicker _DateTimePickerEndOfPeriod;
        protected System.Windows.Forms.DateTimePicker _DateTimePickerBeginOfPeriod;
        private System.Windows.Forms.NumericUpDown _NumericUpDown_ReminderTerm;
        private System.Windows.Forms.Label _Label_ReminderTerm;
        private System.Windows.Forms.ComboBox _ComboBox_ReportType;
        private System.Windows.Forms.Label _Label_ReportType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseExecutorsReportForm));
            this._SplitContainer2 = new System.Windows.Forms.SplitContainer();
            this._GroupBox_ReportingPeriod = new System.Windows.Forms.GroupBox();
            this._NumericUpDown_ReminderTerm = new System.Windows.Forms.NumericUpDown();
            this._Label_ReminderTerm = new System.Windows.Forms.Label();
            this._ComboBox_ReportType = new System.Windows.Forms.ComboBox();
            this._Label_ReportType = new System.Windows.Forms.Label();
            this._LabelEndOfPeriod = new System.Windows.Forms.Label();
            this._LabelBeginOfPeriod = new System.Windows.Forms.Label();
            this._DateTimePickerEndOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._DateTimePickerBeginOfPeriod = new System.Windows.Forms.DateTimePicker();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this._ErrorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._ProgressBar = new Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components.Progress();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer2)).BeginInit();
            this._SplitContainer2.Panel1.SuspendLayout();
            this._SplitContainer2.Panel2.SuspendLayout();
            this._SplitContainer2.SuspendLayout();
            this._GroupBox_ReportingPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown_ReminderTerm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _SplitContainer2
            // 
            resources.ApplyResources(this._SplitContainer2, "_SplitContainer2");
            this._SplitContainer2.Name = "_SplitContainer2";
            // 
            // _SplitContainer2.Panel1
            // 
            this._SplitContainer2.Panel1.Controls.Add(this._GroupBox_ReportingPeriod);
            // 
            // _SplitContainer2.Panel2
            // 
            this._SplitContainer2.Panel2.Controls.Add(this._ReportViewer);
            // 
            // _GroupBox_ReportingPeriod
            // 
            resources.ApplyResources(this._GroupBox_ReportingPeriod, "_GroupBox_ReportingPeriod");
            this._GroupBox_ReportingPeriod.Controls.Add(this._NumericUpDown_ReminderTerm);
            this._GroupBox_ReportingPeriod.Controls.Add(this._Label_ReminderTerm);
            this._GroupBox_ReportingPeriod.Controls.Add(this._ComboBox_ReportType);
            this._GroupBox_ReportingPeriod.Controls.Add(this._Label_ReportType);
            this._GroupBox_ReportingPeriod.Controls.Add(this._LabelEndOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._LabelBeginOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._DateTimePickerEndOfPeriod);
            this._GroupBox_ReportingPeriod.Controls.Add(this._DateTimePickerBeginOfPeriod);
            this._GroupBox_ReportingPeriod.Name = "_GroupBox_ReportingPeriod";
            this._GroupBox_ReportingPeriod.TabStop = false;
            // 
            // _NumericUpDown_ReminderTerm
            // 
            resources.ApplyResources(this._NumericUpDown_ReminderTerm, "_NumericUpDown_ReminderTerm");
            this._NumericUpDown_ReminderTerm.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this._NumericUpDown_ReminderTerm.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._NumericUpDown_ReminderTerm.Name = "_NumericUpDown_ReminderTerm";
            this._NumericUpDown_ReminderTerm.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // _Label_ReminderTerm
            // 
            resources.ApplyResources(this._Label_ReminderTerm, "_Label_ReminderTerm");
            this._Label_ReminderTerm.Name = "_Label_ReminderTerm";
            // 
            // _ComboBox_ReportType
            // 
            resources.ApplyResources(this._ComboBox_ReportType, "_ComboBox_ReportType");
            this._ComboBox_ReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_ReportType.FormattingEnabled = true;
            this._ComboBox_ReportType.Name = "_ComboBox_ReportType";
            // 
            // _Label_ReportType
            // 
            resources.ApplyResources(this._Label_ReportType, "_Label_ReportType");
            this._Label_ReportType.Name = "_Label_ReportType";
            // 
            // _LabelEndOfPeriod
            // 
            resources.ApplyResources(this._LabelEndOfPeriod, "_LabelEndOfPeriod");
            this._LabelEndOfPeriod.Name = "_LabelEndOfPeriod";
            // 
            // _LabelBeginOfPeriod
            // 
            resources.ApplyResources(this._LabelBeginOfPeriod, "_LabelBeginOfPeriod");
            this._LabelBeginOfPeriod.Name = "_LabelBeginOfPeriod";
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
            // _ReportViewer
            // 
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // _ErrorProvider1
            // 
            this._ErrorProvider1.ContainerControl = this;
            // 
            // _ProgressBar
            // 
            resources.ApplyResources(this._ProgressBar, "_ProgressBar");
            this._ProgressBar.Maximum = 100;
            this._ProgressBar.Name = "_ProgressBar";
            this._ProgressBar.Step = 10;
            this._ProgressBar.Value = 0;
            // 
            // BaseExecutorsReportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer2);
            this.Controls.Add(this._ProgressBar);
            this.Name = "BaseExecutorsReportForm";
            this._SplitContainer2.Panel1.ResumeLayout(false);
            this._SplitContainer2.Panel1.PerformLayout();
            this._SplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer2)).EndInit();
            this._SplitContainer2.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown_ReminderTerm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
