/*
 * Shows an approval card in a local RDLC report viewer inside a properties control. The
 * IReportSupport.Report getter creates the ApprovalDocumentLocalReport on first read, and OnLoad
 * uses that same instance. If Report has not been read before load, OnLoad generates nothing. For
 * an existing object, OnLoad generates the report from the object holder. It then binds the
 * report's Documents and DocumentsTable lists to the two binding sources registered as report
 * datasets and refreshes the viewer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;
using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport
{
    [Browsable(false)]
    [ToolboxItem(false)]
    internal class ReportApproval : BasePropertiesControl, IReportSupport
    {

        /// <summary>
        /// Form identifier that ReportApprovalInfo hands back as its own UniqueName, so both must
        /// stay the same string.
        /// </summary>
        public const string UniqueName = "Approval report";

        public ReportApproval()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same holder that OnLoad passes to report generation.
        /// </summary>
        public IObjectHolder ReportObject
        {
            get
            {
                return ObjectHolder;
            }
        }

        /// <summary>
        /// Removes the standard delete-object action from this form's actions.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new[] { Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionDeleteObject };
            }
        }

        // Required designer variable.
        System.ComponentModel.IContainer components;

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ApprovalDocumentbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ApprovalDocumentTablebindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ApprovalDocumentbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApprovalDocumentTablebindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _ReportViewer
            // 
            this._ReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "ApprovalDocumentDataSet";
            reportDataSource1.Value = this.ApprovalDocumentbindingSource;
            reportDataSource2.Name = "ApprovalDocumentTableDataSet";
            reportDataSource2.Value = this.ApprovalDocumentTablebindingSource;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
            this._ReportViewer.LocalReport.ReportEmbeddedResource = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport.ApprovalReportCard.rdlc";
            this._ReportViewer.Location = new System.Drawing.Point(0, 0);
            this._ReportViewer.Name = "_ReportViewer";
            this._ReportViewer.Size = new System.Drawing.Size(155, 150);
            this._ReportViewer.TabIndex = 0;
            // 
            // ApprovalDocumentTablebindingSource
            // 
            this.ApprovalDocumentTablebindingSource.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport.ApprovalDocumentTable);
            // 
            // ApprovalDocumentbindingSource
            // 
            this.ApprovalDocumentbindingSource.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.ApprovalReport.ApprovalDocument);
            // 
            // ReportApproval
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ReportViewer);
            this.Name = "ReportApproval";
            this.Size = new System.Drawing.Size(155, 150);
            ((System.ComponentModel.ISupportInitialize)(this.ApprovalDocumentbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ApprovalDocumentTablebindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #region Implementation of Microsoft.ReportViewer

        private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;

        #endregion

        /// <summary>
        /// The designer gives these the ApprovalDocument and ApprovalDocumentTable types as
        /// DataSource, and OnLoad replaces them with the generated lists.
        /// </summary>
        private System.Windows.Forms.BindingSource ApprovalDocumentbindingSource;
        private System.Windows.Forms.BindingSource ApprovalDocumentTablebindingSource;

        #region load events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // If it's a new document, no need to do any DataBinding. 
                if ((ObjectHolder != null) && (!ObjectHolder.IsNew) && (_ReportApproval != null))
                {
                    // Local mode renders the embedded RDLC from the bound data sources instead of
                    // a report server.
                    _ReportViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
                    IJalmeZoSession session = ObjectHolder.Session;

                    using (new SystemWaitCursor())
                    {
                        // False means no records were found: a notice is shown, the viewer is
                        // cleared so no earlier render stays visible, and binding is skipped.
                        if(!_ReportApproval.Generate(ObjectHolder))
                        {
                            MessageBox.Show(this, Plugin.Resource.NoFindedRecords, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            _ReportViewer.Clear();
                            return;
                        }

                        // Both datasets named in the designer must be bound before RefreshReport,
                        // since rendering reads both.
                        ApprovalDocumentbindingSource.DataSource = _ReportApproval.Documents;
                        ApprovalDocumentTablebindingSource.DataSource = _ReportApproval.DocumentsTable;
                        _ReportViewer.RefreshReport();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in generation or binding goes to an error dialog instead of escaping
                // the load event.
                ExceptionForm.ShowException(ex, DisplayName);
            }
        }

        #endregion

        #region Implementation of IReportSupport

        /// <summary>
        /// Stays null until the Report getter is first read; while null, OnLoad skips generation
        /// entirely.
        /// </summary>
        private ApprovalDocumentLocalReport _ReportApproval;

        public IReport Report
        {
            get
            {
                if (_ReportApproval == null)
                {
                    _ReportApproval = new ApprovalDocumentLocalReport();
                }
                return _ReportApproval;
            }
        }

        #endregion

        /// <summary>
        /// Hands every action straight to the base control without handling any here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
