/*
 * Hosts the administration wizard's main window: a navigation list on the left selects which
 * settings control is shown in the main panel on the right, with a help link and a status strip
 * beside it. OnLoad creates the control holders, registers them with SettingsControlsManager,
 * restores the saved window placement and reloads the list from the state of external modules.
 * Selection changes are debounced by a timer and then run through _DoChangeSelectedIndex, which
 * asks the manager to save and shut down the previous control before showing the new one. The same
 * save check runs on form closing. Window placement and the last object chosen in the browser form
 * are persisted through BaseMainFormSettings when the form is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.AdministratorWizard.UI.Departments;
using Dravodor.AdministratorWizard.UI.Users;
using Dravodor.AdministratorWizard.UI.Actors;
using Dravodor.AdministratorWizard.UI.SettingsControls;
using Dravodor.AdministratorWizard.UI.DocumentsLibrary;
using Dravodor.AdministratorWizard.UI.DigitalProvider;
using Dravodor.AdministratorWizard.UI.LockedObjects;
using Dravodor.AdministratorWizard.UI.RoutesTemplate;
using Dravodor.AdministratorWizard.UI.UserSessions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.AdministratorWizard.UI.Statistic;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.SplashScreen;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;
using DS;

using Dravodor.JalmeZo.Feedback;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using String = System.String;

namespace Dravodor.AdministratorWizard.UI.MainForm
{
    public partial class BaseMainForm : Form, Dravodor.AdministratorWizard.UI.SettingsControls.IMainForm, System.Configuration.IPersistComponentSettings, IToolStripProvider
    {
        protected readonly IDravodorAdministrativeSession _JalmeZoAdministrativeSession;

        /// <summary>
        /// Backs both ActionManagerInternal and the IToolStripProvider.ActionManager property, so
        /// both expose the same instance.
        /// </summary>
        private readonly ActionManager _ActionManager = new ActionManager();

        /// <summary>
        /// Owns the registered control holders. The form delegates saving, shutting down, showing
        /// controls and rebuilding the navigation list to it.
        /// </summary>
        protected readonly SettingsControlsManager _SettingsControlsManager;

        /// <summary>
        /// Set to null once the splash screen has been hidden in OnShown, so it is hidden only
        /// once.
        /// </summary>
        protected SplashScreenManager _SplashScreenManager = null;

        /// <summary>
        /// The control currently shown in the main panel. ShowControl hides it before showing the
        /// next one.
        /// </summary>
        protected Control _VisibleControl = null;

        protected readonly AdministratorFormManager _AdministratorFormManager;

        protected readonly ExternalModulesHelper _ExternalModulesHelper = null;

        /// <summary>
        /// Holds the persisted window placement and selected object OID. It is read by
        /// _InternalLoadSettings and written by SaveComponentSettings and
        /// _BrowserForm_OnAfterShutdown.
        /// </summary>
        private readonly BaseMainFormSettings _Settings;

        /// <summary>
        /// The window state, size and location are captured once in the constructor.
        /// SaveComponentSettings falls back to them when the form is minimized, because a minimized
        /// form's own size and location would be wrong to restore.
        /// </summary>
        private readonly FormWindowState _WindowLastState;

        private readonly System.Drawing.Size _WindowLastSize;

        private readonly System.Drawing.Point _WindowLastLocation;

        /// <summary>
        /// Holds the single open browser window, or null when none is open.
        /// _BrowserForm_OnAfterShutdown resets it so the next request creates a fresh one.
        /// </summary>
        private BrowserForm _BrowserForm;

        /// <summary>
        /// These availability flags are recomputed by _ReloadModuleState on every _ReloadAll and
        /// drive which holders _ReoladControlVisibility shows.
        /// </summary>
        protected bool _RoutingExternalModuleAvailable;

        protected bool _StatisticAvailable = true;

        protected bool _DigitalSignatureModuleAvailable;

        protected bool _BusinessLogicExternalModuleAvailable = true;

        private DepartmentsControlHolder _DepartmentsControlHolder;

        private UsersControlHolder _UsersControlHolder;

        private ActorsContainerHolder _ActorsContainerHolder;

        private DocumentLibraryControlHolder _DocumentLibraryControlHolder;

        private DigitalProviderControlHolder _DigitalProviderControlHolder;

        private LockedObjectsControlHolder _LockedObjectsControlHolder;

        private RoutesTemplateControlHolder _RoutesTemplateControlHolder;

        private UserSessionsControlHolder _UserSessionsControlHolder;

        private ExternalModulesControlHolder _ExternalModulesControlHolder;

        private StatisticControlHolder _StatisticControlHolder;

        /// <summary>
        /// Read by Dispose: when true, which is the default, the window settings are saved as the
        /// form is disposed.
        /// </summary>
        private bool _SaveSettings = true;

        /// <summary>
        /// Created lazily by the first selection change. It coalesces the burst of
        /// SelectedIndexChanged events a ListView raises into one _DoChangeSelectedIndex call.
        /// </summary>
        private Timer _ListViewSelectedIndexTimer;

        /// <summary>
        /// Set while _DoChangeSelectedIndex runs, so selection events raised by its own reselection
        /// are ignored instead of starting another change.
        /// </summary>
        protected bool _InSelectedIndexChanged = false;

        /// <summary>
        /// Index of the navigation item whose control is currently shown. -1 means nothing has been
        /// shown yet, which skips the save and shutdown steps.
        /// </summary>
        protected int _ListViewPreviousSelectedIndex = -1;

        /// <summary>
        /// Only builds the designer controls; the session, managers and settings fields stay
        /// unassigned.
        /// </summary>
        public BaseMainForm()
        {
            InitializeComponent();
        }
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager ActionManagerInternal
        {
            get
            {
                return _ActionManager;
            }
        }
        /// <summary>
        /// Runtime constructor. The form manager gets the navigation list and image list right
        /// after InitializeComponent, because those controls must exist before it can use them. The
        /// placement captured here is the designer default, before _InternalLoadSettings runs in
        /// OnLoad.
        /// </summary>
        public BaseMainForm(IDravodorAdministrativeSession jalmeZoAdministrativeSession, SplashScreenManager splashScreenManager)
        {
            InitializeComponent();

            this._JalmeZoAdministrativeSession = jalmeZoAdministrativeSession;

            this._SplashScreenManager = splashScreenManager;

            this._ExternalModulesHelper = new ExternalModulesHelper(jalmeZoAdministrativeSession.JalmeZoSession);

            this._AdministratorFormManager = new AdministratorFormManager(this._JalmeZoAdministrativeSession.JalmeZoSession);
            this._AdministratorFormManager.AddDynamicAdministratorForm(_NavigationListView, _ImageList);

            this._WindowLastState = this.WindowState;
            this._WindowLastSize = this.Size;
            this._WindowLastLocation = this.Location;

            this._SettingsControlsManager = new SettingsControlsManager(this);

            this._Settings = new BaseMainFormSettings();

            // Subscribing here, rather than in the parameterless constructor, ties the save check
            // to the session-backed form only.
            this.FormClosing += new FormClosingEventHandler(BaseMainForm_FormClosing);
        }

        /// <summary>
        /// Gives the control behind the shown navigation item a chance to save. A true result from
        /// SaveChanges is treated as a veto and cancels the close. Otherwise that item's form is
        /// shut down and closing goes on. Any missing list, empty list, index -1 or null tag lets
        /// the form close without the check. Any exception is swallowed, so the close proceeds.
        /// </summary>
        void BaseMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this._SettingsControlsManager == null)
                    return;
                if (this._NavigationListView == null)
                    return;
                if (this._NavigationListView.Items == null)
                    return;
                if (this._NavigationListView.Items.Count == 0)
                    return;
                if (this._ListViewPreviousSelectedIndex == -1)
                    return;
                Object selected = _NavigationListView.Items[_ListViewPreviousSelectedIndex].Tag;
                if (selected == null)
                    return;
                if (this._SettingsControlsManager.SaveChanges(selected as NavigationListItemInfo))
                {
                    e.Cancel = true;
                    return;
                }
                this._SettingsControlsManager.ShutdownForm(selected as NavigationListItemInfo);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Assigns the menu icons from resources and hides the Options, Edit and Tools menus. The
        /// Tools menu is hidden again on every navigation change in _DoChangeSelectedIndex.
        /// </summary>
        protected virtual void _InitializeMenu()
        {
            this._ExitToolStripMenuItem.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.exit;
            this._RunTheAdvancedAdministrationToolStripMenuItem.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.SmartClient16x16;
            this._AboutToolStripMenuItem.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.Info;

            this._OptionsToolStripMenuItem.Visible = false;
            this._EditToolStripMenuItem.Visible = false;
            this.ToolsMenuVisible = false;
        }


        #region INavigationControlProvider Members
        public bool ToolsMenuVisible
        {
            get
            {
                return MenuItemTools.Visible;
            }
            set
            {
                MenuItemTools.Visible = value;
            }
        }
        #endregion

        /// <summary>
        /// Creates one holder per settings area, each given this form as its IMainForm, and
        /// registers them in this array order. The holders must exist before _ReloadAll, since
        /// _ReoladControlVisibility sets their Visible flags directly. The external modules holder
        /// also raises OnModuleAdded, handled below.
        /// </summary>
        protected virtual void _RegistrationSettingsControls()
        {
            this._DepartmentsControlHolder = new DepartmentsControlHolder(this);
            this._UsersControlHolder = new UsersControlHolder(this);
            this._ActorsContainerHolder = new ActorsContainerHolder(this);
            this._DocumentLibraryControlHolder = new DocumentLibraryControlHolder(this, this);
            this._DigitalProviderControlHolder = new DigitalProviderControlHolder(this);
            this._LockedObjectsControlHolder = new LockedObjectsControlHolder(this);
            this._RoutesTemplateControlHolder = new RoutesTemplateControlHolder(this);
            this._UserSessionsControlHolder = new UserSessionsControlHolder(this);
            this._ExternalModulesControlHolder = new ExternalModulesControlHolder(this, false);
            this._ExternalModulesControlHolder.OnModuleAdded += new ExternalModulesContainer.ModuleAddedDelegate(_ExternalModulesControlHolder_OnModuleAdded);
            this._StatisticControlHolder = new StatisticControlHolder(this);

            this._SettingsControlsManager.RegistrationSettingsControls
                (
                new ISettingsControlHolder[] 
                    { 
                        _DepartmentsControlHolder,
                        _UsersControlHolder,
                        _ActorsContainerHolder,
                        _DocumentLibraryControlHolder,
                        _DigitalProviderControlHolder,
                        _LockedObjectsControlHolder,
                        _RoutesTemplateControlHolder,
                        _UserSessionsControlHolder,
                        _ExternalModulesControlHolder,
                        _StatisticControlHolder,
                    }
                );

        }

        /// <summary>
        /// A newly added module can change which holders are available, so the whole list is
        /// rebuilt first. Then the external modules item is reselected by its UniqueName, which is
        /// the key SelectedItem looks up.
        /// </summary>
        void _ExternalModulesControlHolder_OnModuleAdded(EventArgs args)
        {
            this._ReloadAll();
            this.SelectedItem(this._ExternalModulesControlHolder.UniqueName);
        }

        /// <summary>
        /// In design mode nothing runs, not even base.OnLoad. At runtime the holders are
        /// registered, the placement is restored and the list is built. Then the first item is
        /// selected, which goes through the debounced SelectedIndexChanged path and shows its
        /// control about 150 ms later.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
                return;

            this._RegistrationSettingsControls();

            this._InternalLoadSettings();

            this._InitializeMenu();

            this._ReloadAll();

            if (this._NavigationListView.Items.Count != 0)
                this._NavigationListView.Items[0].Selected = true;

            base.OnLoad(e);
        }

        /// <summary>
        /// Hides the splash screen once the window is actually on screen. The analytics report and
        /// the advertising manager setup run inside a try block that swallows every exception, so a
        /// failure there cannot stop the form from showing.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (this._SplashScreenManager != null)
            {
                this._SplashScreenManager.HideSplashScreen();
                this._SplashScreenManager = null;
            }

            try
            {
                AnalyticsReport report = new AnalyticsReport(JalmeZoSession.Session);
                report.DoReport();

                Dravodor.JalmeZo.UserHelp.AdvertisingManager manager = new Dravodor.JalmeZo.UserHelp.AdvertisingManager(this.JalmeZoSession);
                // The manager is attached only when the session also implements
                // IAdvertisingSession; otherwise it is created and dropped.
                IAdvertisingSession advertisingSession
                    = this.JalmeZoSession as IAdvertisingSession;
                if (advertisingSession != null)
                {
                    advertisingSession.AdvertisingManager
                        = manager;
                }
            }
            catch (Exception)
            {
            }

            base.OnShown(e);
        }
        #region IMainForm Members

        public virtual System.Windows.Forms.Panel MainPanel
        {
            get { return this._MainPanel; }
        }

        public virtual System.Windows.Forms.ListView NavigationList
        {
            get { return this._NavigationListView; }
        }

        public virtual System.Windows.Forms.ImageList ImageList
        {
            get { return this._ImageList; }
        }

        public StatusStrip StatusStrip
        {
            get { return this._StatusStrip; }
        }

        /// <summary>
        /// Exposes the index of the item whose control is shown, or -1 before the first change.
        /// </summary>
        public virtual int PreviousSelectedIndex
        {
            get { return this._ListViewPreviousSelectedIndex; }
        }

        public virtual Control VisibleControl
        {
            get
            {
                return this._VisibleControl;
            }
            set
            {
                this._VisibleControl = value;
            }
        }

        /// <summary>
        /// Both session properties read through the administrative session passed to the runtime
        /// constructor.
        /// </summary>
        public virtual IJalmeZoSession JalmeZoSession
        {
            get
            {
                return this._JalmeZoAdministrativeSession.JalmeZoSession;
            }
        }

        public virtual IDravodorAdministrativeSession DravodorAdministrativeSession
        {
            get
            {
                return this._JalmeZoAdministrativeSession;
            }
        }

        /// <summary>
        /// Adds the control to the main panel without changing visibility; ShowControl decides what
        /// is visible.
        /// </summary>
        public virtual void AddControl(Control control)
        {
            this._MainPanel.Controls.Add(control);
        }

        /// <summary>
        /// Only one control in the main panel is visible at a time: the previous one is hidden,
        /// this one is made visible and remembered, and the help link is updated from it.
        /// </summary>
        public virtual void ShowControl(Control control)
        {
            this._HideVisibleControl();

            if (!control.Visible)
                control.Visible = true;
            this._VisibleControl = control;

            this._ShowHelpLink(control);
        }

        private void _HideVisibleControl()
        {
            if (this._VisibleControl == null)
                return;

            this._VisibleControl.Visible = false;
        }


        /// <summary>
        /// A null or empty url hides the help link. Otherwise the url is expanded by HelpManager
        /// for the current session and shown without an IHelpLink source.
        /// </summary>
        public virtual void ShowHelpUrl(String helpUrl)
        {
            if (String.IsNullOrEmpty(helpUrl))
            {
                this._HelpLinkControl.Visible = false;
                return;
            }

            String fullHelpUrl = HelpManager.GetHelpUrl(helpUrl, this._JalmeZoAdministrativeSession.JalmeZoSession);

            this._HelpLinkControl.Visible = true;
            this._HelpLinkControl.Initialize(null, fullHelpUrl);
        }

        /// <summary>
        /// Controls that implement IHelpLink get a visible help link built from their Url. Any
        /// other control hides the link and clears it with an empty url.
        /// </summary>
        protected virtual void _ShowHelpLink(Control control)
        {
            Dravodor.FUIS.HelpLink.IHelpLink helpLink
                = control as Dravodor.FUIS.HelpLink.IHelpLink;
            if (helpLink != null)
            {
                this._HelpLinkControl.Visible = true;
                String helpUrl = HelpManager.GetHelpUrl(helpLink.Url, this._JalmeZoAdministrativeSession.JalmeZoSession);

                this._HelpLinkControl.Initialize(helpLink, helpUrl);
            }
            else
            {
                this._HelpLinkControl.Visible = false;
                this._HelpLinkControl.Initialize(null, String.Empty);
            }
        }

        #endregion

        #region IPersistComponentSettings Members
        /// <summary>
        /// Applies the stored placement. Maximized wins and ignores the stored size and location.
        /// Otherwise the size is applied only when both dimensions are positive, and the location
        /// only when X is positive. For example, a stored location of (0, 120) is skipped and the
        /// form keeps its current position.
        /// </summary>
        protected void _InternalLoadSettings()
        {
            if (this._Settings.AdministratorFormState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {

                System.Drawing.Size clientSize = this._Settings.AdministratorFormClientSize;
                if (clientSize.Width > 0 &&
                    clientSize.Height > 0)
                {
                    this.Size = clientSize;
                }

                if (this._Settings.AdministratorFormLocation.X > 0)
                    this.Location = this._Settings.AdministratorFormLocation;
            }
        }

        /// <summary>
        /// Reload and Reset change only the settings object, so each is followed by
        /// _InternalLoadSettings to apply the result to the window.
        /// </summary>
        public virtual void LoadComponentSettings()
        {
            this._Settings.Reload();

            this._InternalLoadSettings();
        }

        public virtual void ResetComponentSettings()
        {
            this._Settings.Reset();

            this._InternalLoadSettings();
        }

        /// <summary>
        /// Stores placement in three cases. Maximized saves only the state. Normal saves the state,
        /// size and location. Minimized saves the placement captured at construction, or just
        /// Maximized if it was maximized then. When the browser form is open, its selected object's
        /// OID is stored, or an empty string when nothing is selected.
        /// </summary>
        public virtual void SaveComponentSettings()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this._Settings.AdministratorFormState = FormWindowState.Maximized;
            }
            else
                if (this.WindowState != FormWindowState.Minimized)
                {
                    this._Settings.AdministratorFormState = this.WindowState;
                    this._Settings.AdministratorFormClientSize = this.Size;
                    this._Settings.AdministratorFormLocation = this.Location;
                }
                else
                {
                    if (this._WindowLastState == FormWindowState.Maximized)
                    {
                        this._Settings.AdministratorFormState = FormWindowState.Maximized;
                    }
                    else
                    {
                        this._Settings.AdministratorFormState = this._WindowLastState;
                        this._Settings.AdministratorFormLocation = this._WindowLastLocation;
                        this._Settings.AdministratorFormClientSize = this._WindowLastSize;
                    }
                }

            if (this._BrowserForm != null)
            {
                IObjectHolder selectedObject = this._BrowserForm.ObjectsTree.SelectedObject;
                if (selectedObject != null)
                {
                    this._Settings.SelectedObjectOID = selectedObject.Id.ToStringRepresentation();
                }
                else
                    this._Settings.SelectedObjectOID = String.Empty;
            }

            this._Settings.Save();
        }

        /// <summary>
        /// Both settings properties are hidden from the designer and from serialization.
        /// SettingsKey passes straight through to the settings object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public String SettingsKey
        {
            get
            {
                return this._Settings.SettingsKey;
            }
            set
            {
                this._Settings.SettingsKey = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Boolean SaveSettings
        {
            get
            {
                return this._SaveSettings;
            }
            set
            {
                this._SaveSettings = value;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer is detached and disposed before settings are saved. SaveComponentSettings
            // still reads the window and browser form here, so it runs before the designer
            // components are disposed.
            if (disposing)
            {
                if (this._ListViewSelectedIndexTimer != null)
                {
                    this._ListViewSelectedIndexTimer.Tick -= new EventHandler(this._ListViewSelectedIndexTimer_Tick);
                    this._ListViewSelectedIndexTimer.Dispose();
                }

                if (this.SaveSettings)
                {
                    this.SaveComponentSettings();
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }

        #region BrowserForm
        /// <summary>
        /// Keeps at most one browser window. An existing one is restored if minimized and brought
        /// to front. A new one is rooted at the session and given an about box. It preselects the
        /// last saved object when that OID parses, is not empty or unspecified, and still exists on
        /// the server.
        /// </summary>
        protected void _ShowBrowserForm()
        {
            if (this._BrowserForm != null)
            {
                if (this._BrowserForm.WindowState == FormWindowState.Minimized)
                    this._BrowserForm.WindowState = FormWindowState.Normal;
                this._BrowserForm.Activate();
                return;
            }

            this._BrowserForm = new BrowserForm();

            this._BrowserForm.ServerCultureInfo = this._JalmeZoAdministrativeSession.JalmeZoSession.ServerCultureInfo;
            this._BrowserForm.CreateNewObjectEnabled = true;
            this._BrowserForm.ShowAdditionalOptions = true;
            this._BrowserForm.ObjectsTree.AppendRoot(this._JalmeZoAdministrativeSession.JalmeZoSession, null);

            if (!String.IsNullOrEmpty(this._Settings.SelectedObjectOID))
            {
                // Parse failures are swallowed and leave the value Unspecified, so a corrupt
                // stored string just skips preselection.
                DS.OID selectedObjectOID = OID.Unspecified;
                try
                {
                    selectedObjectOID = OID.FromString(this._Settings.SelectedObjectOID);
                }
                catch
                {
                }
                if (!selectedObjectOID.IsEmptyOrUnspecified())
                {
                    if (this._JalmeZoAdministrativeSession.JalmeZoSession.ObjectDataManager.GetExistance(selectedObjectOID))
                    {
                        this._BrowserForm.ObjectsTree.SelectedObject = this._JalmeZoAdministrativeSession.JalmeZoSession.OpenObject(selectedObjectOID) as IObjectHolder;
                    }
                }
            }

            // The shutdown handler records the final selection and clears _BrowserForm, which lets
            // the next menu click create a new window.
            this._BrowserForm.OnAfterShutdown += new EventHandler(this._BrowserForm_OnAfterShutdown);

            Dravodor.AdministratorWizard.UI.AboutForm.AboutBox aboutBox
                = new Dravodor.AdministratorWizard.UI.AboutForm.AboutBox();
            this._BrowserForm.AboutBox = aboutBox;
            this._BrowserForm.Visible = true;

            this._BrowserForm.Show();
            this._BrowserForm.Activate();
        }

        /// <summary>
        /// Saves the selected object's OID. When nothing is selected, it splits
        /// SelectionLocationString on '/' and walks the segments from last to first, keeping the
        /// first one that parses as an OID. For example, with "x/y/z" it tries z, then y, then x.
        /// If no segment parses, the stored value is left unchanged.
        /// </summary>
        void _BrowserForm_OnAfterShutdown(object sender, System.EventArgs e)
        {
            if (this._BrowserForm != null)
            {
                IObjectHolder selectedObject = this._BrowserForm.ObjectsTree.SelectedObject;
                if (selectedObject != null)
                {
                    this._Settings.SelectedObjectOID = selectedObject.Id.ToStringRepresentation();
                }
                else
                {
                    String[] selectionStrings = this._BrowserForm.ObjectsTree.SelectionLocationString.Split('/');
                    if (selectionStrings == null || selectionStrings.Length == 0)
                    {
                        this._Settings.SelectedObjectOID = String.Empty;
                    }
                    else
                    {
                        // A segment that fails to parse throws and is skipped by continue; the
                        // break is reached only after a segment parses and is stored.
                        for (int i = selectionStrings.Length - 1; i >= 0; i--)
                        {
                            try
                            {
                                OID.FromString(selectionStrings[i]);
                                this._Settings.SelectedObjectOID = selectionStrings[i];
                            }
                            catch
                            {
                                continue;
                            }
                            break;
                        }
                    }
                }
            }

            this._BrowserForm = null;
        }

        #endregion
        #region NavigationList
        /// <summary>
        /// The order matters. Module state must be computed before visibility is derived from it,
        /// and visibility must be set before the manager rebuilds the navigation list.
        /// </summary>
        [Browsable(false)]
        protected virtual void _ReloadAll()
        {
            this._ReloadModuleState();
            this._ReoladControlVisibility();

            this._ReloadNavigationListView();
            this._ReloadNavigationListOnHomePage();
        }

        /// <summary>
        /// Statistics need both the WorkStatistics module and the business logic module. Routing is
        /// checked with IsModuleRunning, while the other modules are checked with
        /// IsModuleAvailable.
        /// </summary>
        protected virtual void _ReloadModuleState()
        {
            _BusinessLogicExternalModuleAvailable = this._ExternalModulesHelper.IsModuleAvailable
                                                        (
                                                            String.Empty,
                                                            DepartmentDictionary.Category.OID
                                                        );
            _StatisticAvailable =
                this._ExternalModulesHelper.IsModuleAvailable
                    (
                        "WorkStatistics",
                        OID.Unspecified
                    ) && _BusinessLogicExternalModuleAvailable;
            _RoutingExternalModuleAvailable = this._ExternalModulesHelper.IsModuleRunning("EDMS.RoutingDocuments");
            _DigitalSignatureModuleAvailable = this._ExternalModulesHelper.IsModuleAvailable
                                                        (
                                                        "EDMS_DigitalSignature",
                                                        OID.Unspecified
                                                        );
        }

        /// <summary>
        /// Only five holders are toggled here. The users, actors, locked objects, sessions and
        /// external modules holders keep whatever visibility they already have.
        /// </summary>
        protected virtual void _ReoladControlVisibility()
        {
            this._DepartmentsControlHolder.Visible = _BusinessLogicExternalModuleAvailable;
            this._DocumentLibraryControlHolder.Visible = _BusinessLogicExternalModuleAvailable;
            // Route templates need both the business logic module and a running routing module.
            this._RoutesTemplateControlHolder.Visible = (_BusinessLogicExternalModuleAvailable && _RoutingExternalModuleAvailable);
            this._StatisticControlHolder.Visible = _StatisticAvailable;
            this._DigitalProviderControlHolder.Visible = _DigitalSignatureModuleAvailable;
        }
        protected virtual void _ReloadNavigationListView()
        {
            if (this._SettingsControlsManager != null)
            {
                this._SettingsControlsManager.ReloadNavigationListView();
            }
        }

        /// <summary>
        /// Empty hook called last by _ReloadAll, for derived forms to adjust the list afterwards.
        /// </summary>
        protected virtual void _ReloadNavigationListOnHomePage()
        {
        }
        #endregion

        /// <summary>
        /// Changes that arrive while _DoChangeSelectedIndex runs are ignored. Otherwise the 150 ms
        /// timer is started, so the deselect and select events a ListView raises for one click
        /// reach the tick handler as one change.
        /// </summary>
        protected void _NavigationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._InSelectedIndexChanged)
                return;

            if (this._ListViewSelectedIndexTimer == null)
            {
                this._ListViewSelectedIndexTimer = new Timer();
                this._ListViewSelectedIndexTimer.Interval = 150;
                this._ListViewSelectedIndexTimer.Tick += new EventHandler(this._ListViewSelectedIndexTimer_Tick);
            }
            this._ListViewSelectedIndexTimer.Start();

        }

        /// <summary>
        /// The timer is stopped first so each tick handles the change only once.
        /// </summary>
        private void _ListViewSelectedIndexTimer_Tick(object sender, EventArgs e)
        {
            this._ListViewSelectedIndexTimer.Stop();
            this._DoChangeSelectedIndex();
        }

        /// <summary>
        /// Runs one navigation change. With no selected item, for example just after a deselect, it
        /// does nothing. If a control was shown and SaveChanges returns true, the previous item is
        /// reselected and the change is dropped. Otherwise the previous form is shut down, the
        /// status strip and Tools menu are cleared, and the manager shows the new item's control.
        /// The finally block clears the guard flag on every return path.
        /// </summary>
        protected virtual void _DoChangeSelectedIndex()
        {
            if (this._InSelectedIndexChanged)
                return;
            this._InSelectedIndexChanged = true;
            try
            {
                if (this._NavigationListView.SelectedIndices.Count == 0)
                    return;

                using (new Dravodor.FUIS.SystemWaitCursor())
                {
                    if (this._ListViewPreviousSelectedIndex != -1)
                    {
                        Object selected = _NavigationListView.Items[_ListViewPreviousSelectedIndex].Tag;

                        if (this._SettingsControlsManager.SaveChanges(selected as NavigationListItemInfo))
                        {
                            // This reselection raises SelectedIndexChanged, which the handler
                            // ignores because _InSelectedIndexChanged is still true.
                            _NavigationListView.Items[_ListViewPreviousSelectedIndex].Selected = true;
                            return;
                        }

                        this._SettingsControlsManager.ShutdownForm(selected as NavigationListItemInfo);

                    }
                }

                this._ListViewPreviousSelectedIndex = _NavigationListView.SelectedIndices[0];
                Object direction = _NavigationListView.Items[_ListViewPreviousSelectedIndex].Tag;

                // Status strip items and the Tools menu belong to the previous control, so they
                // are reset before the next control is shown.
                this._StatusStrip.Items.Clear();
                this.MenuItemTools.Visible = false;

                this._SettingsControlsManager.ShowControl(direction as NavigationListItemInfo);
            }
            finally
            {
                this._InSelectedIndexChanged = false;
            }
        }

        /// <summary>
        /// Reads the first selected item and also stores its index in
        /// _ListViewPreviousSelectedIndex. It assumes an item is selected whose tag is a
        /// NavigationListItemInfo.
        /// </summary>
        public ISettingsControlHolder SelectedSettingsControl
        {
            get
            {
                this._ListViewPreviousSelectedIndex = _NavigationListView.SelectedIndices[0];
                Object direction = _NavigationListView.Items[_ListViewPreviousSelectedIndex].Tag;
                return (direction as NavigationListItemInfo).Tag as ISettingsControlHolder;
            }
        }

        /// <summary>
        /// Returns the help url from the selected item's tag: a holder's Url, an administrator
        /// form's HelpUrl, or an empty string for any other tag. Like SelectedSettingsControl, it
        /// also stores the selected index.
        /// </summary>
        public String SelectedSettingControlUrl
        {
            get
            {
                this._ListViewPreviousSelectedIndex = _NavigationListView.SelectedIndices[0];
                Object direction = _NavigationListView.Items[_ListViewPreviousSelectedIndex].Tag;
                NavigationListItemInfo settingsControl = direction as NavigationListItemInfo;

                ISettingsControlHolder settingsControlHolder
                    = settingsControl.Tag as ISettingsControlHolder;
                if (settingsControlHolder != null)
                {
                    return settingsControlHolder.Url;
                }

                IAdministratorFormInfo administratorFormInfo
                    = settingsControl.Tag as IAdministratorFormInfo;
                if (administratorFormInfo != null)
                {
                    return administratorFormInfo.HelpUrl;
                }
                return String.Empty;
            }
        }
        /// <summary>
        /// The key is the ListViewItem name. Unknown keys are ignored. Selecting an item goes
        /// through the debounced change path, and EnsureVisible scrolls it into view.
        /// </summary>
        public void SelectedItem(String key)
        {
            if (!this._NavigationListView.Items.ContainsKey(key))
                return;

            this._NavigationListView.Items[key].Selected = true;
            this._NavigationListView.Items[key].EnsureVisible();
        }

        private void _ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _RunTheAdvancedAdministrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._ShowBrowserForm();
        }

        private void _AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._ShowAboutBox();
        }

        /// <summary>
        /// The about box is shown modally with the session and disposed when it closes.
        /// </summary>
        private void _ShowAboutBox()
        {
            using (Dravodor.AdministratorWizard.UI.AboutForm.AboutBox aboutBox = new Dravodor.AdministratorWizard.UI.AboutForm.AboutBox())
            {
                aboutBox.Session = this._JalmeZoAdministrativeSession.JalmeZoSession;
                aboutBox.ShowDialog();
            }
        }

        #region IMainForm Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual MenuStrip MainMenu
        {
            get { return this._MainMenuStrip; }
        }

        /// <summary>
        /// This form has no main tool strip, so callers get null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual ToolStrip MainToolStrip
        {
            get { return null; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual StatusStrip MainStatusStrip
        {
            get { return this._StatusStrip; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual ToolStripContainer ToolStripContainer
        {
            get { return _ToolStripContainer; }
        }
        #endregion

        #region IToolStripProvider Members
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IActionManager ActionManager
        {
            get
            {
                return this._ActionManager;
            }
        }

        #endregion
    }
}
