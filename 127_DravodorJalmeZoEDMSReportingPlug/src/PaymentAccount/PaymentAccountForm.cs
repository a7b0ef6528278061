/*
 * Hosts a report viewer that shows a payment-account print form for the object held by the base
 * control. The viewer's local report has one data source named "PaymentAccount", bound to
 * ImageBindingSource. On load, the RDLC definition is read from the helper returned by Report, the
 * binding source is pointed at the helper's ImageData, and the viewer is refreshed. The helper is
 * created lazily on the first Report read, so Report must be read before the control loads, or
 * OnLoad shows nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PaymentAccount
{
    /// <summary>
    /// Форма печатной формы Счет на оплату
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    class PaymentAccountForm : BasePropertiesControl, IReportSupport, IReportingInplaceForm
    {

        PaymentAccountLocalReport _Report = null;

        /// <summary>
        /// FormUniqueName and PaymentAccountFormInfo.UniqueName both return this value, so the form
        /// and its registration report the same full type name.
        /// </summary>
        public static string UniqueName = typeof(PaymentAccountForm).FullName;

        public PaymentAccountForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Создает интерфейс, с помощью которого контролируется процесс заполнения.
        /// </summary>
        public IReport Report
        {
            get
            {
                if (_Report == null)
                {
                    _Report = new PaymentAccountLocalReport(this);
                }
                return _Report;
            }
        }

        /// <summary>
        /// Отчет формируется для объекта.
        /// Возвращает объект, для которого формируется отчет.
        /// </summary>
        public IObjectHolder ReportObject
        {
            get
            {
                return ObjectHolder;
            }
        }

        /// <summary>
        /// Открытие отчета
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                if (_Report != null)
                {
                    // загружаем и парсим RDLC макет отчета
                    using (Stream s = _Report.OpenRDLCStream())
                    {
                        // The definition must be loaded before RefreshReport. The stream is
                        // disposed as soon as parsing finishes.
                        this.reportViewer1.LocalReport.LoadReportDefinition(s);
                    }

                    // ImageData is a single PaymentAccount object. Its Image bytes reach the
                    // report through the "PaymentAccount" data source added in
                    // InitializeComponent, so the RDLC dataset must use that name.
                    ImageBindingSource.DataSource = _Report.ImageData;

                    // Обновляем отображение.
                    this.reportViewer1.RefreshReport();
                }
            }
            catch (System.ApplicationException appExp)
            {
                // Only ApplicationException is caught here, so any other exception from loading
                // the report propagates. If the exception's Data holds "extended info", that text
                // is placed before the full exception text in the details shown.
                string ExceptionDetails = string.Empty;
                if (appExp.Data.Contains("extended info"))
                {
                    ExceptionDetails += (string)appExp.Data["extended info"];
                }
                ExceptionDetails += appExp.ToString();

                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(appExp.Message, ExceptionDetails, Text);
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The form has no actions of its own, so every action goes to the base control.
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Очистка ресурсов формы
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Required designer variable

        private System.ComponentModel.IContainer components = null;

        #endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ImageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ImageBindingSource)).BeginInit();
            this.SuspendLayout();

            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // PaymentAccountDataSource
            // 
            reportDataSource1.Name = "PaymentAccount";
            reportDataSource1.Value = this.ImageBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(399, 242);
            this.reportViewer1.TabIndex = 0; 

            // 
            // ImageBindingSource
            // 
            this.ImageBindingSource.DataSource = typeof(PaymentAccount);
            // 
            // PaymentAccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer1);
            this.Name = "PaymentAccountForm";
            this.Size = new System.Drawing.Size(399, 242);
            ((System.ComponentModel.ISupportInitialize)(this.ImageBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private BindingSource ImageBindingSource;

    }
}
