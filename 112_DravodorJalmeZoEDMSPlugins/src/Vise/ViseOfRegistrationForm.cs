/*
 * Turns the vise base form into a registration vise. The executor grid is swapped for a single
 * reference editor (_Recorder) that holds the registrar. That registrar is kept on a separate
 * registration route point, which is opened through the form's PointRegistration link or created
 * under NextRoutePoints. Load reads the point's executor into the editor and records it as a
 * baseline that Dirty compares against, and SaveCompleted and Shutdown reset it. Save writes
 * author, registrar, task type and content to the point only when they differ. A newly created
 * point is linked back to the form's object after its first successful server save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
using OID = DS.OID;


namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
	/// <summary>
	/// Summary description for ViseOfRegistrationForm.
	/// </summary>
    internal class ViseOfRegistrationForm : ViseBaseForm
    {
        /// <summary>
        /// Form settings instance, created with the form.
        /// </summary>
        private Settings _Settings = new Settings();
        /// <summary>
        /// Backing field of RegistrationPointObject: the opened or created registration point.
        /// Shutdown releases it.
        /// </summary>
        private IObjectHolder _RegistrationPointObject;

        private IContainer components;

        private ObjectReferenceValueEditorControl _Recorder;
        private ObjectDescriptorGetter _UserGetter;
        /// <summary>
        /// OID read from the point at load time, or Unspecified when the point has no executor.
        /// Dirty compares the editor's current value against it, and SaveCompleted moves it to the
        /// saved value.
        /// </summary>
        private OID _RecorderInitialValueOID; // Значение исполнителя при начальной загрузке. Нужно для того чтобы понять, установлен ли флаг Dirty

        public ViseOfRegistrationForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The registrar editor takes the executor grid's position and width inside the same
            // group box. The grid is hidden but keeps its columns, and the anchor lets the editor
            // stretch with the box's width.
            _Recorder = new ObjectReferenceValueEditorControl();
            _Recorder.Location = _ExecutorsContainerControl.Location;
            _Recorder.Width = _ExecutorsContainerControl.Width;
            _GroupBoxExecutors.Controls.Add(_Recorder);
            _ExecutorsContainerControl.Visible = false;
            _Recorder.Visible = true;
            _Recorder.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

            // The executors group label now names the registrar, and the content field is shown on
            // this form.
            ExecutorsLabel = Resource.ViseOfRegistrationForm_LabelRegistratorText;

            ShowContent = true;
        }

        #region Properties

        /// <summary>
        /// Uses the base display name only when the object already has a DisplayName property;
        /// otherwise it shows the registration form name, for example on a new object.
        /// </summary>
        protected override string CurrentDisplayName
        {
            get
            {
                if (ObjectHolder != null && ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists)
                    return base.CurrentDisplayName;

                return Resource.ViseOfRegistrationFormName;
            }
        }

        protected override string FormUniqueName
        {
            get { return ViseOfRegistrationFormInfo.UniqueName; }
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resource.ViseOfRegistrationFormName;
            }
        }

        protected override string CreationFormText
        {
            get
            {
                return Resource.ViseOfRegistrationFormName;
            }
        }

        #endregion

        #region Methods

        #region Question at the point close

        /// <summary>
        /// Yes/No confirmation asked before the registration point is closed; the caller acts on
        /// the returned DialogResult.
        /// </summary>
        protected override DialogResult QueryClosePoint()
        {
            return MessageBox.Show(Resource.ViseOfRegistrationForm_CloseApprovalQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        #endregion

        #region InitializeActionsButtons

        /// <summary>
        /// After the base setup, the close action and both notify actions get registration-specific
        /// texts; the notify actions use the same string for text and description. The grid's add,
        /// edit and delete actions are hidden, because the registrar is chosen in the single editor
        /// instead.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            RenameAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, Resource.ViseOfRegistrationForm_ActionCloseText, Resource.ViseOfRegistrationForm_ActionCloseDescription);
            RenameAction(Routes.ActionNames.ActionNotifyStepClosed, Resource.ActionNotifyStepClosedTextForViseOfRegistration, Resource.ActionNotifyStepClosedTextForViseOfRegistration);
            RenameAction(Routes.ActionNames.ActionNotifyPointClosed, Resource.ActionNotifyPointClosedTextForViseOfRegistration, Resource.ActionNotifyPointClosedTextForViseOfRegistration);
            IAction actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
            if (actionAdd != null) actionAdd.Visible = false;
            IAction actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
            if (actionEdit != null) actionEdit.Visible = false;
            IAction actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
            if (actionDelete != null) actionDelete.Visible = false;
        }

        #endregion

        #region UpdateActionsButtons

        /// <summary>
        /// The add, edit and delete actions are hidden again after every base update, so they end
        /// up hidden whatever that update set.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            IAction actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
            if (actionAdd != null) actionAdd.Visible = false;
            IAction actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
            if (actionEdit != null) actionEdit.Visible = false;
            IAction actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
            if (actionDelete != null) actionDelete.Visible = false;
        }

        /// <summary>
        /// Returns null while there is no action manager, so the callers' null checks also cover a
        /// form that has no actions yet.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null) return null;
            return _ActionManager.FindAction(name);
        }

        #endregion

        #region Read-only

        /// <summary>
        /// The base state is applied first. The registrar can be edited only when editing is
        /// enabled and the point is not active; for example enabled=true with IsPointActive=true
        /// leaves the editor read-only.
        /// </summary>
        protected override void UpdateReadOnlyState(bool enabled)
        {
            base.UpdateReadOnlyState(enabled);


            if (enabled && IsPointActive)
                enabled = false;

            _Recorder.ReadOnly = !enabled;
        }

        #endregion

        #region Validate

        /// <summary>
        /// The registrar is checked only when an author is set. Without an author the base result
        /// is returned as it is.
        /// </summary>
        protected override bool ValidateControlsValues()
        {
            bool isValid = base.ValidateControlsValues();

            if (_Author.Value == null)
                return isValid;

            // A missing registrar makes the form invalid even if the base checks passed. The
            // negative padding of 64 pixels draws the error icon over the editor's right part
            // instead of beside it.
            if (_Recorder.Value == null)
            {
                _ErrorProvider.SetIconPadding(_Recorder, -64);
                _ErrorProvider.SetError(_Recorder, Resource.FieldRegistratorIsRequired);
                return false;
            }
            // An empty string removes any earlier error icon from the editor.
            _ErrorProvider.SetError(_Recorder, string.Empty);
            return isValid;
        }

        #endregion

        #region Load

        /// <summary>
        /// Reading RegistrationPointObject here opens the linked point, or creates a new one, so
        /// the point exists from the first load on. The editor and the dirty baseline both receive
        /// the point's executor OID.
        /// </summary>
        protected override void LoadControlsValues()
        {
            base.LoadControlsValues();

            if (RegistrationPointObject[RoutePoint.Attributes.Executor.Tag].Exists)
            {
                _Recorder.Value = _RecorderInitialValueOID = RegistrationPointObject[RoutePoint.Attributes.Executor.Tag].OID;
            }
            else
            {
                _RecorderInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            // Value changes in the editor are turned into DirtyChanged notifications by
            // _Recorder_OnValueChanged.
            _Recorder.OnValueChanged += new EventHandler(_Recorder_OnValueChanged);

            // Автор (регистратор)
            if (IsNew && _Author.Value == null)
                _Author.Value = ObjectHolder.Session.ActAsUserOID;
        }

        #endregion

        /// <summary>
        /// A null editor value counts as Unspecified, matching the baseline used when the point has
        /// no executor. For example, a point without an executor whose editor is still empty is not
        /// dirty on account of the registrar, but picking a user makes Dirty true.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                OID registratorOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (_Recorder.Value != null)
                    registratorOID = (OID)_Recorder.Value;

                return base.Dirty || !OID.Equals(registratorOID, _RecorderInitialValueOID);
            }
        }

        /// <summary>
        /// Lets listeners re-read Dirty, which now includes the registrar comparison.
        /// </summary>
        private void _Recorder_OnValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The saved registrar becomes the new baseline, so Dirty no longer reports it as changed
        /// after a successful save.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _RecorderInitialValueOID = _Recorder.Value != null ? (OID)_Recorder.Value : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }

        #region InitializeControls

        /// <summary>
        /// Binds the editor to the Executor attribute of the form's category, gives it the form
        /// manager, and sets its user group to Groups.Registers.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            _Recorder.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Executor.Tag];
            _Recorder.FormManager = FormManager;
            _Recorder.UserGroup = Groups.Registers;
        }

        #endregion

        /// <summary>
        /// Looks up the registration category by OID on every read and returns the first result;
        /// nothing is cached.
        /// </summary>
        protected override ICategoryDescriptionHolder ContainedExecutionPointCategory
        {
            get { return Session.CategoriesManager.GetCategories(new OID[]{Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration.Category.OID})[0]; }
        }

        #region Initializing columns of container
        /// <summary>
        /// Columns go on the hidden executor grid and are added only while it has none: category,
        /// then the executor column shown under the signature executor caption and filling width,
        /// then the deadline.
        /// </summary>
        protected override void InitColumns()
        {
            if (ObjectHolder == null) return;
            ICategoryDescriptionHolder regCategory = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration.Category.OID })[0];
            if (regCategory == null)
                return;
           
            if (_ExecutorsContainerControl.Columns.Count == 0)
            {
                this._ExecutorsContainerControl.Columns.Add(regCategory["Category"]);

                IDataGridViewFieldSettings registratorControl = this._ExecutorsContainerControl.Columns.Add(regCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
                registratorControl.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                registratorControl.DisplayName = Resource.ViseOfSignatureForm_ExecutorOfSignature;

                this._ExecutorsContainerControl.Columns.Add(regCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }
        #endregion

        #region SaveRoutine

        /// <summary>
        /// Skips point updates when no registrar is chosen or no point is available. The base save
        /// has already run at that point.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if (_Recorder.Value == null || RegistrationPointObject == null)
                return;

            // Проверим, затрагивались ли поля точки регистрации.
            IObjectPropertyHolder authorProperty = RegistrationPointObject[RoutePoint.Attributes.Author.Tag];
            IObjectPropertyHolder executorProperty = RegistrationPointObject[RoutePoint.Attributes.Executor.Tag];
            IObjectPropertyHolder contentProperty = RegistrationPointObject[Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag];


            // The point is written and saved only when its author, executor or document-content
            // field is missing, or differs from the form's author, registrar or content text. This
            // avoids a SaveChanges call when nothing changed.
            if (!executorProperty.Exists || !authorProperty.Exists || !contentProperty.Exists 
                || !OID.Equals(executorProperty.OID, (OID)_Recorder.Value) 
                || !OID.Equals(authorProperty.OID, (OID)_Author.Value) 
                || !string.Equals(contentProperty.StringValue, _TextBoxContent.Text))

            {
                RegistrationPointObject[RoutePoint.Attributes.Author.Tag].Value = (OID)_Author.Value;
                RegistrationPointObject[RoutePoint.Attributes.Executor.Tag].Value = (OID)_Recorder.Value;
                // The point is marked as a registration task.
                RegistrationPointObject[PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE].Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Registration;

                // Поле Документ использовать в качестве содержимого задания
                IObjectPropertyHolder resolutionContent = ObjectHolder[Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag];
                // The point's content is the form object's document content when that exists.
                // Otherwise it is the resource text formatted with the author's displayed value.
                if (resolutionContent != null && resolutionContent.Exists)
                    RegistrationPointObject[RoutePoint.Attributes.Content.Tag].StringValue = resolutionContent.StringValue;
                else
                    RegistrationPointObject[RoutePoint.Attributes.Content.Tag].Value = string.Format(Resource.DocumentOnRegestrationBy, _Author.FormattedValue);


                RegistrationPointObject.SaveChanges();
            }

            // Route points are validated only for a point that already exists on the server and
            // only when a linked document and a route object are present.
            if (!RegistrationPointObject.IsNew)
            {
                if (LinkedDocument.HasValue && RouteObject != null && RegistrationPointObject != null)
                    RouteManager.Obj.ValidatePoints(RouteObject.Id, LinkedDocument.Value, new OID[] { RegistrationPointObject.Id });
            }
        }

        #endregion

        /// <summary>
        /// After the base activation, the editor gets a descriptor getter built on the session's
        /// external module manager, plus the department-aware hook run before its selection form
        /// opens.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _UserGetter = new ObjectDescriptorGetter(Session.ExternalModuleManager);
            _Recorder.ObjectDescriptorsGetter = _UserGetter;
            _Recorder.OnBeforeSelectionFormShow += new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
        }

        /// <summary>
        /// The removal uses a new delegate for the same method, which matches the one added in
        /// ActivateRoutine because delegates compare by target and method. The descriptor getter
        /// and the point holder go through Disposable.TryDisposeAndClear, and the baseline returns
        /// to Unspecified.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            _Recorder.OnBeforeSelectionFormShow -= new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
            Disposable.TryDisposeAndClear<ObjectDescriptorGetter>(ref _UserGetter);
            Disposable.TryDisposeAndClear<IObjectHolder>(ref _RegistrationPointObject);
            _RecorderInitialValueOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The first successful read decides the point and caches it. An existing object with a
        /// PointRegistration link opens that linked point. A new object, or one without the link,
        /// gets a fresh registration-category point created under NextRoutePoints, and AfterSave is
        /// hooked to add the link later.
        /// </summary>
        private IObjectHolder RegistrationPointObject
        {
            get
            {
                if (null != _RegistrationPointObject)
                    return _RegistrationPointObject;

                if (!IsNew && ObjectHolder[PropertyTags.Approval.ViseOfRegistration.PointRegistration].Exists)
                {
                    _RegistrationPointObject = ObjectHolder[PropertyTags.Approval.ViseOfRegistration.PointRegistration].OpenObject();
                    return _RegistrationPointObject;
                }
                
                _RegistrationPointObject = ObjectHolder.CreateObject(ObjectHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag],
                    ObjectHolder.Session.CategoriesManager.GetCategories(new OID[]{Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration.Category.OID})[0]);

                _RegistrationPointObject.AfterSave += new AfterSaveObjectHolderEventHandler(_RegistrationPointObject_AfterSave);
                return _RegistrationPointObject;
            }
        }

        /// <summary>
        /// Acts only on a successful save to the server. It then unhooks itself so the link is
        /// added once, and records the point as a PointRegistration child of the form's object,
        /// which lets later loads open it through that link.
        /// </summary>
        private void _RegistrationPointObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (e.Succeeded && e.SavingToServer)
            {
                _RegistrationPointObject.AfterSave -= new AfterSaveObjectHolderEventHandler(_RegistrationPointObject_AfterSave);
                // Если после сохранения на сервере, устанавливаем связь между родителем и 
                // точкой регистрации атрибутом Согласование - запись
                ObjectHolder.Session.ObjectDataManager.AddChild(ObjectHolder.Id, PropertyTags.Approval.ViseOfRegistration.PointRegistration, _RegistrationPointObject.Id);
            }
        }

        #endregion

        /// <summary>
        /// Agree and disagree texts come from registration-specific resources.
        /// </summary>
        protected override string ApprovalAgreementText_Agree
        {
            get { return Resource.ViseOfRegistrationForm_AgreementText_Agree; }
        }

        protected override string ApprovalAgreementText_NotAgree
        {
            get { return Resource.ViseOfRegistrationForm_AgreementText_NotAgree; }
        }

        #region Actions

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary>
        /// Designer components are released only on explicit disposal, and the base form then
        /// disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
