namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsDetail
{
    /// <summary>
    /// Форма вывода, предназначеннной для построения отчетов
    /// </summary>
    public partial class ExecutorsDocumentsDetailForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource _ReportInfoBindingSource;
        private System.Windows.Forms.BindingSource _ExecutorInfoBindingSource;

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
            this._ReportInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._ExecutorInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).BeginInit();
            this._SplitContainer2.Panel1.SuspendLayout();
            this._SplitContainer2.Panel2.SuspendLayout();
            this._SplitContainer2.SuspendLayout();
            this._SplitContainer1.Panel1.SuspendLayout();
            this._SplitContainer1.Panel2.SuspendLayout();
            this._SplitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._GroupBox_ReportingPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ReportInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ExecutorInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ExecutorsDocumentsDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "ExecutorsDocumentsDetailForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider1)).EndInit();
            this._SplitContainer2.Panel1.ResumeLayout(false);
            this._SplitContainer2.Panel2.ResumeLayout(false);
            this._SplitContainer2.ResumeLayout(false);
            this._SplitContainer1.Panel1.ResumeLayout(false);
            this._SplitContainer1.Panel1.PerformLayout();
            this._SplitContainer1.Panel2.ResumeLayout(false);
            this._SplitContainer1.Panel2.PerformLayout();
            this._SplitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.ResumeLayout(false);
            this._GroupBox_ReportingPeriod.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ReportInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ExecutorInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
