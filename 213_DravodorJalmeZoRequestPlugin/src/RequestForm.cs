/*
 * Edits a request object: author employee, the author's department, request type, date, note and
 * state. Activation binds the editors to the category's attributes, subscribes handlers and loads
 * values; each edit is passed to the holder through ProcessValueChanged. After a successful server
 * save, the report templates listed on the request type are rendered into the attachments tab and
 * saved again. The "at work" action saves the request, signs it, prepares and starts its routes in
 * one transaction, signs each returned object, then refreshes the form. The form becomes read-only
 * once the State attribute holds anything other than the New state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.Request;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.Data.Cache;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS.ErrorUI;
using Action = Dravodor.FUIS.Action;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using RequestAttributes = Dravodor.JalmeZo.ExternalModules.Request.Schema.Request.Attributes;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using SystemWaitCursor = Dravodor.FUIS.SystemWaitCursor;
using IAction = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction;
using ITransaction = Dravodor.JalmeZo.ApplicationServer.ITransaction;

namespace Dravodor.JalmeZo.Request.Plugin
{
    /// <summary>
    /// Форма для системного объекта <see cref="RequestHelper.ObjectCategoryOID">Заявка</see>.
    /// </summary>
    public class RequestForm : BasePropertiesControl
    {
        /// <summary>
        /// Kept so InitializeActionsButtons can append it as a divider ahead of the at-work action.
        /// </summary>
        private Action _ActionSeparator;
        /// <summary>
        /// Inplace form of the routes tab, set by _FindRoutesForm and cleared in Shutdown; null
        /// when the container has no routes tab.
        /// </summary>
        private IRoutesInplaceForm _RoutesForm;
        /// <summary>
        /// View of the attachments tab, taken in InstallInContainerComplete; every attachments path
        /// checks it for null, since the container may not hold that tab.
        /// </summary>
        private IInplaceFormView _AttachmentsInplaceFormView;
        /// <summary>
        /// Set by _QuietActivationAttachments so that AttachmentsCount trusts the tab's live list
        /// even when the user never opened the tab; reset in Shutdown.
        /// </summary>
        private bool _AttachmentsFormIsQuietActived;
        /// <summary>
        /// Starts as a bare Action, so UpdateActionsButtons has an object to set Enabled on even
        /// before InitializeActionsButtons replaces it with the configured toolbar action.
        /// </summary>
        private Action _ActionAtWork = new Action();
        /// <summary>
        /// Department of the chosen employee, written by the FromEmployee value-changed handler;
        /// Unspecified until an employee with a department is picked.
        /// </summary>
        private OID _EmployeeDepartmentOID = OIDHelper.Unspecified;

        /// <summary>
        /// CTOR
        /// </summary>
        public RequestForm()
        {
            // The designer must create _PictureBox before its image can be assigned.
            InitializeComponent();
            _PictureBox.Image = Resources.image_Request;
        }

        #region Overrides

        /// <inheritdoc />
        protected override bool IsReportingAvalible
        {
            // Reporting is turned off for this form.
            get { return false; }
        }

        #region Выбор уникального имени

        /// <inheritdoc />
        protected override string FormUniqueName
        {
            get { return RequestFormInfo.UniqueName; }
        }
        /// <inheritdoc />
        protected override string CreationFormText
        {
            get { return Resources.RequestFormName; }
        }

        #endregion

        #region Маршруты

        /// <summary>
        /// Добавляет обработчик событий на изменение состояния активности закладки Маршруты
        /// </summary>
        private void _FindRoutesForm()
        {
            // When the container is not yet set, nothing is hooked and _RoutesForm stays null, so
            // the activation handler below does nothing.
            if (InplaceFormCollectionContainer != null)
            {
                IInplaceFormView routesFormView = InplaceFormCollectionContainer.GetFormView(
                    RouteInplaceForm3.UniqName);

                if (routesFormView != null)
                {
                    // The handler runs on every activation of the routes tab, not only the first.
                    // The next line uses a direct cast, unlike the as-casts used for the
                    // attachments tab.
                    routesFormView.OnInplaceFormActivated += routesFormView_OnInplaceFormActivated;
                    _RoutesForm = (IRoutesInplaceForm)routesFormView.InplaceForm;
                }
            }
        }


        /// <summary>
        /// Скрывает действие отправки документа по маршруту при активации закладки Маршруты
        /// </summary>
        private void routesFormView_OnInplaceFormActivated()
        {
            // Nothing happens if the routes form was never found or if its action manager has no
            // send-on-route action.
            if (_RoutesForm != null)
            {
                IAction actionSend = _RoutesForm.ActionManager.FindAction(
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionSendDocumentOnRoute);

                if (actionSend != null)
                {
                    actionSend.Visible = false;
                }
            }
        }

        #endregion

        #region Инициализация

        /// <inheritdoc />
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            // _FindRoutesForm needs InplaceFormCollectionContainer, so it runs after base.Init has
            // done its work.
            base.Init(objectHolder, objectSite, creation);
            _FindRoutesForm();
        }

        /// <summary>
        /// Добавляет обработчик на событие сохранения объекта.
        /// </summary>
        private void _AdviseOnSave()
        {
            // Paired with _UnadviseOnSave; ActivateRoutine calls both in a row so that only one
            // subscription exists.
            ObjectHolder.AfterSave += ObjectHolder_AfterSave;
        }
        /// <summary>
        /// Убирает обработчик на событие сохранения объекта.
        /// </summary>
        private void _UnadviseOnSave()
        {
            ObjectHolder.AfterSave -= ObjectHolder_AfterSave;
        }

        /// <summary>
        /// Вызывается после сохранения объекта.
        /// </summary>
        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Templates are generated only after a save that reached the server and succeeded;
            // local or failed saves are ignored.
            if (e.SavingToServer && e.Succeeded)
            {
                // The handler unsubscribes before the nested SaveChanges, so that save does not
                // call this handler again and repeat template generation. The finally block
                // subscribes it again even if template rendering or the save throws.
                _UnadviseOnSave();
                try
                {
                    _AddDocumentTemplate();
                    ObjectHolder.SaveChanges();
                }
                finally
                {
                    _AdviseOnSave();
                }
            }
        }

        #region Активация

        /// <inheritdoc />
        protected override void ActivateRoutine()
        {
            // Order matters: editors are bound to attributes first, then handlers are subscribed,
            // then values are loaded. _ReloadData never writes the department box itself; that box
            // is filled by the FromEmployee value-changed handler subscribed just before.
            base.ActivateRoutine();
            _InitializeContols();
            _AdviceOnEvents();
            _ReloadData();
            _UpdateContolState();

            // A new request gets the session's UTC time converted to local time, and the user the
            // session acts as as its author; both go through the change handlers into the holder.
            if (IsNew)
            {
                _DateTimePicker_Date.Value = ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                _ObjectReferenceValueEditorControl_FromEmployee.Value = ObjectHolder.Session.ActAsUserOID;
            }

            TypicalTextResolver.AppendTextBox(_TextBox_Note, TypicalText.Groups.Request.OID);
            // Clears error icons that validation inside the change handlers may have set while
            // values were loading.
            _ErrorProvider.Clear();
            // Removing a handler that is not subscribed does nothing for a standard event, so
            // unsubscribing then subscribing leaves exactly one AfterSave handler across repeated
            // activations.
            _UnadviseOnSave();
            _AdviseOnSave();
        }

        /// <summary>
        /// Returns -1 when the count is unknown. If the attachments tab was opened or quietly
        /// activated, the tab's live list is counted; otherwise the OIDs in the holder's
        /// attachments property are counted. For example, with the tab never opened and two stored
        /// OIDs the result is 2. A tab whose form is not an IAttachmentInplaceForm gives -1 with no
        /// fallback.
        /// </summary>
        private int AttachmentsCount
        {
            get
            {
                int count = -1;

                if (_AttachmentsInplaceFormView != null)
                {
                    if (_AttachmentsInplaceFormView.WasActivated || _AttachmentsFormIsQuietActived)
                    {
                        var attachmentsForm = _AttachmentsInplaceFormView.InplaceForm as IAttachmentInplaceForm;

                        #region CheckNull

                        if (attachmentsForm == null)
                            return count;

                        #endregion

                        count = attachmentsForm.AttachmentContainerView.Attachments.Count;
                        return count;
                    }
                }

                if (ObjectHolder != null)
                {
                    // The property holder is read only when Exists is true; a missing property
                    // leaves the count at -1.
                    IObjectPropertyHolder attachProp = ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS];

                    if (attachProp.Exists)
                        count = attachProp.OIDs.Length;
                }

                return count;
            }
        }

        #endregion

        #endregion

        #region Обработка сохранения
        #region ReadOnly

        /// <summary>
        /// Устанавливает или получает признак возможности редактирования.
        /// Если при запуске плагина объект находится не в состоянии "Новая" - 
        /// запрещается его редактировать.
        /// </summary>
        public bool ReadOnly
        {
            // The note box's ReadOnly is the single stored flag; the setter copies it to the other
            // editors.
            get { return _TextBox_Note.ReadOnly; }
            set
            {
                // An unchanged value returns early, so the other editors are not touched again.
                if (_TextBox_Note.ReadOnly == value)
                    return;

                _TextBox_Note.ReadOnly = value;

                _ObjectReferenceValueEditorControl_FromEmployee.ReadOnly = value;
                _ObjectReferenceValueEditorControl_Type.ReadOnly = value;
                // DateTimePicker has no ReadOnly property, so Enabled is set to the inverse of the
                // flag.
                _DateTimePicker_Date.Enabled = !value;
            }
        }
        #endregion
        /// <summary>
        /// Editable when State is absent (as on a new object) or equals the New state; any other
        /// state makes the form read-only.
        /// </summary>
        void _UpdateContolState()
        {
            bool readOnly = false;

            IObjectPropertyHolder stateHolder = ObjectHolder[RequestAttributes.State.Tag];
            if (stateHolder.Exists && !OIDHelper.Equals(stateHolder.OID, RequestState.Objects.NewOID))
            {
                readOnly = true;
            }

            ReadOnly = readOnly;

        }

        #region Группа файлов

        /// <inheritdoc />
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            // The attachments view is looked up once the form sits in its container;
            // InplaceFormCollectionContainer is used here without a null check.
            base.InstallInContainerComplete(inplaceFormView);

            _AttachmentsInplaceFormView =
                InplaceFormCollectionContainer.GetFormView(AttachmentsInplaceForm.UniqName);
        }

        #region Таблица объекта на вкладку групп файлов

        /// <inheritdoc />
        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            // Applies the current ReadOnly value, which only _UpdateContolState recomputes from
            // the object's state.
            _UpdateAttachmentsState();
        }

        /// <summary>
        /// Обрабатывает смену объекта, который пришел из вызова
        /// <see cref="LoadObject(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder,Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder,Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite)">метода</see>.
        /// </summary>
        private void _UpdateAttachmentsState()
        {
            // Does nothing when there is no attachments tab or when its form does not implement
            // IAttachmentInplaceForm; unlike _UpdateAttacmentState it does not activate the tab.
            if (_AttachmentsInplaceFormView != null)
            {
                IAttachmentInplaceForm attachmentsForm = _AttachmentsInplaceFormView.InplaceForm as IAttachmentInplaceForm;

                if (attachmentsForm != null)
                {
                    attachmentsForm.ReadOnly = ReadOnly;
                }
            }
        }

        #endregion

        #endregion

        #region Визуальная панель инструментов

        /// <inheritdoc />
        protected override void InitializeActionsButtons()
        {
            // The separator and the at-work action are appended before
            // base.InitializeActionsButtons adds its own actions.
            _ActionSeparator = ActionSeparator;
            _ActionManager.AppendAction(_ActionSeparator);

            _ActionAtWork = new Action
                                {
                                    Name = ActionNames.ActionAtWork,
                                    Description = Resources.ActionAtWorkCaption,
                                    Image = Resources.image_Request_InWork_16,
                                    Text = Resources.ActionAtWorkCaption
                                };
            // Performing the action runs _DoWork through _ActionInWork_Perform.
            _ActionAtWork.Perform += _ActionInWork_Perform;

            _ActionManager.AppendAction(_ActionAtWork);

            base.InitializeActionsButtons();
        }

        /// <summary>
        /// Запустить на обработку
        /// </summary>
        private void _ActionInWork_Perform(object sender, EventArgs e)
        {
            _DoWork();
        }

        /// <summary>
        /// Запустить на обработку
        /// </summary>
        private void _DoWork()
        {
            // Проверить можно ли выполнить сохранение данных
            if (!CanSave)
                return;

            // The action is disabled while the work runs; the outer finally calls
            // UpdateActionsButtons, which recomputes its state instead of restoring the old value.
            if (_ActionAtWork != null)
                _ActionAtWork.Enabled = false;
            try
            {
                IJalmeZoSession session = ObjectHolder.Session;

                try
                {
                    // The wait cursor covers the whole sequence and is disposed on every exit,
                    // including the early return after a failed save.
                    using (SystemWaitCursor wCursor = new SystemWaitCursor())
                    {
                        // Progress is shown over the context window's form when the context form
                        // is an IWindowForm; otherwise over this control's ParentForm.
                        Form parentForm;
                        if (ViewSite.ContextForm != null)
                        {
                            var contextWin = ViewSite.ContextForm as IWindowForm;
                            if (contextWin != null)
                                parentForm = contextWin.Form;
                            else
                                parentForm = ParentForm;
                        }
                        else
                            parentForm = ParentForm;

                        // The object is saved before anything is signed; a Failed status ends the
                        // work with nothing signed or started, and the outer finally still
                        // refreshes the buttons.
                        if (ObjectSite.SaveObject() == ActionStatus.Failed)
                            return;

                        // The progress window is disposed when this block ends or throws.
                        using (ProgressHelper progress = new ProgressHelper(parentForm))
                        {
                            progress.ShowProgress();

                            progress.ProgressString = Resources.SigningRequest;
                            IManager digitalSignatureManager = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign.Manager(session); // the manager BusinessLogicManager.DigitalSignatureManager makes, which 036's IBusinessLogicManager does not list
                            // The request object itself is signed before its routes are prepared.
                            digitalSignatureManager.Sign(ObjectHolder, OIDHelper.Unspecified, false);

                            // The holder is created from a name and the interface's full type
                            // name, and is disposed after the transaction block.
                            using (
                                InterfaceHolder<IRequestsManagement> requestsManagement =
                                    new InterfaceHolder<IRequestsManagement>(
                                        "Requests",
                                        typeof (IRequestsManagement).FullName))
                            {
                                // The session is set before Interface is used by the calls below.
                                requestsManagement.Session = session;
                                // Route preparation, start and route signing share this
                                // transaction. If an exception occurs before Commit, the using
                                // block ends with no commit.
                                using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
                                {
                                    progress.ProgressString = Resources.PreparationOfTheRoute;
                                    OID[] informedUsersIds;
                                    // Routes must be prepared before StartRequest. The out array
                                    // holds the IDs of the objects to sign afterwards.
                                    requestsManagement.Interface.PrepareRequestRoutes(ObjectHolder.Id, out informedUsersIds);
                                    progress.ProgressString = Resources.StartingRequest;
                                    requestsManagement.Interface.StartRequest(ObjectHolder.Id);

                                    // Подписать все объекты маршрутов
                                    progress.ProgressString = Resources.SignApprovalPoints;
                                    // A null array means there is nothing more to sign; each
                                    // object is opened, signed and disposed in turn.
                                    if (informedUsersIds != null)
                                    {
                                        for (int i = 0; i < informedUsersIds.Length; i++)
                                        {
                                            using (
                                                IObjectHolder route =
                                                    session.OpenObject(informedUsersIds[i]))
                                            {
                                                digitalSignatureManager.Sign(route, OIDHelper.Unspecified, false);
                                            }
                                        }
                                    }

                                    progress.ProgressString = Resources.CompletionTransaction;
                                    // Commit runs only when BeginTransactionIfNotExist returned a
                                    // transaction object.
                                    if (transaction != null)
                                        transaction.Commit();
                                }
                            }

                            progress.ProgressString = Resources.LoadingInformationAboutTheRoute;

                            // Сбрасываем закешированное состояние заявки
                            session.CacheManager.ResetProperties(ObjectHolder.Id, RequestAttributes.State.Tag);

                            // The routes tab is shown first; SaveCompleted then refreshes fields,
                            // buttons and read-only state.
                            _ActivateRouteForm();
                            SaveCompleted();
                        }
                    }
                }
                catch (CryptographyException exception)
                {
                    // The message is shown only when the status lacks the DisplayingNotRequired
                    // flag; the bit test keeps any other flags out of the decision.
                    if ((exception.Status & ExceptionStatus.DisplayingNotRequired) == 0)
                        ExceptionForm.ShowException(exception.Message, exception.ToString(),
                            Resources.RequestFormName);
                }
                catch (RequestException exception)
                {
                    // Request errors show their own message directly.
                    ExceptionForm.ShowException(exception.Message, exception.ToString(), Resources.RequestFormName);
                }
                catch (Exception catchedEx)
                {
                    // Other exceptions get a message built by ExceptionHelper with the session;
                    // the full exception text goes to the details.
                    string message = ExceptionHelper.GetExceptionMessage(catchedEx, ObjectHolder.Session);
                    ExceptionForm.ShowException(message, catchedEx.ToString(),
                                                Resources.RequestFormName);
                }
            }
            finally
            {
                // Runs after success, after the early return and after any caught exception.
                UpdateActionsButtons();
            }
        }

        #endregion

        #region Обработка сохранения формы
        /// <inheritdoc />
        public override void SaveCompleted()
        {
            // After a save, values are reloaded from the holder, then buttons, read-only state and
            // the attachments tab are refreshed.
            base.SaveCompleted();
            
            _ReloadData();
            UpdateActionsButtons();
            _UpdateContolState();
            _UpdateAttacmentState(ReadOnly);
        }

        private void _UpdateAttacmentState(bool readOnly)
        {
            if (_AttachmentsInplaceFormView != null)
            {
                IAttachmentInplaceForm attachmentsForm = _AttachmentsInplaceFormView.InplaceForm as IAttachmentInplaceForm;

                if (attachmentsForm == null)
                    return;

                // The tab is activated quietly before its ReadOnly is set, so the flag also
                // reaches a tab the user never opened.
                _QuietActivationAttachments();
                attachmentsForm.ReadOnly = readOnly;
            }
        }
        #endregion

        #region Методы для связи с плагином групп файлов

        /// <summary>
        /// Добавляет выбранные файлы к заявке
        /// </summary>
        /// <param name="attaches">Контейнер вложений к данным документов в котором будут добавляться файлы</param>
        /// <param name="fileNames">Имена добавляемых файлов</param>
        private void _AttachNewFiles(IAttachmentsCollection attaches, string[] fileNames)
        {
            // A null or empty array adds nothing.
            if (fileNames == null || fileNames.Length < 1)
                return;

            IAttachment req;

            foreach (string item in fileNames)
            {
                // Each file is added and saved at once, one by one; an exception stops the rest
                // and reaches the caller's catch.
                req = attaches.Add(item, true);
                req.Save();
            }
        }

        /// <summary>
        /// Renders one template into a file. When attachForUpdate is given, its content is written
        /// to a temp file that becomes the report's source, and the attachment is saved again
        /// afterwards. Otherwise the produced files are added as new attachments. Exceptions are
        /// shown and not rethrown, so the caller's loop goes on with the next template.
        /// </summary>
        private void _InsertAttachmentFromTemplate(OID templateID, IAttachmentsCollection attaches,
                                                   IAttachment attachForUpdate)
        {
            try
            {
                IReportViewerHelper report = ViewSite.BusinessLogic.CreateReportViewer(ObjectHolder.Session);

                // SaveToFile mode makes DoReport leave its output in ReportFiles instead of
                // showing it.
                report.ReportMode = ReportModeEnum.SaveToFile;
                report.ReportTemplateOID = templateID;
                report.SourceDataObject = ObjectHolder;
                report.ParentForm = this;

                IJalmeZoSession session = ObjectHolder.Session;

                string tempFileName = null;

                if (attachForUpdate != null)
                {
                    tempFileName = attachForUpdate.CreateFileInTempDirectory();
                    report.SourceReportFiles = new[] {tempFileName};
                }

                report.DoReport();

                string[] reportFiles = report.ReportFiles;

                // The branch depends on the temp file name, not on attachForUpdate. If
                // CreateFileInTempDirectory returns null or an empty name, the report files are
                // attached as new attachments instead.
                if (!string.IsNullOrEmpty(tempFileName))
                    attachForUpdate.Save();
                else
                    _AttachNewFiles(attaches, reportFiles);
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, Text);
            }
        }

        /// <summary>
        /// Попытаться добавить шаблоны, указанные в типе заявки.
        /// </summary>
        private bool _AddDocumentTemplate()
        {
            // Returns false at the first missing piece: no type, an empty or unspecified type, no
            // templates on that type, no attachments tab, or a tab form of the wrong interface.
            IObjectPropertyHolder typeHolder = ObjectHolder[RequestAttributes.Type.Tag];
            if (!typeHolder.Exists)
                return false;

            OID typeOID = typeHolder.OID;
            if (OIDHelper.IsEmptyOrUnspecified(typeOID))
                return false;

            OID[] templateOIDs = RequestHelper.GetTemplatesFromType(ObjectHolder.Session, typeOID);
            if (templateOIDs == null || templateOIDs.Length < 1)
                return false;

            if (_AttachmentsInplaceFormView == null)
                return false;

            // Activated quietly so that the attachments list holds the stored attachments before
            // it is compared with the templates.
            _QuietActivationAttachments();
            IAttachmentInplaceForm attachmentInplaceForm = _AttachmentsInplaceFormView.InplaceForm as IAttachmentInplaceForm;

            if (attachmentInplaceForm == null)
                return false;

            IAttachmentsCollection attachments = attachmentInplaceForm.AttachmentContainerView.Attachments;
            // Keys are upper-cased LongFileName values, so matching ignores case. With duplicates,
            // the indexer keeps the last attachment; for example "Plan.doc" then "PLAN.DOC" leaves
            // the second.
            Dictionary<string, IAttachment> dictionary = new Dictionary<string, IAttachment>();
            for (int i = 0; i < attachments.Count; i++)
            {
                IAttachment attachment = attachments[i];
                string longFileName = attachment.LongFileName.ToUpper();

                dictionary[longFileName] = attachment;
            }

            for (int i = 0; i < templateOIDs.Length; i++)
            {
                OID templateOID = templateOIDs[i];

                string reportName = null;
                using (IObjectHolder template = ObjectHolder.Session.OpenObject(templateOID))
                {
                    template.ReSetFetchedAttributes(ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord.Attributes.TemplateFileName.Tag);
                    // Only templates of the ReportWinWord category, or a category derived from it,
                    // supply a file name. For any other template reportName stays null, and a new
                    // attachment is always added.
                    if (template.Category.IsOrInheritedFrom(ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord.Category.OID))
                    {
                        IObjectPropertyHolder templateFileNameHolder =
                            template[ExternalModules.BusinessLogic.Reporting.Schema.ReportWinWord.Attributes
                                .TemplateFileName.Tag];
                        if (templateFileNameHolder.Exists)
                        {
                            reportName = templateFileNameHolder.StringValue.ToUpper();
                        }
                    }
                }

                IAttachment curAttachment = null;
                // A match needs the upper-cased TemplateFileName to equal an upper-cased
                // LongFileName; TryGetValue leaves curAttachment null when there is none.
                if (!string.IsNullOrEmpty(reportName))
                {
                    dictionary.TryGetValue(reportName, out curAttachment);
                }

                _InsertAttachmentFromTemplate(templateOIDs[i], attachments, curAttachment);
            }

            // The length was checked to be at least one above, so this line always returns true.
            return templateOIDs.Length != 0;
        }

        /// <summary>
        /// Does nothing without an attachments tab; otherwise it calls the base QuietActivation and
        /// records that in the flag read by AttachmentsCount.
        /// </summary>
        private void _QuietActivationAttachments()
        {
            if (_AttachmentsInplaceFormView == null)
                return;

            QuietActivation(_AttachmentsInplaceFormView);
            _AttachmentsFormIsQuietActived = true;
        }

        private void _ActivateRouteForm()
        {
            IInplaceFormView routeFormContainer;
            // Looks up the routes tab by its unique name and activates it only if it is found.
            FindInplaceForm<IWindowForm>(RouteInplaceForm3.UniqName, out routeFormContainer);

            if (routeFormContainer != null)
                routeFormContainer.Activate();
        }

        #endregion

        #endregion
        #region Обработка изменений

        #region Валидация

        /// <inheritdoc />
        public override bool CanSave
        {
            // Before activation the form reports true without validating or asking the base. Both
            // validators always run, with no short-circuit, so both error icons can show at once;
            // only then is base.CanSave consulted.
            get
            {
                if (!Activated)
                    return true;

                bool valid = true;
                _ErrorProvider.Clear();

                if (!_ValdateType())
                    valid = false;
                if (!_ValdateEmployee())
                    valid = false;

                return valid && base.CanSave;
            }
        }
        private bool _ValdateEmployee()
        {
            // Fails when Value is null or not an OID. Each branch sets one error and clears the
            // other, so at most one of the two icons shows.
            if (!(_ObjectReferenceValueEditorControl_FromEmployee.Value is OID))
            {
                _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_FromEmployee, Resources.NeedFillEmployee);
                _ErrorProvider.SetError(_TextBox_FromDepartment, string.Empty);
                return false;
            }

            // An empty department box means the chosen employee has no department (the handler
            // blanks it in that case), so the error is placed on the department box.
            if (string.IsNullOrEmpty(_TextBox_FromDepartment.Text))
            {
                _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_FromEmployee, string.Empty);
                _ErrorProvider.SetError(_TextBox_FromDepartment, Resources.EmployeeShallBeSupportedForDepartment);
                return false;
            }

            _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_FromEmployee, string.Empty);
            _ErrorProvider.SetError(_TextBox_FromDepartment, string.Empty);
            return true;
        }
        private bool _ValdateType()
        {
            // Same rule as for the employee: Value must be an OID, otherwise the type editor gets
            // the error.
            if (!(_ObjectReferenceValueEditorControl_Type.Value is OID))
            {
                _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_Type, Resources.NeedFillType);
                return false;
            }

            _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_Type, string.Empty);
            return true;
        }
        #endregion
        #region Перезагрузка

        /// <summary>
        /// Заполняет содержимое формы данными из Holder-а.
        /// </summary>
        private void _ReloadData()
        {
            // Each reference editor gets the holder's OID, or null when the attribute is absent.
            if (ObjectHolder[RequestAttributes.FromEmployee.Tag].Exists)
                _ObjectReferenceValueEditorControl_FromEmployee.Value =
                    ObjectHolder[RequestAttributes.FromEmployee.Tag].OID;
            else
                _ObjectReferenceValueEditorControl_FromEmployee.Value = null;

            if (ObjectHolder[RequestAttributes.Type.Tag].Exists)
                _ObjectReferenceValueEditorControl_Type.Value =
                    ObjectHolder[RequestAttributes.Type.Tag].OID;
            else
                _ObjectReferenceValueEditorControl_Type.Value = null;

            // An absent date leaves the picker as it is, for example the current time set for a
            // new object.
            if (ObjectHolder[RequestAttributes.Date.Tag].Exists)
                _DateTimePicker_Date.Value = ObjectHolder[RequestAttributes.Date.Tag].DateValue;

            _TextBox_Note.Text = _GetCurentStringValue(RequestAttributes.Note.Tag);

            
            // The state box shows the display name of the state object, or an empty string when
            // there is none.
            _TextBox_State.Text = _GetCurentStateValue();
        }
        #endregion

        #region Деинициализация контрола
        /// <inheritdoc />
        public override void Shutdown()
        {
            // References are dropped and handlers removed before base.Shutdown. _UnadviseOnSave
            // reads ObjectHolder, so it runs only while a holder exists.
            _AttachmentsInplaceFormView = null;
            _RoutesForm = null;
            _UnadviceFromEvents();
            _ErrorProvider.Clear();

            _AttachmentsFormIsQuietActived = false;
            if (ObjectHolder != null)
                _UnadviseOnSave();
            base.Shutdown();
        }
        #endregion

        #region Управление состоянием визуально панели действий

        /// <inheritdoc />
        protected override void UpdateActionsButtons()
        {
            // Enabled only when the form is editable and at least one attachment is known: an
            // AttachmentsCount of -1 (unknown) or 0 both disable it.
            base.UpdateActionsButtons();
            if (!ReadOnly)
            {
                _ActionAtWork.Enabled = AttachmentsCount > 0;
            }
            else
            {
                _ActionAtWork.Enabled = false;
            }
        }

        #endregion

        #region события

        /// <summary>
        /// Настройка контролов
        /// </summary>
        private void _InitializeContols()
        {
            // Binds each reference editor to its attribute description from the category; an
            // attribute the category lacks leaves that editor unbound.
            if (ObjectHolder == null)
                return;
            IAttributeDescriptionHolder attrHolder;

            attrHolder = ObjectHolder.Category[RequestAttributes.FromEmployee.Tag];
            if (attrHolder != null)
            {
                _ObjectReferenceValueEditorControl_FromEmployee.Attribute = attrHolder;
                _ObjectReferenceValueEditorControl_FromEmployee.FormManager = FormManager;
            }

            attrHolder = ObjectHolder.Category[RequestAttributes.Type.Tag];
            if (attrHolder != null)
            {
                _ObjectReferenceValueEditorControl_Type.Attribute = attrHolder;
                _ObjectReferenceValueEditorControl_Type.FormManager = FormManager;
            }
        }

        #region Добавление обработчиков событий
        /// <summary>
        /// Подключение обработчиков событий
        /// </summary>
        private void _AdviceOnEvents()
        {
            // These subscriptions must match the ones removed in _UnadviceFromEvents one for one;
            // Shutdown relies on that to detach the form.
            _ObjectReferenceValueEditorControl_FromEmployee.OnValueChanged += 
                _ObjectReferenceValueEditorControl_FromEmployee_OnValueChanged;

            _ObjectReferenceValueEditorControl_Type.OnValueChanging +=
                _ObjectReferenceValueEditorControl_Type_OnValueChanging;
            _ObjectReferenceValueEditorControl_Type.OnValueChanged +=
                _ObjectReferenceValueEditorControl_Type_OnValueChanged;

            _TextBox_Note.TextChanged += _TextBox_Note_TextChanged;

            _DateTimePicker_Date.ValueChanged += _DateTimePicker_Date_ValueChanged;

            _ObjectReferenceValueEditorControl_FromEmployee.OnBeforeSelectionFormShow +=
                _ObjectReferenceValueEditorControl_FromEmployee_OnBeforeSelectionFormShow;
        }
        /// <summary>
        /// Отключение обработчиков событий
        /// </summary>
        private void _UnadviceFromEvents()
        {
            _ObjectReferenceValueEditorControl_FromEmployee.OnValueChanged -= 
                _ObjectReferenceValueEditorControl_FromEmployee_OnValueChanged;

            _ObjectReferenceValueEditorControl_Type.OnValueChanging -=
                _ObjectReferenceValueEditorControl_Type_OnValueChanging;
            _ObjectReferenceValueEditorControl_Type.OnValueChanged -=
                _ObjectReferenceValueEditorControl_Type_OnValueChanged;
            
            _TextBox_Note.TextChanged -= _TextBox_Note_TextChanged;
            
            _DateTimePicker_Date.ValueChanged -= _DateTimePicker_Date_ValueChanged;

            _ObjectReferenceValueEditorControl_FromEmployee.OnBeforeSelectionFormShow -=
                _ObjectReferenceValueEditorControl_FromEmployee_OnBeforeSelectionFormShow;
        }
        #endregion

        /// <summary>
        /// Перед открытием окна выбора сотрудника, отключаю выбор подразделения рядом
        /// с сотрудником с помощью IUserDepartmentInplaceForm
        /// </summary>
        private void _ObjectReferenceValueEditorControl_FromEmployee_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            // Works only when the sender is the selection window. It finds the first inplace form
            // there that implements IUserDepartmentInplaceForm and turns off department selection,
            // so only an employee can be picked.
            IDefaultWindowForm defWnd = sender as IDefaultWindowForm;

            if (defWnd == null)
                return;

            IUserDepartmentInplaceForm userDepartmentInplaceForm = null;
            foreach (IInplaceFormView inplaceFormView in defWnd.InplaceFormCollectionContainer)
            {
                userDepartmentInplaceForm = inplaceFormView.InplaceForm as IUserDepartmentInplaceForm;

                if (userDepartmentInplaceForm != null)
                    break;
            }

            if (userDepartmentInplaceForm == null)
                return;

            userDepartmentInplaceForm.DepartamentSelect = false;
        }
    
        /// <summary>
        /// Ignored before activation, so loading values never prompts. When attachments exist, the
        /// user confirms: OK clears all of them, Cancel sets e.Cancel and keeps the old type. With
        /// zero attachments the change goes ahead without a prompt.
        /// </summary>
        private void _ObjectReferenceValueEditorControl_Type_OnValueChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!Activated)
                return;

            // Quiet activation first, so the count below covers stored attachments even if the tab
            // was never opened.
            _QuietActivationAttachments();

            if (_AttachmentsInplaceFormView == null)
                return;

            IAttachmentInplaceForm attachmentForm = _AttachmentsInplaceFormView.InplaceForm as IAttachmentInplaceForm;
            if (attachmentForm == null)
                return;
            
            if(attachmentForm.AttachmentContainerView.Attachments.Count > 0)
            {
                if(MessageBox.Show(Resources.RemoveAllAttachments, Resources.ChangeTypeRequest,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    attachmentForm.AttachmentContainerView.Attachments.Clear();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void _ObjectReferenceValueEditorControl_Type_OnValueChanged(object sender, EventArgs e)
        {
            if (ObjectHolder == null)
                return;
        
            // The holder is written only when the value is an OID. Validation and the buttons are
            // refreshed in every case.
            if (_ObjectReferenceValueEditorControl_Type.Value is OID)
            {
                OID updated = (OID)_ObjectReferenceValueEditorControl_Type.Value;
                // Old and new values are both passed; the old one comes from the holder, or
                // Unspecified when absent.
                ProcessValueChanged(RequestAttributes.Type.Tag, _GetCurentOIDValue(RequestAttributes.Type.Tag), updated);
            }

            _ValdateType();
            UpdateActionsButtons();
        }

        /// <summary>
        /// Обрабатывает изменение значения
        /// </summary>
        private void _ObjectReferenceValueEditorControl_FromEmployee_OnValueChanged(object sender, EventArgs e)
        {
            if (ObjectHolder == null)
                return;

            // Choosing an employee also copies that employee's Department into FromDepartment and
            // shows its full name. An employee without a department deletes FromDepartment and
            // blanks the box, which makes _ValdateEmployee fail. Clearing the employee only blanks
            // the box.
            if (_ObjectReferenceValueEditorControl_FromEmployee.Value is OID)
            {
                OID updated = (OID)_ObjectReferenceValueEditorControl_FromEmployee.Value;
                ProcessValueChanged(RequestAttributes.FromEmployee.Tag, _GetCurentOIDValue(RequestAttributes.FromEmployee.Tag), updated);

                using (IObjectHolder holder = ObjectHolder.Session.OpenObject(updated))
                {
                    if (holder[ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].Exists)
                    {
                        _EmployeeDepartmentOID = holder[ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].OID;
                        ProcessValueChanged(RequestAttributes.FromDepartment.Tag, _GetCurentOIDValue(RequestAttributes.FromDepartment.Tag),
                                            _EmployeeDepartmentOID);

                        _TextBox_FromDepartment.Text = RequestHelper.GetFullDepartmentName(ObjectHolder.Session,
                                                                                       _EmployeeDepartmentOID);
                    }
                    else
                    {
                        ObjectHolder[RequestAttributes.FromDepartment.Tag].DeleteValue();
                        _TextBox_FromDepartment.Text = string.Empty;
                    }
                }
            }
            else
            {
                _TextBox_FromDepartment.Text = string.Empty;
            }

            _ValdateEmployee();
        }

        /// <summary>
        /// Обрабатывает изменение текста
        /// </summary>
        private void _TextBox_Note_TextChanged(object sender, EventArgs e)
        {
            // The old value is the holder's normalized multi-line string, or empty when absent.
            ProcessValueChanged(RequestAttributes.Note.Tag, _GetCurentStringValue(RequestAttributes.Note.Tag),
                                                   _TextBox_Note.Text);
        }

        /// <summary>
        /// Обрабатывает изменение даты
        /// </summary>
        private void _DateTimePicker_Date_ValueChanged(object sender, EventArgs e)
        {
            // The old value is DateTime.MinValue when the holder has no date.
            ProcessValueChanged(RequestAttributes.Date.Tag, _GetCurentDateTimeValue(RequestAttributes.Date.Tag),
                                                   _DateTimePicker_Date.Value);
        }

        #endregion

        /// <inheritdoc />
        protected override void SaveRoutine()
        {
            // The display name is built after the base save routine has run.
            base.SaveRoutine();
            _GenerationContent();
        }

        /// <summary>
        /// The display name is RequestDisplayNameTemplate formatted with the employee's display
        /// name as {0} and the type's as {1}. Each object is opened just to read its name and then
        /// disposed.
        /// </summary>
        private void _GenerationContent()
        {
            //Формируем имя документа
            if (_ObjectReferenceValueEditorControl_Type.Value is OID && _ObjectReferenceValueEditorControl_FromEmployee.Value is OID)
            {
                OID employeeOID = (OID)_ObjectReferenceValueEditorControl_FromEmployee.Value;
                OID typeOID = (OID)_ObjectReferenceValueEditorControl_Type.Value;

                string employeeCaption;
                using (IObjectHolder temp = ObjectHolder.Session.OpenObject(employeeOID))
                {
                    employeeCaption = temp.DisplayName;
                }

                string typeCaption;
                using (IObjectHolder temp = ObjectHolder.Session.OpenObject(typeOID))
                {
                    typeCaption = temp.DisplayName;
                }

                string displayName = string.Format(Resources.RequestDisplayNameTemplate, employeeCaption, typeCaption);
                ObjectHolder[PropertyTags.DisplayName].StringValue = displayName;
            }
            else
            {
                // If either reference is missing, the display name is set to an empty string
                // instead of keeping an older one.
                ObjectHolder[PropertyTags.DisplayName].StringValue = string.Empty;
            }
        }

        /// <summary>
        /// Обработанная строковая информация о текущем состоянии объекта
        /// </summary>
        /// <returns></returns>
        private string _GetCurentStateValue()
        {
            // Opens the State object only to read its display name and disposes it at once.
            if (ObjectHolder == null)
                return string.Empty;

            if (!ObjectHolder[RequestAttributes.State.Tag].Exists)
                return string.Empty;

            using (IObjectHolder state = ObjectHolder[RequestAttributes.State.Tag].OpenObject())
            {
                return state.DisplayName;
            }
        }

        /// <summary>
        /// Получение значения datetime
        /// </summary>
        private DateTime _GetCurentDateTimeValue(TPropertyTag propertyTag)
        {
            // Returns DateTime.MinValue when there is no holder, the tag is not a datetime, or the
            // value is absent. Callers get that as the old value; for example, a first date entry
            // passes MinValue.
            if (ObjectHolder == null)
                return DateTime.MinValue;

            if (propertyTag.Type != PR_TYPE.datetime)
                return DateTime.MinValue;

            if (ObjectHolder[propertyTag].Exists)
                return ObjectHolder[propertyTag].DateValue;
            else
                return DateTime.MinValue;
        }

        /// <summary>
        /// Возвращает строковое значение тега
        /// </summary>
        /// <param name="propertyTag"> метка свойства </param>
        private string _GetCurentStringValue(TPropertyTag propertyTag)
        {
            if (ObjectHolder == null)
                return string.Empty;

            // A tag that is not wstring gives an empty string, the same result as an absent value.
            if (propertyTag.Type != PR_TYPE.wstring)
                return string.Empty;

            if (ObjectHolder[propertyTag].Exists)
                return ObjectHolder[propertyTag].NormalizedMultiLineStringValue;
            else
                return string.Empty;
        }

        /// <summary>
        /// Получает значения для OID свойства
        /// </summary>
        private OID _GetCurentOIDValue(TPropertyTag propertyTag)
        {
            if (ObjectHolder == null)
                return Objects.UnspecifiedObjectOID;

            // A null holder, a tag that is not an OID entry, or an absent value all give
            // UnspecifiedObjectOID.
            if (propertyTag.Type != PR_TYPE.oid_entry)
                return Objects.UnspecifiedObjectOID;

            if (ObjectHolder[propertyTag].Exists)
                return ObjectHolder[propertyTag].OID;
            else
                return Objects.UnspecifiedObjectOID;
        }

        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the ErrorProvider and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox _PictureBox;
        private TextBox _TextBox_State;
        private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl_FromEmployee;
        private Label _Label_FromEmployee;
        private Label _Label_FromDepartment;
        private TextBox _TextBox_FromDepartment;
        private Label _Label_Date;
        private Label _Label_Type;
        private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl_Type;
        private GroupBox _GroupBox_Note;
        private TextBox _TextBox_Note;
        private ErrorProvider _ErrorProvider;
        private DateTimePicker _DateTimePicker_Date;
        private Label _Label_State;

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed here, and only on an explicit Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the resources of RequestForm. The date picker's resource keys
        /// and Name use "_NullableDateTimePicker_Date", not its field name, so its resource entries
        /// must stay under that key. The state and department boxes are read-only and out of the
        /// tab order; the department box is filled only in code.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(RequestForm));
            _PictureBox = new PictureBox();
            _TextBox_State = new TextBox();
            _ObjectReferenceValueEditorControl_FromEmployee = new ObjectReferenceValueEditorControl();
            _Label_FromEmployee = new Label();
            _Label_FromDepartment = new Label();
            _TextBox_FromDepartment = new TextBox();
            _Label_Date = new Label();
            _Label_Type = new Label();
            _ObjectReferenceValueEditorControl_Type = new ObjectReferenceValueEditorControl();
            _GroupBox_Note = new GroupBox();
            _TextBox_Note = new TextBox();
            _ErrorProvider = new ErrorProvider(components);
            _DateTimePicker_Date = new DateTimePicker();
            _Label_State = new Label();
            ((System.ComponentModel.ISupportInitialize)_PictureBox).BeginInit();
            _GroupBox_Note.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_ErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // _PictureBox
            // 
            _PictureBox.AccessibleDescription = null;
            _PictureBox.AccessibleName = null;
            resources.ApplyResources(_PictureBox, "_PictureBox");
            _PictureBox.BackgroundImage = null;
            _ErrorProvider.SetError(_PictureBox, resources.GetString("_PictureBox.Error"));
            _PictureBox.Font = null;
            _ErrorProvider.SetIconAlignment(_PictureBox, (ErrorIconAlignment)resources.GetObject("_PictureBox.IconAlignment"));
            _ErrorProvider.SetIconPadding(_PictureBox, (int)resources.GetObject("_PictureBox.IconPadding"));
            _PictureBox.ImageLocation = null;
            _PictureBox.Name = "_PictureBox";
            _PictureBox.TabStop = false;
            // 
            // _TextBox_State
            // 
            _TextBox_State.AccessibleDescription = null;
            _TextBox_State.AccessibleName = null;
            resources.ApplyResources(_TextBox_State, "_TextBox_State");
            _TextBox_State.BackgroundImage = null;
            _ErrorProvider.SetError(_TextBox_State, resources.GetString("_TextBox_State.Error"));
            _TextBox_State.Font = null;
            _ErrorProvider.SetIconAlignment(_TextBox_State, (ErrorIconAlignment)resources.GetObject("_TextBox_State.IconAlignment"));
            _ErrorProvider.SetIconPadding(_TextBox_State, (int)resources.GetObject("_TextBox_State.IconPadding"));
            _TextBox_State.Name = "_TextBox_State";
            _TextBox_State.ReadOnly = true;
            _TextBox_State.TabStop = false;
            // 
            // _ObjectReferenceValueEditorControl_FromEmployee
            // 
            _ObjectReferenceValueEditorControl_FromEmployee.AccessibleDescription = null;
            _ObjectReferenceValueEditorControl_FromEmployee.AccessibleName = null;
            _ObjectReferenceValueEditorControl_FromEmployee.AdditionalContentsItemOIDs = null;
            _ObjectReferenceValueEditorControl_FromEmployee.AdditionalItems = new ObjectDescriptor[0];
            resources.ApplyResources(_ObjectReferenceValueEditorControl_FromEmployee, "_ObjectReferenceValueEditorControl_FromEmployee");
            _ObjectReferenceValueEditorControl_FromEmployee.BackgroundImage = null;
            _ObjectReferenceValueEditorControl_FromEmployee.ContentsRestriction = null;
            _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_FromEmployee, resources.GetString("_ObjectReferenceValueEditorControl_FromEmployee.Error"));
            _ObjectReferenceValueEditorControl_FromEmployee.Font = null;
            _ErrorProvider.SetIconAlignment(_ObjectReferenceValueEditorControl_FromEmployee, (ErrorIconAlignment)resources.GetObject("_ObjectReferenceValueEditorControl_FromEmployee.IconAlignment"));
            _ErrorProvider.SetIconPadding(_ObjectReferenceValueEditorControl_FromEmployee, (int)resources.GetObject("_ObjectReferenceValueEditorControl_FromEmployee.IconPadding"));
            _ObjectReferenceValueEditorControl_FromEmployee.MinimumSize = new Size(0, 21);
            _ObjectReferenceValueEditorControl_FromEmployee.Name = "_ObjectReferenceValueEditorControl_FromEmployee";
            _ObjectReferenceValueEditorControl_FromEmployee.UserGroup = (OID)resources.GetObject("_ObjectReferenceValueEditorControl_FromEmployee.UserGroup");
            // 
            // _Label_FromEmployee
            // 
            _Label_FromEmployee.AccessibleDescription = null;
            _Label_FromEmployee.AccessibleName = null;
            resources.ApplyResources(_Label_FromEmployee, "_Label_FromEmployee");
            _ErrorProvider.SetError(_Label_FromEmployee, resources.GetString("_Label_FromEmployee.Error"));
            _Label_FromEmployee.Font = null;
            _ErrorProvider.SetIconAlignment(_Label_FromEmployee, (ErrorIconAlignment)resources.GetObject("_Label_FromEmployee.IconAlignment"));
            _ErrorProvider.SetIconPadding(_Label_FromEmployee, (int)resources.GetObject("_Label_FromEmployee.IconPadding"));
            _Label_FromEmployee.Name = "_Label_FromEmployee";
            // 
            // _Label_FromDepartment
            // 
            _Label_FromDepartment.AccessibleDescription = null;
            _Label_FromDepartment.AccessibleName = null;
            resources.ApplyResources(_Label_FromDepartment, "_Label_FromDepartment");
            _ErrorProvider.SetError(_Label_FromDepartment, resources.GetString("_Label_FromDepartment.Error"));
            _Label_FromDepartment.Font = null;
            _ErrorProvider.SetIconAlignment(_Label_FromDepartment, (ErrorIconAlignment)resources.GetObject("_Label_FromDepartment.IconAlignment"));
            _ErrorProvider.SetIconPadding(_Label_FromDepartment, (int)resources.GetObject("_Label_FromDepartment.IconPadding"));
            _Label_FromDepartment.Name = "_Label_FromDepartment";
            // 
            // _TextBox_FromDepartment
            // 
            _TextBox_FromDepartment.AccessibleDescription = null;
            _TextBox_FromDepartment.AccessibleName = null;
            resources.ApplyResources(_TextBox_FromDepartment, "_TextBox_FromDepartment");
            _TextBox_FromDepartment.BackgroundImage = null;
            _ErrorProvider.SetError(_TextBox_FromDepartment, resources.GetString("_TextBox_FromDepartment.Error"));
            _TextBox_FromDepartment.Font = null;
            _ErrorProvider.SetIconAlignment(_TextBox_FromDepartment, (ErrorIconAlignment)resources.GetObject("_TextBox_FromDepartment.IconAlignment"));
            _ErrorProvider.SetIconPadding(_TextBox_FromDepartment, (int)resources.GetObject("_TextBox_FromDepartment.IconPadding"));
            _TextBox_FromDepartment.Name = "_TextBox_FromDepartment";
            _TextBox_FromDepartment.ReadOnly = true;
            _TextBox_FromDepartment.TabStop = false;
            // 
            // _Label_Date
            // 
            _Label_Date.AccessibleDescription = null;
            _Label_Date.AccessibleName = null;
            resources.ApplyResources(_Label_Date, "_Label_Date");
            _ErrorProvider.SetError(_Label_Date, resources.GetString("_Label_Date.Error"));
            _Label_Date.Font = null;
            _ErrorProvider.SetIconAlignment(_Label_Date, (ErrorIconAlignment)resources.GetObject("_Label_Date.IconAlignment"));
            _ErrorProvider.SetIconPadding(_Label_Date, (int)resources.GetObject("_Label_Date.IconPadding"));
            _Label_Date.Name = "_Label_Date";
            // 
            // _Label_Type
            // 
            _Label_Type.AccessibleDescription = null;
            _Label_Type.AccessibleName = null;
            resources.ApplyResources(_Label_Type, "_Label_Type");
            _ErrorProvider.SetError(_Label_Type, resources.GetString("_Label_Type.Error"));
            _Label_Type.Font = null;
            _ErrorProvider.SetIconAlignment(_Label_Type, (ErrorIconAlignment)resources.GetObject("_Label_Type.IconAlignment"));
            _ErrorProvider.SetIconPadding(_Label_Type, (int)resources.GetObject("_Label_Type.IconPadding"));
            _Label_Type.Name = "_Label_Type";
            // 
            // _ObjectReferenceValueEditorControl_Type
            // 
            _ObjectReferenceValueEditorControl_Type.AccessibleDescription = null;
            _ObjectReferenceValueEditorControl_Type.AccessibleName = null;
            _ObjectReferenceValueEditorControl_Type.AdditionalContentsItemOIDs = null;
            _ObjectReferenceValueEditorControl_Type.AdditionalItems = new ObjectDescriptor[0];
            resources.ApplyResources(_ObjectReferenceValueEditorControl_Type, "_ObjectReferenceValueEditorControl_Type");
            _ObjectReferenceValueEditorControl_Type.BackgroundImage = null;
            _ObjectReferenceValueEditorControl_Type.ContentsRestriction = null;
            _ObjectReferenceValueEditorControl_Type.EnableSelectButton = false;
            _ErrorProvider.SetError(_ObjectReferenceValueEditorControl_Type, resources.GetString("_ObjectReferenceValueEditorControl_Type.Error"));
            _ObjectReferenceValueEditorControl_Type.Font = null;
            _ErrorProvider.SetIconAlignment(_ObjectReferenceValueEditorControl_Type, (ErrorIconAlignment)resources.GetObject("_ObjectReferenceValueEditorControl_Type.IconAlignment"));
            _ErrorProvider.SetIconPadding(_ObjectReferenceValueEditorControl_Type, (int)resources.GetObject("_ObjectReferenceValueEditorControl_Type.IconPadding"));
            _ObjectReferenceValueEditorControl_Type.MinimumSize = new Size(0, 21);
            _ObjectReferenceValueEditorControl_Type.Name = "_ObjectReferenceValueEditorControl_Type";
            _ObjectReferenceValueEditorControl_Type.UserGroup = (OID)resources.GetObject("_ObjectReferenceValueEditorControl_Type.UserGroup");
            // 
            // _GroupBox_Note
            // 
            _GroupBox_Note.AccessibleDescription = null;
            _GroupBox_Note.AccessibleName = null;
            resources.ApplyResources(_GroupBox_Note, "_GroupBox_Note");
            _GroupBox_Note.BackgroundImage = null;
            _GroupBox_Note.Controls.Add(_TextBox_Note);
            _ErrorProvider.SetError(_GroupBox_Note, resources.GetString("_GroupBox_Note.Error"));
            _GroupBox_Note.Font = null;
            _ErrorProvider.SetIconAlignment(_GroupBox_Note, (ErrorIconAlignment)resources.GetObject("_GroupBox_Note.IconAlignment"));
            _ErrorProvider.SetIconPadding(_GroupBox_Note, (int)resources.GetObject("_GroupBox_Note.IconPadding"));
            _GroupBox_Note.Name = "_GroupBox_Note";
            _GroupBox_Note.TabStop = false;
            // 
            // _TextBox_Note
            // 
            _TextBox_Note.AccessibleDescription = null;
            _TextBox_Note.AccessibleName = null;
            resources.ApplyResources(_TextBox_Note, "_TextBox_Note");
            _TextBox_Note.BackgroundImage = null;
            _ErrorProvider.SetError(_TextBox_Note, resources.GetString("_TextBox_Note.Error"));
            _TextBox_Note.Font = null;
            _ErrorProvider.SetIconAlignment(_TextBox_Note, (ErrorIconAlignment)resources.GetObject("_TextBox_Note.IconAlignment"));
            _ErrorProvider.SetIconPadding(_TextBox_Note, (int)resources.GetObject("_TextBox_Note.IconPadding"));
            _TextBox_Note.Name = "_TextBox_Note";
            // 
            // _ErrorProvider
            // 
            _ErrorProvider.ContainerControl = this;
            resources.ApplyResources(_ErrorProvider, "_ErrorProvider");
            _ErrorProvider.RightToLeft = true;
            // 
            // _DateTimePicker_Date
            // 
            _DateTimePicker_Date.AccessibleDescription = null;
            _DateTimePicker_Date.AccessibleName = null;
            resources.ApplyResources(_DateTimePicker_Date, "_NullableDateTimePicker_Date");
            _DateTimePicker_Date.BackgroundImage = null;
            _DateTimePicker_Date.CalendarFont = null;
            _DateTimePicker_Date.Checked = false;
            _DateTimePicker_Date.CustomFormat = null;
            _ErrorProvider.SetError(_DateTimePicker_Date, resources.GetString("_NullableDateTimePicker_Date.Error"));
            _DateTimePicker_Date.Font = null;
            _ErrorProvider.SetIconAlignment(_DateTimePicker_Date, (ErrorIconAlignment)resources.GetObject("_NullableDateTimePicker_Date.IconAlignment"));
            _ErrorProvider.SetIconPadding(_DateTimePicker_Date, (int)resources.GetObject("_NullableDateTimePicker_Date.IconPadding"));
            _DateTimePicker_Date.Name = "_NullableDateTimePicker_Date";
            // 
            // _Label_State
            // 
            _Label_State.AccessibleDescription = null;
            _Label_State.AccessibleName = null;
            resources.ApplyResources(_Label_State, "_Label_State");
            _ErrorProvider.SetError(_Label_State, resources.GetString("_Label_State.Error"));
            _Label_State.Font = null;
            _ErrorProvider.SetIconAlignment(_Label_State, (ErrorIconAlignment)resources.GetObject("_Label_State.IconAlignment"));
            _ErrorProvider.SetIconPadding(_Label_State, (int)resources.GetObject("_Label_State.IconPadding"));
            _Label_State.Name = "_Label_State";
            // 
            // RequestForm
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(_DateTimePicker_Date);
            Controls.Add(_GroupBox_Note);
            Controls.Add(_ObjectReferenceValueEditorControl_Type);
            Controls.Add(_Label_Type);
            Controls.Add(_Label_Date);
            Controls.Add(_TextBox_FromDepartment);
            Controls.Add(_Label_FromDepartment);
            Controls.Add(_Label_FromEmployee);
            Controls.Add(_ObjectReferenceValueEditorControl_FromEmployee);
            Controls.Add(_TextBox_State);
            Controls.Add(_Label_State);
            Controls.Add(_PictureBox);
            _ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            Font = null;
            _ErrorProvider.SetIconAlignment(this, (ErrorIconAlignment)resources.GetObject("$this.IconAlignment"));
            _ErrorProvider.SetIconPadding(this, (int)resources.GetObject("$this.IconPadding"));
            Name = "RequestForm";
            ((System.ComponentModel.ISupportInitialize)_PictureBox).EndInit();
            _GroupBox_Note.ResumeLayout(false);
            _GroupBox_Note.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_ErrorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
