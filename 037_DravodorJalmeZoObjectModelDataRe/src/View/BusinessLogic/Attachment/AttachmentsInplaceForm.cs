/*
 * Hosts an attachment list as an in-place form panel for one object, wrapping an
 * AttachmentContainerView and routing toolbar, context-menu and named actions to a lazily created
 * ActionController. Activation loads the object's attachments once and hooks the container's add,
 * remove, open and selection events. From then on an Application.Idle handler watches for changes
 * in Dirty and raises the dirty event only when the value flips. Saving goes through the container
 * as IPersistObject before the base save, and can be refused when attachments are required or
 * files are still open. Opening an attachment starts a work-statistics session that Shutdown ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using String = System.String;
using Object = System.Object;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class AttachmentsInplaceForm : BasePropertiesControl, IAttachmentInplaceForm, ICommandsExtension, IDisposable, ISelectionContext2, ISelectionContext
    {
        private AttachmentContainerView _AttachmentContainerView;
        internal ContextMenuStrip ContextStrip = new ContextMenuStrip();
        /// <summary>
        /// Used as a set of attachment object IDs with open work-statistics sessions; values are
        /// always null. Reopening the same attachment overwrites its entry, so _StopStat calls
        /// EndWork once per ID.
        /// </summary>
        private Dictionary<DS.OID, Object> _ObjectsStatRunning = new Dictionary<DS.OID, Object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private ToolStripDropDownButton _CreateNewButton = new ToolStripDropDownButton();

        private ActionController __ActionController;

        public ISuspiciousFileChecker SuspiciousFileChecker { get; set; }

        /// <summary>
        /// Creates the controller on first access, after which every later access returns the same
        /// instance. It needs _ActionManager from the base class, which is why Init calls base.Init
        /// before touching it. The ActionPerforming subscription sends each performed action back
        /// through InitializeForm.
        /// </summary>
        private ActionController ActionController
        {
            get
            {
                if (this.__ActionController == null)
                {
                    this.__ActionController = new ActionController(this._AttachmentContainerView, this._ActionManager, this);
                    this.__ActionController.ActionPerforming += this._ActionController_ActionPerformed;
                    // Hands over any actions assigned through AdditionalActions before the
                    // controller existed.
                    this.__ActionController.AdditionalActions = this._AdditionalActions;
                }
                return (this.__ActionController);
            }
        }//ActionController

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            // The `as` cast leaves the container's holder null when the view is some other
            // IInplaceFormView type. CanSave and AttachmentsCount read InplaceFormHolder through
            // this reference.
            this._AttachmentContainerView.InplaceFormHolder = inplaceFormView as InplaceFormCollectionContainerControl.InplaceFormHolder;
        }//InstallInContainerComplete

        #region Events Handlers

        /// <summary>
        /// Runs InitializeForm, which does nothing once the form is initialized, so only actions
        /// performed before the first activation cause a load.
        /// </summary>
        private void _ActionController_ActionPerformed(object sender, EventArgs e)
        {
            this.InitializeForm();
        }//_ActionController_ActionPerformed

        #endregion

        private bool _CurrentlyActive;
        private bool _AttachedFilesAreRequired;
        /// <summary>
        /// Last Dirty value seen, so Application_Idle can raise the dirty event only on a change
        /// instead of on every idle pass.
        /// </summary>
        private bool _InitialDirtyState;

        private bool _Initialized;

        /// <summary>
        /// Visible state of the external toolbar's Delete action, saved in Activate and restored in
        /// Deactivate.
        /// </summary>
        private bool _ActionDeleteVisibilityStatus;

        private IToolStripProvider2 _ToolStripProvider2;
        private bool _ReadOnly;
        private bool _EverywhereDoNotShowButtons;

        private FUIS.Action[] _AdditionalActions;

        public static readonly string UniqName = Forms.AttachmentsInplaceForm.UniqueName;

        public AttachmentsInplaceForm()
            : base()
        {
            this.InitializeComponent();
            View.FontApplier.ApplyFont(this.ContextStrip);
            // Commands are installed into the menu each time it opens and removed when it closes,
            // so the menu always reflects the current command state.
            this.ContextStrip.Opening += this._ContextStrip_Opening;
            this.ContextStrip.Closed += this._ContextStrip_Closed;
        }//AttachmentsInplaceForm

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            // Base initialization runs first because the controller created below needs the base's
            // action manager. The hidden-attachments action is applied with the persisted user
            // setting before the controller is given the holder and text.
            base.Init(objectHolder, objectSite, creation);
            this.ActionController.InstallAlwaysVisibleCommands();
            if (objectHolder.Session.UserSettingsManager.Settings.ShowHiddenAttachments == true)
                this.ActionController.ActionShowHiddenAttachments_Perform(this.InplaceFormCollectionContainer, true);
            this.ActionController.ObjectHolder = this.ObjectHolder;
            this.ActionController.Text = this.Text;
            UpdateActionsButtons();
            this._ProcessAttachedFilesAreRequired();
        }//Init

        /// <summary>
        /// Sets the flag only when the required-attachments category exists in the object data
        /// manager and the object's category is that category or inherits from it. Otherwise the
        /// flag keeps its value, which Shutdown resets to false.
        /// </summary>
        private void _ProcessAttachedFilesAreRequired()
        {
            if (!this.ObjectHolder.Session.ObjectDataManager.GetExistance(CategoryAttachedFilesAreRequired.OID))
                return;
            if (!this.ObjectHolder.Category.IsOrInheritedFrom(CategoryAttachedFilesAreRequired.OID))
                return;
            this._AttachedFilesAreRequired = true;
        }//_ProcessAttachedFilesAreRequired

        // update actions buttons state
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            this.ActionController.InternalUpdateCommands();
        }//UpdateActionsButtons

        /// <summary>
        /// Subscribed once, from InitializeForm, and undone in _Unadvise during Shutdown. Add and
        /// remove both lead to _SmartRefresh, and selection changes refresh command enablement.
        /// </summary>
        private void _Advise()
        {
            this.AttachmentContainerView.AfterAddAttachment += this.AttachmentContainerView_AfterAddAttachment;
            this.AttachmentContainerView.AfterRemoveAttachment += this.AttachmentContainerView_AfterRemoveAttachment;
            this.AttachmentContainerView.AfterOpenAttachment += this.AttachmentContainerView_AfetrOpenAttachment;
            this.AttachmentContainerView.ObjectContainerView.SelectionChanged += this.ObjectContainerView_SelectionChanged;
            this.AttachmentContainerView.Control.ContextMenuStrip = this.ContextStrip;
        }//Advise
        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            this.ActionController.InternalUpdateCommands();
        }//ObjectContainerView_SelectionChanged
        private void _Unadvise()
        {
            this.AttachmentContainerView.AfterAddAttachment -= this.AttachmentContainerView_AfterAddAttachment;
            this.AttachmentContainerView.AfterRemoveAttachment -= this.AttachmentContainerView_AfterRemoveAttachment;
            this.AttachmentContainerView.AfterOpenAttachment -= this.AttachmentContainerView_AfetrOpenAttachment;
            this.AttachmentContainerView.ObjectContainerView.SelectionChanged -= this.ObjectContainerView_SelectionChanged;
        }//Unadvise

        /// <summary>
        /// Compares the current Dirty value with the last one seen. For example, after an
        /// attachment is added Dirty turns true, the next idle pass raises the event once, and
        /// later idle passes stay silent until it changes again.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (this._InitialDirtyState != this.Dirty)
            {
                this._InitialDirtyState = this.Dirty;
                RaiseDirty(EventArgs.Empty);
            }
        }//Application_Idle

        protected override string CurrentDisplayName
        {
            get
            {
                // Falls back to the form's resource name when there is no holder or the object has
                // no DisplayName property.
                if (this.ObjectHolder != null)
                {
                    if (this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists)
                        return (base.CurrentDisplayName);
                }
                return (Resources.AttachmentsFormName);
            }
        }//CurrentDisplayName

        protected override bool InstallCommandsExtensions
        {
            get
            {
                return (true);
            }
        }//InstallCommandsExtensions

        #region Events Handlers

        /// <summary>
        /// Removes the commands that _ContextStrip_Opening installed; does nothing when no command
        /// extension support is present.
        /// </summary>
        private void _ContextStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ICommandsExtSupport commandsExtSupport = this.CommandsExtSupport;
            if (commandsExtSupport == null)
                return;
            commandsExtSupport.UnInstallCommandsFromContextMenu(this.ContextStrip);
        }//_ContextStrip_Closed

        private void _ContextStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICommandsExtSupport commandsExtSupport = this.CommandsExtSupport;
            EventArgs eventArgs = new EventArgs();
            // BeforeShowContextMenu is raised on every opening, even when the menu is then
            // cancelled.
            if (this.BeforeShowContextMenu != null)
                this.BeforeShowContextMenu(this, eventArgs);
            // This assigns as well as tests: Cancel becomes true exactly when there is no command
            // extension support, so the menu is suppressed and nothing is installed.
            if (e.Cancel = commandsExtSupport == null)
                return;
            commandsExtSupport.InstallCommandsToContextMenu(this.ContextStrip);
            this.ActionController.InternalUpdateCommands();
        }//_ContextStrip_Opening

        #endregion

        /// <summary>
        /// Ends every running session and clears the set. When there is no holder or no statistics
        /// collector, the entries are left in place.
        /// </summary>
        private void _StopStat()
        {
            if (this.ObjectHolder == null)
                return;
            IWorkStatisticsCollector workStatistics = this.ObjectHolder.Session.BusinessLogicManager.WorkStatisticsCollector;
            if (workStatistics == null)
                return;
            foreach (KeyValuePair<DS.OID, Object> objOID_Object in this._ObjectsStatRunning)
                workStatistics.EndWork(objOID_Object.Key);
            this._ObjectsStatRunning.Clear();
        }//_StopStat

        #region Events Handlers

        /// <summary>
        /// Starts a work-statistics session for the opened attachment, tied to the window it opened
        /// in. No session is started when there is no collector or no process is recorded.
        /// </summary>
        private void AttachmentContainerView_AfetrOpenAttachment(object sender, AttachmentEventArgs e)
        {
            IntPtr openedWindow;
            openedWindow = IntPtr.Zero;
            var workStatisticsCollector = this.ObjectHolder.Session.BusinessLogicManager.WorkStatisticsCollector;
            if (workStatisticsCollector == null)
                return;
            if (e.Attachment.OpenedProcess == null)
                return;
            try
            {
                // If reading the process's main window handle throws, the desktop's active window
                // is used instead.
                try
                {
                    openedWindow = e.Attachment.OpenedProcess.MainWindowHandle;
                }
                catch
                {
                    openedWindow = workStatisticsCollector.DesktopActiveWindow();
                }
                workStatisticsCollector.BeginWork(this.ObjectHolder.Id, e.Attachment.ObjectHolder.Id, e.Attachment.ObjectHolder.CategoryId, openedWindow);
                // Recorded only after BeginWork succeeds, so _StopStat ends only sessions that
                // were started.
                this._ObjectsStatRunning[e.Attachment.ObjectHolder.Id] = null;
            }
            catch { }
        }//AttachmentContainerView_AfetrOpenAttachment

        private void AttachmentContainerView_AfterRemoveAttachment(object sender, AttachmentEventArgs e)
        {
            this._SmartRefresh();
        }//AttachmentContainerView_AfterRemoveAttachment

        private void AttachmentContainerView_AfterAddAttachment(object sender, AttachmentEventArgs e)
        {
            this._SmartRefresh();
        }//AttachmentContainerView_AfterAddAttachment

        #endregion

        /// <summary>
        /// Indicates whether object was changed.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                IPersistObject persistAttachments = this.AttachmentContainerView as IPersistObject;
                // The non-short-circuit `|` means base.Dirty is always evaluated. The form is
                // dirty if the container reports changes or the base properties do.
                return ((persistAttachments != null) && persistAttachments.Dirty) | base.Dirty;
            }
        }//Dirty

        public void Reload()
        {
            this._SmartRefresh();
        }//Reload

        /// <summary>
        /// Reloads the container and then refreshes, in order, the dirty notification, command
        /// enablement and the status-bar counts, so each works from the reloaded list.
        /// </summary>
        private void _SmartRefresh()
        {
            this.AttachmentContainerView.Reload();
            RaiseDirty(EventArgs.Empty);
            this.ActionController.InternalUpdateCommands();
            this._UpdateStatusStrip();
        }//SmartRefresh

        /// <summary>
        /// Raises the dirty event.
        /// </summary>
        /// <param name="e"></param>
        public void RaiseDirty(EventArgs e)
        {
            this.RaiseDirtyChanged(e);
        }//RaiseDirty

        /// <summary>
        /// Gets value indicating that view can be saved.
        /// </summary>
        public override bool CanSave
        {
            // Checks run in a fixed order. The required-attachments rule comes first and also
            // activates the attachments panel so the user can add one. The open-files question is
            // asked only when the form is editable and activated. Only then does the base decide.
            get
            {
                // AttachmentsCount returns -1 when no count is available, so `<= 0` treats unknown
                // like empty. For example, a required category with the panel never activated and
                // no attachments property yields -1, and the save is refused.
                if (this._AttachedFilesAreRequired && this.AttachmentsCount <= 0)
                {
                    MessageBox.Show(Resources.AddAttachToDocumentErrorText,
                        Resources.SaveCaptionText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (this._AttachmentContainerView != null)
                        this._AttachmentContainerView.InplaceFormHolder.Activate();
                    return (false);
                }
                if (!this.ReadOnly && this.Activated)
                {
                    if (!this._CanContinueIfAnyFileOpened(true))
                        return (false);
                }
                return (base.CanSave);
            }
        }//CanSave

        /// <summary>
        /// Prefers the live container list once its panel has been activated, because it may hold
        /// unsaved additions. Otherwise it counts the OIDs in the object's stored attachments
        /// property, and returns -1 when neither source is available.
        /// </summary>
        private int AttachmentsCount
        {
            get
            {
                int count = -1;
                if ((this._AttachmentContainerView != null) && this._AttachmentContainerView.InplaceFormHolder.WasActivated)
                    count = this._AttachmentContainerView.Attachments.Count;
                else
                    if (this.ObjectHolder != null)
                {
                    IObjectPropertyHolder attachmentsProp = this.ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS];
                    if (attachmentsProp.Exists)
                        count = attachmentsProp.OIDs.Length;
                }
                return (count);
            }
        }//AttachmentsCount

        /// <summary>
        /// Routine action of save.
        /// </summary>
        protected override void SaveRoutine()
        {
            // The container's attachments are saved before the base saves the object's own
            // properties.
            IPersistObject persistAttachments = this.AttachmentContainerView as IPersistObject;
            if (persistAttachments != null)
                persistAttachments.Save();
            base.SaveRoutine();
        }//SaveRoutine

        public override void SaveCompleted()
        {
            IPersistObject persistAttachments = this.AttachmentContainerView as IPersistObject;
            if (persistAttachments != null)
                persistAttachments.SaveCompleted();
            // Takes a new baseline after the save completes, so the next idle pass does not report
            // the just-saved state as a change.
            this._InitialDirtyState = this.Dirty;
            base.SaveCompleted();
        }//SaveCompleted

        // one activation routine.
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // The container receives the form manager, parent form and file checker before
            // InitializeForm loads it, so it already has them when loading.
            this._AttachmentContainerView.FormManager = this.FormManager;
            this._AttachmentContainerView.ParentForm = this;
            this._AttachmentContainerView.SuspiciousFileChecker = this.SuspiciousFileChecker;
            this.AttachmentContainerView.Control.ContextMenuStrip = this.ContextStrip;
            this.InitializeForm();
        }//ActivatingRoutine

        /// <summary>
        /// Loads the view once: columns, event subscriptions, the attachment list, the dirty
        /// baseline, the idle hook and status text. _Initialized guards it until Shutdown clears
        /// the flag.
        /// </summary>
        private void InitializeForm()
        {
            if (this._Initialized)
                return;
            this._InitializeColumns();
            this._Advise();
            IPersistObject persistAttachments = this.AttachmentContainerView as IPersistObject;
            if (persistAttachments == null)
                return;
            persistAttachments.LoadObject(this.ObjectHolder, this.ContextContainerAttribute, this.ObjectSite);
            // Taken after LoadObject so that loading the existing attachments is not itself
            // reported as a change.
            this._InitialDirtyState = this.Dirty;
            Application.Idle += this.Application_Idle;
            this._UpdateStatusStrip();
            this._Initialized = true;
        }//InitializeForm

        #region Work with external constructed actions

        /// <summary>
        /// Looks the action up in the hosting container's action manager, which is the external
        /// toolbar's, not in this form's own _ActionManager. It returns null when the container is
        /// not an IToolStripProvider or has no manager.
        /// </summary>
        private IAction _FindAction(String name)
        {
            IToolStripProvider toolStripProvider = this.InplaceFormCollectionContainer as IToolStripProvider;
            if (toolStripProvider != null)
            {
                var actionManager = toolStripProvider.ActionManager;
                if (actionManager != null)
                    return actionManager.FindAction(name);
            }
            return null;
        }//_FindAction

        /// <summary>
        /// Searches this form's own action manager and returns null when none exists.
        /// </summary>
        private IAction _FindActionByName(String name)
        {
            if (this._ActionManager == null)
                return null;
            return this._ActionManager.FindAction(name);
        }//_FindActionByName

        private FUIS.Action _FindFUISActionByName(String name)
        {
            if (this._ActionManager == null)
                return null;
            return this._ActionManager.FindFUISAction(name);
        }//_FindFUISActionByName

        #endregion

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            this.ActionController.InitializeActions();
        }//InitializeActionsButtons

        /// <summary>
        /// Hides the external Delete action while this form is active, because attachment deletion
        /// goes through this form's own commands. _CurrentlyActive is set in finally, so
        /// IsContextActive turns true even if base activation throws.
        /// </summary>
        public override void Activate()
        {
            try
            {
                base.Activate();
                this.ActionController.InternalInstallCommands();

                // Hide Delete action in external toolbar.
                IAction action = this._FindAction(StandardActionNames.ActionDeleteObject);
                if (action != null)
                {
                    this._ActionDeleteVisibilityStatus = action.Visible;
                    action.Visible = false;
                }
            }
            finally
            {
                this._CurrentlyActive = true;
            }
        }//Activate

        /// <summary>
        /// Mirrors Activate: it removes the installed commands and restores the saved Delete
        /// visibility. _CurrentlyActive turns false even on failure.
        /// </summary>
        public override void Deactivate()
        {
            try
            {
                base.Deactivate();
                this.ActionController.InternalUninstallCommands();

                // Restore Delete action as visible in external toolbar.
                IAction action = this._FindAction(StandardActionNames.ActionDeleteObject);
                if (action != null)
                    action.Visible = this._ActionDeleteVisibilityStatus;
            }
            finally
            {
                this._CurrentlyActive = false;
            }
        }//Deactivate

        /// <summary>
        /// The container viewed as a selection context. The selection members below all delegate to
        /// it.
        /// </summary>
        internal ISelectionContext SelectionContext
        {
            get
            {
                return (this.AttachmentContainerView as ISelectionContext);
            }
        }//SelectionContext

        /// <summary>
        /// Clears existing columns before raising BeforeLoadAttachmentContainerColumns. A handler
        /// that cancels leaves the columns empty, for example to add its own, and the standard
        /// loader is then skipped.
        /// </summary>
        private void _InitializeColumns()
        {
            if (this.AttachmentContainerView.ObjectContainerView.Columns.Count > 0)
            {
                this.AttachmentContainerView.ObjectContainerView.Columns.Clear();
            }
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            if (this.BeforeLoadAttachmentContainerColumns != null)
                this.BeforeLoadAttachmentContainerColumns(this, e);
            if (e.Cancel)
                return;
            AttachmentContainerViewLoader viewLoader = new AttachmentContainerViewLoader(this.ObjectHolder.Session);
            viewLoader.LoadView(this.AttachmentContainerView);
        }//_InitializeColumns

        /// <summary>
        /// Caches the context form's status provider so _RemoveFromStatusStrip can clear the text
        /// later. The text is formatted with the container's object count and its attachment count.
        /// </summary>
        private void _UpdateStatusStrip()
        {
            if (this.ViewSite == null || this.AttachmentContainerView.ObjectContainer == null)
                return;
            this._ToolStripProvider2 = this.ViewSite.ContextForm as IToolStripProvider2;
            if (this._ToolStripProvider2 == null)
                return;
            this._ToolStripProvider2.StatusText = String.Format(Resources.TotalItemsCount, this.AttachmentContainerView.ObjectContainer.Count, this.AttachmentContainerView.Attachments.Count);
        }//_UpdateStatusStrip

        /// <summary>
        /// Clears only the status text this form set and drops the cached provider, so repeated
        /// calls do nothing.
        /// </summary>
        private void _RemoveFromStatusStrip()
        {
            if (this._ToolStripProvider2 == null)
                return;
            this._ToolStripProvider2.StatusText = null;
            this._ToolStripProvider2 = null;
        }//_RemoveFromStatusStrip

        private void InitializeComponent()
        {
            this._AttachmentContainerView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentContainerView();
            this.SuspendLayout();
            // 
            // _AttachmentContainerView
            // 
            this._AttachmentContainerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AttachmentContainerView.Location = new System.Drawing.Point(0, 0);
            this._AttachmentContainerView.Name = "_AttachmentContainerView";
            this._AttachmentContainerView.Size = new System.Drawing.Size(399, 299);
            this._AttachmentContainerView.TabIndex = 0;
            this.Controls.Add(this._AttachmentContainerView);
            this.Name = "AttachmentsInplaceForm";
            this.Size = new System.Drawing.Size(399, 299);
            this.ResumeLayout(false);
        }//InitializeComponent

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }//FormUniqueName

        protected override string FormText
        {
            get { return Resources.AttachmentsFormName; }
        }//FormText

        protected override string MessageBoxCaption
        {
            get { return Resources.AttachmentsFormName; }
        }//MessageBoxCaption

        // if any file opened, cancel save operation
        private bool _CanContinueIfAnyFileOpened(bool alwaysShowWarning)
        {
            bool openedEx = false;
            foreach (IAttachment a in this.AttachmentContainerView.Attachments)
                if (a.Opened)
                {
                    openedEx = true;
                    break;
                }
            if (openedEx && alwaysShowWarning)
                if (MessageBox.Show(Resources.AttachmentsOpened, this.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return (false);
            return (true);
        }//_CanContinueIfAnyFileOpened

        /// <summary>
        /// A clean form that is inactive or read-only closes at once, without checking open files.
        /// Otherwise the open-files question is shown only in QuerySaveChanges mode; in other modes
        /// the check always passes and the base decides. For example, a dirty form in
        /// QuerySaveChanges mode with an open file whose user answers No returns UserCancel.
        /// </summary>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            if (!this.Dirty)
            {
                if ((!this.Activated) || (this.ReadOnly))
                    return (ShutdownStatus.Done);
            }
            return (this._CanContinueIfAnyFileOpened(shutdownMode == ShutdownMode.QuerySaveChanges) ?
                base.QueryShutdown(shutdownMode) : ShutdownStatus.UserCancel);
        }//QueryShutdown

        void ICommandsExtension.Shutdown()
        {
        }//ICommandsExtension.Shutdown

        /// <summary>
        /// Resets the state flags first so a later activation can initialize again. Statistics are
        /// ended while the holder is still available, and the container and idle hook are released
        /// before the base shuts down.
        /// </summary>
        public override void Shutdown()
        {
            this._ReadOnly = false;
            this._Initialized = false;
            this._InitialDirtyState = false;
            this._StopStat();
            this._Unadvise();
            this._RemoveFromStatusStrip();
            this._UninstallAlwaysVisibleCommands();
            // Uses the backing field so the controller's actions and events are torn down only if
            // it was ever created.
            if (this.__ActionController != null)
            {
                this.__ActionController.DestroyActions();
                this.__ActionController.UnAdviceFromEvents();
            }
            this.AttachmentContainerView.Shutdown();
            Application.Idle -= this.Application_Idle;
            this._AttachedFilesAreRequired = false;
            base.Shutdown();
        }//Shutdown

        private void _UninstallAlwaysVisibleCommands()
        {
            this.ActionController.UninstallAlwaysVisibleCommands();
        }//_UninstallAlwaysVisibleCommands

        /// <summary>
        /// Pushes the state to the container and recomputes the action buttons so commands reflect
        /// it at once.
        /// </summary>
        private void _SetReadOnlyState(bool value)
        {
            this._AttachmentContainerView.ReadOnly = value;
            this.UpdateActionsButtons();
        }//SetReadOnlyState

        public bool InternalReadOnly
        {
            get
            {
                return (this._ReadOnly);
            }
            set
            {
                this._ReadOnly = value;
                this._SetReadOnlyState(value);
            }
        }//InternalReadOnly

        /// <summary>
        /// Goes through InternalReadOnly only, so base.ReadOnly is not changed; the public ReadOnly
        /// setter below updates both.
        /// </summary>
        bool IAttachmentInplaceForm.ReadOnly
        {
            get
            {
                return (this.InternalReadOnly);
            }
            set
            {
                this.InternalReadOnly = value;
            }
        }//IAttachmentInplaceForm.ReadOnly

        /// <summary>
        /// Gets or sets value indicating whether value of the control can be modified.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return (this.InternalReadOnly);
            }
            set
            {
                // The internal state, which also updates the container and buttons, is set before
                // the base property.
                base.ReadOnly = this.InternalReadOnly = value;
            }
        }

        public IAttachmentContainerView AttachmentContainerView
        {
            get
            {
                return (this._AttachmentContainerView);
            }
        }//AttachmentContainerView

        public event System.ComponentModel.CancelEventHandler BeforeLoadAttachmentContainerColumns;
        public event EventHandler BeforeShowContextMenu;

        protected override void InstallActionsButtonsToToolbar()
        {
            this.InitializeActionsButtons();
        }//InstallActionsButtonsToToolbar

        /// <summary>
        /// Accepts only the object-browser and in-place-form contexts; any other context returns
        /// false with nothing installed. The container receives the view site and context before
        /// the controller installs commands against them.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext != ViewContext.ObjectBrowser && viewContext != ViewContext.InplaceForm)
                return false;
            this._AttachmentContainerView.ViewSite = viewSite;
            this._AttachmentContainerView.ViewContext = viewContext;
            return this.ActionController.InstallCommands(viewContext, viewSite, selectionContext, toolStripProvider);
        }//InstallCommands

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            return (this.ActionController.GetContextMenuCommands(viewContext, viewSite, selectionContext, out contextMenuItems));
        }//GetContextMenu

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            this.ActionController.UpdateCommands(viewContext, viewSite, selectionContext);
        }//UpdateCommands

        public override bool IsContextActive
        {
            get
            {
                return this._CurrentlyActive;
            }
        }//IsContextActive

        /// <summary>
        /// Gets the selected item's count.
        /// </summary>
        public override int Count
        {
            get
            {
                return this.SelectionContext.Count;
            }
        }

        /// <summary>
        /// Gets selected item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public override ISelectedItem this[int index]
        {
            get
            {
                return this.SelectionContext[index];
            }
        }

        /// <summary>
        /// Method selects items.
        /// </summary>
        /// <param name="items">The ISelectedItem collection. All other items will be deselected or discarded.</param>
        public override void SelectItems(params ISelectedItem[] items)
        {
            this.SelectionContext.SelectItems(items);
        }

        /// <summary>
        /// Selects all items.
        /// </summary>
        public override void SelectAll()
        {
            this.SelectionContext.SelectAll();
        }

        void ISelectionContext.Reload()
        {
            this.SelectionContext.Reload();
        }

        public override ISelectionProvider ActiveSelectionProvider
        {
            get
            {
                return (this.AttachmentContainerView as ISelectionProvider);
            }
        }//ActiveSelectionProvider

        /// <summary>
        /// Shutdown runs only on explicit disposal, not from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Shutdown();
            base.Dispose(disposing);
        }//Dispose

        public bool EverywhereDoNotShowButtons
        {
            get
            {
                return (this._EverywhereDoNotShowButtons);
            }
            set
            {
                this._EverywhereDoNotShowButtons = value;
            }
        }//EverywhereDoNotShowButtons

        public FUIS.Action[] AdditionalActions
        {
            get
            {
                return (this._AdditionalActions);
            }
            // The controller, if already created, gets the new array at once; otherwise the lazy
            // getter hands it over on creation.
            set
            {
                this._AdditionalActions = value;
                // Uses the backing field directly: actions set before the controller exists (a phantom form of a higher
                // priority is loaded first) are handed to it when it is made.
                if (this.__ActionController != null)
                    this.__ActionController.AdditionalActions = this._AdditionalActions;
            }
        }//AdditionalActions

        /// <summary>
        /// The base handles the name first, then it is matched against the attachment actions; a
        /// name that matches none does nothing more here.
        /// </summary>
        public override void ActionPerform(String actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == Actions.AppendAttach)
            {
                this.ActionController.ActionAddAttach_Perform();
                return;
            }
            if (actionUniqueName == Actions.DeleteAttach)
            {
                this.ActionController.ActionRemoveAttach_Perform();
                return;
            }
            if (actionUniqueName == Actions.OpenObjects)
            {
                this.ActionController.ActionOpen_Perform();
                return;
            }
            if (actionUniqueName == Actions.PrintFile)
            {
                this.ActionController.ActionPrintFile_Perform();
                return;
            }
            if (actionUniqueName == Actions.SaveAs)
            {
                this.ActionController.ActionSaveAs_Perform();
                return;
            }
            if (actionUniqueName == Actions.Rename)
            {
                this.ActionController.ActionRename_Perform();
                return;
            }
            if (actionUniqueName == Actions.Copy)
            {
                this.ActionController.ActionCopy_Perform();
                return;
            }
            if (actionUniqueName == Actions.Paste)
            {
                this.ActionController.ActionPaste_Perform();
                return;
            }
            if (actionUniqueName == Actions.ShowHiddenAttachments)
            {
                // Passing false toggles the current state, unlike the true used in Init to apply
                // the setting. The resulting state is saved to user settings so the next form
                // opens the same way.
                bool currentStatus = this.ActionController.ActionShowHiddenAttachments_Perform(this.InplaceFormCollectionContainer, false);
                this.ObjectHolder.Session.UserSettingsManager.Settings.ShowHiddenAttachments = currentStatus;
                this.ObjectHolder.Session.UserSettingsManager.SaveSettings();
                return;
            }
            if (actionUniqueName == "AttachmentsActionController_SetMain")
            {
                this.ActionController.ActionSetMainAttach_Perform();
                return;
            }

        }//ActionPerform
    }//AttachmentsInplaceForm

}//Namespace
