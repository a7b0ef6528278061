namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    partial class ReportPeriodControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportPeriodControl));
            this.ReportingPeriodGroupBox = new System.Windows.Forms.GroupBox();
            this._DateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this._LabelTo = new System.Windows.Forms.Label();
            this._DateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this._LabelFrom = new System.Windows.Forms.Label();
            this.ReportingPeriodGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportingPeriodGroupBox
            // 
            resources.ApplyResources(this.ReportingPeriodGroupBox, "ReportingPeriodGroupBox");
            this.ReportingPeriodGroupBox.Controls.Add(this._DateTimePickerTo);
            this.ReportingPeriodGroupBox.Controls.Add(this._LabelTo);
            this.ReportingPeriodGroupBox.Controls.Add(this._DateTimePickerFrom);
            this.ReportingPeriodGroupBox.Controls.Add(this._LabelFrom);
            this.ReportingPeriodGroupBox.Name = "ReportingPeriodGroupBox";
            this.ReportingPeriodGroupBox.TabStop = false;
            // 
            // _DateTimePickerTo
            // 
            resources.ApplyResources(this._DateTimePickerTo, "_DateTimePickerTo");
            this._DateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DateTimePickerTo.Name = "_DateTimePickerTo";
            // 
            // _LabelTo
            // 
            resources.ApplyResources(this._LabelTo, "_LabelTo");
            this._LabelTo.Name = "_LabelTo";
            // 
            // _DateTimePickerFrom
            // 
            resources.ApplyResources(this._DateTimePickerFrom, "_DateTimePickerFrom");
            this._DateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DateTimePickerFrom.Name = "_DateTimePickerFrom";
            // 
            // _LabelFrom
            // 
            resources.ApplyResources(this._LabelFrom, "_LabelFrom");
            this._LabelFrom.Name = "_LabelFrom";
            // 
            // ReportPeriodControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ReportingPeriodGroupBox);
            this.Name = "ReportPeriodControl";
            this.ReportingPeriodGroupBox.ResumeLayout(false);
            this.ReportingPeriodGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox ReportingPeriodGroupBox;
        private System.Windows.Forms.DateTimePicker _DateTimePickerTo;
        private System.Windows.Forms.Label _LabelTo;
        private System.Windows.Forms.DateTimePicker _DateTimePickerFrom;
        private System.Windows.Forms.Label _LabelFrom;
    }
}
