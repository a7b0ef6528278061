namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
	partial class ReportingInplaceForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ControlableTaskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ControlableDocumentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ControlableTaskBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlableDocumentBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_Control_ControlableTask";
            reportDataSource1.Value = this.ControlableTaskBindingSource;
            reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_Control_ControlableDocument";
            reportDataSource2.Value = this.ControlableDocumentBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(150, 150);
            this.reportViewer1.TabIndex = 0;
            // 
            // ControlableTaskBindingSource
            // 
            this.ControlableTaskBindingSource.DataSource = typeof(ControlableTask);
            // 
            // ControlableDocumentBindingSource
            // 
            this.ControlableDocumentBindingSource.DataSource = typeof(ControlableDocument);
            // 
            // ReportingInplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer1);
            this.Name = "ReportingInplaceForm";
            ((System.ComponentModel.ISupportInitialize)(this.ControlableTaskBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlableDocumentBindingSource)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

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

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource ControlableTaskBindingSource;
        private System.Windows.Forms.BindingSource ControlableDocumentBindingSource; 

        
    }
}
