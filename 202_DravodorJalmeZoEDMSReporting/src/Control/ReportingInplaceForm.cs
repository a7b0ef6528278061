/*
 * Shows an RDLC report for the object this control holds, inside a report viewer that fills the
 * control. Reading Report creates a ControlableDocumentLocalReport tied to this control. OnLoad
 * then loads that report's RDLC definition into the viewer, points both binding sources at its
 * DocumentData and refreshes the viewer. InitializeComponent registers the two binding sources as
 * named report data sources, and those names must match the dataset names the RDLC uses. If Report
 * has not been read before the control loads, _Report is still null and OnLoad renders nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.Project.Category;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.Tasks.Category;
using System.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.PersistControls;
using Dravodor.JalmeZo.ObjectModel.Data.DictionaryExtension;
using Dravodor.JalmeZo.ObjectModel.Data.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
    /// <summary>
    /// Основа формы отчетов.
    /// </summary>
    public class ReportingInplaceForm : BasePropertiesControl, IReportSupport, IReportingInplaceForm
    {
        public const string UniqueName = "{DFFB6498-AB15-48fa-9394-481815D96645}";

        /// <summary>
        /// Stays null until Report is first read.
        /// </summary>
        private ControlableDocumentLocalReport _Report;

        private System.ComponentModel.IContainer components;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource ControlableTaskBindingSource;
        private System.Windows.Forms.BindingSource ControlableDocumentBindingSource;

        public ReportingInplaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Объект, по которому строится отчет.
        /// </summary>
        public IObjectHolder ReportObject { get { return ObjectHolder; } }
        
        /// <summary>
        /// Скрывает некоторые действия
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // Delete is the only standard action hidden on this form.
                return new string[] { StandardActionNames.ActionDeleteObject };
            }
        }
        
        /// <summary>
        /// подгружает данные для печати в репорт.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                if (_Report != null)
                {
                    // The definition has to be loaded before RefreshReport, and the using block
                    // closes the stream once it has been read.
                    using (Stream rdlc = _Report.OpenRDLCStream())
                    {
                        // Load rdlc from the report stream.
                        ((Microsoft.Reporting.WinForms.Report)reportViewer1.LocalReport).LoadReportDefinition(rdlc);
                    }
                    // Both data sources get the same DocumentData object, so the task dataset and
                    // the document dataset in the RDLC read from one source.
                    ControlableTaskBindingSource.DataSource = _Report.DocumentData;
                    ControlableDocumentBindingSource.DataSource = _Report.DocumentData;

                    reportViewer1.RefreshReport();
                }
            }
            catch (ApplicationException ex)
            {
                string report = string.Empty;
                // Only ApplicationException is caught here. If the exception carries an "extended
                // info" entry, that text is placed before the full exception text in the error
                // window.
                if (ex.Data.Contains("extended info"))
                {
                    report += (string)ex.Data["extended info"];
                }
                report += ex.ToString();
                ExceptionForm.ShowException(ex.Message, report, Text);
            }
        }

        /// <summary>
        /// Ленивый геттер отчета
        /// </summary>
        public IReport Report
        {
            get
            {
                if (_Report == null)
                {
                    // Passes this control so the report can reach the object being reported on.
                    _Report = new ControlableDocumentLocalReport(this);
                }
                return _Report;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource taskDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource documentDataSource = new Microsoft.Reporting.WinForms.ReportDataSource();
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
            taskDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Control_ControlableTask";
            taskDataSource.Value = this.ControlableTaskBindingSource;
            documentDataSource.Name = "Dravodor_JalmeZo_EDMS_Reporting_Control_ControlableDocument";
            documentDataSource.Value = this.ControlableDocumentBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(taskDataSource);
            this.reportViewer1.LocalReport.DataSources.Add(documentDataSource);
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
    }
}
