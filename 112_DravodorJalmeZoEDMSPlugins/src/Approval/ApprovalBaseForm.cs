/*
 * A WinForms route-point control for approval tasks that turns the Agree and Not agree buttons
 * into a saved coordination result. It sets the result, fills the executor report text and report
 * date, saves through ObjectSite, and can then sign with a digital signature and close the point,
 * all inside a transaction it opens only if none exists. Permission flags and button visibility
 * come from an EDMSRoutePointHolder that Init builds over the base route point holder; cached
 * answers are cleared by _ResetCache after each save. Init must run before UpdateActionsButtons or
 * any action handler, ActivateRoutine attaches the signature checker, and Shutdown disposes both
 * holders and resets every cached flag. Assistant actions depend on a license value, while
 * notification buttons and settings persistence are handed to PointAgreeNotifyActionsManager.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.ComponentModel;

using DS;
using OID = DS.OID;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;


using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;


using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.DigitalSignature;
using Dravodor.JalmeZo.DigitalSignature.Plugin;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.PointAgreeNotify;
using Dravodor.TemplateLibrary;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;


namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Форма для просмотра/редактирования деталей поручения на согласование и/или утверждение и согласовывания/неснования/подписания.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ApprovalBaseForm : RoutePointControl, IPersistComponentSettings
    {
        #region Fields (6) 

        /// <summary>
        /// Данные о маршрутном задании.
        /// </summary>
        protected EDMSRoutePointHolder _EDMSRoutePointHolder;      
      
        /// <summary>
        /// Менеджер кнопок подтверждения получения задания.
        /// </summary>
        private PointAgreeNotifyActionsManager _PointAgreeNotifyActionsManager;

        /// <summary>
        /// Не обрабатывать изменение исполнителя.
        /// </summary>
        private bool _DoNotProcessExecutorChange;

        /// <summary>
        /// Set to true once the assistant step has been completed or handed back, which keeps the
        /// assistant-complete action hidden; Init and Shutdown reset it to false.
        /// </summary>
        private bool _AssistCompleted;

/// <summary>
        /// Включен ли модуль "Ассистенты" в SE плагинов
        /// </summary>
        private bool? __AssistLicensed;

        /// <summary>
        /// Default value returned by SettingsKey until a caller assigns another key.
        /// </summary>
        private string _SettingsKey = "ApprovalBaseForm";

        /// <summary>
        ///  отказано в согласовании.
        /// </summary>
        protected bool _IsSaveCoordinationDataNotAgree;

        /// <summary>
        /// Created only in ActivateRoutine, and only when IsDigitalSignatureCheckRequired is true
        /// and the sign manager initializes; while it is null, the agree button stays disabled and
        /// GetApprovalResultText reports an invalid signature.
        /// </summary>
        private RoutePointSignatureCheck _SignatureChecker;

        /// <summary>
        /// Согласовано от имени текущего сотрудника.
        /// </summary>
        private bool _IsCurrentUserExecutorDone;


        /// <summary>
        /// Кэшированное значение Пользователь является текущим.
        /// </summary>
        private bool? _IsCurrentUserExecutor;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Форма для просмотра/редактирования деталей поручения на согласование и/или утверждение.
        /// </summary>
        public ApprovalBaseForm()
        {
            // Only the designer layout is set here; everything that depends on the task data waits
            // for Init.
            InitializeComponent();
        }

        #endregion Constructors 

        /// <summary>
        /// Участник - подписать документ электронной подписью.
        /// </summary>
        protected bool SignRoutePointsWithDigitalSignatureMember
        {
            get
            {
                // These member flags are plain pass-throughs to _EDMSRoutePointHolder, so they can
                // only be read between Init, which creates the holder, and Shutdown, which
                // disposes it.
                return _EDMSRoutePointHolder.SignRoutePointsWithDigitalSignatureMember;
            }
        }

        /// <summary>
        /// Участник "Регистрация"?
        /// </summary>
        protected bool RegistersMember
        {
            get
            {
                return _EDMSRoutePointHolder.RegistersMember;
            }
        }

        /// <summary>
        /// Участник - отправлять задания от имени других сотрудников.
        /// </summary>
        protected bool SendTaskBehalfAnotherPersonMember
        {
            get
            {
                return _EDMSRoutePointHolder.SendTaskBehalfAnotherPersonMember;
            }
        }

        /// <summary>
        /// Устанавливать резолюцию
        /// </summary>
        protected bool ResolutionMember
        {
            get
            {
                return _EDMSRoutePointHolder.ResolutionMember;
            }
        }

        /// <summary>
        /// Устанавливать сроки задания (не считаясь со срокомм родительского задания).
        /// </summary>
        protected bool TaskDeadlineCorrectionMember
        {
            get
            {
                return _EDMSRoutePointHolder.TaskDeadlineCorrectionMember;
            }
        }

        /// <summary>
        /// Участник "Оператор исполнения".
        /// </summary>
        protected bool ExecutionOperatorMember
        {
            get
            {
                return _EDMSRoutePointHolder.ExecutionOperatorMember;
            }
        }

        /// <summary>
        /// Видимость кнопки "Скопировать вложения в маршрутное задание".
        /// </summary>
        protected virtual bool VisibleActionCopyAttachmentsInRoutePoint
        {
            get
            {
                // The base form always offers the copy-attachments button; a derived form can
                // return false to hide it. While this is true, the button copies the visibility
                // and enabled state of the ActionAgree action in UpdateActionsButtons.
                return true;
            }
        }

        /// <summary>
        /// Включены кнопки нотификаций
        /// </summary>
        protected virtual bool IsNotificationsEnabled
        {
            // New cards and the designer always enable the buttons; otherwise only the author may
            // change them, and only while the point is neither active nor closed. Example: the
            // author viewing an active point sees the buttons, because IsNotificationsVisible is
            // true, but cannot press them.
            get { return IsNew || IsDesignMode || ((!IsPointActive) && (!IsPointClosed) && IsCurrentUserAuthor); }
        }

        /// <summary>
        /// Кнопки нотификаций обязаны быть видимыми
        /// </summary>
        protected virtual bool IsNotificationsVisible
        {
            // Visibility ignores the point's state: a new card or the author always sees the
            // notification buttons, even when IsNotificationsEnabled is false.
            get { return IsNew || IsCurrentUserAuthor; }
        }

#region Methods (49) 

        #region Protected Methods (23) 
        
        /// <summary>
        /// Инициализировать менеджер кнопок подтверждения получения задания
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The notification manager sets up its buttons before the base class sets up its own.
            _PointAgreeNotifyActionsManager.InitializeActionsButtons();
            base.InitializeActionsButtons();
        }

        private IAction _FindActionByName(string name)
        {
            // Returns null until the action manager exists, which is why every caller checks the
            // result for null before touching an action.
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Копировать вложения в маршрутное задание.
        /// </summary>
        private void ActionCopyAttachmentsInRoutePoint_Perform()
        {
            // Works in this order: read the linked document, read its attached-file list, skip
            // attachments that no longer exist, find the attachments inplace form, then copy each
            // attachment's binary content into that form under its display name. Each early return
            // covers a missing piece: no linked document, no property, or an empty list.
            var objectLink = ObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag];

            if (objectLink == null || !objectLink.Exists)
                return;

            OID linkedDoc = objectLink.OID;

            // The query asks for one object and one property, so props[0][0] is the AttachedFiles
            // value of the linked document.
            var props = ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(new[] { linkedDoc }, new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag });
            if (props == null || !props[0][0].Exists)
                return;
            
            OID[] attachIds = props[0][0].Property.GetMVoidVal();
            if ((attachIds == null) || (attachIds.Length == 0))
                return;

            // The existence flags come back index-aligned with attachIds; an attachment whose flag
            // is false is skipped, so no stream is opened for it.
            bool[] attachExistance = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetExistance(attachIds);

            var inplaceFormsAtt = InplaceFormCollectionContainer.FindFormView(AttachmentsInplaceForm.UniqName);

            // Nothing is copied unless exactly one attachments form is found; with zero forms or
            // several, the method ends silently.
            if (inplaceFormsAtt != null && inplaceFormsAtt.Length == 1)
            {
                // A form that was never shown is first activated through QuietActivation, so its
                // attachment container is ready before items are added to it.
                if (!inplaceFormsAtt[0].WasActivated)
                    QuietActivation(inplaceFormsAtt[0]);

                // Display names are read for all ids in one call and are indexed the same way as
                // attachIds and attachExistance.
                var attachNames = ((ISessionHolder)ObjectHolder).Session.GetObjectsDisplayNames(attachIds);

                var attachInplace = inplaceFormsAtt[0].InplaceForm as IAttachmentInplaceForm;

                if (attachInplace != null)
                {
                    // Each attachment's data property is opened read-only, wrapped by
                    // StreamAccessOptimizer and disposed by the using block as soon as Add
                    // returns, so Add must read the stream before returning.
                    for (int i = 0; i < attachIds.Length; i++)
                        if (attachExistance[i])
                            using (var stream =
                                StreamAccessOptimizer.WrapStream(((ISessionHolder)ObjectHolder).Session.ObjectDataManager.
                                    UpdateBinaryStream(attachIds[i], Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN,
                                        BinaryStreamAccessMode.Read)))
                                attachInplace.AttachmentContainerView.Attachments.Add(attachNames[i], stream);
                }

                // The form is then activated normally so the user sees the result; this also
                // happens when the form is not an IAttachmentInplaceForm and nothing was copied.
                if (inplaceFormsAtt[0] != null)
                    inplaceFormsAtt[0].Activate();
            };
        }

        /// <summary>
        /// Признак: "отсутствует изменение исполнителя".
        /// </summary>
        public bool DoNotProcessExecutorChange
        {
            // Public view of the flag that ActionToExecution_Perform raises while it assigns
            // Executor, so code that reacts to executor changes can tell that assignment apart
            // from a user edit.
            get
            {
                return _DoNotProcessExecutorChange;
            }
            set
            {
                _DoNotProcessExecutorChange = value;
            }
        }

        /// <summary>
        /// Поставить ИО на исполнение.
        /// </summary>
        private void ActionToExecution_Perform()
        {
            try
            {
                // The holder accepts the point first; if that throws, Executor is left untouched
                // and the catch below shows the error.
                _EDMSRoutePointHolder.AcceptRoutePointToExecution();
                // The flag stays raised only for the duration of the Executor assignment and is
                // lowered straight after it.
                _DoNotProcessExecutorChange = true;
                Executor = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
                _DoNotProcessExecutorChange = false;
                // _ResetCache clears this cached value again whenever the session is present, so
                // the next IsCurrentUserExcutor read asks the holder.
                _IsCurrentUserExecutor = true;
                _ResetCache();

                // The buttons are refreshed so that the to-execution and executor-only actions
                // reflect the new executor.
                UpdateActionsButtons();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user under MessageBoxCaption and not rethrown, so the
                // caller of ActionPerform never sees them.
                ExceptionForm.ShowException(
                    ExceptionHelper.GetExceptionMessage(ex,null), ex.ToString(),
                    MessageBoxCaption);
            }
        }

        /// <summary>
        /// Установить себя как исполнителя.
        /// </summary>
        protected void _SetCurrentUserAsExecutor()
        {
            // Records the executor change from the unspecified object to the acting user, mirrors
            // it in Executor, then saves at once. _ActionsAgreeNotAgree calls this inside its
            // transaction, before the coordination data are written.
            ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag), Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, ((ISessionHolder)ObjectHolder).Session.ActAsUserOID);
            Executor = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
            _IsCurrentUserExecutor = true;
            ObjectSite.SaveObject();
            _ResetCache();
        }

        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        public override void Shutdown()
        {
            // The base shuts down first. The signature checker is unsubscribed before it is
            // disposed, so it cannot call back into this form afterwards. The assistant license
            // cache is cleared so that a later Init reads the license again.
            base.Shutdown();
            Disposable.TryDisposeAndClear<EDMSRoutePointHolder>(ref _EDMSRoutePointHolder);
            _IsCurrentUserExecutorDone = false;
            
            if (_PointAgreeNotifyActionsManager != null)
            {
                _PointAgreeNotifyActionsManager.Shutdown();
            }

            _IsCurrentUserExecutor = null;
            _UserInfo = null;

            if (_SignatureChecker != null)
            {
                _SignatureChecker.OnSignaturesVerified -= _SignatureChecker_OnSignaturesVerified;
                Disposable.TryDisposeAndClear<RoutePointSignatureCheck>(ref _SignatureChecker);
            }
            _AssistCompleted = false;
            __AssistLicensed = default(bool?);
        }
        
        /// <summary>
        /// Выполняет окончательное закрытие маршрутного задания
        /// </summary>
        /// <returns>Закрытое маршрутное задание</returns>
        protected override bool ReallyClosePoint()
        {
            // No behaviour is added here; SaveCoordinationData calls it to close the point after
            // signing.
            return base.ReallyClosePoint();
        }

        /// <summary>
        /// Обновить состояние кнопок (визуальное отображение и доступность).
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // Runs after the base has set its own states and adjusts the approval-specific
            // actions: agree and not-agree visibility, close and revision visibility, to-execution
            // visibility, notification buttons, attachment read-only state, signature-driven
            // enabling, the copy-attachments button, and last the assistant action.
            base.UpdateActionsButtons();
            
            // The action found here is ActionNoAgree; it and ActionAgree, looked up next, both
            // take the same visibility from IsVisibleAgreeButtons.
            IAction actionAgreeByDigitalSign = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNoAgree);
            if (actionAgreeByDigitalSign != null)
            {
                actionAgreeByDigitalSign.Visible = IsVisibleAgreeButtons;
            }
            
            // This lookup returns ActionAgree. Its Visible and Enabled values are read again
            // further down to drive the copy-attachments button.
            IAction actionNotAgree = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
            if (actionNotAgree != null)
            {
                actionNotAgree.Visible = IsVisibleAgreeButtons;
            }

            IAction actionClosePoint =
                _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose);

            if (actionClosePoint != null)
            {
                // Close visibility comes only from the holder, with no extra condition from this
                // form.
                actionClosePoint.Visible = _EDMSRoutePointHolder.IsVisibleCloseButton;
            }

            IAction actionRevisionRoutePoint =
                _FindActionByName(
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.
                        ActionRoutePointRevision);
            if (actionRevisionRoutePoint != null)
            {
                // Revision is visible only when both the base flag and the holder allow it.
                actionRevisionRoutePoint.Visible = IsActionRevisionVisible && _EDMSRoutePointHolder.IsVisibleRevisionButton;
            }

            var executionToDepartment = IsExecutionToDepartment;

            IAction actionToExexution = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionToExecution);
            if (actionToExexution != null)
            {
                // The to-execution action is shown only for execution by a department, the case in
                // which ActionToExecution_Perform takes the point on the user's behalf.
                actionToExexution.Visible = executionToDepartment;
            }

            _PointAgreeNotifyActionsManager.UpdateActionButtons(IsNotificationsVisible, IsNotificationsEnabled);

            _UpdateAttachmentState();

            // Runs before the copy-attachments block on purpose: it can change
            // ActionAgree.Enabled, and the copy-attachments button copies that enabled state.
            _UpdateActionButtonsSignature();

            var actionCopyAttachmentsInRoutePoint =
                _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionCopyAttachmentsInRoutePoint);

            if (VisibleActionCopyAttachmentsInRoutePoint == false)
            {
                if (actionCopyAttachmentsInRoutePoint != null)
                {
                    actionCopyAttachmentsInRoutePoint.Visible = VisibleActionCopyAttachmentsInRoutePoint;
                }
            }
            else
            {
                // When either action is missing, the copy-attachments button keeps whatever state
                // it already had.
                if ((actionCopyAttachmentsInRoutePoint != null) && (actionNotAgree != null))
                {
                    bool vis = actionNotAgree.Visible;
                    bool hz = actionNotAgree.Enabled;

                    // Example: ActionAgree is visible, but the object's category neither is nor
                    // inherits from ObjectWithAttachedFile, so the copy-attachments button is
                    // hidden and disabled, since there would be no attachment list to copy from.
                    if (vis && !ObjectHolder.Category.IsOrInheritedFrom(ObjectWithAttachedFile.Category.OID))
                    {
                        vis = false;
                        hz = false;
                    }

                    actionCopyAttachmentsInRoutePoint.Visible = vis;
                    actionCopyAttachmentsInRoutePoint.Enabled = hz;
                }
            }

            // The assistant action is evaluated last and decides only its own visibility.
            _UpdateActionAssistComplete();
        }

        /// <summary>
        /// Включен ли ассистент в SE плагинов?
        /// </summary>
        protected bool _AssistLicensed
        {
            get
            {
                // The value is read once and cached. False is stored before the lookup, so a
                // missing license value or one that does not parse stays false until Init or
                // Shutdown clear the cache. Example: "True" gives true, while "yes" fails
                // bool.TryParse and gives false.
                if (!__AssistLicensed.HasValue)
                {
                    __AssistLicensed = false;
                    string lic = Session.GetLicenseValue("EDMS_Assistants");
                    bool licTest;
                    if (lic != null)
                    {
                        if (bool.TryParse(lic, out licTest))
                        {
                            __AssistLicensed = licTest;
                        }
                    }
                }
                return __AssistLicensed.Value;
            }
        }

        /// <summary>
        /// включить или выключить действие по завершению работы ассистента
        /// </summary>
        protected virtual void _UpdateActionAssistComplete()
        {
            // The local enabled actually controls the action's Visible property. It becomes true
            // only when every condition holds: licensed, action present, category known and an
            // AssistPoint, assistant step not completed, point open, task delivered to the
            // assistant, no assistant review date yet, and the current user is an assistant for
            // the executor.
            bool enabled = false;
            const string actionAssistCompleteName = "ActionActionAssistComplete";
            var actionAssistComplete = _FindActionByName(actionAssistCompleteName);

            if(
                (_AssistLicensed)
                && (actionAssistComplete != null)
                && (ObjectHolder != null)
                && (ObjectHolder.Category != null)
                && (!_AssistCompleted)
                && (!IsPointClosed)
                && ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants.AssistPoint.Category.ID)
                )
            {
                var delExm = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants.AssistPoint.Attributes.DeliveredToAssistant.Tag];
                if ((delExm != null) && delExm.Exists)
                {
                    var delAssistExm = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants.AssistPoint.Attributes.AssistantReviewDate.Tag];

                    // A null entry for the review date leaves the action hidden; only an entry
                    // that exists in the holder but has no value enables it.
                    if ((delAssistExm != null) && (!delAssistExm.Exists))
                    {
                        if (_EDMSRoutePointHolder.IsCurrentUserAssistantForExecutor)
                        {
                            enabled = true;
                        }
                    }
                }
            }

            if (actionAssistComplete != null)
            {
                // Visible is assigned only when it actually changes.
                if (actionAssistComplete.Visible != enabled)
                {
                    actionAssistComplete.Visible = enabled;
                }
            }
        }

        /// <summary>
        /// Обновить состояние кнопок - в связи с наличием проставленной эл. подписи
        /// </summary>
        private void _UpdateActionButtonsSignature()
        {
            // Without a required signature check this returns at once, leaving ActionAgree.Enabled
            // as the base set it.
            if (!IsDigitalSignatureCheckRequired)
            {
                return;
            }

            // Defaults to disabled. Example: when ActivateRoutine could not create the checker
            // because the sign manager threw a CryptographyException, agreeing stays impossible
            // until a checker reports valid signatures.
            var val = false;

            if (_SignatureChecker != null)
            {
                val = _SignatureChecker.SignaturesValid;
            }

            IAction actionAgreeByDigitalSign = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
            if (actionAgreeByDigitalSign != null)
            {
                actionAgreeByDigitalSign.Enabled = val;
            }

            // The warning text is refreshed together with the button, so both describe the same
            // checker state.
            _UpdateWarningState();
        }

        public bool IsExecutionToDepartment
        {
            // Taken straight from the base holder without caching; it decides whether the
            // to-execution action is shown.
            get { return _RoutePointHolder.IsExecutionToDepartment; }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            // base.Init runs first; _RoutePointHolder is wrapped only after it.
            base.Init(objectHolder, objectSite, creation);

            // The assistant state is cleared so that a control initialized again reads the license
            // afresh.
            __AssistLicensed = default(bool?);
            _AssistCompleted = false;

            _EDMSRoutePointHolder = new EDMSRoutePointHolder(_RoutePointHolder);

            // The manager receives the tool strip provider plus this form four times over, and
            // needs Init with the object holder before its buttons are used.
            _PointAgreeNotifyActionsManager = new PointAgreeNotifyActionsManager(ToolStripProvider, this, this, this, this);
            _PointAgreeNotifyActionsManager.Init(objectHolder);
            // The attachment read-only state is applied once here and again on every
            // UpdateActionsButtons.
            _UpdateAttachmentState();
        }

        private void _UpdateAttachmentState()
        {
            // Applies only when exactly one attachments form exists. An execution operator may
            // always edit; anyone else may edit only as author, executor, route author or in
            // design mode. A started point that is closed and has no report date is then forced to
            // read-only.
            var attachInplFormR = InplaceFormCollectionContainer.FindFormView(AttachmentsInplaceForm.UniqName);

            if (attachInplFormR != null && attachInplFormR.Length == 1)
            {
                var attachInpl = attachInplFormR[0].InplaceForm as IAttachmentInplaceForm;
                if (attachInpl != null)
                {
                    if (ExecutionOperatorMember)
                    {
                        attachInpl.ReadOnly = false;
                        return;
                    }
                    // Example: the executor of a started, closed point with no report date passes
                    // this line as editable, but the next check makes the form read-only.
                    attachInpl.ReadOnly = !IsCurrentUserAuthor && !IsCurrentUserExcutor && !IsCurrentUserRouteAuthor && !IsDesignMode;
                    if (IsEmptyReportDate && IsPointWasStarted && IsPointClosed)
                    {
                        attachInpl.ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Форма активна.
        /// </summary>
        protected virtual bool IsVisibleAgreeButtons
        {
            get
            {
                // Forwarded from the holder; UpdateActionsButtons uses it for both the agree and
                // not-agree actions.
                return _EDMSRoutePointHolder.IsVisibleAgreeButtons;
            }
        }

        /// <summary>
        /// Форма активна.
        /// </summary>
        protected virtual bool IsFormEnabled
        {
            get
            {
                return _EDMSRoutePointHolder.IsFormEnabled;
            }
        }

        /// <summary>
        /// Текст комментария на отказ в согласовании.
        /// </summary>
        /// <param name="oidResult">Согласован ли лист согласования.</param>
        /// <returns>Текст комментария для отказа в согласовании.</returns>
        private string GetApprovalResultText(OID oidResult)
        {
            // Any result equal to Agree gets the agree text. For every other result, a required
            // signature check turns the text into SignatureInvalid when the checker is missing or
            // reports invalid signatures. Otherwise the not-agree text is used. Example: NotAgree
            // with the check required and a valid checker gives the not-agree text.
            if (OIDExtensions.IsEquals(oidResult, Result.AgreeOID))
            {
                return ApprovalAgreementText_Agree;
            }
            
            if (IsDigitalSignatureCheckRequired)
            {
                if (_SignatureChecker != null && !_SignatureChecker.SignaturesValid)
                {
                    return Resources.SignatureInvalid;
                }

                if (_SignatureChecker == null)
                {
                    return Resources.SignatureInvalid;
                }
            }

            return ApprovalAgreementText_NotAgree;
        }

        /// <summary>
        /// Фактический срок выполнения задания.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? ReportDate
        {
            get
            {
                // The designer gets the current time so the control can render without data.
                if (DesignMode)
                    return DateTime.Now;

                object value;
                // An unsaved value the user entered in this form takes priority over the stored
                // one; it is looked up by the property name that TagToName produces.
                if (ModifiedProperties.TryGetValue(TagToName(PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE), out value))
                    return (DateTime?)value;

                var report = ObjectHolder[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE];
                // A missing or empty stored value yields null, which SaveCoordinationData treats
                // as "fill in the current time".
                if (report == null || !report.Exists)
                    return null;

                return report.DateValue;
            }
            set
            {
                // Setting null deletes the property instead of writing an empty date.
                if (!value.HasValue)
                {
                    ProcessValueDeleted(PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE);
                    return;
                }
                
                // The old value passed along is DateTime.MinValue when the holder reports no
                // report date; otherwise it is the stored date.
                ProcessValueChanged(
                    PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE,
                    (DateTime?)(IsEmptyReportDate
                                    ? DateTime.MinValue
                                    : ObjectHolder[PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE].
                                          DateValue),
                    value
                );
            }
        }

        /// <summary>
        /// =true, если отчетная дата в карточки не задана.
        /// </summary>
        protected virtual bool IsEmptyReportDate
        {
            get
            {
                // Forwarded from the holder; _ActionsAgreeNotAgree acts only while this is true,
                // so a task that already has a report date cannot be reported twice.
                return _EDMSRoutePointHolder.IsEmptyReportDate;
            }
        }

        protected virtual void _ProcessCoordinationResultSet(OID oidResult)
        {
            // The coordination result is recorded as changing from the unspecified OID to the
            // chosen result.
            ProcessValueChanged(
                PropertyTags.EDMS_Routes_VisePoint.CoordinationResult,
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified,
                oidResult
            );

            // A report text is generated only if the user has not typed one in this form and none
            // is stored, so a user's own comment is never replaced. Example: the user writes a
            // comment and clicks Not agree, and that comment is what gets saved.
            if (!IsValueChanged(PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT)
                && !ObjectHolder[
                    PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT].Exists)
            {
                var report = GetApprovalResultText(oidResult);
                ProcessStringValueChanged(report,
                    PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT
                );
            }
        }

        protected virtual bool _ClosePointAfterExecutorReport
        {
            get
            {
                // By default the point closes after the report; a derived form returns false to
                // keep it open.
                return true;
            }
        }
        
        /// <summary>
        /// Сохранить данные)
        /// </summary>
        /// <param name="oidResult">Результат согласования.</param>
        /// <returns><c>true</c> - сохранение = успешным.</returns>
        protected virtual bool SaveCoordinationData(OID oidResult)
        {
            // The wait cursor covers every step. The early return on a failed save still leaves
            // the using block, so the cursor is restored and false is returned.
            bool sucess = false;
            using (new SystemWaitCursor())
            {
            _ProcessCoordinationResultSet(oidResult);
            // The report date uses server UTC time converted to local time, and is filled in only
            // when it is absent.
            if (!ReportDate.HasValue)
                ReportDate = ((ISessionHolder)ObjectHolder).Session.Session.UTCTime.ToLocalTime();

            // When no signature follows the report, closing is requested before saving so that it
            // happens together with the save. When a signature follows, the point is saved open
            // and closed only after signing, further down.
            if (!IsSignWithDigitalSignatureAfterTaskReport && _ClosePointAfterExecutorReport)
                DefferedSaver.ClosePoint = true;

            if (ObjectSite.SaveObject() == ActionStatus.Failed)
                return sucess;
            // From here on IsCurrentUserExcutor returns false, until ActivateRoutine or Shutdown
            // reset this flag.
            _IsCurrentUserExecutorDone = true;

            _ResetCache();

            // SaveCompleted clears the caches again and runs the base completion handler.
            SaveCompleted();

            if (IsSignWithDigitalSignatureAfterTaskReport)
            {
                // Signs the route point with CurrentDigitalSignatureType. An exception from
                // signing leaves the method before success is set, and the action handlers catch
                // it.
                new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(((ISessionHolder)ObjectHolder).Session).Sign(ObjectHolder, CurrentDigitalSignatureType, false, new OID[0]);
                if(_ClosePointAfterExecutorReport)
                    ReallyClosePoint();
            }
            sucess = true;

            }
            
            return sucess;
        }

        protected virtual bool _DigitalSignatureReadyToUse
        {
            get
            {
                // Ready without any test when no signature follows the report.
                if (!IsSignWithDigitalSignatureAfterTaskReport)
                {
                    return true;
                }
                var ret = false;
                try
                {
                    var signManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(((ISessionHolder)ObjectHolder).Session);
                    signManager.Initialize(ObjectHolder);
                    // TestSign checks in advance that signing can work, so a coordination result
                    // is not saved and then left unsigned.
                    signManager.TestSign();
                    ret = true;
                }
                catch (CryptographyException cex)
                {
                    // Cryptography errors marked DisplayingNotRequired are not shown; every
                    // failure still returns false.
                    if ((cex.Status & Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired) == 0)
                    {
                        ExceptionForm.ShowException(cex.Message, cex.ToString(), Text);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex.Message, ex.ToString(), Text);
                }
                return ret;
            }
        }

        private bool _AgreeRequiredDocumentDigitalSign
        {
            get
            {
                // The library object is opened with only this one attribute on every read and
                // disposed right after; a missing value counts as false.
                using (var lib = Session.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID, 
                    new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Attributes.DocumentSignRequiresDigitalSignature.Tag }))
                {
                    var val = lib[Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Attributes.DocumentSignRequiresDigitalSignature.Tag];
                    if((val != null) && val.Exists)
                    {
                        return val.BoolValue;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Действия при кнопках Согласовать/Не согласовать.
        /// </summary>
        /// <param name="approvalResult">Результат согласования (Согласовано | Не согласовано).</param>
        protected virtual void _ActionsAgreeNotAgree(OID approvalResult)
        {
            try
            {
                // A task that already has a report date is only refreshed, so repeated clicks
                // after reporting change nothing.
                if (!IsEmptyReportDate)
                {
                    UpdateActionsButtons();
                    return;
                }

                // IsSaveCoordinationDataNotAgree - нужен для того, чтобы коментрарий, залогированный в случаях не согласования/неподдержки был перезаписан при сохранении, который происходит по следующему событию StateChanged.
                if (OIDExtensions.IsEquals(approvalResult, Result.NotAgreeOID))
                {
                    _IsSaveCoordinationDataNotAgree = true;
                }
                else if (OIDExtensions.IsEquals(approvalResult, Result.AgreeOID))
                {
                    // When the library requires it, agreeing first signs the linked document
                    // itself with an unspecified signature type; this happens before the
                    // transaction below is opened. Without a linked document an
                    // InvalidOperationException is thrown, which ActionAgree_Perform shows as a
                    // general error.
                    if (_AgreeRequiredDocumentDigitalSign)
                    {
                        if (!_RoutePointHolder.LinkedDocument.HasValue)
                        {
                            throw new InvalidOperationException("No linked document found");
                        }
                        using (IObjectHolder doc = this.Session.OpenObject(_RoutePointHolder.LinkedDocument.Value))
                        {
                            Dravodor.JalmeZo.DigitalSignature.Sign.Manager man = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(this.Session);
                            man.TestSign();
                            man.Sign(doc, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, false, new OID[0]);
                        }
                    }
                }

                // Nothing is saved when signing after the report would not work;
                // _DigitalSignatureReadyToUse has already shown the reason.
                if (!_DigitalSignatureReadyToUse)
                {
                    return;
                }
                // Commit is called only when a transaction object was returned; when tr is null,
                // nothing is committed here.
                using (var tr = ((ISessionHolder)ObjectHolder).Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    // When the holder reports that the executor must first accept the point, the
                    // current user becomes executor, and that is saved before the coordination
                    // data.
                    if (_EDMSRoutePointHolder.ExecutorAcceptRoutePointToExecution())
                    {
                        _SetCurrentUserAsExecutor();
                    }

                    // A failed save returns before Commit, and CloseWindowIfNeed is skipped, so
                    // the card stays open.
                    if (!SaveCoordinationData(approvalResult))
                        return;
                    // Assistant completion runs only after a successful save and inside the same
                    // transaction.
                    _DoAssistCompleteForExecutor();
                    if (tr != null)
                    {
                        tr.Commit();
                    }
                }

                // The window may close only after the commit.
                CloseWindowIfNeed();
            }
            finally
            {
                // Runs on every exit path, exceptions included, so the not-agree flag never
                // outlives this call.
                if (OIDExtensions.IsEquals(approvalResult, Result.NotAgreeOID))
                {
                    _IsSaveCoordinationDataNotAgree = false;
                }
            }
        }
        
        /// <summary>
        /// Сбросить кеш (в данных задания).
        /// </summary>
        protected virtual void _ResetCache()
        {
            // With no holder, before Init or after Shutdown, this does nothing.
            if (_EDMSRoutePointHolder == null)
                return;

            _EDMSRoutePointHolder.ResetCache();
            
            //Сбрасываем кеширование свойсва "Является ли текущий пользователь исполнителем"
            if (ObjectHolder != null && ((ISessionHolder)ObjectHolder).Session != null)
            {
                // The cached executor answer is cleared only while a session is available.
                _IsCurrentUserExecutor = null;
            }
        }

        /// <summary>
        /// Вызывается после успешного сохранения данных.
        /// </summary>
        public override void SaveCompleted()
        {
            // Caches are cleared before the base handler runs, so whatever it triggers reads fresh
            // task data.
            _ResetCache();
            base.SaveCompleted();
        }

        /// <summary>
        /// Действие "Не согласовать" выполнено.
        /// </summary>
        private void ActionNotAgree_Perform()
        {
            try
            {
                // Cryptography errors are shown unless flagged DisplayingNotRequired, access
                // denials get their own form, and any other error shows a generic message under
                // Resource.ErrorOccured.
                _ActionsAgreeNotAgree(Result.NotAgreeOID);
            }
            catch (CryptographyException cex)
            {
                if ((cex.Status & Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    ExceptionForm.ShowException(cex.Message, cex.ToString(), Text);
                }
            }
            catch (AccessDenied ad)
            {
                AccessDeniedForm.ShowForm(((ISessionHolder)ObjectHolder).Session, ad);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(
                    ExceptionHelper.GetExceptionMessage(ex, this.Session), ex.ToString(),
                    Resource.ErrorOccured);
            }
        }

        /// <summary>
        /// Действие "Согласовать" выполнено.
        /// </summary>
        private void ActionAgree_Perform()
        {
            try
            {
                // An examination task skips the coordination logic. In a transaction it sets the
                // report date to now, stores the Examinated text as the report and saves; only
                // when the save returns Done is the task moved to finished for the user through
                // the assistant manager.
                if (_EDMSRoutePointHolder.IsExaminationTask)
                {
                    using (var tr = ((ISessionHolder)ObjectHolder).Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        var now = ((ISessionHolder)ObjectHolder).Session.Session.UTCTime.ToLocalTime();
                        ReportDate = now;
                        // The report date change is recorded once more with DateTime.MinValue as
                        // the old value, besides the ReportDate setter above.
                        ProcessValueChanged(PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE,
                            DateTime.MinValue,
                            now
                        );

                        var report = Resources.Examinated;

                        ProcessStringValueChanged(report,
                            PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT
                        );

                        if (ObjectSite.SaveObject() == ActionStatus.Done)
                        {
                            // The assistant manager is fetched from the EDMS external module by
                            // the interface's full type name and disposed after the single call.
                            using (IAssistManager mngr = (IAssistManager)Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IAssistManager).FullName))
                            {
                                mngr.MoveToFinishedForSpecifiedUser(ObjectHolder.Id);
                            }
                        }

                        if (tr != null)
                        {
                            tr.Commit();
                        }
                    }

                    CloseWindowIfNeed();
                }
                else
                {
                    _ActionsAgreeNotAgree(Result.AgreeOID);
                }
            }
            catch (CryptographyException cex)
            {
                if ((cex.Status & Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    ExceptionForm.ShowException(cex.Message, cex.ToString(), Text);
                }
            }
            catch (AccessDenied ad)
            {
                AccessDeniedForm.ShowForm(((ISessionHolder)ObjectHolder).Session, ad);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(
                    ExceptionHelper.GetExceptionMessage(ex,this.Session), ex.ToString(),
                    Resource.ErrorOccured);
            }
        }

        /// <summary>
        /// Проверить библиотеку и закрыть форму в зависимости от параметра в библиотеке "Закрывать карточку после согласования".
        /// </summary>
        public void CloseWindowIfNeed()
        {
            // Closes the card only when the library's CloseCard flag is stored and true; a missing
            // object holder, missing library data or false leaves the window open.
            if (ObjectHolder == null)
                return;

            var libraryData = ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(new[] { Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Objects.LibraryOID }, new[] { Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes.CloseCard.Tag });

            // libraryData[0][0] is the CloseCard value of the library object, the only object and
            // property requested.
            if (libraryData == null || libraryData[0] == null || !libraryData[0][0].Exists)
                return;

            if (!libraryData[0][0].Property.GetbVal())
                return;

            // Either the inplace RouteInplaceForm3 or a stand-alone RouteForm is handled; in any
            // other context form nothing is closed.
            var routeForm = ViewSite.ContextForm as RouteInplaceForm3;

            if (routeForm != null)
            {
                var routeWindow = routeForm.ParentForm as IDefaultWindowForm;

                // The window is shut down only if QueryShutdown does not return UserCancel, so the
                // user can still keep it open.
                if (routeWindow != null && routeWindow.QueryShutdown(default(ShutdownMode)) != ShutdownStatus.UserCancel)
                {
                    routeWindow.Shutdown();
                }
            }
            else
            {
                //не вложенная форма маршрутного задания
                var routeWndForm = ViewSite.ContextForm as RouteForm;
                if (routeWndForm != null)
                {
                    var routeWindow = routeWndForm.ParentForm as IDefaultWindowForm;

                    if (routeWindow != null && routeWindow.QueryShutdown(default(ShutdownMode)) != ShutdownStatus.UserCancel)
                    {
                        routeWindow.Shutdown();
                    }
                }
            }
        }

        protected virtual void ProcessAuthorAgreement()
        {
            // Marks the point as agreed and sets DateFinish to the server time in local form,
            // without saving; the caller decides when to save.
            ProcessValueChanged(
                            PropertyTags.EDMS_Routes_VisePoint.CoordinationResult,
                            Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified,
                            Result.AgreeOID
                            );
            
            DateFinish = ((ISessionHolder)ObjectHolder).Session.Session.UTCTime.ToLocalTime();
        }

        protected virtual string ApprovalAgreementText_Agree
        {
            // Report text generated for an agreed result when the user wrote none; derived forms
            // can override it.
            get { return Resources.Agree;}
        }

        protected virtual string ApprovalAgreementText_NotAgree
        {
            get { return Resources.NotAgree; }
        }

        #endregion Protected Properties 


        #region IPersistComponentSettings

        public virtual void LoadComponentSettings()
        {
            bool needSaveUserSettings;
            // The manager reports whether the loaded settings must be written back; this can only
            // switch SaveSettings on, never off.
            _PointAgreeNotifyActionsManager.LoadComponentSettings(out needSaveUserSettings);
            if (needSaveUserSettings)
                SaveSettings = needSaveUserSettings;
        }

        public virtual void ResetComponentSettings()
        {
            _PointAgreeNotifyActionsManager.ResetComponentSettings();
        }

        public virtual void SaveComponentSettings()
        {
            _PointAgreeNotifyActionsManager.SaveComponentSettings();
        }


        /// <summary>
        /// Признак необходимости сохранения пользовательских настроек фрейма после закрытия на клиенте
        /// </summary>
        public virtual bool SaveSettings
        {
            // Read by the settings service after the frame is closed on the client.
            get; set;
        }

        /// <summary>
        /// Ключ для сохранения и получения пользовательских настроек в службе хранения настроек
        /// </summary>
        public virtual string SettingsKey
        {
            get
            {
                return _SettingsKey;
            }
            set
            {
                _SettingsKey = value;
            }
        }
        #endregion

        /// <summary>
        /// Линия согласования типа "Согласование", требуется осуществить проверку наличия ЭП у всех документов, указанных в линии согласования
        /// </summary>
        public virtual bool IsDigitalSignatureCheckRequired
        {
            // False here, so the base form never creates a signature checker and never disables
            // agreeing; derived forms return true to require valid signatures first.
            get { return false; }
        }

        /// <summary>
        /// После отчета по заданию - подписать эл. подписью? (Это документ и свойство документа).
        /// </summary>
        public virtual bool IsSignWithDigitalSignatureAfterTaskReport
        {
            get 
            {
                // Without a holder and session, or when the category does not support digital
                // signatures, there is no signing. The SignRoutePointsWithDigitalSignatureMember
                // flag forces signing; otherwise the point's SignWithDigitalSignature property
                // decides, and a missing value means no signing. Example: a signature-capable
                // point without the member flag and with the property unset gives false.
                if ((ObjectHolder != null) && ((ISessionHolder)ObjectHolder).Session != null)
                {
                    if (!ObjectHolder.Category.IsOrInheritedFrom(ObjectWithDigitalSignatures.Category.OID))
                        return false;

                    if (SignRoutePointsWithDigitalSignatureMember)
                        return true;

                    var prop = ObjectHolder[RoutePoint.Attributes.SignWithDigitalSignature.Tag];
                    if((prop != null) && prop.Exists)
                    {
                        return prop.BoolValue;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Текущий используемый тип ЭП.
        /// </summary>
        protected virtual OID CurrentDigitalSignatureType
        {
            get
            {
                // The unspecified OID is passed to Sign here; derived forms return a concrete
                // signature type.
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
        }

        private void _UpdateWarningState()
        {
            // Only shown when a signature check is required and a checker exists; otherwise the
            // current warning is left as it is.
            if (!IsDigitalSignatureCheckRequired)
            {
                return;
            }

            if (_SignatureChecker == null)
            {
                return;
            }

            if (_SignatureChecker.SignaturesValid)
            {
                // Valid signatures give an information message, whatever SignaturesState reports.
                WarningMessage = string.Empty;
                WarningMessageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Information;
                WarningMessage = Resources.SignatureCheck_Valid;
                return;
            }

            switch (_SignatureChecker.SignaturesState)
            {
                case SignatureState.Invalid:
                    WarningMessage = string.Empty;
                    WarningMessageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Warning;
                    WarningMessage = Resources.SignatureCheck_Invalid;
                    break;
                case SignatureState.CheckProcessing:
                    WarningMessage = string.Empty;
                    WarningMessageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Information;
                    WarningMessage = Resources.SignatureChecking;
                    break;
                // Matches the enum's zero value and clears the message; any state not listed here
                // keeps the previous message.
                case default(SignatureState):
                    WarningMessage = null;
                    break;
            }
        }

        private void _CheckLinkedDocumentProperty()
        {
            // Warns only for a started point, one with a StartDate, that has no linked document;
            // it never clears an existing warning.
            var prop = ObjectHolder[RoutePoint.Attributes.StartDate.Tag];
            if ((prop != null) && prop.Exists)
            {
                var docProp = ObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag];
                if ((docProp == null) || (!docProp.Exists))
                {
                    WarningMessageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Warning;
                    WarningMessage = Resources.LinkedDocumentNotFound;
                }
            }
        }

        /// <summary>
        /// Активация формы.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The executor-done flag is cleared on every activation, so a card that is shown again
            // asks the holder once more whether the user is executor.
            base.ActivateRoutine();
            _IsCurrentUserExecutorDone = false;
            _CheckLinkedDocumentProperty();
            if (IsDigitalSignatureCheckRequired)
            {
                try
                {
                    // If initializing the sign manager throws a CryptographyException, the method
                    // returns without a checker, leaving agreeing disabled and the result text set
                    // to SignatureInvalid.
                    new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(((ISessionHolder)ObjectHolder).Session).Initialize(ObjectHolder);
                }
                catch (CryptographyException)
                {
                    return;
                }
                // Each activation creates a fresh checker; its verification event re-enables or
                // disables the agree button through _UpdateActionButtonsSignature.
                _SignatureChecker = new RoutePointSignatureCheck(this.ViewSite, this.InplaceFormCollectionContainer);
                _SignatureChecker.OnSignaturesVerified += _SignatureChecker_OnSignaturesVerified;
                // Refreshes at once, so the agree button starts disabled until the checker reports
                // valid signatures.
                UpdateActionsButtons();
            }
        }

        /// <summary>
        /// Является ли текущего пользователя исполнителем?.
        /// </summary>
        public override bool IsCurrentUserExcutor
        {
            get
            {
                // After a successful coordination save, the user no longer counts as executor,
                // whatever the holder says. Otherwise the holder's answer is cached until
                // _ResetCache or Shutdown clear it.
                if (_IsCurrentUserExecutorDone)
                    return false;

                if (_IsCurrentUserExecutor.HasValue)
                    return _IsCurrentUserExecutor.Value;

                var value = _EDMSRoutePointHolder.IsCurrentUserExcutor;

                _IsCurrentUserExecutor = value;

                return value;
            }
        }

        /// <summary>
        /// Является ли текущего пользователя автором?.
        /// </summary>
        public override bool IsCurrentUserAuthor
        {
            get
            {
                // Not cached here; the holder's own cache, cleared by _ResetCache, applies.
                return _EDMSRoutePointHolder.IsCurrentUserAuthor;
            }
        }

        private void _DoAssistCompleteForExecutor()
        {
            // Runs only with the assistant license and only when the current user is an assistant
            // for the executor; the task is then marked completed on the assistant side and the
            // assistant action is hidden.
            if (!_AssistLicensed)
            {
                return;
            }

            if (!_EDMSRoutePointHolder.IsCurrentUserAssistantForExecutor)
            {
                return;
            }

            using (IAssistManager assMgr = (IAssistManager)Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IAssistManager).FullName))
            {
                assMgr.MarkAsCompleted(ObjectHolder.Id);
            }
            _AssistCompleted = true;
            _UpdateActionAssistComplete();
        }


        /// <summary>
        /// Hands the task back to the executor through the assistant manager. Only the license is
        /// checked here; the other conditions come from the action's visibility in
        /// _UpdateActionAssistComplete.
        /// </summary>
        private void _DoAssistComplete()
        {
            if (!_AssistLicensed)
            {
                return;
            }
            using (IAssistManager assMgr = (IAssistManager)Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IAssistManager).FullName))
            {
                assMgr.MoveToExecutor(ObjectHolder.Id);
            }
            _AssistCompleted = true;
            _UpdateActionAssistComplete();
        }

        private void _ActionAssistComplete_Perform()
        {
            // Asks for confirmation first; anything other than OK cancels without saving.
            var res = MessageBox.Show(
                    Parent,
                    Resources.AssistCompleteConfirmationText,
                    Resources.AssistCompleteActionText,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);
            if (res != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The card is saved before the hand-over, and a failed save stops the action so
                // the task is not moved.
                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                    return;

                _DoAssistComplete();
                CloseWindowIfNeed();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(
                    ExceptionHelper.GetExceptionMessage(ex, this.Session),
                    ex.ToString(),
                    Resources.AssistCompleteActionText);
            }
        }


        /// <summary>
        /// Действие выполнено.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles every action name first; the names listed below additionally run
            // this form's handlers, and any other name is handled by the base alone.
            base.ActionPerform(actionUniqueName);
            switch (actionUniqueName)
            {
                case Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree:
                    ActionAgree_Perform();
                    break;
                case Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNoAgree:
                    ActionNotAgree_Perform();
                    break;
                case "ActionActionAssistComplete":
                    _ActionAssistComplete_Perform();
                    break;
                case Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionToExecution:
                    ActionToExecution_Perform();
                    break;
                case Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed:
                    // Closed-point notification is handled entirely by the notification manager.
                    _PointAgreeNotifyActionsManager.ActionNotifyPointClosed_Perform();
                    break;
                case Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionCopyAttachmentsInRoutePoint:
                    ActionCopyAttachmentsInRoutePoint_Perform();
                    break;
            }
        }
        #endregion Methods 

        #region Signature types, user data, examination

        /// <summary>Signature type of the author of an approval task (as in ApprovalAutorExecutorForm).</summary>
        public static readonly OID APPROVAL_SIGN_TYPE_AS_AUTHOR = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.TaskExecution;

        /// <summary>Signature type of the executor of an approval task (as in ApprovalAutorExecutorForm).</summary>
        public static readonly OID APPROVAL_SIGN_TYPE_AS_EXECUTOR = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.ApprovalReport;

        /// <summary>Signature type of the author of an execution task (as in BaseAuthorExecutorForm).</summary>
        public static readonly OID TASK_SIGN_TYPE_AS_AUTHOR = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.TaskExecution;

        /// <summary>Signature type of the executor of an execution task (as in BaseAuthorExecutorForm).</summary>
        public static readonly OID TASK_SIGN_TYPE_AS_EXECUTOR = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.ExecutorReport;

        /// <summary>
        /// Filled on the first read of UserInfo and cleared in Shutdown.
        /// </summary>
        private Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfo _UserInfo;

        /// <summary>
        /// Fields of the current user's EDMS data that the form reads through <see cref="UserInfo"/>.
        /// </summary>
        protected virtual Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfoFields UserInfoFields
        {
            // No fields are requested by default; derived forms name the fields they need. The
            // value is read only once, when UserInfo is first filled.
            get { return Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfoFields.None; }
        }

        /// <summary>
        /// The current user's EDMS data (the fields of <see cref="UserInfoFields"/>), read once per form.
        /// </summary>
        protected Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.UserInfo UserInfo
        {
            get
            {
                // The EDMS user interface is fetched and disposed for a single GetInfo call; the
                // result is kept until Shutdown.
                if (_UserInfo == null)
                {
                    using (var user = (Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IUser)Session.ExternalModuleManager.GetExternalModuleInterface(
                        "EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IUser).FullName))
                    {
                        _UserInfo = user.GetInfo(UserInfoFields);
                    }
                }
                return _UserInfo;
            }
        }

        /// <summary>
        /// The executor has examined the task: the examination date is set and saved once, by the
        /// executor. Returns whether the task now counts as examined.
        /// </summary>
        protected virtual bool ExamineExecutor()
        {
            // Already examined: returns true without saving. A user who is not executor gets false
            // and nothing changes. Otherwise the examination date is set to the server time in
            // local form and saved, and the result is true unless the save fails.
            if (IsExecutorExamined)
                return true;
            if (!IsCurrentUserExcutor)
                return false;

            ProcessValueChanged(RoutePoint.Attributes.ExecutorExaminationDate.Tag, DateTime.MinValue,
                ((ISessionHolder)ObjectHolder).Session.Session.UTCTime.ToLocalTime());
            return ObjectSite.SaveObject() != ActionStatus.Failed;
        }

        /// <summary>
        /// The route point's signatures were checked: the agree button and the warning follow the result.
        /// </summary>
        private void _SignatureChecker_OnSignaturesVerified(object sender, Dravodor.JalmeZo.DigitalSignature.Plugin.SignaturesVerifyEventArgs e)
        {
            // The event arguments are ignored; the handler reads the checker's current state
            // again.
            _UpdateActionButtonsSignature();
        }

        #endregion

        /// <summary>
        /// Освободить все занятые ресурсы.
        /// </summary>
        /// <param name="disposing">Освобождать ли управляемые ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only during explicit disposal, before
            // the base disposes the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ApprovalBasaeForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ApprovalBasaeForm";
            Size = new System.Drawing.Size(197, 182);
            ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Весь используемый контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components;
    }
}
