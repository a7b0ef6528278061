namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._DateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this._DateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this._LabelTo = new System.Windows.Forms.Label();
            this._LabelFrom = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._DateTimePickerTo);
            this.groupBox1.Controls.Add(this._DateTimePickerFrom);
            this.groupBox1.Controls.Add(this._LabelTo);
            this.groupBox1.Controls.Add(this._LabelFrom);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _DateTimePickerTo
            // 
            resources.ApplyResources(this._DateTimePickerTo, "_DateTimePickerTo");
            this._DateTimePickerTo.Name = "_DateTimePickerTo";
            // 
            // _DateTimePickerFrom
            // 
            resources.ApplyResources(this._DateTimePickerFrom, "_DateTimePickerFrom");
            this._DateTimePickerFrom.Name = "_DateTimePickerFrom";
            // 
            // _LabelTo
            // 
            resources.ApplyResources(this._LabelTo, "_LabelTo");
            this._LabelTo.Name = "_LabelTo";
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
            this.Controls.Add(this.groupBox1);
            this.Name = "ReportPeriodControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker _DateTimePickerTo;
        private System.Windows.Forms.DateTimePicker _DateTimePickerFrom;
        private System.Windows.Forms.Label _LabelTo;
        private System.Windows.Forms.Label _LabelFrom;
    }
}
