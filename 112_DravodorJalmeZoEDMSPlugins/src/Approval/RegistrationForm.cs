/*
 * Provides the form on which an executor registers a document at a point of an approval route.
 * InitializeActionsButtons adds a registration action, and UpdateActionsButtons shows it only
 * while the user and the route allow it. Running the action asks the document registration inplace
 * form, found through the view site's context form, to register the document. Only if that
 * succeeds is the coordination data saved with the agree result. The registration form can report
 * a date and number through UseDateAndNumberDuringRegistration, which stores them on a deferred
 * saver shared with the action handler. The status label later reads the agree result back as
 * "registered".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration;

using Dravodor.JalmeZo.EDMS.Plugins.Approval.Registration;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using AppSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Форма регистрации документа в списке согласования
    /// </summary>
    public class RegistrationForm : ExecutionExecutorForm, IRegistrationForm
    {
        #region Dispose



        /// <summary>
        /// Releases the container that InitializeComponent creates before the base form disposes
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Generated code

        /// <summary>
        /// Creates the components container that Dispose later releases, and makes the form scale
        /// with its font.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion Generated code

        #region "Переопределяемые методы"
        /// <summary>
        /// The separator is the shared instance from BasePropertiesControl and is not created here.
        /// Both actions are appended, separator first, before the base class adds its own buttons.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            _ActionSeparator = BasePropertiesControl.ActionSeparator;
            _ActionRegistration = new Dravodor.FUIS.Action();
            _ActionRegistration.Name = ActionNames.ActionRegistration;
            _ActionRegistration.Description = Resources.ActionRegistration;
            _ActionRegistration.Image = Resources.image_Registred;
            _ActionRegistration.Text = Resources.ActionRegistration;
            _ActionRegistration.Perform += new EventHandler(_ActionRegitration_Perform);

            _ActionManager.AppendAction(_ActionSeparator);
            _ActionManager.AppendAction(_ActionRegistration);

            base.InitializeActionsButtons();
        }

        /// <summary>
        /// The separator and the registration action are always shown or hidden together, and only
        /// when all four conditions hold. The check on _ActionSeparator skips this until
        /// InitializeActionsButtons has assigned both actions.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            if (_ActionSeparator != null)
            {
                _ActionSeparator.Visible =
                    _ActionRegistration.Visible = IsFormEnabled && IsCurrentUserExcutor && IsPointActive && IsRouteActive;
            }
        }
        #endregion "Переопределяемые методы"

        #region Реализация интерфейса
        /// <summary>
        /// Типизированное имя формы согласования
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                return RegistrationFormInfo.UniqueName;
            }
        }

        /// <summary>
        /// Registration has no separate accept-task step, so that button stays hidden.
        /// </summary>
        protected override bool IsAcceptTaskVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the point's coordination result. A missing result, or any result other than
        /// AgreeOID, gives an empty label. AgreeOID, which the registration action saves, gives the
        /// status text with the "registered" wording.
        /// </summary>
        protected override string LabelStatusText
        {
            get
            {
                IObjectPropertyHolder result = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];


                if (result == null || !result.Exists)
                {
                    return String.Empty;
                }

                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(
                    result.OID,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID))
                {
                    return String.Format(Resources.StatusText, Resources.RegistrationForm_Registred);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// The route point Content attribute serves as the report. Its text box is read-only and
        /// the report date picker is disabled.
        /// </summary>
        protected override TPropertyTag ReportTag
        {
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag; }
        }

        protected override bool TextBoxContentsReadOnly
        {
            get
            {
                return true;
            }
        }

        protected override bool DateTimePickerReportDateEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Возвращает текст для согласования "Согласовано"
        /// </summary>
        protected override string ApprovalAgreementText_Agree
        {
            // The agree wording is replaced by "registered", matching the status label.
            get { return Resources.RegistrationForm_Registred; }
        }

        #endregion Реализация интерфейса

        #region "События"

        /// <summary>
        /// Отображает надпись в соответствии с текущей культурой
        /// </summary>
        public RegistrationForm()
        {
            // The report date label text is set after InitializeComponent, so the localized
            // resource replaces any designer value.
            InitializeComponent();

            _LabelReportDate.Text = Resources.RegistrationForm_LabelReportDateText;
        }

        public override bool IsActionRevisionVisible
        {
            get
            {
                return false;
            }
        }

        private void _ActionRegitration_Perform(object sender, EventArgs e)
        {
            // A failed or impossible registration ends the handler without saving anything.
            if (!_RegisterDocument())
            {
                return;
            }
            // The saver is created once, during or after the first registration, and reused
            // afterwards, so it keeps the ObjectHolder it was built with.
            if (_RegistrationDefferedSaver == null)
            {
                _RegistrationDefferedSaver = new RegistrationDefferedSaver(this.ObjectHolder);
            }
            // Records the agree result. LabelStatusText later shows this result as registered.
            this.SaveCoordinationData(
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID);

        }

        private bool _RegisterDocument()
        {
            // Each lookup step can fail: no BasePropertiesControl, no inplace container, or no
            // registration form. Any of these returns false, the same as a refused registration.
            BasePropertiesControl bpc = ViewSite.ContextForm as BasePropertiesControl;
            if (bpc != null)
            {
                IInplaceFormCollectionContainer inplaceFormContainer = bpc.InplaceFormCollectionContainer;
                if (inplaceFormContainer != null)
                {
                    IInplaceFormView drf = inplaceFormContainer.GetFormView(DocumentRegistrationContainerForm.UniqueName);
                    if (drf != null)
                    {
                        // A direct cast, so an inplace form that does not implement
                        // IDocumentRegistrationContainerForm throws instead of returning false.
                        IDocumentRegistrationContainerForm docRegForm = (IDocumentRegistrationContainerForm)drf.InplaceForm;
                        return docRegForm.RegisterDocument();
                    }
                }
            }
            return false;
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
        }

        /// <param name="date"></param>
        /// <param name="number"></param>
        public void UseDateAndNumberDuringRegistration(DateTime date, string number)
        {
            // The saver is created here if registration reports back before it exists.
            if (_RegistrationDefferedSaver == null)
            {
                _RegistrationDefferedSaver = new RegistrationDefferedSaver(this.ObjectHolder);
            }
            if (_RegistrationDefferedSaver != null)
            {
                // Repeated calls overwrite the values held by the saver. The saver keeps only the
                // latest date and number.
                _RegistrationDefferedSaver.RegistrationDate = date;
                _RegistrationDefferedSaver.RegistrationNumber = number;
            }
        }

        #endregion "События"

        #region Вспомогательные свойства

        /// <summary>
        /// Uses the base display name only when the object has a DisplayName property. With no
        /// object or no such property, it falls back to the form's resource name.
        /// </summary>
        protected override string CurrentDisplayName
        {
            get
            {
                if (ObjectHolder != null)
                {
                    IObjectPropertyHolder objectDisplayName = ObjectHolder[AppSchema.PropertyTags.DisplayName];

                    if (objectDisplayName.Exists)
                    {
                        return base.CurrentDisplayName;
                    }
                }
                return Resources.RegistrationFormName;
            }
        }

        #endregion Вспомогательные свойства

        #region Поля

        IContainer components;
        FUIS.Action _ActionRegistration = null;
        Dravodor.FUIS.Action _ActionSeparator = null;
        /// <summary>
        /// Shared by the action handler and UseDateAndNumberDuringRegistration. Whichever runs
        /// first creates it with the ObjectHolder of that moment.
        /// </summary>
        RegistrationDefferedSaver _RegistrationDefferedSaver = null;

        #endregion Поля
    }
}
