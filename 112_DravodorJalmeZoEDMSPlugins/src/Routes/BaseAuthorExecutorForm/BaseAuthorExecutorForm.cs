/*
 * Edit form for a route point that has an author, an executor, a task type, a finish term, the
 * author's task text, the executor's report and two report dates. ActivateRoutine loads the stored
 * properties into the controls through _LoadControlsValues, which also subscribes the
 * value-changed handlers. Those handlers turn each edit into ProcessValueChanged or
 * ProcessValueDeleted calls, measured against baselines held in the *Initial fields.
 * UpdateActionsButtons refreshes the toolbar toggles and then UpdateControlsState, which derives
 * read-only and enabled states from point status, group membership and route-protector rights.
 * SaveRoutine writes the term as a date correction plus any chosen executor address, SaveCompleted
 * refreshes the baselines, and Shutdown unsubscribes and clears the state; a nested layout engine
 * places every control by hand.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection;
    using System.ComponentModel;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.FUIS.Controls;
    using Dravodor.FUIS.TimeSpanControl;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.EDMS.Plugins.Documents;
    using Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
    using Dravodor.FUIS;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
    using Dravodor.JalmeZo.EDMS.Plugins.Approval;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
    using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Resources = Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources;
    using Signature = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature;
    using Registration = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration;
    using EDMS_Routes_BasePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
    using EDMS_Routes_ExecutionPoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint;
    using EDMS_Routes_VisePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_VisePoint;
    using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
    using CA_Task = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;
    using ActionNames = Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames;
    using Resource = Dravodor.JalmeZo.EDMS.Plugins.Resource;

    [ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]  
    public class BaseAuthorExecutorForm : Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalBaseForm
    {
        /// <summary>
        /// Set to true by ResolveTaskType for the three fixed execution categories and reset to
        /// false in _LoadControlsValues just before that call. UpdateControlsState ORs it into the
        /// task type control's ReadOnly in every branch, so author rights cannot unlock a fixed
        /// type.
        /// </summary>
        private bool _TaskTypeReadonly;
        /// <summary>
        /// Deferred-closer subscription. _UnadviseFromDefferedCloser detaches _DefferedCloser_Saved
        /// and nulls the field, and SaveCompleted, Shutdown and the closer's own Saved handler each
        /// call it.
        /// </summary>
        private IRoutePointDefferedCloser _DefferedCloser;
        /// <summary>
        /// Sibling inplace forms cached by InstallInContainerComplete. Each stays null when the
        /// container has no matching form, so every use checks for null first.
        /// </summary>
        protected IInplaceFormView _DigitalSignatureInplaceForm;
        protected IInplaceFormView _ControllableInplaceForm;
        /// <summary>
        /// Holds the last form in the container that implements IAttachmentInplaceForm. Init uses
        /// it to hide attachment buttons for new points.
        /// </summary>
        protected IAttachmentInplaceForm _AttachmentInplaceForm;
        

        #region actions names and dialog results
           
        /// <summary>
        /// Toolbar action names. ActionPerform compares incoming names with these values, and the
        /// _Find helpers look actions up by them. Lookups use the string value, so
        /// ActionCloseRouteByResultApprovalName matches an action whose name says "Point", not
        /// "Route".
        /// </summary>
        public static string ActionCloseRouteByResultApprovalName = "ActionClosePointByResultApproval";
        public static string ActionWaitingForExecutorReport = "ActionWaitingForExecutorReport";
        public static string ActionReportAutomatically = "ActionReportAutomatically";
        public static string ActionReportAutomaticallyPositive = "ActionReportAutomaticallyPositive";
        public static string ActionReportAutomaticallyNegative = "ActionReportAutomaticallyNegative";
        public static string ActionTransferTask = "ActionTransferTask";

        #endregion        

        #region Fields

        /// <summary>
        /// License key read in _Executor_OnBeforeSelectionFormShow. Its value must parse as Boolean
        /// true before extended executor selection is offered.
        /// </summary>
        private const string _POINT_EXECUTOR_IS_WORKFLOW_AUTHOR = "EDMS_Workflows_ShortCode_ExecutorIsWorkflowAuthor";

        /// <summary>
        /// Baselines passed to ProcessObjectReferenceValueChanged for the author, task type and
        /// executor pickers. Unspecified means nothing was stored. _LoadControlsValues fills them
        /// for existing points and SaveCompleted refreshes them after each save.
        /// </summary>
        private DS.OID  _AuthorInitialValueOID      = OID.Unspecified;
        private DS.OID  _TaskTypeInitialValueOID    = OID.Unspecified;
        private DS.OID  _ExecutorInitialValueOID    = OID.Unspecified;

		#endregion  
        /// <summary>
        /// Boolean baselines for the toolbar toggles. Each is passed as the initial argument to
        /// ProcessValueChanged and read by _UpdateActionReportAutomaticallyAndTransferTask to
        /// restore check states. Shutdown resets all of them to false.
        /// </summary>
        private bool _WaitingForExecutorReportInitial;
        private bool _DoNotCloseRouteByResultApprovalInitial = false;

        /// <summary>
        /// Term baselines. _DirtyEstimateSpan, _DirtyWithoutTerm,
        /// _EstimateSpanControl_OnValueChanged and _ValidateForm compare the current term with
        /// them. After SaveCompleted only the one matching the control's mode holds a non-default
        /// value.
        /// </summary>
        private DateTime _EstimatedFinishDateInitialValue;
        private TimeSpan _EstimatedFinishSpanInitialValue;
        private bool _IsWithoutTermInitialValue;
        private bool _ReportAutomaticallyInitial;
        private bool _ReportAutomaticallyPositiveInitial;
        private bool _TransferTaskInitial;
        /// <summary>
        /// Task type in effect before the latest change. _TaskType_OnValueChanged uses it to tell
        /// whether the author text still holds the previous type's default text, and whether the
        /// term must be recalculated.
        /// </summary>
        private DS.OID _oldTaskTypeValue;

        /// <summary>
        /// Specific address picked in the executor's address dialog. While it is non-null,
        /// SaveRoutine replaces the stored Executor reference with this address. It is cleared on
        /// activation, on every processed executor change and on Shutdown.
        /// </summary>
        private RoutePointExecutor _ExecutorAddress;
        /// <summary>
        /// Receives the out parameter of _GetRouteForm in ActionRevision_Perform.
        /// </summary>
        private BasePropertiesControl _BasePropControl;

        #region .ctor

        public BaseAuthorExecutorForm()
        {
            InitializeComponent();
        }

        #endregion .ctor
    
        #region -- action's enable

        /// <summary>
        /// Runs after the base has created the actions. It relabels the notify-point-closed action,
        /// using the same resource string for both its text and its description.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            RenameAction(ActionNames.ActionNotifyPointClosed, Resources.ActionNotifyPointClosedTextForExecutionAuthorForm, Resources.ActionNotifyPointClosedTextForExecutionAuthorForm);
        }

        /// <summary>
        /// Runs once the form is placed in its container, and caches sibling inplace forms.
        /// ActivateRoutine later uses these to disable the signature form on new points and the
        /// controllable form for monitors.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            // Looks up the digital signature form by its full type-name string and keeps only the
            // first match.
            IInplaceFormView[] inpViews = this.InplaceFormCollectionContainer.FindFormView("Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm");
            
            if (inpViews != null && inpViews.Length > 0)
            {
                this._DigitalSignatureInplaceForm = inpViews[0];
            }

            inpViews = this.InplaceFormCollectionContainer.FindFormView(Dravodor.JalmeZo.EDMS.Plugins.Controllable.InplaceForm.UniqueName);

            if (inpViews != null && inpViews.Length > 0)
            {
                this._ControllableInplaceForm = inpViews[0];
            }

            // Every view in the container is checked and no loop exits early, so if several forms
            // implement the attachment interface, the last one wins.
            foreach (object obj in this.InplaceFormCollectionContainer)
            {
                IAttachmentInplaceForm attInpView = ((IInplaceFormView)obj).InplaceForm as IAttachmentInplaceForm;
                if (attInpView != null)
                {
                    this._AttachmentInplaceForm = attInpView;
                }
            }
        }

        /// <summary>
        /// Shows the waiting-for-report toggle only on categories that are or inherit from
        /// ExaminationPoint. If either the IAction or its FUIS counterpart is missing, the method
        /// returns before touching visibility. The check mark and the green/red image follow
        /// WaitingForExecutorReport, and the action is enabled only under _EnabledActionCloseRoute.
        /// </summary>
        private void _UpdateActionWaitingForExecutorReport()
        {            
            bool visible = this.ObjectHolder.Category.IsOrInheritedFrom(ExaminationPoint.Category.OID);
            var action = this._FindActionByName(BaseAuthorExecutorForm.ActionWaitingForExecutorReport);
            var fusAction = this._FindFUISActionByName(BaseAuthorExecutorForm.ActionWaitingForExecutorReport);

            if ((action == null) || (fusAction == null))
            {
                return;
            }

            action.Visible = visible;

            if (!action.Visible)
            {
                return;
            }

            if (WaitingForExecutorReport)
            {
                    fusAction.Checked = true;
                    fusAction.Image = Resources.ImageNavRightGreen;
            }
            else
            {
                fusAction.Checked = false;
                fusAction.Image = Resources.ImagenavRightRed;
            }
            action.Enabled = _EnabledActionCloseRoute;
        }

        /// <summary>
        /// Shows the close-route toggle on approval, signature and registration categories,
        /// including inherited ones. Checked means DoNotCloseRouteByResultApproval is true, which
        /// selects the not-stop image and the not-close description. Unchecked selects the stop
        /// image and the close-by-result description.
        /// </summary>
        private void _UpdateActionCloseRouteByResultApproval()
        {            
            bool visible = ObjectHolder.Category.IsOrInheritedFrom(EDMS_Approval.Category.OID) ||
                ObjectHolder.Category.IsOrInheritedFrom(Signature.Category.OID) ||
                ObjectHolder.Category.IsOrInheritedFrom(Registration.Category.OID);

            var action = _FindActionByName(ActionCloseRouteByResultApprovalName);
            var aucAction = _FindFUISActionByName(ActionCloseRouteByResultApprovalName);

            if ((action == null) || (aucAction == null))
            {
                return;
            }

            action.Visible = visible;

            if (!action.Visible)
            {
                return;
            }

            aucAction.Checked = DoNotCloseRouteByResultApproval;
            action.Enabled = _EnabledActionCloseRoute;

            if (aucAction.Checked)
            {
                action.Image = Resources.ImageNotStopRoute;
                action.Description = Resources.RouteNotCloseDescription;
            }
            else
            {
                action.Image = Resources.ImageStopRoute;
                action.Description = Resources.RouteCloseByResultApprovalDesciption;
            }
            
        }

        /// <summary>
        /// Returns null when there is no action manager, so a caller's single null check covers
        /// both a missing manager and an unknown name.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        private FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// True for new points and in design mode. Otherwise it is true only for the author, and
        /// only while the point is neither active nor closed. For example, an author viewing an
        /// active point gets false, which disables every toggle gated by it.
        /// </summary>
        private bool _EnabledActionCloseRoute
        {
            get
            {
                return IsNew || IsDesignMode || (!IsPointActive && !IsPointClosed && IsCurrentUserAuthor);
            }
        }

        /// <summary>
        /// Decides whether the layout engine shows the responsible-executor band. It requires a
        /// true ResponsibleExecutor flag and an executor picker value equal to the user the session
        /// acts as. Any exception yields false, so a faulty read hides the band instead of breaking
        /// layout.
        /// </summary>
        private bool _ShowVisibleResponsibleExecutorInformationControl
        {
            get
            {
                try
                {
                    if (ObjectHolder == null)
                    {
                        return false;
                    }

                    var propResponsibleExecutor = ObjectHolder[EDMS_Routes_BasePoint.ResponsibleExecutor];

                    if (!propResponsibleExecutor.Exists)
                    {
                        return false;
                    }

                    if (!propResponsibleExecutor.BoolValue)
                    {
                        return false;
                    }

                    if (this._Executor.Value == null)
                    {
                        return false;
                    }

                    if (!DS.OIDExtensions.IsEquals((DS.OID)this._Executor.Value, this.ObjectHolder.Session.ActAsUserOID))
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion actions enable

        #region -- перевыполнение действия

        /// <summary>
        /// Flips the toggle's check state, stores the new state through the
        /// WaitingForExecutorReport setter, then redraws the image and enabled state from the
        /// property.
        /// </summary>
        private void _ActionWaitingForExecutorReport_Perform()
        {
            FUIS.Action action = _FindFUISActionByName(ActionWaitingForExecutorReport);
            if (action == null)
            {
                return;
            }

            bool isChecked = action.Checked;
            action.Checked = !isChecked;
            WaitingForExecutorReport = action.Checked;
            _UpdateActionWaitingForExecutorReport();
        }

        /// <summary>
        /// Same toggle pattern for the close-route flag. The property setter records the change,
        /// and the update method then redraws the image and description.
        /// </summary>
        private void _ActionCloseRouteByResultApproval_Perform()
        {
            FUIS.Action action = _FindFUISActionByName(ActionCloseRouteByResultApprovalName);
            if (action == null)
            {
                return;
            }

            bool isChecked = action.Checked;
            action.Checked = !isChecked;
            DoNotCloseRouteByResultApproval = action.Checked;
            _UpdateActionCloseRouteByResultApproval();
        }        

        #endregion перевыполнение действия

        #region -- Properties

        /// <summary>
        /// Reads a pending edit from ModifiedProperties first, so an unsaved toggle wins over the
        /// stored value. A null pending entry reads as false, and a property absent both there and
        /// on the object also reads as false. The setter records the new value against
        /// _WaitingForExecutorReportInitial.
        /// </summary>
        public bool WaitingForExecutorReport
        {
            get
            {
                bool rslt = false;
                object value;
                if (ModifiedProperties.TryGetValue(TagToName(ExaminationPoint.Attributes.WaitingForExecutorReport.Tag), out value))
                {
                    if (value == null)
                    {
                        return false;
                    }
                    rslt = (bool)value;
                }
                else
                {
                    var holder = ObjectHolder[ExaminationPoint.Attributes.WaitingForExecutorReport.Tag];
                    if (holder != null && holder.Exists)
                    {
                        rslt = holder.BoolValue;
                    }
                }
                return rslt;
            }

            set
            {
                ProcessValueChanged(TagToName(ExaminationPoint.Attributes.WaitingForExecutorReport.Tag), _WaitingForExecutorReportInitial, value);
            }
        }

        /// <summary>
        /// Same lookup order as WaitingForExecutorReport: pending edit, then stored property, then
        /// false. The setter compares with _DoNotCloseRouteByResultApprovalInitial.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DoNotCloseRouteByResultApproval
        {
            get
            {
                bool rslt = false;
                object value;
                if (ModifiedProperties.TryGetValue(TagToName(RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag), out value))
                {
                    if (value == null)
                    {
                        return false;
                    }
                    rslt = (bool)value;
                }
                else
                {
                    var holder = ObjectHolder[RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag];
                    if (holder != null && holder.Exists)
                    {
                        rslt = holder.BoolValue;
                    }
                }
                return rslt;
            }

            set
            {
                ProcessValueChanged(TagToName(RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag), _DoNotCloseRouteByResultApprovalInitial, value);
            }
        }
        #endregion

        #region -- Utils

        /// <summary>
        /// The question depends on the report date. With a ReportDate it asks to close the task;
        /// without one it asks to cancel it. This matches the Close/Cancel label that
        /// UpdateControlsState gives the close action.
        /// </summary>
        protected override DialogResult QueryClosePoint()
        {
            string strQuestion = (ReportDate.HasValue) ? Resources.CloseTaskQuestion : Resources.CancelTaskQuestion;

            return MessageBox.Show(strQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Base runs first so the actions exist before this class adjusts them. UpdateControlsState
        /// runs after the toggle refreshers because it renames the close action and may disable it.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            _UpdateActionCloseRouteByResultApproval();
            _UpdateActionWaitingForExecutorReport();

            _UpdateActionReportAutomaticallyAndTransferTask();

            UpdateControlsState();
            UpdateWarningsState();
        }

        /// <summary>
        /// When the report box is shown, it receives focus and its hint label is hidden.
        /// UpdateReportLabel can show the label again on the next control-state update.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            if (_TextBoxContentsExecutionExecutor.Visible)
            {
                _TextBoxContentsExecutionExecutor.TextBox.Focus();
                _TextBoxContentsExecutionExecutor.Label.Visible = false;
            }
        }

        /// <summary>
        /// Pickers and the pending address are reset before loading, and the two executor handlers
        /// are attached here; Shutdown removes them. _LoadControlsValues subscribes the
        /// value-changed handlers. The non-shutdown validation then shows the initial error icons.
        /// </summary>
        protected override void ActivateRoutine()
        {
            _DateTimePickerReportDate.Value = null;
            _DateTimePickerExamination.Value = null;

            _ExecutorAddress = null;

            base.TypicalTextResolver.AppendTextBox(_TextBoxContentsExecutionExecutor.TextBox, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.TypicalText.Groups.Task.ID);

            _Executor.OnBeforeSelectionFormShow += new EventHandler(this._Executor_OnBeforeSelectionFormShow);
            _Executor.OnOpenButtonClick += new System.ComponentModel.CancelEventHandler(this._Executor_OnOpenButtonClick);
            _LoadControlsValues();
            this._ValidateForm(false);

            if (this.IsNew)
            {
                this._TextBoxExecutionAuthorContents.TextBox.Text = string.Empty;

                // Library setting read for new points. The linked document's content is copied
                // into the author text unless the reply carries exactly the requested tag with a
                // true value. A null or empty reply copies nothing.
                DS.ObjectProperty[] libTemplatePr = this.Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Objects.LibraryOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag });
                if (libTemplatePr != null && libTemplatePr.Length > 0)
                {
                    if (!DS.TPropertyTagExtensions.IsEquals(libTemplatePr[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag) || !libTemplatePr[0].Value.GetbVal())
                    {  
                        this._TaskTextShowOnLoad(this._LinkedDocumentOID);
                    }
                }

                // On a new point the signature form is disabled.
                if (this._DigitalSignatureInplaceForm != null)
                {
                    this._DigitalSignatureInplaceForm.Enabled = false;
                }

                // IsUserInGroups returns one flag per requested group. A member of Monitors
                // creating a point gets the controllable form disabled.
                bool[] isMonitor = this.ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Monitors });
                if (isMonitor != null && isMonitor.Length > 0)
                {
                    if (isMonitor[0])
                    {
                        if (this._ControllableInplaceForm != null)
                        {
                            this._ControllableInplaceForm.Enabled = false;
                        }
                    }
                }
            }

            // Runs after this form's own loading so the base works on the already filled controls.
            base.ActivateRoutine();

            // When the current user is the executor, opening the point sets the reading flag for
            // this object's id.
            if (this.IsCurrentUserExcutor)
            {
                Dravodor.JalmeZo.ObjectModel.Data.ObjectHolderReadingHelper.SetReadingFlags(this.Session, true, new DS.OID[] { this.ObjectHolder.Id });
            }
        }
        /// <summary>
        /// Reads the stored Executor property, not the picker's current value. When that object is
        /// a mail recipient, its display name, email and address type go into a modal dialog, and
        /// the default open is cancelled. Missing properties show as empty strings. Non-recipients,
        /// or an empty property reply, fall through to the default open.
        /// </summary>
        private void _Executor_OnOpenButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var propExecutor = ObjectHolder[RoutePoint.Attributes.Executor.Tag];
            if (propExecutor != null && propExecutor.Exists)
            {
                DS.OID idExecutor = propExecutor.OID;
                ContactAddressResolver resolver = new ContactAddressResolver(ObjectHolder.Session);
                bool isRecipient = resolver.IsRecipient(idExecutor);
                if (isRecipient)
                {
                    var propValues = ObjectHolder.Session.GetObjectsProperties(new DS.OID[] { idExecutor }, new DS.TPropertyTag[] { Address.PR_DISPLAY_NAME, Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE });
                    if (propValues != null && propValues.Length > 0 && propValues[0] != null)
                    {
                        string displayName = propValues[0][0].Exists ? propValues[0][0].Property.GetstrVal() : string.Empty;
                        string email       = propValues[0][1].Exists ? propValues[0][1].Property.GetstrVal() : string.Empty;
                        string addrType    = propValues[0][2].Exists ? propValues[0][2].Property.GetstrVal() : string.Empty;
                        using (OneOfAddressPropertiesForm oneOf = new OneOfAddressPropertiesForm(displayName, email, addrType))
                        {
                            oneOf.ShowDialog(this);
                        }
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        #region -- OnBeforeSelectionFormShow -- обработчик события, вызываемого перед открытием формы выбора адреса

        /// <summary>
        /// The sender is the selection window about to open. Its user/department form always gets
        /// address books. While the route is neither active nor closed, department heads become
        /// selectable too. Extended executor selection is added only when the license value parses
        /// as true, and Boolean.TryParse ignores case.
        /// </summary>
        private void _Executor_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            DefaultWindowForm form = sender as DefaultWindowForm;
            if (form == null)
            {
                return;
            }

            IInplaceFormView[] inpFrms = form.InplaceFormCollectionContainer.FindFormView(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm.UserDepartmentInplaceForm.UniqueName);
            if (inpFrms == null || inpFrms.Length <= 0 || inpFrms[0] == null)
            {
                return;
            }

            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm.IUserDepartmentInplaceForm inplaceForm
                = (Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm.IUserDepartmentInplaceForm)(inpFrms[0].InplaceForm);
            inplaceForm.ShowAddressBooks = true;
            
            if (!this._RoutePointHolder.IsRouteActive && !this._RoutePointHolder.IsRouteClosed)
            {
                string licenseValue = this.Session.GetLicenseValue(_POINT_EXECUTOR_IS_WORKFLOW_AUTHOR);

                if (!string.IsNullOrEmpty(licenseValue))
                {
                    bool bValue;
                    if (Boolean.TryParse(licenseValue, out bValue))
                    {
                        if (bValue)
                        {
                            inplaceForm.AllowExtendedExecutorSelection = true;
                        }
                    }
                }

                inplaceForm.AllowDepartmentHeadSelection = true;
            }
        }

        #endregion  -- OnBeforeSelectionFormShow -- обработчик события, вызываемого перед открытием формы выбора адреса

        /// <summary>
        /// Refreshes every baseline from the picker values and stored properties, so later edits
        /// compare against the just-saved state. If the form was never activated it does nothing
        /// after the base call. The report and transfer baselines are reset to false first, so a
        /// missing property counts as false.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            if (!this.Activated)
            {
                return;
            }

            if (this._Author.Value != null)
            {
                this._AuthorInitialValueOID = (DS.OID)this._Author.Value;
            }

            if (this._Executor.Value != null)
            {
                this._ExecutorInitialValueOID = (DS.OID)this._Executor.Value;
            }

            if (this._TaskType.Value != null)
            {
                this._TaskTypeInitialValueOID = (DS.OID)this._TaskType.Value;
            }

            var holder = ObjectHolder[RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag];
            if (holder != null && holder.Exists)
            {
                _DoNotCloseRouteByResultApprovalInitial = holder.BoolValue;
            }
            var holder0 = ObjectHolder[ExaminationPoint.Attributes.WaitingForExecutorReport.Tag];
            if (holder0 != null && holder0.Exists)
            {
                _WaitingForExecutorReportInitial = holder0.BoolValue;
            }

            _ReportAutomaticallyInitial = false;
            var propReportAuto = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag];
            if (propReportAuto != null && propReportAuto.Exists)
            {
                _ReportAutomaticallyInitial = propReportAuto.BoolValue;
            }

            _ReportAutomaticallyPositiveInitial = false;
            var propReportAutoPos = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag];
            if (propReportAutoPos != null && propReportAutoPos.Exists)
            {
                _ReportAutomaticallyPositiveInitial = propReportAutoPos.BoolValue;
            }

            _TransferTaskInitial = false;
            var propTransferTask = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag];
            if (propTransferTask != null && propTransferTask.Exists)
            {
                _TransferTaskInitial = propTransferTask.BoolValue;
            }
            
            // Fix for the problem when addresses could change
            // caused by objectholder releasing after it was closed

            try
            {
                // With this flag set, _Executor_OnValueChanged returns at once. Re-assigning a
                // recipient executor here therefore opens no address dialog and records no change.
                // The finally block clears the flag even if the resolver throws.
                DoNotProcessExecutorChange = true;

                var propExecutor = ObjectHolder[RoutePoint.Attributes.Executor.Tag];
                if (propExecutor != null && propExecutor.Exists)
                {
                    DS.OID idExecutor = propExecutor.OID;
                    ContactAddressResolver resolver = new ContactAddressResolver(ObjectHolder.Session);
                    bool isRecipient = resolver.IsRecipient(idExecutor);
                    if (isRecipient)
                    {
                        _ExecutorInitialValueOID = idExecutor;
                        _Executor.Value = idExecutor;
                    }
                }
            }
            finally
            {
                DoNotProcessExecutorChange = false;
            }

            // Only the baseline for the control's current mode is kept. For example, span mode
            // with 3 days stores a 3-day span and a default date, while date mode stores the date
            // and a zero span.
            if (this._EstimateSpanControl.SelectedTypeIsSpan)
            {
                this._EstimatedFinishDateInitialValue = default(DateTime);
                this._EstimatedFinishSpanInitialValue = this._EstimateSpanControl.TimeSpanValue;
            }
            else
            {
                this._EstimatedFinishDateInitialValue = this._EstimateSpanControl.DateTimeValue;
                this._EstimatedFinishSpanInitialValue = default(TimeSpan);
            }

            this._IsWithoutTermInitialValue = this._EstimateSpanControl.SelectedTypeIsWithoutTerm;

            // Ends by dropping any deferred-closer subscription and redrawing the actions from the
            // refreshed baselines.
            _UnadviseFromDefferedCloser();
            UpdateActionsButtons();
        }
        #endregion

        #region -- Имена для MessageBox'ов ---

        // Заголовок окна с сообщениями для исполнителя
        protected override string MessageBoxCaption
        {
            get { return Resources.ExecutionAuthorExecutorForm_Text;}
        }

        // Заголовок основного окна
        protected override string FormText
        {
            get 
            {
                // Uses the on-control title only when the Control property exists and equals
                // StatusControl.Control. Without an object holder or that property, it falls back
                // to the plain title.
                if (this.ObjectHolder != null)
                {
                    ObjectModel.Data.IObjectPropertyHolder propCtrl = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes.Control.Tag];
                    if (propCtrl != null && propCtrl.Exists)
                    {
                        if (OID.Equals(propCtrl.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.Control))
                        {
                            return Resources.ExecutionAuthorExecutorForm_OnControlText;
                        }
                    }
                }
                return Resources.ExecutionAuthorExecutorForm_Text;
            }
        }

        // Заголовок окна создания поручения на исполнение
        protected override string CreationFormText
        {
            get { return Resources.ExecutionAuthorExecutorForm_Text; }
        }

        #endregion --- Имена для MessageBox'ов ---

        #region -- Operations --

        /// <summary>
        /// The revision action is always shown. ActionRevision_Perform simply returns when there is
        /// no linked document.
        /// </summary>
        public override bool IsActionRevisionVisible { get { return true; } }

        protected override bool IsNotificationsVisible
        {
            get { return true; }
        }

        #region -- Reports

        /// <summary>
        /// Shows a hint over the report text box only when the box is visible and its text is
        /// empty, with a background matching the read-only state. For the executor: no report date
        /// gives ExecutorHimselfIsNotReported, and a report date gives ExecutorReported. For
        /// others: a report date gives ExecutorDateIsPresentNoText; with no date, an Examination
        /// task type gives ExecutorDateIsPresentNoText, and any other or missing type gives
        /// ExecutorTextThereIsNoDateReport. Non-empty text leaves the label hidden.
        /// </summary>
        private void UpdateReportLabel()
        {
            if (this._TextBoxContentsExecutionExecutor.Visible == false)
            {
                return;
            }

            this._TextBoxContentsExecutionExecutor.Label.Visible = false;
            this._TextBoxContentsExecutionExecutor.Label.BackColor = this._TextBoxContentsExecutionExecutor.TextBox.ReadOnly ? SystemColors.Control : Color.White;

            bool bIsEmptyText = string.IsNullOrEmpty(this._TextBoxContentsExecutionExecutor.TextBox.Text);
            if (IsCurrentUserExcutor)
            {
                if (!ReportDate.HasValue
                    && bIsEmptyText
                    )
                {
                    _TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorHimselfIsNotReported;
                    _TextBoxContentsExecutionExecutor.Label.Visible = true;
                    return;
                }
                else
                {
                    if (bIsEmptyText)
                    {
                        _TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorReported;
                        _TextBoxContentsExecutionExecutor.Label.Visible = true;
                        return;
                    }
                }
            }
            else
            {
                if (!ReportDate.HasValue)
                {
                    Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder propTaskType = ObjectHolder[EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
                    if (propTaskType != null && propTaskType.Exists)
                    {
                        if (DS.OIDExtensions.IsEquals(propTaskType.OID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination))
                        {
                            if (bIsEmptyText)
                            {
                                _TextBoxContentsExecutionExecutor.Label.Text = Resource .ExecutorDateIsPresentNoText;
                                _TextBoxContentsExecutionExecutor.Label.Visible = true;
                                return;
                            }
                        }
                        else
                        {
                            if (bIsEmptyText)
                            {
                                _TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorTextThereIsNoDateReport;
                                _TextBoxContentsExecutionExecutor.Label.Visible = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (bIsEmptyText)
                        {
                            _TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorTextThereIsNoDateReport;
                            _TextBoxContentsExecutionExecutor.Label.Visible = true;
                            return;
                        }
                    }
                }
                else
                {
                    if (bIsEmptyText)
                    {
                        _TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorDateIsPresentNoText;
                        _TextBoxContentsExecutionExecutor.Label.Visible = true;
                    }
                }
            }    
        }


        protected virtual bool DateTimePickerReportDateEnabled
        {
            get
            {
                return this.IsEmptyReportDate;
            }
        }
        /// <summary>
        /// Tag the executor report box reads in _LoadControlsValues and writes in
        /// _TextBoxContentsExecutionExecutor_TextChanged. Overriding it moves both the load and the
        /// save of the report to another property.
        /// </summary>
        protected virtual DS.TPropertyTag ReportTag
        {
            get
            {
                return EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT;
            }
        }

        #endregion Reports

        private void _SetContentsText()
        {
        }
        
        private bool _IsEmptyExaminationDate
        {
            get
            {
                if (this.ObjectHolder == null)
                {
                    return false;
                }

                return !this.ObjectHolder[RoutePoint.Attributes.ExecutorExaminationDate.Tag].Exists;
            }
        }

        /// <summary>
        /// Показать основную информацию о том, что было решено по задаче
        /// </summary>
        private void _ShowCoordinationResultPanel()
        {
            // The status label is visible only when a CoordinationResult property exists. Its text
            // comes from LabelStatusText.
            bool visible = false;

            if (this.ObjectHolder != null)
            {
                IObjectPropertyHolder propHolder = this.ObjectHolder[EDMS_Routes_VisePoint.CoordinationResult];
                if (propHolder != null && propHolder.Exists)
                {
                    visible = true;
                }
            }

            this._Label_Status1.Text    = this.LabelStatusText;
            this._Label_Status1.Visible = visible;
        }

        /// <summary>
        /// Opens the coordination result object and disposes it after use. For examination,
        /// execution and auto-close categories (exact category id, not inherited), only the
        /// taken-off-from-concordance result yields a text, Cancelled; any other result yields
        /// empty. Every other category gets StatusText formatted with the result's display name.
        /// </summary>
        protected virtual string LabelStatusText
        {
            get
            {
                if (this.ObjectHolder == null)
                {
                    return string.Empty;
                }
                IObjectPropertyHolder propHolder = this.ObjectHolder[EDMS_Routes_VisePoint.CoordinationResult];

                if (propHolder == null || !propHolder.Exists)
                {
                    return string.Empty;
                }

                using (IObjectHolder holder = propHolder.OpenObject())
                {
                    ICategoryDescriptionHolder cdh = this.ObjectHolder.Category;

                    DS.OID categoryOID = OID.Unspecified;

                    if (cdh != null)
                    {
                        categoryOID = cdh.Id;
                    }

                    if (DS.OIDExtensions.IsEquals(categoryOID, ExaminationPoint.Category.OID) ||
                        DS.OIDExtensions.IsEquals(categoryOID, ExecutionPoint.Category.OID) ||
                        DS.OIDExtensions.IsEquals(categoryOID, ExecutionAutoClosePoint.Category.OID))
                    {
                        if (DS.OIDExtensions.IsEquals(holder.Id, Result.TakenOffFromConcordanceOID))
                        {
                            return Resources.Cancelled;
                        }

                        return string.Empty;
                    }
                    else
                    {
                        return string.Format(Resources.StatusText, holder.DisplayName);
                    }
                }
            }
        }

        #endregion

        #region -- Event handlers

        /// <summary>
        /// The baseline is the stored report text in normalised multi-line form, or empty when the
        /// property is missing, compared with the box's current text.
        /// </summary>
        private void _TextBoxContentsExecutionExecutor_TextChanged(object sender, EventArgs e)
        {
            if (this.ObjectHolder == null)
            {
                return;
            }

            this.ProcessValueChanged(this.ReportTag, this.ObjectHolder[this.ReportTag].Exists ? this.ObjectHolder[this.ReportTag].NormalizedMultiLineStringValue : string.Empty, this._TextBoxContentsExecutionExecutor.TextBox.Text);
        }
        
        #endregion

        #region -- Таск по ЭЦП --

        /// <summary>
        /// An executor who is not also the author signs with the ExecutorReport type. Everyone
        /// else, including an author who is also the executor, signs with TaskExecution.
        /// </summary>
        protected override DS.OID CurrentDigitalSignatureType
        {
            get
            {
                DS.OID signatureType = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.TaskExecution;
                if (this.IsCurrentUserExcutor && !this.IsCurrentUserAuthor)
                {
                    signatureType = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.ExecutorReport;
                }
                return signatureType;
            }
        }

        #endregion --- Таск по ЭЦП --

        #region -- Methods

        /// <summary>
        /// The term is folded into DateCorrections before anything else. When a specific address
        /// was chosen, the existing Executor reference is deleted and the address written in its
        /// place. Only then does the base save run. The address is copied to a local before the
        /// deletion.
        /// </summary>
        protected override void SaveRoutine()
        {
            _SaveRoutineEstimatedDate();

            if (this._ExecutorAddress != null)
            {
                RoutePointExecutor origAddress = this._ExecutorAddress;

                ProcessValueDeleted(RoutePoint.Attributes.Executor.Tag);

                RoutePointExecutor.CreateExecutorAddressInPoint(this.ObjectHolder, origAddress);
            }
            base.SaveRoutine();
        }

        public override void LoadComponentSettings()
        {
            base.LoadComponentSettings();
        }

        /// <summary>
        /// After base initialisation the pickers are bound to the category's attributes. New points
        /// hide attachment buttons everywhere; existing points show them.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            this.InitializeControls();

            if (this._AttachmentInplaceForm != null)
            {
                this._AttachmentInplaceForm.EverywhereDoNotShowButtons = this.IsNew;
            }
        }

        /// <summary>
        /// A new point has no LinkedDocument of its own yet, so it reads the route object's
        /// LinkedDocument attribute. An existing point uses LinkedDocument. Both paths yield
        /// Unspecified when nothing is found.
        /// </summary>
        private DS.OID _LinkedDocumentOID
        {
            get
            {
                DS.OID linkedDocOID = OID.Unspecified;
                if (this.IsNew)
                {
                    if (this.RouteObject != null)
                    {
                        IObjectPropertyHolder prpLinkedDocument = this.RouteObject[Route.Attributes.LinkedDocument.Tag];
                        if (prpLinkedDocument.Exists)
                        {
                            linkedDocOID = prpLinkedDocument.OID;
                        }
                    }
                }
                else
                {
                    if (this.LinkedDocument.HasValue)
                    {
                        linkedDocOID = this.LinkedDocument.Value;
                    }
                }
                return linkedDocOID;
            }
        }

        /// <summary>
        /// Расчитать дату завершения задания
        /// </summary>
        private void _EstimatedFinishDate_Recalculate()
        {
            // An active point keeps its term untouched.
            if (IsPointActive)
            {
                return;
            }

            // The term is a whole number of days taken from the task type's TERM_ON_EXECUTION. It
            // stays 0 when the type or the property is missing.
            int iTerm = 0;
            TimeSpan ts = new TimeSpan();
            if (this._TaskType.Value != null)
            {
                using (IObjectHolder taskType = this.ObjectHolder.Session.OpenObject((DS.OID)this._TaskType.Value))
                {
                    ObjectModel.Data.IObjectPropertyHolder prpTerm = taskType[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.TaskSubsystem_TaskType.Attributes.TERM_ON_EXECUTION];
                    if (prpTerm.Exists)
                    {
                        iTerm = prpTerm.IntValue;
                    }
                }

                DateTime docDate = DateTime.MinValue;
                // The deadline counts from the linked document's creation date only when the task
                // folder's EDMS_EXPECT_TERM_FROM_REGISTRATION_DATA flag is true and that date
                // exists. The date is converted to local time.
                using (IObjectHolder taskDictionary = this.ObjectHolder.Session.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.TaskSubsystem_Folder.OID))
                {
                    if (!OID.IsEmptyOrUnspecified(this._LinkedDocumentOID))
                    {
                        ObjectModel.Data.IObjectPropertyHolder prpCalcDate = taskDictionary[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.TaskSubsystem_Dictionary.Attributes.EDMS_EXPECT_TERM_FROM_REGISTRATION_DATA];
                        if (prpCalcDate.Exists && prpCalcDate.BoolValue)
                        {
                            using (IObjectHolder linkedDoc = this.ObjectHolder.Session.OpenObject(this._LinkedDocumentOID))
                            {
                                ObjectModel.Data.IObjectPropertyHolder prpCreationDate = linkedDoc[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION];
                                if (prpCreationDate.Exists)
                                {
                                    docDate = prpCreationDate.DateValue.ToLocalTime();
                                }
                            }
                        }
                    }
                }

                // для расчета даты берем дату регистрации
                if (docDate != DateTime.MinValue)
                {
                    // Creation date plus the term in days, in long-date mode. For example, a
                    // creation date D with a 3-day term gives D + 3 days at the same time of day.
                    DateTime terminDate = docDate + new TimeSpan(iTerm, 0, 0, 0);
                    this._EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.LongDate;
                    this._EstimateSpanControl.DateTimeValue = terminDate;
                    return;
                }
            }

            // если не получили дату регистрации (нет настроек для доп. блока или слетели все параметры в NULL),
            // то считаем от текущей даты
            if (ts.Ticks == 0)
            {
                // ts is still zero here, so the span always equals the term in days with 0 raised
                // to 1. A term of 0 or a missing type gives 1 day; a term of 5 gives 5 days.
                if (iTerm == 0)
                {
                    iTerm = 1;
                }
                ts = new TimeSpan(iTerm, 0, 0, 0);
            }
            this._EstimateSpanControl.TimeSpanValue = ts;
        }

        /// <summary>
        /// Rebuilds the DateCorrections list. Every stored correction whose target is not
        /// EstimatedFinishDate is kept. For a span-mode term on a point that is not active, one new
        /// correction is added that sets EstimatedFinishDate from StartDate when points start. For
        /// example, stored [A→EstimatedFinishDate, B→Other] with a 2-day span becomes [B→Other,
        /// StartDate→EstimatedFinishDate].
        /// </summary>
        private void _SaveRoutineEstimatedDate()
        {
            DateTimeCorrectionInfoHolder currentDateCorrectionListInfoHolder = new DateTimeCorrectionInfoHolder();
            DateTimeCorrectionInfoHolder validDateCorrectionListInfoHolder = new DateTimeCorrectionInfoHolder();
            IObjectPropertyHolder propDateCorrections = ObjectHolder[EDMS_Routes_BasePoint.DateCorrections];

            if (propDateCorrections.Exists)
            {
                string[] sSerializedDateCorrections = propDateCorrections.StringValues;
                currentDateCorrectionListInfoHolder.Deserialize(sSerializedDateCorrections);

                foreach (DateTimeCorrectionDescriptor dtInfo in currentDateCorrectionListInfoHolder)
                {
                    if (!PropertyTag.Equals(dtInfo.DstTag, RoutePoint.Attributes.EstimatedFinishDate.Tag))
                    {
                        validDateCorrectionListInfoHolder.AddValue(dtInfo);
                    }
                }
            }

            if (this._EstimateSpanControl.SelectedTypeIsSpan && !IsPointActive)
            {
                DateTimeCorrectionDescriptor dtInfo = new DateTimeCorrectionDescriptor();

                dtInfo.Context = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteManagerEventType.OnAfterPointsStarted;
                dtInfo.SrcTag  = RoutePoint.Attributes.StartDate.Tag;
                dtInfo.DstTag  = RoutePoint.Attributes.EstimatedFinishDate.Tag;

                if (ObjectHolder[RoutePoint.Attributes.StartDate.Tag].Exists)
                {
                    DateTime dt = ObjectHolder[RoutePoint.Attributes.StartDate.Tag].DateValue;
                }
                else
                {
                    dtInfo.TimeSpan = this._EstimateSpanControl.TimeSpanValue;
                }
                validDateCorrectionListInfoHolder.AddValue(dtInfo);
            }

            string[] s = validDateCorrectionListInfoHolder.Serialize();

            // An empty list deletes the property instead of storing zero strings.
            if (s.Length > 0)
            {
                propDateCorrections.StringValues = s;
            }
            else
            {
                propDateCorrections.DeleteValue();
            }
        }

        /// <summary>
        /// Binds each picker to its category attribute and the form manager, then limits the task
        /// type list. The list keeps only types whose ShowInTaskMaster property matches true; the
        /// numeric arguments are passed as they are.
        /// </summary>
        protected virtual void InitializeControls()
        {
            this._Author.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Author.Tag];
            this._Author.FormManager = FormManager;

            this._Executor.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Executor.Tag];
            this._Executor.FormManager = FormManager;

            this._TaskType.Attribute = ObjectHolder.Category[EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
            this._TaskType.FormManager = FormManager;
            this._TaskType.ContentsRestriction =
                new TableRestrictionHelper(
                    4,
                    new IRestrictionHelper[]{
                        new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.TaskSubsystem_TaskType.ShowInTaskMaster
                            , true
                            , 4)
                    }

                ).GetTableRestriction();

            // Both text boxes get the server's maximum string property size minus 2. For example,
            // a maximum of 4000 allows 3998 characters.
            int max = this.ObjectHolder.Session.FeaturesProvider.MaxStringPropertySize - 2;
            this._TextBoxExecutionAuthorContents.TextBox.MaxLength = max;
            this._TextBoxContentsExecutionExecutor.TextBox.MaxLength = max;
            base.TypicalTextResolver.AppendTextBox(this._TextBoxExecutionAuthorContents.TextBox, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.TypicalText.Groups.Task.ID);

            this._ResponsibleExecutorInformationControl.Update(Resources.YouAreResponsibleExecutorText, Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType.Information);
        }

        private bool IsAuthorControlsEnabled
        {
            get
            {
                // Delegates to the route point holder, which decides author rights. _ValidateForm
                // and UpdateControlsState both depend on it.
                return this._EDMSRoutePointHolder.IsAuthorControlsEnabled;
            }
        }

        protected virtual void UpdateControlsState()
        {
            // The report box is shown only on an existing point that is active or closed. New
            // points and points not yet started hide it.
            if (this.IsNew || (!this.IsPointActive && !this.IsPointClosed))
            {
                this._TextBoxContentsExecutionExecutor.Visible = false;
            }
            else
            {
                this._TextBoxContentsExecutionExecutor.Visible = true;
            }

            // Design mode unlocks every author control except a task type fixed by category.
            if (this.IsDesignMode)
            {
                this._Author.Enabled = true;
                this._Executor.Enabled = true;
                this._TaskType.Enabled = true;
                this._TaskType.ReadOnly = this._TaskTypeReadonly;
                this._EstimateSpanControl.Enabled = true;
            }
            else
            {
                bool fAuthorControlsEnabled  = this.IsAuthorControlsEnabled;
                bool executorControlsEnabled = this._EDMSRoutePointHolder.IsEnabledForExecutor;

                // The report text is editable only with executor rights and never on an
                // examination task. The execution-operator branch below can unlock it again.
                this._TextBoxContentsExecutionExecutor.TextBox.ReadOnly = !executorControlsEnabled || this._EDMSRoutePointHolder.IsExaminationTask;
                this._DateTimePickerReportDate.Enabled = false;

                // контролы отчета
                if (this.ExecutionOperatorMember)
                {
                    this._DateTimePickerReportDate.Enabled = true;
                    this._DateTimePickerExamination.Enabled = true;
                    if (IsNew)
                    {
                        this._TextBoxContentsExecutionExecutor.Label.Visible = false;
                        this._TextBoxContentsExecutionExecutor.TextBox.Visible = false;
                        this._TextBoxContentsExecutionExecutor.Visible = false;
                        this._TextBoxContentsExecutionExecutor.Label.Text = Resource.ExecutorTextWhenNewTask;
                    }
                    else
                    {
                        this._TextBoxContentsExecutionExecutor.TextBox.ReadOnly = false;
                    }
                }

                // контролы автора
                this._Author.ReadOnly = this.SendTaskBehalfAnotherPersonMember && fAuthorControlsEnabled ? false : true;
                this._Executor.ReadOnly = !fAuthorControlsEnabled;
                this._TaskType.ReadOnly = !fAuthorControlsEnabled || this._TaskTypeReadonly;
                // Deadline-correction members can always edit the term here. The ChangeTerm
                // protector check below can still disable it.
                if (this.TaskDeadlineCorrectionMember)
                {
                    this._EstimateSpanControl.Enabled = true;
                }
                else
                {
                    this._EstimateSpanControl.Enabled = fAuthorControlsEnabled;
                }
                this._TextBoxExecutionAuthorContents.TextBox.ReadOnly = !fAuthorControlsEnabled;

                
                // Можно изменить адресата задачи только в случае, если данный пользователь является членом группы, которой можно менять
                // исполнителя отзадачи
                bool[] bRights = this.ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Objects.RightTransferTasksToAnotherEmployeeGroupOID });
                // This group right overrides the author-rights setting above, making the executor
                // editable even without author rights while the point is not closed.
                if (bRights[0] && !IsPointClosed)
                {
                    // доступ к полю исполнителя только у узкого круга лиц!!!
                    this._Executor.ReadOnly = !bRights[0];

                    // если автор - отдел, то менять не позваолено
                    if (this._Executor.Value != null)
                    {
                        DS.OID authorOID = (DS.OID)this._Executor.Value;
                        // An executor that belongs to the Department category keeps the field
                        // read-only, even for holders of the transfer right.
                        if (this.ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(authorOID, Department.Category.OID))
                        {
                            this._Executor.ReadOnly = true;
                        }
                    }
                }
                else
                {
                    // Without the transfer right, author rights still lock author and executor
                    // once the point is active or closed.
                    if (fAuthorControlsEnabled)
                    {
                        if (this.IsPointActive || this.IsPointClosed)
                        {
                            this._Author.ReadOnly = true;
                            this._Executor.ReadOnly = true;
                        }
                    }
                }
            }

            this.UpdateReportLabel();
            this._ShowCoordinationResultPanel();            

            // действия и их доступность
            {
                // The close action reads Cancel while no report date exists and Close once one
                // does, matching QueryClosePoint.
                bool cancel = !this.ReportDate.HasValue;

                base.RenameAction(ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, cancel ? Resources.ActionCancelText : Resources.ActionCloseText, cancel ? Resources.ActionCancelDesc : Resources.ActionCloseDesc);
            
                // Есть права только для удаления задачи
                RoutePointProtectorHelper protectorHelper = new RoutePointProtectorHelper(ObjectHolder);

                if (!protectorHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeExecutor))
                {
                    this._Executor.ReadOnly = true;
                }

                if (!protectorHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeContent))
                {
                    this._TextBoxExecutionAuthorContents.TextBox.ReadOnly = true;
                }

                if (!protectorHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeTerm))
                {
                    this._EstimateSpanControl.Enabled = false;
                }

                bool disableCancelAction = !protectorHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.CancelingTask);
                
                IAction cancelAction = this._FindActionByName(ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose);

                if ((disableCancelAction) && (cancelAction != null))
                {
                    cancelAction.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Starts from today 23:59:59 in Days mode, then takes the first source present. A stored
        /// EstimatedFinishDate comes first, with its selector hidden on closed points. Next comes
        /// the span of a DateCorrections entry targeting EstimatedFinishDate. Otherwise a new point
        /// recalculates from its task type, and an existing one switches to without-term, with that
        /// selector hidden and its baseline set to true.
        /// </summary>
        private void _LoadEstimateSpan()
        {
            this._EstimateSpanControl.DateTimeValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
            this._EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.Days;

            this._EstimatedFinishSpanInitialValue = default(TimeSpan);
            this._EstimatedFinishDateInitialValue = default(DateTime);
            this._IsWithoutTermInitialValue = false;
            
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder propHolderEstimatedFinishDate = ObjectHolder[RoutePoint.Attributes.EstimatedFinishDate.Tag];
            ObjectModel.Data.IObjectPropertyHolder propHolderDateCorrections = ObjectHolder[EDMS_Routes_BasePoint.DateCorrections];

            this._EstimateSpanControl.ShowSelector(true);

            if (propHolderEstimatedFinishDate != null && propHolderEstimatedFinishDate.Exists)
            {
                this._EstimateSpanControl.DateTimeValue = propHolderEstimatedFinishDate.DateValue;
                this._EstimatedFinishDateInitialValue = propHolderEstimatedFinishDate.DateValue;
                if (this.IsPointClosed)
                {
                    this._EstimateSpanControl.ShowSelector(false);
                }
            }
            else if (propHolderDateCorrections != null && propHolderDateCorrections.Exists)
            {
                string[] sSerializedDateCorrections = propHolderDateCorrections.StringValues;
                DateTimeCorrectionInfoHolder currentDateCorrectionListInfoHolder = new DateTimeCorrectionInfoHolder();
                currentDateCorrectionListInfoHolder.Deserialize(sSerializedDateCorrections);

                foreach (DateTimeCorrectionDescriptor dtInfo in currentDateCorrectionListInfoHolder)
                {
                    if (PropertyTag.Equals(dtInfo.DstTag, RoutePoint.Attributes.EstimatedFinishDate.Tag))
                    {
                        // A zero span keeps the control's current span. Either way the baseline is
                        // read back from the control, so it matches what is shown.
                        if (dtInfo.TimeSpan.Ticks != 0)
                        {
                            this._EstimateSpanControl.TimeSpanValue = dtInfo.TimeSpan;
                        }
                        this._EstimatedFinishSpanInitialValue = this._EstimateSpanControl.TimeSpanValue;
                    }
                }
            }
            else
            {
                if (this.IsNew)
                {
                    this._EstimatedFinishDate_Recalculate();
                }
                else
                {
                    this._EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.WithoutTerm;
                    this._EstimateSpanControl.ShowSelectorWithoutTerm(false);
                    this._IsWithoutTermInitialValue = true;
                }
            }
        }

        /// <summary>
        /// Loads the stored toggle flags into their baselines. For a new point it subscribes the
        /// change handlers first, so the defaults assigned below (author, task type, close-route
        /// flag) pass through them. For an existing point it subscribes only at the end, after
        /// values and baselines are in place.
        /// </summary>
        private void _LoadControlsValues()
        {
            _DoNotCloseRouteByResultApprovalInitial = false;
            var holder = ObjectHolder[RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag];
            if (holder != null && holder.Exists)
            {
                _DoNotCloseRouteByResultApprovalInitial = holder.BoolValue;
            }

            _WaitingForExecutorReportInitial = false;
            var holder0 = ObjectHolder[ExaminationPoint.Attributes.WaitingForExecutorReport.Tag];
            if (holder0 != null && holder0.Exists)
            {
                _WaitingForExecutorReportInitial = holder0.BoolValue;
            }

            var propReportAuto = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag];
            if (propReportAuto != null && propReportAuto.Exists)
            {
                _ReportAutomaticallyInitial = propReportAuto.BoolValue;
            }

            var propReportAutoPos = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag];
            if (propReportAutoPos != null && propReportAutoPos.Exists)
            {
                _ReportAutomaticallyPositiveInitial = propReportAutoPos.BoolValue;
            }

            var propTransferTask = ObjectHolder[RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag];
            if (propTransferTask != null && propTransferTask.Exists)
            {
                _TransferTaskInitial = propTransferTask.BoolValue;
            }
            

            if (this.IsNew)
            {
                this._AdviseOnValueChangedEvents();
                // On approval categories a new point's close-route toggle defaults to the
                // library's DoNotDemandCancelRouteWithNegativeResultApproval value, recorded
                // through the property setter. If the reply carries a different tag, the toggle is
                // only unchecked and nothing is recorded.
                if (this.ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID))
                {
                    var prop = ObjectHolder.Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Objects.LibraryOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes.DoNotDemandCancelRouteWithNegativeResultApproval.Tag });

                    FUIS.Action aucAction =  _FindFUISActionByName(ActionCloseRouteByResultApprovalName);

                    if (aucAction != null)
                    {
                        if ((prop != null) && (DS.TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Attributes.DoNotDemandCancelRouteWithNegativeResultApproval.Tag)))
                        {
                            bool rslt = prop[0].Value.GetbVal();
                            aucAction.Checked = rslt;
                            this.DoNotCloseRouteByResultApproval = aucAction.Checked;
                        }
                        else
                        {
                            aucAction.Checked = false;
                        }
                    }
                }
            }

            // автор
            IObjectPropertyHolder author = this.ObjectHolder[RoutePoint.Attributes.Author.Tag];
            // Author is taken from the stored value. A new point outside design mode defaults to
            // the user the session acts as, and otherwise the author is empty.
            if (author != null && author.Exists)
            {
                this._Author.Value = author.OID;
            }
            else if (this.IsNew && !this.IsDesignMode)
            {
                this._Author.Value = this.ObjectHolder.Session.ActAsUserOID;
            }
            else
            {
                this._Author.Value = null;
            }

            // исполнитель
            IObjectPropertyHolder executor = this.ObjectHolder[RoutePoint.Attributes.Executor.Tag];
            if (executor != null && executor.Exists)
            {
                this._Executor.Value = executor.OID;
            }
            else
            {
                this._Executor.Value = null;
            }

            this.LoadTaskTypeValue();

            // устанавливаем вид задания
            DS.OID estimateSpanTaskType = OID.Unspecified;
            // Captures the task type as loaded, before ResolveTaskType may replace it. The
            // re-assignment check at the end compares against this value.
            if (this._TaskType.Value != null)
            {
                estimateSpanTaskType = (DS.OID)this._TaskType.Value;
            }

            // оценка срока выполнения
            this._LoadEstimateSpan();

            // содержание
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder content = this.ObjectHolder[RoutePoint.Attributes.Content.Tag];
            if (content != null && content.Exists)
            {
                this._TextBoxExecutionAuthorContents.TextBox.Text = content.NormalizedMultiLineStringValue;
            }
            else
            {
                if (this.IsNew)
                {
                    this._TextBoxExecutionAuthorContents.TextBox.Text = this.DefaultContentForNewDocument;
                }
                else
                {
                    this._TextBoxExecutionAuthorContents.TextBox.Text = string.Empty;
                }
            }

            // Cleared before ResolveTaskType so a lock from an earlier category does not carry
            // over.
            this._TaskTypeReadonly = false;
            this.ResolveTaskType();

            // контролы отчета
            {
                // дата отчета
                DateTime? dt = ReportDate;

                // The report date picker is checked only when a report date exists, and its value
                // is set only then.
                _DateTimePickerReportDate.Checked = dt.HasValue;

                if (_DateTimePickerReportDate.Checked)
                {
                    _DateTimePickerReportDate.Value = dt.Value;
                }

                // дата проверки решения 
                IObjectPropertyHolder examinationDate = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag];

                if (examinationDate != null && examinationDate.Exists)
                {
                    this._DateTimePickerExamination.Value = examinationDate.DateValue;
                    this._DateTimePickerExamination.Checked = true;
                }
                else
                {
                    this._DateTimePickerExamination.Checked = false;
                }
                // Cleared first so a missing report property leaves the box empty instead of
                // keeping text from an earlier load.
                this._TextBoxContentsExecutionExecutor.TextBox.Text = string.Empty;

                // Заполняем текстом, если значение есть
                IObjectPropertyHolder contentsExecution = this.ObjectHolder[this.ReportTag];
                if (contentsExecution != null
                            && contentsExecution.Exists
                            )
                {
                    this._TextBoxContentsExecutionExecutor.TextBox.Text = contentsExecution.NormalizedMultiLineStringValue;
                }
            }

            if (!IsNew)
            {
                // Baselines for an existing point are the values just loaded, with Unspecified for
                // empty pickers.
                this._AuthorInitialValueOID     = OID.Unspecified;
                this._ExecutorInitialValueOID   = OID.Unspecified;
                this._TaskTypeInitialValueOID   = OID.Unspecified;

                if (this._Author.Value != null)
                {
                    this._AuthorInitialValueOID = (DS.OID)this._Author.Value;
                }

                if (this._Executor.Value != null)
                {
                    this._ExecutorInitialValueOID = (DS.OID)this._Executor.Value;
                }

                if (this._TaskType.Value != null)
                {
                    this._TaskTypeInitialValueOID = (DS.OID)this._TaskType.Value;
                }

                this._AdviseOnValueChangedEvents();

                // иначе при начальной загрузке  поручения исполнителя исчезает комментарий к отправке
                if (this._TaskType.Value != null && DS.OIDExtensions.IsEmptyOrUnspecified(estimateSpanTaskType) && DS.OIDExtensions.IsEmptyOrUnspecified(this._ExecutorInitialValueOID))
                {
                    // Applies when the task type came only from ResolveTaskType and no executor is
                    // stored. The baseline is cleared, and the type is set to Unspecified and
                    // back, so _TaskType_OnValueChanged records it as a change and refills the
                    // text.
                    DS.OID taskTypeOld = (DS.OID)this._TaskType.Value;
                    this._TaskTypeInitialValueOID = OID.Unspecified;
                    this._TaskType.Value = OID.Unspecified;
                    this._TaskType.Value = taskTypeOld;
                }
            }
        }

        private void _DateTimePickerReportDate_ValueChanged(object sender, EventArgs e)
        {
            // Only execution operators change the report date. A checked picker writes the date
            // and an unchecked one deletes the property.
            if (this.ExecutionOperatorMember)
            {
                if (this._DateTimePickerReportDate.Checked)
                {
                    this.ProcessDateTimeValueChanged(this._DateTimePickerReportDate, CA_Task.EDMS_FIELD_REPORT_DATE);
                }
                else
                {
                    this.ProcessValueDeleted(CA_Task.EDMS_FIELD_REPORT_DATE);
                }
            }
        }

        private void _DateTimePickerExamination_ValueChanged(object sender, EventArgs e)
        {
            // Same rule for the examination date: operators only, checked writes and unchecked
            // deletes.
            if (this.ExecutionOperatorMember)
            {
                if (this._DateTimePickerExamination.Checked)
                {
                    this.ProcessDateTimeValueChanged(this._DateTimePickerExamination, RoutePoint.Attributes.ExecutorExaminationDate.Tag);
                }
                else
                {
                    this.ProcessValueDeleted(RoutePoint.Attributes.ExecutorExaminationDate.Tag);
                }
            }
        }

        /// <summary>
        /// The three concrete execution-point categories have a fixed task type, so their selector
        /// is locked. Other route point categories keep the loaded type and
        /// stay editable.
        /// </summary>
        protected virtual void ResolveTaskType()
        {

            // Within BasicPoint-derived categories the match is on the exact category id, so a
            // subcategory of these three keeps its loaded type and stays editable.
            if (base.ObjectHolder.Category.IsOrInheritedFrom(BasicPoint.Category.OID))
            {
                if (DS.OIDExtensions.IsEquals(base.ObjectHolder.CategoryId, ExaminationPoint.Category.OID))
                {
                    this._TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination;
                    this._TaskTypeReadonly = true;
                }
                else if (DS.OIDExtensions.IsEquals(base.ObjectHolder.CategoryId, ExecutionPoint.Category.OID))
                {
                    this._TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Execution;
                    this._TaskTypeReadonly = true;
                }
                else if (DS.OIDExtensions.IsEquals(base.ObjectHolder.CategoryId, ExecutionAutoClosePoint.Category.OID))
                {
                    this._TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.ExecutionAutoClose;
                    this._TaskTypeReadonly = true;
                }
            }


        }

        protected virtual void LoadTaskTypeValue()
        {
            // Запрашиваемый тип задания
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder typeOfTask = ObjectHolder[EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];

            // установка типа
            if (typeOfTask != null && typeOfTask.Exists)
            {
                // Stored type first. A new point without one selects the first item of the
                // restricted list. Existing points without a type stay empty.
                this._TaskType.Value = typeOfTask.OID;
            }
            else if (IsNew)
            {
                this._TaskType.SetSelectionOnFirstItem();
            }

            if (this._TaskType.Value != null)
            {
                this._oldTaskTypeValue = (DS.OID)this._TaskType.Value;
            }
        }
        #region -- Event subscription

        /// <summary>
        /// Mirror of _AdviseOnValueChangedEvents. Removing a new delegate built from the same
        /// target and method detaches the earlier subscription, so both lists must name the same
        /// handlers.
        /// </summary>
        private void _UnadviseOnValueChangedEvents()
        {
            // отменить обработчика событий
            this._Author.OnValueChanged -= new EventHandler(this._Author_OnValueChanged);
            this._Executor.OnValueChanged -= new EventHandler(this._Executor_OnValueChanged);
            this._TaskType.OnValueChanged -= new EventHandler(this._TaskType_OnValueChanged);
            this._TextBoxExecutionAuthorContents.TextBox.TextChanged -= new EventHandler(this._TextBoxContents_TextChanged);
            this._TextBoxContentsExecutionExecutor.TextBox.TextChanged -= new EventHandler(this._TextBoxContentsExecutionExecutor_TextChanged);
            this._EstimateSpanControl.OnValueChanged -= new TimeSpanEditControl.ValueChanged(this._EstimateSpanControl_OnValueChanged);
            this._DateTimePickerReportDate.ValueChanged -= new System.EventHandler(this._DateTimePickerReportDate_ValueChanged);
            this._DateTimePickerExamination.ValueChanged -= new System.EventHandler(this._DateTimePickerExamination_ValueChanged);
        }

        private void _AdviseOnValueChangedEvents()
        {
            this._Author.OnValueChanged += new EventHandler(this._Author_OnValueChanged);
            this._Executor.OnValueChanged += new EventHandler(this._Executor_OnValueChanged);
            this._TaskType.OnValueChanged += new EventHandler(this._TaskType_OnValueChanged);
            this._TextBoxExecutionAuthorContents.TextBox.TextChanged += new EventHandler(this._TextBoxContents_TextChanged);
            this._TextBoxContentsExecutionExecutor.TextBox.TextChanged += new EventHandler(this._TextBoxContentsExecutionExecutor_TextChanged);
            this._EstimateSpanControl.OnValueChanged += new TimeSpanEditControl.ValueChanged(this._EstimateSpanControl_OnValueChanged);
            this._DateTimePickerReportDate.ValueChanged += new System.EventHandler(this._DateTimePickerReportDate_ValueChanged);
            this._DateTimePickerExamination.ValueChanged += new System.EventHandler(this._DateTimePickerExamination_ValueChanged);
        }

        #endregion Event subscription

        /// <summary>
        /// Before activation only the base state counts. Afterwards, term edits that produce no
        /// property change also count: a span change and a switch to without-term.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                var dirty = base.Dirty;
                // Проверки интерфейса проводятся только после того как форма активируется
                if (!this.Activated)
                {
                    return dirty;
                }

                return dirty || this._DirtyEstimateSpan || this._DirtyWithoutTerm;
            }
        }

        private bool _DirtyEstimateSpan
        {
            get
            {
                bool result = false;
                // Counts only in span mode. For example, a 3-day baseline with 5 days now selected
                // is dirty; the same span, or date mode, is not.
                if (this._EstimateSpanControl.SelectedTypeIsSpan && this._EstimateSpanControl.TimeSpanValue != this._EstimatedFinishSpanInitialValue)
                {
                    result = true;
                }
                return result;
            }
        }

        private bool _DirtyWithoutTerm
        {
            get
            {
                bool result = false;
                // Dirty only when without-term is selected now but was not the loaded state.
                if (this._EstimateSpanControl.SelectedTypeIsWithoutTerm && !this._IsWithoutTermInitialValue)
                {
                    result = true;
                }
                return result;
            }
        }

        private void _EstimateSpanControl_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Date mode records the picked date. In span mode on an active point, the deadline is
            // server time plus the span: for example, now plus 2 days. Span mode on an inactive
            // point, or without-term, deletes EstimatedFinishDate and raises DirtyChanged, leaving
            // the span to be saved as a date correction by SaveRoutine.
            DateTime newValue = DateTime.MinValue;
            bool isValueWithoutTerm = this._EstimateSpanControl.SelectedTypeIsWithoutTerm;
            if (this._EstimateSpanControl.SelectedTypeIsSpan || isValueWithoutTerm)
            {
                if (IsPointActive && !isValueWithoutTerm)
                {
                    newValue = this.ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                    newValue += this._EstimateSpanControl.TimeSpanValue;
                }
                else
                {
                    this.ProcessValueDeleted(RoutePoint.Attributes.EstimatedFinishDate.Tag);
                    this.RaiseDirtyChanged(EventArgs.Empty);
                    return;
                }
            }
            else
            {
                newValue = this._EstimateSpanControl.DateTimeValue;
            }
            this.ProcessValueChanged(RoutePoint.Attributes.EstimatedFinishDate.Tag, this._EstimatedFinishDateInitialValue, newValue);
        }

        private void _TextBoxContents_TextChanged(object sender, EventArgs e)
        {
            // Records the author text against the Content tag and refreshes the empty-content
            // error icon.
            this.ProcessStringValueChanged(sender as Control, RoutePoint.Attributes.Content.Tag);
            this._ValidateContents();
        }

        private void _TaskTextShowOnLoad(DS.OID taskOID)
        {
            string taskText = this._GetDocumentContentText(taskOID);
            this._TextBoxExecutionAuthorContents.TextBox.Text = taskText;
        }

        /// <summary>
        /// Reads EDMS_FIELD_DOCUMENT_CONTENT of any object and returns empty when it is missing. It
        /// is used for the linked document and also for task type objects.
        /// </summary>
        private string _GetDocumentContentText(DS.OID documentOID)
        {
               IPropertyValueHolder[][] docContent = this.ObjectHolder.Session.GetObjectsProperties(new DS.OID[] { documentOID }, new DS.TPropertyTag[] { CA_Task.EDMS_FIELD_DOCUMENT_CONTENT });
               if (docContent[0][0].Exists)
                   return docContent[0][0].Property.GetstrVal();
               return string.Empty;
        }

        /// <summary>
        /// Records the type change, then replaces the author text only when it still equals the old
        /// type's content or is empty, so typed text survives. For example, with old text "A" and
        /// new text "B", a box holding "A" becomes "B" but "my note" stays. The term is
        /// recalculated only on a real type change.
        /// </summary>
        private void _TaskType_OnValueChanged(object sender, EventArgs e)
        {
            this.ProcessObjectReferenceValueChanged(this._TaskTypeInitialValueOID, this._TaskType, EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE);
            DS.OID sOID = (DS.OID)_TaskType.Value;
            string valueText = this._GetDocumentContentText(sOID);
            string _valueText = this._GetDocumentContentText(this._oldTaskTypeValue);

            if (this._TextBoxExecutionAuthorContents.TextBox.Text == _valueText)
            {
                this._TextBoxExecutionAuthorContents.TextBox.Text = valueText;
            }

            if (string.IsNullOrEmpty(this._TextBoxExecutionAuthorContents.TextBox.Text))
            {
                this._TextBoxExecutionAuthorContents.TextBox.Text = valueText;
            }

            if (!OID.Equals((DS.OID)this._TaskType.Value, this._oldTaskTypeValue))
            {
                this._EstimatedFinishDate_Recalculate();

                this._oldTaskTypeValue = (DS.OID)this._TaskType.Value;
            }

        }

        /// <summary>
        /// Ignored while DoNotProcessExecutorChange is set. Otherwise the chosen address and
        /// suggested name are reset and the resolver asks for a specific address. A confirmed
        /// choice keeps its first address. A cancelled dialog clears the picker, which raises this
        /// handler again with a null value. When ChooseAddress returns false, the plain reference
        /// stays with no address.
        /// </summary>
        private void _Executor_OnValueChanged(object sender, EventArgs e)
        {
            if (this.DoNotProcessExecutorChange)
            {
                return;
            }

            this._ExecutorAddress = null;
            this._SuggestExecutorName = null;
            if (this._Executor.Value != null)
            {
                IJalmeZoSession session = this.ObjectHolder.Session;
                var idExecutor = (DS.OID)this._Executor.Value;

                ContactAddressResolver resolver = new ContactAddressResolver(session);

                AddressDescription2[] addresses;
                bool isCancelled = false;
                if (resolver.ChooseAddress(this, idExecutor, out addresses, out isCancelled))
                {
                    if (!isCancelled)
                    {
                        AddressDescription2 addrDesc = addresses[0];
                        this._ExecutorAddress = new RoutePointExecutor(addrDesc, session);
                        this._SuggestExecutorName = this._ExecutorAddress.ToString();
                    }
                    else
                    {
                        this._Executor.Value = null;
                    }
                }
            }

            // Runs even after a cancel, so the cleared executor is compared with its baseline and
            // the error icons refresh.
            this.ProcessObjectReferenceValueChanged(this._ExecutorInitialValueOID, this._Executor, RoutePoint.Attributes.Executor.Tag);
            this._ValidateForm(false);
        }

        private void _Author_OnValueChanged(object sender, EventArgs e)
        {
            this.ProcessObjectReferenceValueChanged(this._AuthorInitialValueOID, this._Author, RoutePoint.Attributes.Author.Tag);
        }

        /// <summary>
        /// Clears the three error icons, then requires an executor when that picker is enabled and
        /// non-empty author text. With author rights outside design mode it also requires an author
        /// and, for non-operators, a future deadline. Passing shutdown as true skips every check
        /// and only clears icons. Without an object holder it returns true, although contents have
        /// already been validated.
        /// </summary>
        private bool _ValidateForm(bool shutdown)
        {
            bool valid = true;

            bool validContents = this._ValidateContents();

            if (this.ObjectHolder == null)
            {
                return true;
            }

            this._ErrorProvider.SetError(this._EstimateSpanControl, string.Empty);
            this._ErrorProvider.SetError(this._Executor, string.Empty);
            this._ErrorProvider.SetError(this._Author, string.Empty);

            if (!shutdown)
            {
                if (this._Executor.Enabled)
                {
                    if (this._Executor.Value == null)
                    {
                        this._ErrorProvider.SetError(this._Executor, Resources.FieldExecutorMustBeSpecified);
                        this._ErrorProvider.SetIconPadding(this._Executor, -60);
                        valid = false;
                    }
                }
            }

            if (!shutdown && !validContents)
            {
                valid = false;
            }

            if (!this.IsDesignMode && this.IsAuthorControlsEnabled)
            {
                if (!shutdown)
                {
                    if (this._Author.Enabled)
                    {
                        if (this._Author.Value == null)
                        {
                            this._ErrorProvider.SetError(this._Author, Resources.FieldAuthorMustBeSpecified);
                            this._ErrorProvider.SetIconPadding(this._Author, -60);
                            valid = false;
                        }
                    }
                }



                if (!this.ExecutionOperatorMember)
                {
                    if (!shutdown && this.ObjectHolder != null && !this._ClosingPoint)
                    {
                        if (!this.IsCurrentUserExcutor)
                        {
                            if (!this._EstimateSpanControl.SelectedTypeIsSpan && !(this._EstimateSpanControl.SelectedTypeIsWithoutTerm))
                            {
                                DateTime term = this._EstimateSpanControl.DateTimeValue;

                                // Only a term that differs from the loaded one is compared with
                                // the server time, so a deadline already in the past from storage
                                // does not block saving. For example, changing the term to
                                // yesterday fails.
                                if (_EstimatedFinishDateInitialValue != term)
                                {
                                    DateTime now = ObjectHolder.Session.Session.UTCTime.ToLocalTime();

                                    if (!shutdown && term <= now)
                                    {
                                        this._ErrorProvider.SetError(this._EstimateSpanControl, Resources.FieldTermCannotBeLessThanNow);
                                        this._ErrorProvider.SetIconPadding(this._EstimateSpanControl, -30);
                                        valid = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return valid;
        }

        private bool _ValidateContents()
        {
            // A read-only box still counts as enabled, so empty text is flagged whenever the box
            // is enabled, regardless of who may edit it.
            if (this._TextBoxExecutionAuthorContents.TextBox.Enabled &&
                string.IsNullOrEmpty(this._TextBoxExecutionAuthorContents.TextBox.Text))
            {
                this._TextBoxExecutionAuthorContents.Label.Text = Dravodor.JalmeZo.EDMS.Plugins.Resource.AuthorTextWhenNewTask;

                this._ErrorProvider.SetError(this._TextBoxExecutionAuthorContents, Resources.FieldContentMustBeSpecified);
                this._ErrorProvider.SetIconPadding(this._TextBoxExecutionAuthorContents, -25);
                this._ErrorProvider.SetIconAlignment(this._TextBoxExecutionAuthorContents, ErrorIconAlignment.TopRight);
                return false;
            }
            this._ErrorProvider.SetError(this._TextBoxExecutionAuthorContents, string.Empty);
            this._TextBoxExecutionAuthorContents.Label.Visible = false;
            return true;
        }

        #endregion

        #region -- Свойства доступные извне

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Nullable<DS.OID> Author
        {
            get
            {
                // An empty picker falls back to the base class's author instead of returning null.
                if (this._Author.Value == null)
                {
                    return base.Author;
                }

                return (DS.OID)this._Author.Value;
            }
            set
            {
                this._Author.Value = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Nullable<DS.OID> TaskType
        {
            get
            {
                // Unlike Author and Executor, an empty task type picker yields null with no base
                // fallback.
                if (this._TaskType.Value == null)
                {
                    return null;
                }

                return (DS.OID)this._TaskType.Value;
            }
            set
            {
                this._TaskType.Value = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Nullable<DS.OID> Executor
        {
            get
            {
                // An empty picker falls back to the base class's executor.
                if (this._Executor.Value == null)
                {
                    return base.Executor;
                }
                return (DS.OID)this._Executor.Value;
            }
            set
            {
                this._Executor.Value = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Subject
        {
            get
            {
                return base.Subject;
            }
            set
            {
                base.Subject = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Content
        {
            get
            {
                return this._TextBoxExecutionAuthorContents.TextBox.Text ;
            }
            set
            {
                // Normalises line endings in two steps so none end up doubled. For example,
                // "a\nb\r\nc" becomes "a\r\nb\r\nc".
                this._TextBoxExecutionAuthorContents.TextBox.Text = value.Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }

        /// <summary>
        /// Hides or shows the picker and its label together.
        /// </summary>
        public bool HideTaskType
        {
            get
            {
                return !this._TaskType.Visible;
            }
            set
            {
                this._TaskType.Visible = !value;
                this._LabelTaskType.Visible = !value;
            }
        }

        /// <summary>
        /// New points without stored content get this text in the author box. It is empty unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual string DefaultContentForNewDocument
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region -- IForm implementation

        /// <summary>
        /// Закрыть форму
        /// </summary>
        public override void Shutdown()
        {
            // Handlers are detached first, so clearing the pickers below records no modifications.
            // Validation with shutdown true only clears the error icons.
            this._UnadviseOnValueChangedEvents();
            this._UnadviseFromDefferedCloser();

            _DoNotCloseRouteByResultApprovalInitial = false;
            _WaitingForExecutorReportInitial        = false;
            _ReportAutomaticallyInitial             = false;
            _ReportAutomaticallyPositiveInitial     = false; 
            _TransferTaskInitial                    = false;            

            this._ExecutorAddress = null;
            this._Executor.OnBeforeSelectionFormShow -= new EventHandler(this._Executor_OnBeforeSelectionFormShow);
            this._Executor.OnOpenButtonClick -= new System.ComponentModel.CancelEventHandler(this._Executor_OnOpenButtonClick);
            this._Executor.Value = null;
            this._ValidateForm(true);
            this._TaskType.Value = null;
            this._oldTaskTypeValue = OID.Unspecified;
            base.Shutdown();
        }

        /// <summary>
        /// Может ли быть сохранён вид
        /// </summary>
        public override bool CanSave
        {
            // Before activation saving is allowed. A failed validation blocks it. An
            // ObjectDisposedException during validation falls back to the base answer without
            // refreshing warnings.
            get
            {
                if (!this.Activated)
                {
                    return true;
                }

                try
                {
                    if (!this._ValidateForm(false))
                    {
                        return false;
                    }
                }
                catch (ObjectDisposedException)
                {
                    return base.CanSave;
                }
                this.UpdateWarningsState();

                return base.CanSave;
            }
        }

        #endregion

        #region -- Отложенное закрытие точки 

        private void _UnadviseFromDefferedCloser()
        {
            if (this._DefferedCloser != null)
            {
                this._DefferedCloser.Saved -= new EventHandler(this._DefferedCloser_Saved);
                this._DefferedCloser = null;
            }
        }

        /// <summary>
        /// Drops the subscription, then reruns SaveCompleted so baselines match the saved object,
        /// and refreshes the actions.
        /// </summary>
        private void _DefferedCloser_Saved(object sender, EventArgs e)
        {
            this._UnadviseFromDefferedCloser();
            this.SaveCompleted();
            UpdateActionsButtons();
        }


        #endregion --- Отложенное закрытие точки 

        #region -- сделать исходную задачу актуальной

        protected override void ActionRevision_Perform()
        {

            // Revision needs a linked document; without one nothing happens.
            if (!this.LinkedDocument.HasValue || OID.IsEmptyOrUnspecified(this.LinkedDocument.Value))
            {
                return;
            }

            using (IObjectHolder document = this.ObjectHolder.Session.OpenObject(this.LinkedDocument.Value))
            {
                RouteHelper routeHelper = new RouteHelper(document);
                SendForRouteExtension routeExtension = new SendForRouteExtension();
                // The new route uses the category of the point's current route when one is set,
                // and Execution otherwise.
                DS.OID sendCategoryId = Execution.Category.OID;

                IObjectPropertyHolder routeProp = ObjectHolder[RoutePoint.Attributes.Route.Tag];

                if ((routeProp != null) && (routeProp.Exists))
                {
                    using (IObjectHolder routeHolder = routeProp.OpenObject(null))
                    {
                        if (!DS.OIDExtensions.IsEmptyOrUnspecified(routeHolder.CategoryId))
                        {
                            sendCategoryId = routeHolder.CategoryId;
                        }
                    }
                }

                DS.OID newRouteOID = routeExtension.AddRevisionRoute(base.ObjectHolder.CategoryId, sendCategoryId, routeHelper, base.ObjectHolder.Id);

                // An empty id from AddRevisionRoute means no route was added, and no form is
                // touched.
                if (DS.OIDExtensions.IsEmptyOrUnspecified(newRouteOID))
                {
                    return;
                }

                // Searches for the routes form in this view's context form first, then one level
                // higher. The new route is reloaded and selected there; if neither level has the
                // form, nothing is shown.
                IRoutesInplaceForm rForm = _GetRouteForm(base.ViewSite, out _BasePropControl);
                if (rForm == null)
                {
                    rForm = _GetRouteForm_MainDocument();
                }
                if (rForm == null)
                {
                    return;
                }
                rForm.ReloadRoutes(new DS.OID[] { newRouteOID });
                rForm.SelectRoute(newRouteOID);
            }
        }

        /// <summary>
        /// Walks view site, context form, container, then the RouteInplaceForm3 view, and returns
        /// null at the first missing link. basePropControl is set as soon as the context form is
        /// found, even if a later step fails, which lets the caller climb one level.
        /// </summary>
        private IRoutesInplaceForm _GetRouteForm(IViewSite viewSite, out BasePropertiesControl basePropControl)
        {
            IRoutesInplaceForm result = null;
            basePropControl = null;

            if (viewSite == null)
            {
                return result;
            }

            if (viewSite.ContextForm == null)
            {
                return result;
            }

            basePropControl = viewSite.ContextForm as BasePropertiesControl;
            if (basePropControl == null)
            {
                return result;
            }

            IInplaceFormCollectionContainer iformContainer = basePropControl.InplaceFormCollectionContainer;
            if (iformContainer == null)
            {
                return result;
            }

            IInplaceFormView iformView = iformContainer.GetFormView(RouteInplaceForm3.UniqName);

            if (iformView == null)
            {
                return result;
            }

            result = iformView.InplaceForm as IRoutesInplaceForm;

            return result;
        }

        /// <summary>
        /// After a miss at the first level, retries from the found control's own view site. The
        /// search stops after those two levels.
        /// </summary>
        private IRoutesInplaceForm _GetRouteForm_MainDocument()
        {
            IRoutesInplaceForm result = null;
            BasePropertiesControl basePropControlMainDoc;
            result = _GetRouteForm(this.ViewSite, out basePropControlMainDoc);

            if (result != null || basePropControlMainDoc == null)
            {
                return result;
            }

            BasePropertiesControl basePropControlRouteForm;
            result = _GetRouteForm(basePropControlMainDoc.ViewSite, out basePropControlRouteForm);
            return result;
        }

        private void InplaceForm_OnAfterShutdown(object sender, EventArgs e)
        {
            IInplaceForm iform = sender as IInplaceForm;
            if (iform == null)
            {
                return;
            }
            iform.OnAfterShutdown -= new EventHandler(this.InplaceForm_OnAfterShutdown);
            this._UnadviseFromDefferedCloser();
        }

        #endregion --- сделать исходную задачу актуальной

        #region -- LayoutEngine (д.б. реализован в каждой форме ДО визуальных элементов)

        /// <summary>
        /// Every form shares one lazily created engine instance.
        /// </summary>
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get
            {
                return BaseAuthorExecutorFormLayoutEngineEx.Instance;
            }
        }

        private class BaseAuthorExecutorFormLayoutEngineEx : System.Windows.Forms.Layout.LayoutEngine
        {
            private static BaseAuthorExecutorForm.BaseAuthorExecutorFormLayoutEngineEx _Instance = null;

            public static BaseAuthorExecutorForm.BaseAuthorExecutorFormLayoutEngineEx Instance
            {
                get
                {
                    if (_Instance == null)
                    {
                        _Instance = new BaseAuthorExecutorForm.BaseAuthorExecutorFormLayoutEngineEx();
                    }

                    return _Instance;
                }
            }

            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                BaseAuthorExecutorForm layoutForm = container as BaseAuthorExecutorForm;

                // Hidden forms or other containers are not laid out. Returning false means no
                // parent re-layout is requested.
                if (layoutForm == null || !layoutForm.Visible)
                {
                    return false;
                }

                bool isPointActive = false;
                // Status reads are guarded, so any failure lays the form out as if the point were
                // neither active nor closed.
                try
                {
                    if (layoutForm.ObjectHolder != null)
                    {
                        isPointActive = layoutForm.IsPointActive;
                    }
                }
                catch
                {
                }

                bool isPointClosed = false;
                try
                {
                    if (layoutForm.ObjectHolder != null)
                    {
                        isPointClosed = layoutForm.IsPointClosed;
                    }
                }
                catch
                {
                }

                int nTop                = 0;
                const int vDelta        = 3;
                const int hDelta        = 2;
                const int GapTop        = 4;
                int nLeft               = 0;
                // Two picker columns share the width left after the author and executor labels.
                // For example, a width of 600 with labels of 90 and 70 gives (600 − 160) / 2 − 4 =
                // 216.
                int controlWidth        = (layoutForm.Width - layoutForm._LabelAuthor.Width - layoutForm._LabelExecutor.Width) / 2 - 2 * hDelta;
                int topLabelWidth       = Math.Max(layoutForm._LabelAuthor.Width, layoutForm._LabelFinishDeadLine.Width);
                int bottomLabelWidth    = Math.Max(layoutForm._LabelExecutor.Width, layoutForm._LabelTaskType.Width);
                // Vertical offset in pixels for the information bands at the top. Every later row
                // adds it to its own top.
                int an  = 0;

                if (!string.IsNullOrEmpty(layoutForm.WarningMessage))
                {
                    an = 20;
                    layoutForm.WarningControlHelper._AdditionalInformationControl.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y,
                            layoutForm.DisplayRectangle.Width,
                            an
                            );
                }

                // With no warning band, the responsible-executor band takes the top 20 pixels.
                // With a warning band, it sits at Y + 27 under it and the offset grows from 20 to
                // 47.
                if (layoutForm._ShowVisibleResponsibleExecutorInformationControl)
                {
                    layoutForm._ResponsibleExecutorInformationControl.Visible = true;
                    bool defaultHeightIInformationControl = false;
                    if (an == 0)
                    {
                        defaultHeightIInformationControl = true;
                        an = 20;
                    }
                    int topInformationControl = 0;
                    if (defaultHeightIInformationControl)
                    {
                        topInformationControl = layoutForm.DisplayRectangle.Y;
                    }
                    else
                    {
                        topInformationControl = layoutForm.DisplayRectangle.Y + 7 + an;
                    }
                    layoutForm._ResponsibleExecutorInformationControl.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            topInformationControl,
                            layoutForm.DisplayRectangle.Width,
                            an
                            );
                    if (!defaultHeightIInformationControl)
                    {
                        an += 27;
                    }
                }
                else 
                {
                    layoutForm._ResponsibleExecutorInformationControl.Visible = false;
                }
                //
                //  Author        Executor
                //
                {
                    layoutForm._LabelAuthor.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + 7 + an,
                            topLabelWidth,
                            layoutForm._LabelAuthor.Height
                            );
                    nLeft += layoutForm._LabelAuthor.Width + hDelta;
                    layoutForm._Author.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + GapTop + an,
                            controlWidth,
                            layoutForm._Author.Height
                            );
                    nLeft += layoutForm._Author.Width + hDelta;


                    layoutForm._LabelExecutor.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + 7 + an,
                            bottomLabelWidth,
                            layoutForm._LabelExecutor.Height
                            );
                    nLeft += layoutForm._LabelExecutor.Width + hDelta;
                    layoutForm._Executor.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + GapTop + an,
                            controlWidth,
                            layoutForm._Executor.Height
                            );
                }
                // The row advances by the tallest of its four controls plus 8 pixels.
                nTop += Math.Max(
                        Math.Max(layoutForm._LabelAuthor.Height, layoutForm._Author.Height),
                        Math.Max(layoutForm._LabelExecutor.Height, layoutForm._Executor.Height)
                        ) + 2 * GapTop;
                nLeft = 0;

                //
                //  Estimated term            TaskType
                //
                int termControlWidth = (layoutForm.Width - layoutForm._LabelFinishDeadLine.Width - layoutForm._LabelTaskType.Width) / 2 - 2 * hDelta;
                {
                    layoutForm._LabelFinishDeadLine.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + vDelta + an,
                            topLabelWidth,
                            layoutForm._LabelFinishDeadLine.Height
                            );
                    nLeft += layoutForm._LabelFinishDeadLine.Width + hDelta;

                    layoutForm._EstimateSpanControl.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + an,
                            termControlWidth,
                            layoutForm._EstimateSpanControl.Height
                            );
                    nLeft += layoutForm._EstimateSpanControl.Width + hDelta;

                    layoutForm._LabelTaskType.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + vDelta + an,
                            bottomLabelWidth,
                            layoutForm._LabelTaskType.Height
                            );
                    nLeft += layoutForm._LabelTaskType.Width + hDelta;
                    layoutForm._TaskType.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + an,
                            termControlWidth,
                            layoutForm._TaskType.Height
                            );
                }
                nTop += Math.Max(
                    Math.Max(layoutForm._LabelFinishDeadLine.Height, layoutForm._EstimateSpanControl.Height),
                        Math.Max(layoutForm._LabelTaskType.Height, layoutForm._TaskType.Height)
                        ) + GapTop;
                nLeft = 0;

                // Height for the author text. On an existing active or closed point it is halved
                // minus 4 so the report box gets the same height. For example, height 400, top 70
                // and a 20-pixel picker give 307, which becomes 149. Other points get the whole
                // remainder minus the status label.
                int h = 0;
                if (layoutForm._Label_Status1.Visible)
                {
                    h = layoutForm.Height - nTop - vDelta - layoutForm._Label_Status1.Height - layoutForm._DateTimePickerExamination.Height - an;
                }
                else
                {
                    h = layoutForm.Height - nTop - vDelta - layoutForm._DateTimePickerExamination.Height - an;
                }

                if (!layoutForm.IsNew && (isPointActive || isPointClosed))
                {
                    h = h / 2 - GapTop;
                }
                else
                {
                    h = layoutForm.Height - nTop - vDelta - layoutForm._DateTimePickerExamination.Height - an - (layoutForm._Label_Status1.Visible ? layoutForm._Label_Status1.Height : 0);
                }

                layoutForm._TextBoxExecutionAuthorContents.SetBounds(
                        layoutForm.DisplayRectangle.X + nLeft,
                        layoutForm.DisplayRectangle.Y + nTop + an,
                        layoutForm.Width - hDelta,
                        h
                        );
                nTop += layoutForm._TextBoxExecutionAuthorContents.Height + an;
                nLeft = 0;
                if (layoutForm._Label_Status1.Visible)
                {
                    layoutForm._Label_Status1.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop,
                            layoutForm.Width,
                            layoutForm._Label_Status1.Height
                            );
                    nTop += layoutForm._Label_Status1.Height + GapTop;
                }
                // The report box and the date row are placed only on existing points that are
                // active or closed, matching UpdateControlsState's visibility rule.
                if (!layoutForm.IsNew && (isPointActive || isPointClosed))
                {
                    layoutForm._TextBoxContentsExecutionExecutor.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop,
                            layoutForm.Width - hDelta,
                            h
                            );
                    nTop += layoutForm._TextBoxContentsExecutionExecutor.Height + GapTop;
                }


                //
                //  Дата завершения задачи исполнителем             ДАТА РЕШЕНИЯВИЗИРУЮЩИМ
                //
                int dateControlWidth = (layoutForm.Width - layoutForm._LabelReportDate.Width - layoutForm._LabelExaminationDate.Width) / 2 - 2 * hDelta;
                // Both date labels get the wider of the two widths, so the pickers line up.
                int mergedLabelWidth = Math.Max(layoutForm._LabelReportDate.Width, layoutForm._LabelExaminationDate.Width);

                if (!layoutForm.IsNew && (isPointActive || isPointClosed))
                {
                    layoutForm._LabelReportDate.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + vDelta,
                            mergedLabelWidth,
                            layoutForm._LabelReportDate.Height
                            );
                    nLeft += layoutForm._LabelReportDate.Width + hDelta;
                    layoutForm._DateTimePickerReportDate.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop,
                            dateControlWidth,
                            layoutForm._DateTimePickerReportDate.Height
                            );
                    nLeft += layoutForm._DateTimePickerReportDate.Width + hDelta;

                    layoutForm._LabelExaminationDate.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop + vDelta,
                            mergedLabelWidth,
                            layoutForm._LabelExaminationDate.Height
                            );
                    nLeft += layoutForm._LabelExaminationDate.Width + hDelta;
                    layoutForm._DateTimePickerExamination.SetBounds(
                            layoutForm.DisplayRectangle.X + nLeft,
                            layoutForm.DisplayRectangle.Y + nTop,
                            dateControlWidth,
                            layoutForm._DateTimePickerExamination.Height
                            );
                }

                return true;

            }

        }
        #endregion

        /// <summary>
        /// Measures the label text in its own font on a graphics object from the form's handle.
        /// Only the width changes, truncated to whole pixels: 123.7 becomes 123.
        /// </summary>
        public virtual void ResizeLabel(Label label)
        {
            SizeF sizeF;
            using (Graphics graphics = Graphics.FromHwnd(this.Handle))
            {
                sizeF = graphics.MeasureString(label.Text, label.Font);
            }
            label.Size = new Size((int)sizeF.Width, label.Size.Height);
        }

        #region -- Act report and transfer task

        /// <summary>
        /// The parent toggle works as an on/off switch. If any child is checked, all are unchecked,
        /// both properties are deleted and transfer is re-enabled under the close-route rule.
        /// Otherwise the positive child is checked, PositiveResult and ReportAutomatically are
        /// recorded as true, and transfer is disabled, so only one of the two features is active.
        /// </summary>
        private void _ActionReportAutomatically_Perform()
        {
            FUIS.Action action = _FindFUISActionByName(ActionReportAutomatically);
            FUIS.Action actionTransfer = _FindFUISActionByName(ActionTransferTask);
            if (action != null && action.ChildActions != null && action.ChildActions.Length > 0)
            {
                if (actionTransfer != null)
                {
                    actionTransfer.Enabled = _EnabledActionCloseRoute;
                }
                bool isUncheckAction = false;
                for (int i = 0; i < action.ChildActions.Length; i++)
                {
                    if (action.ChildActions[i].Checked)
                    {
                        isUncheckAction = true;
                        break;
                    }
                }

                if (isUncheckAction)
                {
                    action.Image = Resources.ImageReportAutomaticallyNot;
                    action.Text = Resources.DoNotReportAutomaticallyText;
                    action.Description = Resources.DoNotReportAutomaticallyText;

                    for (int i = 0; i < action.ChildActions.Length; i++)
                    {
                        action.ChildActions[i].Checked = false;
                    }
                    this.ProcessValueDeleted(RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag);
                    this.ProcessValueDeleted(RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag);
                }
                else
                {
                    if (actionTransfer != null)
                    {
                        actionTransfer.Enabled = false;
                    }

                    action.Image = Resources.ImageReportAutomaticallyOK;
                    for (int i = 0; i < action.ChildActions.Length; i++)
                    {
                        if (action.ChildActions[i].Name == BaseAuthorExecutorForm.ActionReportAutomaticallyPositive)
                        {
                            action.Text = action.ChildActions[i].Text;
                            action.Description = action.ChildActions[i].Text;
                            action.ChildActions[i].Checked = true;
                            this.ProcessValueChanged(RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag, _ReportAutomaticallyPositiveInitial, true);
                            break;
                        }
                    }
                    this.ProcessValueChanged(RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag, _ReportAutomaticallyInitial, true);

                }
            }


        }

        /// <summary>
        /// Toggles the named child only. Unchecking it deletes both properties and re-enables
        /// transfer. Checking it disables transfer, records ReportAutomatically (and PositiveResult
        /// for the positive child), and then unchecks every other child so at most one stays
        /// checked.
        /// </summary>
        private void _ReportAutomaticallySubAction_Perform(string subActionName, bool positiveResult)
        {
            FUIS.Action action = _FindFUISActionByName(ActionReportAutomatically);
            FUIS.Action actionTransfer = _FindFUISActionByName(ActionTransferTask);
            if (action != null && action.ChildActions != null && action.ChildActions.Length > 0)
            {
                bool isChanged = false;
                for (int i = 0; i < action.ChildActions.Length; i++)
                {
                    if (action.ChildActions[i].Name == subActionName)
                    {
                        if (action.ChildActions[i].Checked)
                        {
                            if (actionTransfer != null)
                            {
                                actionTransfer.Enabled = _EnabledActionCloseRoute;
                            }
                            action.ChildActions[i].Checked = false;
                            action.Image = Resources.ImageReportAutomaticallyNot;
                            action.Text = Resources.DoNotReportAutomaticallyText;
                            action.Description = Resources.DoNotReportAutomaticallyText;
                            this.ProcessValueDeleted(RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag);
                            this.ProcessValueDeleted(RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag);
                        }
                        else
                        {
                            if (actionTransfer != null)
                            {
                                actionTransfer.Enabled = false;
                            }

                            isChanged = true;
                            action.ChildActions[i].Checked = true;
                            action.Image = Resources.ImageReportAutomaticallyOK;
                            action.Text = action.ChildActions[i].Text;
                            action.Description = action.ChildActions[i].Text;
                            if (positiveResult)
                            {
                                this.ProcessValueChanged(RoutePointTransferToAnotherExecutor.Attributes.PositiveResult.Tag, _ReportAutomaticallyPositiveInitial, true);
                            }
                            this.ProcessValueChanged(RoutePointTransferToAnotherExecutor.Attributes.ReportAutomatically.Tag, _ReportAutomaticallyInitial, true);
                        }
                        break;
                    }                    
                }
                if (isChanged)
                {
                    for (int i = 0; i < action.ChildActions.Length; i++)
                    {
                        if (action.ChildActions[i].Name != subActionName)
                        {
                            action.ChildActions[i].Checked = false;
                        }
                    }
                }
            }
        }

        #endregion  Act

        #region -- Act transfer task

        /// <summary>
        /// Checking records TransferToAnotherEmployee as true and disables automatic reporting.
        /// Unchecking deletes the property and re-enables reporting under the close-route rule.
        /// </summary>
        private void _ActionTransferTask_Perform()
        {
            FUIS.Action action = _FindFUISActionByName(ActionTransferTask);
            FUIS.Action actReport = _FindFUISActionByName(ActionReportAutomatically);
            if (action != null)
            {
                action.Checked = !action.Checked;
                if (actReport != null)
                {
                    actReport.Enabled = _EnabledActionCloseRoute;
                }

                if (action.Checked)
                {
                    action.Text = Resources.TransferTaskActionText;
                    action.Description = Resources.TransferTaskActionText;
                    this.ProcessValueChanged(RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag, _TransferTaskInitial, true);
                    if (actReport != null) { actReport.Enabled = false; }
                }
                else
                {
                    action.Text = Resources.DoNotTransferTaskActionText;
                    action.Description = Resources.DoNotTransferTaskActionText;
                    this.ProcessValueDeleted(RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag);
                }
            }
        }

        #endregion  Act transfer task

        #region ---UpdateActions---

        private void _UpdateActionReportAutomaticallyAndTransferTask()
        {
            // Both actions are visible only on categories that are or inherit from
            // RoutePointTransferToAnotherExecutor. Their check states are restored from the saved
            // baselines, not from pending edits.
            bool visible = ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor.RoutePointTransferToAnotherExecutor.Category.ID);

            var fusAction = this._FindFUISActionByName(BaseAuthorExecutorForm.ActionReportAutomatically);

            if (fusAction != null && fusAction.ChildActions != null && fusAction.ChildActions.Length > 0)
            {
                fusAction.Visible = visible;

                if (fusAction.Visible)
                {
                    fusAction.Image = Resources.ImageReportAutomaticallyNot;
                    fusAction.Text = Resources.DoNotReportAutomaticallyText;
                    fusAction.Description = Resources.DoNotReportAutomaticallyText;

                    if (this._ReportAutomaticallyInitial)
                    {
                        fusAction.Image = Resources.ImageReportAutomaticallyOK;
                        for (int i = 0; i < fusAction.ChildActions.Length; i++)
                        {

                            // With reporting on, the positive flag decides which child is checked
                            // and lends its text: positive when true, negative otherwise.
                            if (this._ReportAutomaticallyPositiveInitial)
                            {
                                if (fusAction.ChildActions[i].Name == BaseAuthorExecutorForm.ActionReportAutomaticallyPositive)
                                {
                                    fusAction.ChildActions[i].Checked = true;
                                    fusAction.Text = fusAction.ChildActions[i].Text;
                                    fusAction.Description = fusAction.ChildActions[i].Text;
                                }
                            }
                            else
                            {
                                if (fusAction.ChildActions[i].Name == BaseAuthorExecutorForm.ActionReportAutomaticallyNegative)
                                {
                                    fusAction.ChildActions[i].Checked = true;
                                    fusAction.Text = fusAction.ChildActions[i].Text;
                                    fusAction.Description = fusAction.ChildActions[i].Text;
                                }
                            }
                        }
                    }

                    fusAction.Enabled = _EnabledActionCloseRoute;
                }
            }

            var fusActionTransfer = this._FindFUISActionByName(BaseAuthorExecutorForm.ActionTransferTask);

            if (fusActionTransfer != null)
            {
                fusActionTransfer.Visible = visible;

                if (fusActionTransfer.Visible)
                {
                    fusActionTransfer.Checked = false;
                    fusActionTransfer.Text = Resources.DoNotTransferTaskActionText;
                    fusActionTransfer.Description = Resources.DoNotTransferTaskActionText;

                    if (this._TransferTaskInitial)
                    {
                        fusActionTransfer.Checked = true;
                        fusActionTransfer.Text = Resources.TransferTaskActionText;
                        fusActionTransfer.Description = Resources.TransferTaskActionText;
                    }

                    fusActionTransfer.Enabled = _EnabledActionCloseRoute;
                }
            }
        }
        #endregion ---UpdateActions---

        #region -- Actions perform

        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles its own actions first. The names below are then dispatched here,
            // and unknown names fall through with no effect.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == BaseAuthorExecutorForm.ActionCloseRouteByResultApprovalName)
            {
                this._ActionCloseRouteByResultApproval_Perform();
            }
            else if (actionUniqueName == BaseAuthorExecutorForm.ActionWaitingForExecutorReport)
            {
                this._ActionWaitingForExecutorReport_Perform();
            }
            else if (actionUniqueName == BaseAuthorExecutorForm.ActionReportAutomatically)
            {
                this._ActionReportAutomatically_Perform();
            }
            else if (actionUniqueName == BaseAuthorExecutorForm.ActionReportAutomaticallyPositive)
            {
                this._ReportAutomaticallySubAction_Perform(BaseAuthorExecutorForm.ActionReportAutomaticallyPositive, true);
            }
            else if (actionUniqueName == BaseAuthorExecutorForm.ActionReportAutomaticallyNegative)
            {
                this._ReportAutomaticallySubAction_Perform(BaseAuthorExecutorForm.ActionReportAutomaticallyNegative, false);
            }
            else if (actionUniqueName == BaseAuthorExecutorForm.ActionTransferTask)
            {
                this._ActionTransferTask_Perform();
            }

            else
            {
                return;
            }
        }
        #endregion -- Actions perform

        #region -- Component Designer generated code
        /// <summary>
        /// Designer component container; it owns _ErrorProvider and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected System.Windows.Forms.Label _LabelReportDate;

        /// <summary>
        /// Designer setup. ApplyResources loads each control's localised properties, and the task
        /// type picker is a drop-down list without free text. Final positions come from the nested
        /// layout engine, not from these resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseAuthorExecutorForm));
            this._LabelFinishDeadLine = new System.Windows.Forms.Label();
            this._EstimateSpanControl = new Dravodor.FUIS.TimeSpanControl.TimeSpanEditControl();
            this._LabelTaskType = new System.Windows.Forms.Label();
            this._TaskType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelAuthor = new System.Windows.Forms.Label();
            this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelExecutor = new System.Windows.Forms.Label();
            this._Executor = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._DateTimePickerReportDate = new Dravodor.FUIS.ControlsGrid.NullableDateTimePicker();
            this._DateTimePickerExamination = new Dravodor.FUIS.ControlsGrid.NullableDateTimePicker();
            this._LabelReportDate = new System.Windows.Forms.Label();
            this._LabelExaminationDate = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._Label_Status1 = new System.Windows.Forms.Label();
            this._TextBoxExecutionAuthorContents = new TextBoxUserControl();
            this._TextBoxContentsExecutionExecutor = new TextBoxUserControl();
            this._ResponsibleExecutorInformationControl = new Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControl();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelFinishDeadLine
            // 
            resources.ApplyResources(this._LabelFinishDeadLine, "_LabelFinishDeadLine");
            this._LabelFinishDeadLine.Name = "_LabelFinishDeadLine";
            // 
            // _EstimateSpanControl
            // 
            resources.ApplyResources(this._EstimateSpanControl, "_EstimateSpanControl");
            this._EstimateSpanControl.Name = "_EstimateSpanControl";
            this._EstimateSpanControl.SelectedSpanType = Dravodor.FUIS.TimeSpanControl.TimeSpanEditTypeEnum.Days;
            // 
            // _LabelTaskType
            // 
            resources.ApplyResources(this._LabelTaskType, "_LabelTaskType");
            this._LabelTaskType.AutoEllipsis = true;
            this._LabelTaskType.Name = "_LabelTaskType";
            // 
            // _TaskType
            // 
            this._TaskType.Autocomplete = false;
            this._TaskType.ButtonImageCreate = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageCreate")));
            this._TaskType.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageEdit")));
            this._TaskType.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_TaskType.ButtonImageOpen")));
            this._TaskType.ContentsRestriction = null;
            this._TaskType.DisableAutoselect = false;
            this._TaskType.DisplayAttributeTag = null;
            this._TaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._TaskType.EnableSelectButton = false;
            this._TaskType.FormManager = null;
            resources.ApplyResources(this._TaskType, "_TaskType");
            this._TaskType.Name = "_TaskType";
            this._TaskType.ReadOnly = false;
            this._TaskType.RecursiveDictionaryQuery = false;
            this._TaskType.SelectButtonOnly = false;
            this._TaskType.SelectIfContentMatched = false;
            // 
            // _LabelAuthor
            // 
            resources.ApplyResources(this._LabelAuthor, "_LabelAuthor");
            this._LabelAuthor.Name = "_LabelAuthor";
            // 
            // _Author
            // 
            this._Author.Autocomplete = false;
            this._Author.ButtonImageCreate = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageCreate")));
            this._Author.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageEdit")));
            this._Author.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_Author.ButtonImageOpen")));
            this._Author.ContentsRestriction = null;
            this._Author.DisableAutoselect = false;
            this._Author.DisplayAttributeTag = null;
            this._Author.FormManager = null;
            resources.ApplyResources(this._Author, "_Author");
            this._Author.Name = "_Author";
            this._Author.ReadOnly = false;
            this._Author.RecursiveDictionaryQuery = false;
            this._Author.SelectButtonOnly = false;
            this._Author.SelectIfContentMatched = false;
            // 
            // _LabelExecutor
            // 
            resources.ApplyResources(this._LabelExecutor, "_LabelExecutor");
            this._LabelExecutor.AutoEllipsis = true;
            this._LabelExecutor.Name = "_LabelExecutor";
            // 
            // _Executor
            // 
            this._Executor.Autocomplete = false;
            this._Executor.ButtonImageCreate = ((System.Drawing.Image)(resources.GetObject("_Executor.ButtonImageCreate")));
            this._Executor.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_Executor.ButtonImageEdit")));
            this._Executor.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_Executor.ButtonImageOpen")));
            this._Executor.ContentsRestriction = null;
            this._Executor.DisableAutoselect = false;
            this._Executor.DisplayAttributeTag = null;
            this._Executor.FormManager = null;
            resources.ApplyResources(this._Executor, "_Executor");
            this._Executor.Name = "_Executor";
            this._Executor.ReadOnly = false;
            this._Executor.RecursiveDictionaryQuery = false;
            this._Executor.SelectButtonOnly = false;
            this._Executor.SelectIfContentMatched = false;
            // 
            // _DateTimePickerReportDate
            // 
            resources.ApplyResources(this._DateTimePickerReportDate, "_DateTimePickerReportDate");
            this._DateTimePickerReportDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DateTimePickerReportDate.Name = "_DateTimePickerReportDate";
            this._DateTimePickerReportDate.ShowCheckBox = true;
            // 
            // _DateTimePickerExamination
            // 
            resources.ApplyResources(this._DateTimePickerExamination, "_DateTimePickerExamination");
            this._DateTimePickerExamination.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DateTimePickerExamination.Name = "_DateTimePickerExamination";
            this._DateTimePickerExamination.ShowCheckBox = true;
            // 
            // _LabelReportDate
            // 
            resources.ApplyResources(this._LabelReportDate, "_LabelReportDate");
            this._LabelReportDate.AutoEllipsis = true;
            this._LabelReportDate.Name = "_LabelReportDate";
            // 
            // _LabelExaminationDate
            // 
            resources.ApplyResources(this._LabelExaminationDate, "_LabelExaminationDate");
            this._LabelExaminationDate.AutoEllipsis = true;
            this._LabelExaminationDate.Name = "_LabelExaminationDate";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _Label_Status1
            // 
            resources.ApplyResources(this._Label_Status1, "_Label_Status1");
            this._Label_Status1.Name = "_Label_Status1";
            // 
            // _TextBoxExecutionAuthorContents
            // 
            resources.ApplyResources(this._TextBoxExecutionAuthorContents, "_TextBoxExecutionAuthorContents");
            this._TextBoxExecutionAuthorContents.Name = "_TextBoxExecutionAuthorContents";
            // 
            // _TextBoxContentsExecutionExecutor
            // 
            resources.ApplyResources(this._TextBoxContentsExecutionExecutor, "_TextBoxContentsExecutionExecutor");
            this._TextBoxContentsExecutionExecutor.Name = "_TextBoxContentsExecutionExecutor";
            // 
            // _ResponsibleExecutorInformationControl
            // 
            resources.ApplyResources(this._ResponsibleExecutorInformationControl, "_ResponsibleExecutorInformationControl");
            this._ResponsibleExecutorInformationControl.EnableLink = false;
            this._ResponsibleExecutorInformationControl.Name = "_ResponsibleExecutorInformationControl";
            // 
            // BaseAuthorExecutorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ResponsibleExecutorInformationControl);
            this.Controls.Add(this._TextBoxContentsExecutionExecutor);
            this.Controls.Add(this._TextBoxExecutionAuthorContents);
            this.Controls.Add(this._Label_Status1);
            this.Controls.Add(this._DateTimePickerExamination);
            this.Controls.Add(this._DateTimePickerReportDate);
            this.Controls.Add(this._LabelExaminationDate);
            this.Controls.Add(this._LabelReportDate);
            this.Controls.Add(this._TaskType);
            this.Controls.Add(this._LabelTaskType);
            this.Controls.Add(this._EstimateSpanControl);
            this.Controls.Add(this._LabelFinishDeadLine);
            this.Controls.Add(this._Executor);
            this.Controls.Add(this._LabelExecutor);
            this.Controls.Add(this._Author);
            this.Controls.Add(this._LabelAuthor);
            this.Name = "BaseAuthorExecutorForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected System.Windows.Forms.Label _LabelExecutor;
        private System.Windows.Forms.Label _LabelExaminationDate;
        private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Author;

        protected System.Windows.Forms.Label _LabelAuthor;
        /// <summary>
        /// Holds one of three modes: an absolute date, a span, or without-term. The mode decides
        /// which baseline, dirty check and save path apply.
        /// </summary>
        private TimeSpanEditControl _EstimateSpanControl;
        private System.Windows.Forms.Label _LabelTaskType;
        protected ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _TaskType;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        protected ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Executor;
        protected System.Windows.Forms.Label _Label_Status1;
        protected Dravodor.FUIS.ControlsGrid.NullableDateTimePicker _DateTimePickerReportDate;
        protected Dravodor.FUIS.ControlsGrid.NullableDateTimePicker _DateTimePickerExamination;
        protected Label _LabelFinishDeadLine;
        protected TextBoxUserControl _TextBoxContentsExecutionExecutor;
        protected TextBoxUserControl _TextBoxExecutionAuthorContents;
        private Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControl _ResponsibleExecutorInformationControl;
        #endregion

    }
}
