/*
 * Hosts one inplace form (an editor or view control) inside a top-level window, placing its
 * control in the tool strip container and relaying its persistence, selection, settings and
 * shutdown calls to it. The two-argument constructor binds the inplace form and the category
 * context; SetSite then stores the outer view site, merges shared actions into the inplace form's
 * action manager and makes this window the inplace form's site, so the inplace form's view-site
 * requests pass through here to the outer site. Object loading starts work statistics, and
 * Shutdown saves window geometry into the session's user settings, ends work statistics, closes
 * the window and raises OnAfterShutdown. The _InShutdownMode and _InClosingMode flags coordinate
 * Shutdown with the FormClosing and FormClosed handlers so the window is closed once and the save
 * prompt is shown at most once per close. A status strip label shows a help link taken from the
 * active inplace form of a collection container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using ACS = Dravodor.JalmeZo.ApplicationServer;
using FC = Dravodor.JalmeZo.ApplicationServer.Converters;
using OMD = Dravodor.JalmeZo.ObjectModel.Data;
using OMDR = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using OMDOW = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
using OMDRV = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using OMDRVO1 = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using OMDRVS1 = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using OMDRP = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using OMDRPC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    /// <summary>
    /// Most members forward to the inplace form or to one of the interfaces it may implement; where
    /// the inplace form lacks an optional interface, the member returns a default, keeps a local
    /// value or does nothing instead of failing.
    /// </summary>
    public class DefaultWindowForm : Form, IDefaultWindowForm, OMDRP.IToolStripProvider2, IPersistObjectReadonly, IPersistComponentSettings, IViewSite2, ISelectionProvider2, ISelectionProviderFilterByUserGroup, IForm2 {
          

        /// <summary>
        /// Set once by _InitializeSelectionProvider from the inplace form; null when the inplace
        /// form has no selection support, which every selection member checks.
        /// </summary>
        private ISelectionProvider _SelectionProvider;
        private IInplaceForm _InplaceForm;
        /// <summary>
        /// Required non-null by the two-argument constructor; IsNewObject, Dirty, Save, Delete and
        /// the other persistence members call it without a null check.
        /// </summary>
        private readonly OMDR.IPersistObject _Persist;
        private readonly OMD.ICategoryDescriptionHolder _ContextCategory;
        /// <summary>
        /// Taken from the session's business logic manager at construction and may be null;
        /// BeginWork and EndWork are both skipped when it is.
        /// </summary>
        private readonly OMDOW.IWorkStatisticsCollector _WorkStatisticsCollector;
        /// <summary>
        /// Id of the last object passed to InitNewObject or LoadObject, handed to EndWork during
        /// Shutdown.
        /// </summary>
        private DS.OID _ObjectOID;
        private readonly IPersistComponentSettings _InplacePersistComponentSettings;
        /// <summary>
        /// The outer site passed to SetSite; every view-site factory method throws
        /// InvalidOperationException until it is set.
        /// </summary>
        private IViewSite _FormSite;
        /// <summary>
        /// True only while Shutdown runs, so re-entrant Shutdown calls return at once and
        /// FormClosing skips its save query.
        /// </summary>
        private bool _InShutdownMode;
        /// <summary>
        /// Created lazily by the ActionManager property and disposed in Dispose.
        /// </summary>
        private OMDRPC.ActionManager _ActionManager;
        /// <summary>
        /// Local copies used when the selection provider cannot hold these filters itself.
        /// </summary>
        private DS.TableRestriction? _ContentsRestriction;
        private DS.OID _UserGroupFilter;

        /// <summary>
        /// The designer-style constructor leaves the inplace form, persistence object and context
        /// category unset, so only window-level members work on such an instance.
        /// </summary>
        public DefaultWindowForm() {
            this.InitializeComponent();
            OMDRV.FontApplier.ApplyFont(this);
            // Seeds the last-known geometry so SaveComponentSettings has values if the window is
            // minimized before any client size change is recorded.
            _WindowLastState =  this.WindowState;
            _WindowLastSize =  this.Size;
            _WindowLastLocation =  this.Location;
        }

        /// <summary>
        /// Binds inplaceForm as the hosted content and contextCategory as the source of the session
        /// used for settings, help lookup and work statistics.
        /// </summary>
        public DefaultWindowForm(IInplaceForm inplaceForm, OMD.ICategoryDescriptionHolder contextCategory) {
            // Null when the inplace form keeps no settings of its own; every settings call checks
            // it before forwarding.
            _InplacePersistComponentSettings = inplaceForm as IPersistComponentSettings;

            IInplaceFormCollectionContainer cont = inplaceForm as IInplaceFormCollectionContainer;
            if (cont != null) {
                // Keeps the help link label in step with whichever inner form becomes active; the
                // handler is detached again in Shutdown.
                cont.ActiveFormChanged += new EventHandler(cont_ActiveFormChanged);
            }

            this.InitializeComponent();
            this._Persist = inplaceForm as OMDR.IPersistObject;
            // The inplace form must implement IPersistObject because all persistence members of
            // this window forward to it.
            if (_Persist == null) {
                throw new ArgumentException("Inplace form must support IPersistObject interface.");
            }
            if (contextCategory == null) {
                throw new ArgumentNullException("contextCategory");
            }
            _ContextCategory = contextCategory;
            // Read through the session of the context category, which must already have a business
            // logic manager.
            _WorkStatisticsCollector = _ContextCategory.Session.BusinessLogicManager.WorkStatisticsCollector;
            this._InplaceForm = inplaceForm;
            // Relays the inner dirty notifications so subscribers to this window's DirtyChanged
            // see them with this window as sender.
            this._Persist.DirtyChanged += new EventHandler(_Persist_DirtyChanged);
            {
                IForm2 form = _InplaceForm as IForm2;
                if (form != null) {
                    // Gives an inplace form that supports IForm2 a back-reference to this window.
                    form.ParentForm = this;
                }
            }
            // Docked to fill the content panel so the hosted control resizes with the window.
            _InplaceForm.Control.Dock = DockStyle.Fill;
            Control c = _InplaceForm.Control;
            this._ToolStripContainer.ContentPanel.Controls.Add(c);
            _InitializeSelectionProvider();
            _HelpLinkStatusLabel.Click += new EventHandler(_HelpLinkStatusLabel_Click);
            OMDRV.FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Handles three cases: no URL or no context does nothing; a value starting with "http"
        /// (which also matches "https") is handed to Process.Start and any failure is ignored; any
        /// other value is treated as the string form of a help record id whose URL property is
        /// looked up and shown through HelpManager.
        /// </summary>
        void _HelpLinkStatusLabel_Click(object sender, EventArgs e) {
            if (string.IsNullOrWhiteSpace(HelpLinkURL) || _ContextCategory == null) {
                return;
            }
            if (HelpLinkURL.StartsWith("http")) {
                try {
                    System.Diagnostics.Process.Start(HelpLinkURL);
                } catch (Exception) {
                }
                return;
            }
            // Формат OID help-записи. HelpLinkURL == OIDrepresetnatation;
            const int linkLength = 40;
            // Values of any other length are ignored silently rather than reported.
            if (HelpLinkURL.Length != linkLength) {
                return;
            }
            try {
                // A parse failure here is caught below and shown in the exception form with the
                // window title as caption.
                DS.OID helpOID = FC.OID.FromString(HelpLinkURL);
                OMD.IJalmeZoSession session = _ContextCategory.Session;
                // A missing help record raises an ApplicationException with a resource message,
                // which the catch below displays instead of opening anything.
                if (!session.ObjectDataManager.GetExistance(helpOID)) {
                    throw new ApplicationException(
                        string.Format(Resource.HelpRecordNotExists, 
                        DS.OIDExtensions.ToStringRepresentation(helpOID)));
                }
                // Only the URL attribute tag is requested, so element 0 of the result corresponds
                // to that tag.
                OMD.IPropertyValueHolder[] propertyValueHolder = 
                    session.GetObjectProperties(helpOID, 
                    new DS.TPropertyTag[] { ExternalModules.BusinessLogic.OnlineHelp.Schema.OnlineHelpRecord.Attributes.URL.Tag });
                // A record without the URL attribute is reported the same way as a missing record.
                if (!propertyValueHolder[0].Exists) {
                    throw new ApplicationException(
                        String.Format(Resource.HelpRecordHasNoURL, 
                        DS.OIDExtensions.ToStringRepresentation(helpOID)));
                }
                string actualHelpLinkURL = propertyValueHolder[0].Property.GetstrVal();
                OMDRVO1.HelpManager.ShowHelp(this,actualHelpLinkURL,session);
            } catch (Exception exc) {
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, Text);
            }
        }

        /// <summary>
        /// The finally block runs on every early return, so the help label is hidden and
        /// HelpLinkURL cleared whenever the active form, its info or its online help URL is
        /// missing; only a non-blank URL shows the label with the resource text.
        /// </summary>
        void cont_ActiveFormChanged(object sender, EventArgs e) {
            string ectiveFormHelpURL = null;
            try {
                if (_InplaceForm == null) {
                    return;
                }
                IInplaceFormCollectionContainer cont = _InplaceForm as IInplaceFormCollectionContainer;
                if (cont == null || cont.ActiveFormInfo == null) {
                    return;
                }
                IFormInfoOnlineHelp formOnlineHelp=cont.ActiveFormInfo as IFormInfoOnlineHelp;
                if (formOnlineHelp == null) {
                    return;
                }
                ectiveFormHelpURL = formOnlineHelp.URL;
            } finally {
                // For example, if the active form info does not implement IFormInfoOnlineHelp,
                // ectiveFormHelpURL stays null here and the HelpLinkText setter hides the label.
                if (string.IsNullOrWhiteSpace(ectiveFormHelpURL)) {
                    HelpLinkText = null;
                    HelpLinkURL = null;
                } else {
                    HelpLinkText = Resource.ClickForHelp;
                    HelpLinkURL = ectiveFormHelpURL;                    
                }
            }
        }

        /// <summary>
        /// Subscribes only when the inplace form implements ISelectionProvider; Dispose detaches
        /// the same handler.
        /// </summary>
        private void _InitializeSelectionProvider() {
            _SelectionProvider = _InplaceForm as ISelectionProvider;
            if (SelectionProvider != null) {
                SelectionProvider.SelectedObjectsChoosed += new CancelEventHandler(SelectionProvider_SelectedObjectsChoosed);
            }
        }

        /// <summary>
        /// Passes the same CancelEventArgs on, so a subscriber of this window that sets Cancel is
        /// seen by the inner selection provider that raised the event.
        /// </summary>
        void SelectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e) {
            if (SelectedObjectsChoosed != null) {
                SelectedObjectsChoosed(this, e);
            }
        }

        void _Persist_DirtyChanged(object sender, EventArgs e) {
            this.RaiseDirtyChanged(e);
        }

        #region DefaultWindowForm Members

        /// <summary>
        /// Forwards directly, so it requires the inplace form set by the two-argument constructor.
        /// </summary>
        public System.Drawing.Icon FormIcon { 
            get { return _InplaceForm.FormIcon; } 
            set { _InplaceForm.FormIcon = value;} 
        }

        #endregion DefaultWindowForm Members

        #region IWindowForm Members

        public DialogResult ShowModal() {
            return ShowModal(null);
        }

        /// <summary>
        /// Shows the window modally through ShowDialog; a null parent lets Windows Forms choose the
        /// owner.
        /// </summary>
        public DialogResult ShowModal(IWin32Window parent) {
            return this.ShowDialog(parent);
        }

        public Form Form { get { return this; } }
        
        /// <summary>
        /// The outer site is stored before the actions are installed and before the inplace form is
        /// given this window as its site, so any view-site request the inplace form makes while
        /// handling SetSite already finds _FormSite.
        /// </summary>
        public void SetSite(IViewSite formSite) {
            _FormSite = formSite;
            _InstallActionsInInplaceForm();
            _InplaceForm.SetSite(this);
        }

        /// <summary>
        /// Merges the shared collection-container actions from
        /// InplaceFormCollectionContainerControlActions into the inplace form's action manager,
        /// only when that manager is the concrete ActionManager type. Actions already present by
        /// name are left unchanged, so repeated calls do not add duplicates; new ones get the
        /// hidden flag from the user's HiddenActions setting and are wired to Action_Perform.
        /// </summary>
        private void _InstallActionsInInplaceForm() {
            OMDRP.IToolStripProvider toolStripProvider = _InplaceForm as OMDRP.IToolStripProvider;
            if (toolStripProvider == null) {
                return;
            }
            OMDRPC.IActionManager _actionManager = toolStripProvider.ActionManager;
            if (_actionManager == null) {
                return;
            }
            // Used as a set of hidden action names; null values are stored and duplicate names
            // just overwrite the same key.
            Dictionary<string, object> hiddenActionsDict = new Dictionary<string, object>();
            if (_ContextCategory.Session.UserSettingsManager.Settings.HiddenActions != null &&
                _ContextCategory.Session.UserSettingsManager.Settings.HiddenActions.Length > 0) {
                    for (int _actionIndex = 0;
                        _actionIndex < _ContextCategory.Session.UserSettingsManager.Settings.HiddenActions.Length;
                        ++_actionIndex) {
                        string _actionName = _ContextCategory.Session.UserSettingsManager.Settings.HiddenActions[_actionIndex];
                        hiddenActionsDict[_actionName] = null;
                    }
            }
            OMDRPC.IActionInfo[] actionInfos = InplaceFormCollectionContainerControlActions.ActionInfos;
            OMDRPC.ActionManager __actionManager = null;
            // Other IActionManager implementations receive no shared actions, because
            // FindFUISAction, AppendAction and RemoveAction are used only through the concrete
            // type.
            if (_actionManager is OMDRPC.ActionManager) {
                __actionManager = _actionManager as OMDRPC.ActionManager;
            }
            if (__actionManager == null) {
                return;
            }
            Dictionary<string, FUIS.Action> _createdActions = new Dictionary<string, FUIS.Action>();
            for (int _actionInfoIndex = 0;
                _actionInfoIndex < actionInfos.Length;
                ++_actionInfoIndex) {
                    OMDRPC.IActionInfo _actionInfo = actionInfos[_actionInfoIndex];
                    bool _hidden = false;
                    if (hiddenActionsDict.ContainsKey(_actionInfo.Name)) {
                        _hidden = true;
                    }
                    FUIS.Action _action = null;
                    // An action found here is neither re-tagged nor re-subscribed, so its existing
                    // handlers stay in place.
                    _action = __actionManager.FindFUISAction(_actionInfo.Name);
                    if (_action == null) {
                        // The hidden flag comes from the user settings; sub-actions attached below
                        // are made visible regardless of their own flag.
                        _action = ActionCreator.CreateActionByActionInfo(_actionInfo, _hidden);
                        // Sub-actions are nested only if they were created earlier in this same
                        // loop, so in ActionInfos a child must be listed before its parent. For
                        // example, if "A" comes before "B" and B names A as a sub-action, A is
                        // first appended at top level, then removed from the manager and placed in
                        // B's ChildActions.
                        if (_actionInfo.SubActions != null && _actionInfo.SubActions.Length > 0) {
                            List<FUIS.Action> _subActions = new List<FUIS.Action>();
                            for (int _subActionIndex = 0;
                                _subActionIndex < _actionInfo.SubActions.Length;
                                ++_subActionIndex) {
                                    string _subActionName = _actionInfo.SubActions[_subActionIndex].Name;
                                    FUIS.Action _subAction = null;
                                    // Sub-actions already present in the manager before this call
                                    // are not in _createdActions and are skipped, so they stay at
                                    // top level.
                                    if (_createdActions.TryGetValue(_subActionName,out _subAction)) {
                                        _subAction.Visible=true;
                                        _subActions.Add(_subAction);
                                        __actionManager.RemoveAction(_subAction);
                                    }
                            }
                            if (_subActions.Count > 0) {
                                _action.ChildActions = _subActions.ToArray();
                            }
                        }
                        _createdActions[_action.Name]=_action;
                        // Action_Perform reads this Tag to find the container that executes the
                        // action by name.
                        _action.Tag=this._InplaceForm;
                        _action.Perform+=new EventHandler(Action_Perform);
                        __actionManager.AppendAction(_action);
                    }
            }
            // Only clears the local dictionary, since nothing else holds a reference to it.
            hiddenActionsDict.Clear();
            hiddenActionsDict = null;
        }

        /// <summary>
        /// Executes a shared action by name on the inplace form stored in its Tag; throws
        /// JalmeZoException when the sender is not an action, has no Tag, or the Tag is not an
        /// IInplaceFormCollectionContainer.
        /// </summary>
        void Action_Perform(object sender, EventArgs e) {
            FUIS.Action _action = sender as FUIS.Action;
            if (_action == null) {
                throw new ACS.JalmeZoException("DefaultWindowForm. action == null");
            }
            if (_action.Tag == null) {
                throw new ACS.JalmeZoException("DefaultWindowForm. action.Tag == null");
            }
            IInplaceFormCollectionContainer _inplaceFormCollectionContainer = _action.Tag as IInplaceFormCollectionContainer;
            if (_inplaceFormCollectionContainer == null) {
                throw new ACS.JalmeZoException("DefaultWindowForm. inplaceFormCollectionContainer == null");
            }
            _inplaceFormCollectionContainer.ActionPerform(_action.Name);
        }

        /// <summary>
        /// Without an inplace form the window counts as done; otherwise OnBeforeShutdown
        /// subscribers may veto by setting Cancel, and only when none does does the inplace form
        /// decide, for example by asking to save changes.
        /// </summary>
        public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode) {
            if (_InplaceForm == null) {
                return ShutdownStatus.Done;
            }
            CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
            RaiseOnBeforeShutdown(cancelEventArgs);
            if (cancelEventArgs.Cancel) {
                return ShutdownStatus.UserCancel;
            }
            return _InplaceForm.QueryShutdown(shutdownMode);
        }

        /// <summary>
        /// Does not ask for permission itself; callers such as DeleteCompleted and the Escape
        /// handler call QueryShutdown first. The steps run in order: save window settings, detach
        /// the help handler, shut down the inplace form, end work statistics, close the window
        /// unless it is already closing, raise OnAfterShutdown.
        /// </summary>
        public void Shutdown() {
            if (_InplaceForm == null) {
                return;
            }
            if (_InShutdownMode) {
                return;
            }
            // Set before Close so the FormClosing raised by Close skips the save query and the
            // Shutdown call from FormClosed returns immediately.
            _InShutdownMode = true;
            try {
                // ---------------------------------------------------------------------------
                // Сохраняем настройки.
                // ---------------------------------------------------------------------------
                if (SaveSettings) {
                    try {
                        // Settings failures are shown to the user and do not stop the rest of the
                        // shutdown.
                        SaveComponentSettings();
                    } catch (Exception exc) {
                        FUIS.ErrorUI.ExceptionForm.ShowException(ExceptionHelper2.GetExceptionMessage(exc, (OMD.IJalmeZoSession)null), exc.ToString(), Text);
                    }
                }
                // ---------------------------------------------------------------------------
                if (_InplaceForm != null) {
                    IInplaceFormCollectionContainer cont = _InplaceForm as IInplaceFormCollectionContainer;
                    if (cont != null) {
                        // A new delegate for the same instance method compares equal to the one
                        // added in the constructor, so this removes that subscription.
                        cont.ActiveFormChanged-=new EventHandler(cont_ActiveFormChanged);
                    }
                }
                // An exception here skips the remaining steps and propagates; the finally block
                // still clears _InShutdownMode.
                _InplaceForm.Shutdown();
                try {
                    if (_WorkStatisticsCollector != null) {
                        // Ends work for the id recorded by the last InitNewObject or LoadObject.
                        _WorkStatisticsCollector.EndWork(_ObjectOID);
                    }
                } catch (Exception exc) {
                    FUIS.ErrorUI.ExceptionForm.ShowException(ExceptionHelper2.GetExceptionMessage(exc, (OMD.IJalmeZoSession)null), exc.ToString(), Text);
                }
                // NOTE: Осознанная необходимость:
                // Вызов этого метода проиходит из BrowserForm.Shutdown -> DefaultWindowForm -> ControlOnWindowFormBox.
                // Закрывать форму нужно один раз, иначе при закрытии больше одного окна приложение будет грохатсья
                // с ошибкой.
                // При следующих проверках происходит обращение к объекту, уже 
                // закрытому и помеченному сборщиком мусора на уничтожение. 
                // Напр. Cursor.Current ... .
                // FormClosing и FormClosed (уже закрыты) ошибка.
                if (!_InClosingMode) {
                    // For a non-modal window Close raises FormClosing and FormClosed before
                    // returning, and FormClosed disposes the form, which releases and clears
                    // _InplaceForm.
                    this.Close();
                }
                RaiseOnAfterShutdown(EventArgs.Empty);
            } finally {
                // Cleared in finally so a later Shutdown can run again even after a failure.
                _InShutdownMode = false;
            }
        }

        /// <summary>
        /// Subscribers may set Cancel to stop QueryShutdown before the inplace form is consulted.
        /// </summary>
        public event CancelEventHandler OnBeforeShutdown;

        public void RaiseOnBeforeShutdown(CancelEventArgs e) {
            if (OnBeforeShutdown != null) {
                OnBeforeShutdown(this, e);
            }
        }

        /// <summary>
        /// Происходит после завершения работы формы.
        /// </summary>
        public event EventHandler OnAfterShutdown;

        public void RaiseOnAfterShutdown(EventArgs e) {
            if (OnAfterShutdown != null) {
                OnAfterShutdown(this, e);
            }
        }

        #endregion

        #region IPersistObject Members

        public bool IsNewObject { get { return _Persist.IsNewObject; } }

        public bool Dirty { get { return _Persist.Dirty; } }

        /// <summary>
        /// After the inner form initializes the new object, the window copies its title and icon
        /// and starts work statistics. A ShutdownFormException from the inner form closes this
        /// window without a save prompt and is then rethrown to the caller.
        /// </summary>
        public void InitNewObject(OMD.IObjectHolder newObject, OMD.IAttributeDescriptionHolder contextContainerAttribute,
            IObjectSite objectSite) {
            try {
                _Persist.InitNewObject(newObject, contextContainerAttribute, objectSite);
                _AssignIconAndText();
                _UserWorkTrackerBeginWork(newObject);
            } catch (ShutdownFormException) {
                // ForgetChanges skips any save question; the returned status is ignored because
                // the window is shut down regardless.
                QueryShutdown(ShutdownMode.ForgetChanges);
                Shutdown();
                throw;
            }
        }

        /// <summary>
        /// Same sequence as InitNewObject but for an existing object.
        /// </summary>
        public void LoadObject(OMD.IObjectHolder loadedObject, OMD.IAttributeDescriptionHolder contextContainerAttribute,
            IObjectSite objectSite) {
            try {
                _Persist.LoadObject(loadedObject, contextContainerAttribute, objectSite);
                _AssignIconAndText();
                _UserWorkTrackerBeginWork(loadedObject);
            } catch (ShutdownFormException) {
                QueryShutdown(ShutdownMode.ForgetChanges);
                Shutdown();
                throw;
            }
        }

        /// <summary>
        /// Records the object id for EndWork and starts work statistics with the window handle. The
        /// category id stays UnspecifiedObjectOID unless ParentForm is set, and then becomes the
        /// parent object's id; any exception while reading the parent is swallowed and keeps the
        /// default. Other failures are shown to the user, not thrown.
        /// </summary>
        private void _UserWorkTrackerBeginWork(OMD.IObjectHolder objectHolder) {
            _ObjectOID = objectHolder.Id;
            try {
                if (_WorkStatisticsCollector != null) {
                    DS.OID categoryOID = ACS.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    if (ParentForm != null) {
                        try  {
                            categoryOID = objectHolder.Parent.Id;
                        } catch {}
                    }
                    // Reading Handle forces creation of the window handle if it does not exist
                    // yet.
                    _WorkStatisticsCollector.BeginWork(categoryOID, _ObjectOID, objectHolder.CategoryId, this.Handle);
                }
            } catch (Exception exc) {
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, Text);
            }
        }

        /// <summary>
        /// Copies the inner form's text and icon into the window caption.
        /// </summary>
        private void _AssignIconAndText() {
            if (_InplaceForm == null) {
                return;
            }
            Text = _InplaceForm.Text;
            Icon = _InplaceForm.FormIcon;
        }

        public bool CanSave { get { return _Persist.CanSave; } }

        #endregion

        #region IPersistObject Members


        public OMDR.ActionStatus Save() {
            return _Persist.Save();
        }

        /// <summary>
        /// Refreshes the caption after saving so it follows the inner form's text.
        /// </summary>
        public void SaveCompleted() {
            _Persist.SaveCompleted();
            _AssignIconAndText();
        }

        public bool DeleteAllowed { get { return _Persist.DeleteAllowed; } }

        public OMDR.ActionStatus Delete() {
            return _Persist.Delete();
        }

        /// <summary>
        /// DO NOT CALL RaiseDeleteCompleted FROM THIS METHOD
        /// </summary>
        public void DeleteCompleted() {
            _Persist.DeleteCompleted();
            if (QueryShutdown(ShutdownMode.ForgetChanges) != ShutdownStatus.UserCancel) {
                Shutdown();
            }
        }
        #endregion

        public event EventHandler DirtyChanged;

        public void RaiseDirtyChanged(EventArgs e) {
            if (DirtyChanged != null) {
                DirtyChanged(this, e);
            }
        }

        /// <summary>
        /// Applies saved geometry from the session's user settings, only once the form is created
        /// and a session exists. A saved location coordinate is used only when it is positive and
        /// below the total working-area extent; otherwise that coordinate becomes 120.
        /// </summary>
        private void _InternalLoadComponentSettings() {
            if (!this.Created) {
                return;
            }
            if (_ContextCategory == null || _ContextCategory.Session == null) {
                return;
            }
            System.Drawing.Point loc = _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormLocation;
            int MainFormX = 120;
            int MainFormY = 120;
            int scrWidth = 0;
            int scrHeight = 0;
            // With several screens the working-area widths and heights are both summed; two
            // 1920x1040 screens give 3840 by 2080, so a saved X of 2000 is kept.
            if (Screen.AllScreens != null && Screen.AllScreens.Length > 1) {
                for (int i = 0; i < Screen.AllScreens.Length; ++i) {
                    scrWidth += Screen.AllScreens[i].WorkingArea.Width;
                    scrHeight += Screen.AllScreens[i].WorkingArea.Height;
                }
            } else {
                scrWidth = Screen.PrimaryScreen.WorkingArea.Width;
                scrHeight = Screen.PrimaryScreen.WorkingArea.Height;
            }
            // For example, on one 1920x1040 screen a saved location of (-5, 300) yields (120,
            // 300).
            if (scrWidth > loc.X && loc.X > 0) {
                MainFormX = loc.X;
            }
            if (scrHeight > loc.Y && loc.Y > 0) {
                MainFormY = loc.Y;
            }
            this.Location = new System.Drawing.Point(MainFormX, MainFormY);
            if (this.Location.X == 0 && Location.Y == 0) {
                StartPosition = FormStartPosition.CenterScreen;
            } else {
                StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            FormWindowState state = _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormState;
            // A saved Minimized state is never restored, so the window keeps its current state
            // instead of opening minimized.
            if (state != FormWindowState.Minimized) {
                WindowState = state;
            }

            #region Установка размеров формы.
            try {
                bool useStandardSizeSettings = true;
                System.Drawing.Size clientSize =
                    _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormClientSize;
                // The saved size is used only when both sides are non-zero and strictly smaller
                // than the screen extents computed above; otherwise the window takes two thirds of
                // the primary working area.
                if (clientSize.Height != 0 && clientSize.Width != 0 && scrWidth > clientSize.Width && scrHeight > clientSize.Height) {
                    Size = clientSize;
                    useStandardSizeSettings = false;
                }
                if (useStandardSizeSettings) {
                    // Integer division: a 1920x1080 working area gives 1920 - 640 = 1280 wide and
                    // 1080 - 360 = 720 high.
                    int h = Screen.PrimaryScreen.WorkingArea.Size.Height - 
                        Screen.PrimaryScreen.WorkingArea.Size.Height / 3;
                    int w = Screen.PrimaryScreen.WorkingArea.Size.Width - 
                        Screen.PrimaryScreen.WorkingArea.Size.Width / 3;
                    this.Size = new System.Drawing.Size(w, h);
                } 
            } catch {}
            #endregion Установка размеров формы.
        }

        /// <summary>
        /// Inplace form activation is blocked while geometry is applied and the minimum size
        /// computed, and the finally block re-enables it even if that fails. The inner form's own
        /// settings are loaded last, after activation is allowed again.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if (InplaceFormCollectionContainer != null) {
                InplaceFormCollectionContainer.InplaceFormActivationAllowed = false;
            }
            try {
                _InternalLoadComponentSettings();
                base.OnLoad(e);
                // Collects the minimum size of the inner views so the window can be kept at least
                // that large.
                Size minSize = new Size(0, 0);
                if (InplaceFormCollectionContainer != null)
                foreach (IInplaceFormView _inplaceFormView in InplaceFormCollectionContainer) {
                    if (_inplaceFormView.InplaceForm != null && _inplaceFormView.InplaceForm.Control != null) {
                        Size controlSize = _inplaceFormView.InplaceForm.Control.MinimumSize;
                        // The whole size of one control replaces minSize when either side is
                        // larger; for example 500x300 followed by a control of 400x350 gives
                        // 400x350.
                        if (controlSize.Height > minSize.Height || controlSize.Width > minSize.Width) {
                            minSize = controlSize;
                        }
                    }
                }
                // Размер формы задается исходя из размеров текущеего вида.
                if (this.Size.Height < minSize.Height  || 
                    this.Size.Width < minSize.Width) {
                    this.Size = minSize;
                }
                // Чтобы окошко нельзя было сделать под размер кнопочки справа (.., стрелочки).
                minSize.Height += 144;
                minSize.Width += 48;
                // For example, a view minimum of 400x300 becomes 448x444 here, and the window's
                // MinimumSize is replaced when either of its sides is smaller.
                if (this.MinimumSize.Height < minSize.Height ||
                    this.MinimumSize.Width < minSize.Width) {
                    this.MinimumSize = minSize;
                }
            } finally {
                if (InplaceFormCollectionContainer != null) {
                    InplaceFormCollectionContainer.InplaceFormActivationAllowed = true;
                }
            }
            
            // Runs only when the inplace form implements IPersistComponentSettings.
            if (_InplacePersistComponentSettings != null) {
                _InplacePersistComponentSettings.LoadComponentSettings();
            }
        }

        #region IComponentSettings Members

        /// <summary>
        /// Reapplies this window's saved geometry, then lets the inner form load its own settings.
        /// </summary>
        public void LoadComponentSettings() {
            _InternalLoadComponentSettings();
            if (_InplacePersistComponentSettings != null) {
                _InplacePersistComponentSettings.LoadComponentSettings();
            }
        }

        /// <summary>
        /// Reapplies the saved geometry for the window itself, while the inner form is asked to
        /// reset rather than load its settings.
        /// </summary>
        public void ResetComponentSettings() {
            _InternalLoadComponentSettings();
            if (_InplacePersistComponentSettings != null) {
                _InplacePersistComponentSettings.ResetComponentSettings();
            }
        }

        #endregion IComponentSettings Members

        /// <summary>
        /// Last geometry seen while not minimized; SaveComponentSettings uses it when the window is
        /// minimized at save time.
        /// </summary>
        FormWindowState _WindowLastState = FormWindowState.Normal;
        private Size _WindowLastSize = new Size();
        private System.Drawing.Point _WindowLastLocation = new System.Drawing.Point();

        /// <summary>
        /// Minimized changes are ignored so the stored values stay those from before minimizing.
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e) {
            if (this.WindowState == FormWindowState.Minimized) {
                return;
            }
            this._WindowLastSize =  this.Size;
            this._WindowLastState = this.WindowState;
            this._WindowLastLocation = this.Location;
            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Отвечает за сохранение состояния формы для восстановления.
        /// </summary>
        public void SaveComponentSettings() {
            // Saves by the current state. Maximized stores only the state and keeps the previously
            // saved normal size and location; Normal stores state, size and location; Minimized
            // falls back to the last recorded geometry, storing only Maximized if that was the
            // last state. For example, maximizing, minimizing and then closing saves Maximized.
            // Settings are written to storage only after the inner form saves its own.
            if (this.WindowState == FormWindowState.Maximized) {
                _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormState =
                    FormWindowState.Maximized;
            } else if (this.WindowState != FormWindowState.Minimized) { // Case Normal.
                _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormState =
                    this.WindowState;
                _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormClientSize =
                    this.Size;
                _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormLocation =
                    this.Location;
            } else {
                if (_WindowLastState == FormWindowState.Maximized) {
                    _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormState =
                    FormWindowState.Maximized;
                } else {
                    _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormState =
                        _WindowLastState;
                    _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormLocation =
                        _WindowLastLocation;
                    _ContextCategory.Session.UserSettingsManager.Settings.DefaultWindowFormClientSize =
                        _WindowLastSize;
                }
            }
            if (_InplacePersistComponentSettings != null) {
                _InplacePersistComponentSettings.SaveComponentSettings();
            }
            // Persists all user settings of the session, including values the inner form just
            // wrote.
            _ContextCategory.Session.UserSettingsManager.SaveSettings();
        }

        #region IComponentSettings Members

        /// <summary>
        /// When false, Shutdown skips SaveComponentSettings.
        /// </summary>
        private bool _SaveSettings = true;

        public bool SaveSettings { get { return this._SaveSettings; } set { this._SaveSettings = value; } }

        private string _SettingsKey = "DefaultWindowForm";

        /// <summary>
        /// The setter forwards the key to the inner form when it keeps settings.
        /// </summary>
        public string SettingsKey {
            get { return _SettingsKey; }
            set {
                _SettingsKey = value;
                if (_InplacePersistComponentSettings != null) {
                    _InplacePersistComponentSettings.SettingsKey = value;
                }
            }
        }

        #endregion IComponentSettings Members

        #region Shutdown Mode

        /// <summary>
        /// Releases the selection subscription, this window's lazily created action manager, the
        /// inplace form and designer components; _InplaceForm is cleared so later Shutdown and
        /// QueryShutdown calls see no inplace form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (SelectionProvider != null) {
                    SelectionProvider.SelectedObjectsChoosed -= new CancelEventHandler(SelectionProvider_SelectedObjectsChoosed);
                }
                if (_ActionManager != null) {
                    _ActionManager.Dispose();
                    _ActionManager = null;
                }
                if (_InplaceForm != null) {
                    _InplaceForm.Dispose();
                    _InplaceForm = null;
                }
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The save query runs only when closing was not started by Shutdown; a UserCancel answer
        /// cancels the close. _InClosingMode stays true while the handler runs so any Shutdown
        /// reached from OnBeforeShutdown subscribers does not call Close again.
        /// </summary>
        private void DefaultWindowForm_FormClosing(object sender, FormClosingEventArgs e) {
            this._InClosingMode = true;
            try {
                if (!_InShutdownMode && this.QueryShutdown(ShutdownMode.QuerySaveChanges) == ShutdownStatus.UserCancel) {
                    e.Cancel = true;
                }
            } finally {
                this._InClosingMode = false;
            }
        }
        /// <summary>
        /// True only inside the FormClosing and FormClosed handlers; Shutdown checks it before
        /// calling Close.
        /// </summary>
        bool _InClosingMode = false;

        /// <summary>
        /// Осуществляет освобождение ресурсов, занятых формой.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefaultWindowForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Очистка памяти.
            this._InClosingMode = true;
            try {
                // With _InClosingMode set, Shutdown does all its steps except Close; when the
                // close came from Shutdown, _InShutdownMode makes this call return at once.
                this.Shutdown();
            } finally {
                this._InClosingMode = false;
            }
            // Disposes the form right after closing, which runs the Dispose override and releases
            // the inplace form.
            base.Dispose();
        }

        #endregion

        #region Implementation of actions

        #region BusinessLogic

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        OMDRV.IBusinessLogicViewSite businessLogicViewSite;
        public OMDRV.IBusinessLogicViewSite BusinessLogic {
            get {
                if (this.businessLogicViewSite == null) {
                    this.businessLogicViewSite = new OMDRV.BusinessLogic.ViewSite();
                }
                return this.businessLogicViewSite;
            }
        }

        #endregion BusinessLogic

        #endregion Implementation of actions

        public IForm ContextForm {
            get { return this; }
        }

        #region IViewSite Members

        /// <summary>
        /// This and the following factory methods forward to the outer site and throw
        /// InvalidOperationException until SetSite has been called.
        /// </summary>
        public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(OMDRPC.ViewContext viewContext) {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateInplaceFormCollectionContainer(viewContext);
        }

        public IFormManager CreateFormManager() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateFormManager();
        }

        public OMDRVO1.IBrowserForm CreateBrowserForm() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateBrowserForm();
        }

        #region ISetupObjectACLForm Members

        public OMDRV.AccessControl.ISetupObjectACLForm CreateSetupObjectACLForm() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateSetupObjectACLForm();
        }
        #endregion ISetupObjectACLForm Members

        #region IObjectsTreeForm Members

        public OMDRV.Tree.IObjectsTree CreateObjectsTreeControl() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateObjectsTreeControl();
        }

        #endregion

        
        public OMDRV.HierarchicalObjectChooser.IChooseObjectDialog CreateHierarchicalChooseObjectDialog() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateHierarchicalChooseObjectDialog();
        }

        /// <summary>
        /// Forwards to the outer site, which provides both out values; throws
        /// InvalidOperationException before SetSite.
        /// </summary>
        public void GetNewObjectSite(IPersistObject persistObject,
            OMD.IObjectHolder parentObject, OMD.IAttributeDescriptionHolder containerAttribute,
            out OMD.IObjectHolder newObject, out IObjectSite newObjectSite) {

            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            _FormSite.GetNewObjectSite(persistObject, 
                parentObject, containerAttribute, out newObject, out newObjectSite);
        }



        public void GetObjectSite(IPersistObject persistObject, OMD.IObjectHolder actualObject, 
            out IObjectSite newObjectSite) {
            
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            _FormSite.GetObjectSite(persistObject, actualObject, out newObjectSite);
        }

        public IDeleterForm CreateDeleterForm() {
            if (_FormSite == null) {
                throw new InvalidOperationException();
            }
            return _FormSite.CreateDeleterForm();
        }

        #endregion

        #region ISelectionProvider Members

        private ISelectionProvider SelectionProvider {
            get { return _SelectionProvider; }
        }

        /// <summary>
        /// Query members fall back to neutral answers when there is no selection provider: false, 0
        /// rows and -1 as the index.
        /// </summary>
        public bool AreAllSelected {
            get {
                if (SelectionProvider == null) {
                    return false;
                }
                return SelectionProvider.AreAllSelected;
            }
        }

        public int GetSelectedRowCount() {
            if (SelectionProvider == null) {
                return 0;
            }
            return SelectionProvider.GetSelectedRowCount();
        }

        public int GetFirstSelectedIndex() {
            if (SelectionProvider == null) {
                return -1;
            }
            return SelectionProvider.GetFirstSelectedIndex();
        }

        public int GetNextSelectedIndex(int startIndex) {
            if (SelectionProvider == null) {
                return -1;
            }
            return SelectionProvider.GetNextSelectedIndex(startIndex);
        }

        /// <summary>
        /// Members that need an actual selection throw InvalidOperationException when the inplace
        /// form has no selection provider.
        /// </summary>
        public DS.OID GetObjectOID(int selectedIndex) {
            if (SelectionProvider == null) {
                throw new InvalidOperationException();
            }
            return SelectionProvider.GetObjectOID(selectedIndex);
        }

        public void SetSelection(DS.OID[] objectOIDs) {
            if (SelectionProvider == null) {
                throw new InvalidOperationException();
            }
            SelectionProvider.SetSelection(objectOIDs);
        }

        public void SelectAll() {
            if (SelectionProvider == null) {
                throw new InvalidOperationException();
            }
            SelectionProvider.SelectAll();
        }

        public void ResetSelection() {
            if (SelectionProvider == null) {
                throw new InvalidOperationException();
            }
            SelectionProvider.ResetSelection();
        }

        /// <summary>
        /// Raised only by relaying the inner provider's event, with this window as sender.
        /// </summary>
        public event CancelEventHandler SelectedObjectsChoosed;

        #endregion

        #region ForFindObjectForm

        public MenuStrip MainMenu {
            get { return this._MainMenuStrip; }
        }

        /// <summary>
        /// Always null; this window has no separate main tool strip.
        /// </summary>
        public ToolStrip MainToolStrip {
            get { return null; }
        }

        public StatusStrip MainStatusStrip {
            get { return this._MainStatusStrip; }
        }

        public ToolStripContainer ToolStripContainer {
            get { return this._ToolStripContainer; }
        }

        /// <summary>
        /// A separate action manager owned by this window, not the inplace form's manager that
        /// _InstallActionsInInplaceForm fills.
        /// </summary>
        public OMDRP.Commands.IActionManager ActionManager {
            get {
                if (_ActionManager == null) {
                    _ActionManager = new OMDRPC.ActionManager();
                }
                return this._ActionManager;
            }
        }

        /// <summary>
        /// Null when the inplace form is not a collection container; OnLoad and the help handling
        /// check for that.
        /// </summary>
        public IInplaceFormCollectionContainer InplaceFormCollectionContainer {
            get { return _InplaceForm as IInplaceFormCollectionContainer; }
        }

        /// <summary>
        /// When set, _UserWorkTrackerBeginWork uses the object's parent id as the work statistics
        /// category.
        /// </summary>
        public IForm ParentForm { get; set; }

        public OMDRVS1.ISearchControl CreateSearchControl(OMDRVS1.ISearchControlSite searchControlSite) {
            if (searchControlSite == null) {
                throw new ArgumentNullException("searchControlSite");
            }
            // Creates a fresh search control for each call, bound to the given site.
            return new OMDRV.SearchControls.SearchControl() { SearchControlSite = searchControlSite };
        }

        public OMDRV.ISelectionHelper CreateSelectionHelper() {
            return new OMDRV.SelectionHelper(this);
        }

        /// <summary>
        /// Without an ISelectionProvider2 the getter reports SingleSelect and the setter does
        /// nothing.
        /// </summary>
        public OMDR.SelectionModeEnum SelectionMode {
            get {
                ISelectionProvider2 _selectionProvider2 = SelectionProvider as ISelectionProvider2;
                if (_selectionProvider2 != null) {
                    return _selectionProvider2.SelectionMode;
                }
                return OMDR.SelectionModeEnum.SingleSelect;
            }
            set {
                ISelectionProvider2 _selectionProvider2 = SelectionProvider as ISelectionProvider2;
                if (_selectionProvider2 != null) {
                    _selectionProvider2.SelectionMode = value;
                    return;
                } 
            }
        }

        /// <summary>
        /// The setter always keeps a local copy as well, but the getter prefers the provider's
        /// value when the provider supports ISelectionProvider2.
        /// </summary>
        public DS.TableRestriction? ContentsRestriction {
            get {
                ISelectionProvider2 _selectionProvider2 = SelectionProvider as ISelectionProvider2;
                if (_selectionProvider2 != null) {
                    return _selectionProvider2.ContentsRestriction;
                }
                return this._ContentsRestriction;
            }
            set {
                ISelectionProvider2 _selectionProvider2 = SelectionProvider as ISelectionProvider2;
                if (_selectionProvider2 != null) {
                    _selectionProvider2.ContentsRestriction = value;
                }
                this._ContentsRestriction = value;
            }
        }

        /// <summary>
        /// Same pattern as ContentsRestriction: the provider's value wins when it supports the
        /// filter, otherwise the local copy is returned.
        /// </summary>
        public DS.OID UserGroupFilter {
            get {
                OMDR.ISelectionProviderFilterByUserGroup _selectionProviderFilterByUserGroup=
                    SelectionProvider as OMDR.ISelectionProviderFilterByUserGroup;
                if (_selectionProviderFilterByUserGroup!=null) {
                    return _selectionProviderFilterByUserGroup.UserGroupFilter;
                }
                return this._UserGroupFilter;
            }
            set {
                OMDR.ISelectionProviderFilterByUserGroup _selectionProviderFilterByUserGroup=
                    SelectionProvider as OMDR.ISelectionProviderFilterByUserGroup;
                if (_selectionProviderFilterByUserGroup != null) {
                    _selectionProviderFilterByUserGroup.UserGroupFilter = value;
                }
                this._UserGroupFilter = value;
            }
        }

        /// <summary>
        /// KeyPreview lets Escape reach this handler even when a child control has focus; the
        /// window is shut down unless the save query is cancelled.
        /// </summary>
        private void DefaultWindowForm_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Escape) {
                return;
            }
            if (this.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel) {
                this.Shutdown();
            }
        }

        /// <summary>
        /// Reports false when the inplace form does not implement IPersistObjectReadonly, and then
        /// ignores assignments.
        /// </summary>
        public bool ReadOnly {
            get {
                IPersistObjectReadonly _persist=this._InplaceForm as IPersistObjectReadonly;
                return _persist!=null && _persist.ReadOnly;
            }
            set {
                IPersistObjectReadonly _persist=this._InplaceForm as IPersistObjectReadonly;
                if (_persist!=null) {
                    _persist.ReadOnly=value;
                }
            }
        }

        /// <summary>
        /// The label is shown only while its text is not blank.
        /// </summary>
        public string StatusText {
            get { return this._TotalStatusLabel.Text; }
            set {
                this._TotalStatusLabel.Text = value;
                this._TotalStatusLabel.Visible = !string.IsNullOrWhiteSpace(value);
            }
        }

        /// <summary>
        /// Like StatusText, the label hides itself for blank text; cont_ActiveFormChanged sets this
        /// together with HelpLinkURL.
        /// </summary>
        public string HelpLinkText {
            get { return this._HelpLinkStatusLabel.Text; }
            set {
                this._HelpLinkStatusLabel.Text = value;
                _HelpLinkStatusLabel.Visible = !string.IsNullOrWhiteSpace(value);
            }
        }
        /// <summary>
        /// Read by the help label click handler; either a URL starting with "http" or the string
        /// form of a help record id.
        /// </summary>
        public string HelpLinkURL { get; set; }
        #endregion // ForFindObjectForm

        #region Windows Form Designer generated code

        private IContainer components;
        private StatusStrip _MainStatusStrip;
        private MenuStrip _MainMenuStrip;
        private ToolStripContainer _ToolStripContainer;
        private ToolStripStatusLabel _TotalStatusLabel;
        private ToolStripStatusLabel _HelpLinkStatusLabel;

        /// <summary>
        /// Builds the menu strip, the status strip with its two labels and the tool strip container
        /// from the form's resources, enables KeyPreview for the Escape handler and wires the
        /// FormClosing, FormClosed and KeyDown handlers.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefaultWindowForm));
            this._ToolStripContainer = new ToolStripContainer();
            this._MainStatusStrip = new StatusStrip();
            this._MainMenuStrip = new MenuStrip();
            this._TotalStatusLabel = new ToolStripStatusLabel();
            this._HelpLinkStatusLabel = new ToolStripStatusLabel();
            this._ToolStripContainer.SuspendLayout();
            this._MainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToolStripContainer
            // 
            resources.ApplyResources(this._ToolStripContainer.ContentPanel, "_ToolStripContainer.ContentPanel");
            resources.ApplyResources(this._ToolStripContainer, "_ToolStripContainer");
            this._ToolStripContainer.Name = "_ToolStripContainer";
            // 
            // _MainStatusStrip
            // 
            this._MainStatusStrip.Items.AddRange(new ToolStripItem[] {
                this._TotalStatusLabel,
                this._HelpLinkStatusLabel});
            resources.ApplyResources(this._MainStatusStrip, "_MainStatusStrip");
            this._MainStatusStrip.Name = "_MainStatusStrip";
            // 
            // _MainMenuStrip
            // 
            resources.ApplyResources(this._MainMenuStrip, "_MainMenuStrip");
            this._MainMenuStrip.Name = "_MainMenuStrip";
            // 
            // _TotalStatusLabel
            // 
            this._TotalStatusLabel.Name = "_TotalStatusLabel";
            resources.ApplyResources(this._TotalStatusLabel, "_TotalStatusLabel");
            // 
            // _HelpLinkStatusLabel
            // 
            this._HelpLinkStatusLabel.IsLink = true;
            this._HelpLinkStatusLabel.Name = "_HelpLinkStatusLabel";
            resources.ApplyResources(this._HelpLinkStatusLabel, "_HelpLinkStatusLabel");
            // 
            // DefaultWindowForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._ToolStripContainer);
            this.Controls.Add(this._MainStatusStrip);
            this.Controls.Add(this._MainMenuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this._MainMenuStrip;
            this.Name = "DefaultWindowForm";
            this.FormClosing += new FormClosingEventHandler(this.DefaultWindowForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.DefaultWindowForm_FormClosed);
            this.KeyDown += new KeyEventHandler(this.DefaultWindowForm_KeyDown);
            this._ToolStripContainer.ResumeLayout(false);
            this._ToolStripContainer.PerformLayout();
            this._MainStatusStrip.ResumeLayout(false);
            this._MainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Explicit interface members that call the base form methods directly.
        /// </summary>
        void IWindowForm.Show() { base.Show(); }
        void IWindowForm.Show(IWin32Window parent) { this.Show(parent); }
        void IWindowForm.Activate() { base.Activate(); }
    }
}
