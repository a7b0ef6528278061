/*
 * Registers and implements an in-place form that shows the control report in a report viewer.
 * ReportingInplaceFormInfo tells the host the form's context, priority, category, icon and texts,
 * names the attachments form it can replace, and creates ReportingInplaceForm instances. The form
 * creates its ControlableDocumentLocalReport lazily on the first read of Report, passing itself
 * in. On load it reads the report definition and binds the report's rows; if Report was never read
 * before load, the viewer stays empty.
 */
#region Using directives.

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using DataRepresentationPluginsInterfaces = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using IO = System.IO;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
    using DS = Dravodor.JalmeZo.ObjectModel.Data;

    #region Reporting in place form informer.

    /// <summary>
    /// Предоставляет сведения о форме отчета на месте.
    /// </summary>
    public class ReportingInplaceFormInfo :
        DataRepresentationPluginsInterfaces.Forms.IFormInfoOverride,
        ICommandsInfo
    {
        #region DataRepresentationPluginsInterfaces.Forms.INonStandardFormInfo members.

        /// <summary>
        /// The form is offered in the in-place context at normal priority.
        /// </summary>
        public DataRepresentationPluginsInterfaces.Forms.FormContext Context
        {
            get
            {
                return DataRepresentationPluginsInterfaces.Forms.FormContext.Inplace;
            }
        }

        public DataRepresentationPluginsInterfaces.Forms.FormPriority Priority
        {
            get
            {
                return DataRepresentationPluginsInterfaces.Forms.FormPriority.Normal;
            }
        }

        /// <summary>
        /// Each call returns a new, separate form.
        /// </summary>
        public DataRepresentationPluginsInterfaces.Forms.IForm CreateInstance()
        {
            return new ReportingInplaceForm();
        }

        #endregion DataRepresentationPluginsInterfaces.Forms.INonStandardFormInfo members.

        #region DataRepresentationPluginsInterfaces.Forms.IFormInfo members.

        public DataRepresentationPluginsInterfaces.Forms.IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return Resource.form_red;
            }
        }

        public string UniqueName
        {
            get
            {
                // Returns the form's own constant, so the info and the form share one unique name.
                return ReportingInplaceForm.UniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resource.FormDisplayCaption;
            }
        }

        public string Description
        {
            get
            {
                return Resource.RoutePointExecutorArrangerImplaceFormDescription;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[]
                    {
                        "JalmeZo.EDMS.Reporting.Controlable Report"
                    };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion DataRepresentationPluginsInterfaces.Forms.IFormInfo members.

        #region DataRepresentationPluginsInterfaces.Forms.IFormInfoOverride members.

        /// <summary>
        /// Формам, для которых возможно переопределение этой формы.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // The host may show this form in place of the attachments in-place form.
                return new string[] { AttachmentsInplaceForm.UniqName };
            }
        }

        #endregion DataRepresentationPluginsInterfaces.Forms.IFormInfoOverride members.

        #region DataRepresentationPluginsInterfaces.ICommandsInfo members.

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new array built from the base properties control's actions is returned on each
                // read.
                List<IActionInfo> actions = new List<IActionInfo>();

                actions.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
                return actions.ToArray();
            }
        }

        #endregion DataRepresentationPluginsInterfaces.ICommandsInfo members.
    }

    #endregion Reporting in place form info.

    #region Reporting in place form.

    /// <summary>
    /// Представляет форму, реализующую расширение формата отображения в контексте InPlace.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    internal partial class ReportingInplaceForm :
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl,
        DS.Reporting.IReportSupport,
        IReportingInplaceForm
    {
        #region Constants.

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public const string UniqueName = "{DFFB6498-AB15-48fa-9394-481815D96645}";

        #endregion Constants.

        #region Local data.

        /// <summary>
        /// Stays null until Report is first read; OnLoad checks it for that reason.
        /// </summary>
        private ControlableDocumentLocalReport _Report;

        #endregion Local data.

        /// <summary>
        /// Создает экземпляр формы.
        /// </summary>
        public ReportingInplaceForm()
            : base()
        {
            this.InitializeComponent();
        }

        #region Public data.

        /// <summary>
        /// Получает объект отчета для отображения.
        /// </summary>
        public DS.IObjectHolder ReportObject
        {
            get
            {
                // Exposes the holder of the base control as the object the report is built for.
                return this.ObjectHolder;
            }
        }

        #endregion Public data.

        #region Window form overrides.
        

        #region Overriden members.

        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // Only the delete-object standard action is hidden.
                return new string[]
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.
                        ActionDeleteObject
                };
            }
        }

        #endregion Overriden members.

        #region Events handling.

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Nothing is loaded when Report has not been read before the form loads.
                if (_Report != null)
                {
                    // The definition stream is disposed as soon as the viewer has read it.
                    using (IO.Stream stream = _Report.OpenRDLCStream())
                    {
                        this.reportViewer1.LocalReport.LoadReportDefinition(stream);
                    }

                    // Both data sources named in InitializeComponent get the same rows, each from
                    // its own call, so each holds a separate array.
                    this.ControlableTaskBindingSource.DataSource = _Report.DocumentData;
                    this.ControlableDocumentBindingSource.DataSource = _Report.DocumentData;                    

                    this.reportViewer1.RefreshReport();
                }
            }
            catch (ApplicationException exception)
            {
                // The "extended info" entry comes first, then the exception's full text;
                // exceptions other than ApplicationException are not caught here.
                string extendedInfo = string.Empty;

                if (exception.Data.Contains("extended info"))
                {
                    extendedInfo += (string)exception.Data["extended info"];
                }

                extendedInfo += exception.ToString();

                // The error is shown with the form's caption and the load continues without a
                // report.
                ExceptionForm.ShowException(exception.Message, extendedInfo, this.Text);
            }
        }

        #endregion Events handling.
        #endregion Window form overrides.
        #region Public probs.

        public DS.Reporting.IReport Report
        {
            get
            {
                // Created once and reused, so the rows it collects persist for the life of the
                // form.
                if (_Report == null)
                {
                    _Report = new ControlableDocumentLocalReport(this);
                }

                return _Report;
            }
        }

        #endregion Public probs.

        public override void ActionPerform(string actionUniqueName)
        {
            // No actions are added; every action goes to the base control.
            base.ActionPerform(actionUniqueName);
        }
    }
    #endregion Reporting in place form.
}
