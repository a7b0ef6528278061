/*
 * Holds one main browser window for a server session, along with the extra sessions and forms tied
 * to it. Construction records the session and starts a one-shot timer that checks the lock policy
 * every few seconds. When a lock is required, that check hides the window and shows an unlock
 * dialog. The BrowserForm property builds the window lazily: it adds roots for the user's own
 * folders, for users the current user can act as, and for archive servers, and it gives each such
 * root its own session kept for disposal. Tree selection and expansion are restored when the
 * window is built and saved when it shuts down. Program is told to remove the holder only after
 * the window and every form opened through OpenForm have shut down.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.Client.LockUI;
using Dravodor.JalmeZo.Client.Properties;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data.LockUI;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.UserHelp;
using Dravodor.FUIS.Settings;
using Microsoft.Win32;
using ProductName = Dravodor.JalmeZo.ApplicationServer.ProductName;
using Action = Dravodor.FUIS.Action;
using BrowserForm = Dravodor.JalmeZo.UserHelp.BrowserForm;
using OID = DS.OID;
using Dravodor.FUIS.ErrorUI;
using Form = System.Windows.Forms.Form;

namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// Must be disposed so the timer stops rescheduling itself and the static SessionEnding event
    /// drops its reference to this instance.
    /// </summary>
    public class BrowserFormHolder : IDisposable
    {
        /// <summary>
        /// License keys read by _GetBrowserFormText for the expiry warning and the owner shown in
        /// the window title.
        /// </summary>
        private const String _LICENSE_EXPIRE_KEY = "ExpireDate";
        private const String _LICENSE_OWNER_KEY = "LicenseOwner";

        /// <summary>
        /// Used as the due time with a period of zero, so the timer fires once and the callback
        /// rearms it in its finally block; ticks therefore never overlap, and an unlock dialog left
        /// open simply delays the next check.
        /// </summary>
        private static readonly TimeSpan _CheckInactivityInterval = TimeSpan.FromSeconds(5);

        /// <summary>
        /// May be empty at construction; _CreateBrowserForm then fills it from the
        /// ServerDisplayName key of the connection string.
        /// </summary>
        private String _ServerDisplayName;
        /// <summary>
        /// Starts as the given login, but _CreateBrowserForm replaces it with the user's full name
        /// when one exists; the replaced value appears in the titles of act-as roots and GetSession
        /// sessions.
        /// </summary>
        private String _UserLogin;
        private readonly Boolean _SavePassword;

        /// <summary>
        /// Used as a set (values are always null) of sessions this holder owns; Dispose disposes
        /// every key.
        /// </summary>
        private readonly Dictionary<IJalmeZoSession, Object> _Sessions = new Dictionary<IJalmeZoSession, Object>();
        /// <summary>
        /// Caches GetSession results by act-as connection string, compared with the
        /// connection-string comparer rather than plain string equality.
        /// </summary>
        private readonly Dictionary<String, IJalmeZoSession> _ConnectionStringSessions = new Dictionary<String, IJalmeZoSession>(new Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.EqualityComparer());
        /// <summary>
        /// Dispose sets this to null; the callback copies it to a local before rearming, so a timer
        /// disposed mid-tick is not rearmed.
        /// </summary>
        private System.Threading.Timer _TimerCheckInactivity;

        /// <summary>
        /// When sessionOwning is false the session is only used, never disposed by this holder.
        /// </summary>
        public BrowserFormHolder(JalmeZoSession session, Boolean sessionOwning, String serverDisplayName, String userLogin, Boolean savePassword)
        {
            JalmeZoSession = session;
            if (sessionOwning)
                _Sessions[session] = null;
            ConnectionString = session.ConnectionString;
            _ServerDisplayName = serverDisplayName;
            _UserLogin = userLogin;
            _SavePassword = savePassword;
            // On Windows logoff or shutdown the browser window is closed, which runs the shutdown
            // handler that saves tree state.
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;
            _TimerCheckInactivity = new System.Threading.Timer(_CheckInactivityTimerProc, System.Threading.Thread.CurrentThread.CurrentUICulture,
                _CheckInactivityInterval, TimeSpan.Zero);
        }

        /// <summary>
        /// Runs on a thread-pool thread each time the one-shot timer fires. It returns early when
        /// the lock policy is off or the window has not been built yet; those checks simply repeat
        /// on the next tick.
        /// </summary>
        private void _CheckInactivityTimerProc(Object state)
        {
            // Every exception is swallowed so that the finally block still rearms the timer;
            // without this, one failed check would stop all later checks.
            try
            {
                ILockUIManager lockUIManager = JalmeZoSession.LockUIManager;
                if (!lockUIManager.LockPolicyEnabled)
                    return;
                if (_BrowserForm == null)
                    return;

                if (lockUIManager.LockRequired)
                {
                    // Locked is set only after the UI is hidden, and it is cleared when the unlock
                    // dialog closes. A tick that fires while the dialog is open sees Locked as
                    // true and does not open a second dialog.
                    if (!lockUIManager.Locked)
                    {
                        _BrowserForm.HideUI(true);
                        lockUIManager.Locked = true;
                        // The UI is shown again only when the dialog reports success and Locked is
                        // still false. If the dialog is cancelled, Locked is cleared while the
                        // window stays hidden, so a later tick opens the dialog again or, when a
                        // lock is no longer required, shows the window.
                        if (_ShowUnlockDialog())
                        {
                            if (!lockUIManager.Locked) // second lock may already be taking place
                                _BrowserForm.HideUI(false);
                        }
                        else
                            lockUIManager.Locked = false;
                    }
                }
                else
                {
                    // With no lock required, a window left hidden after a cancelled unlock dialog
                    // is shown again here.
                    if (!lockUIManager.Locked)
                        _BrowserForm.HideUI(false);
                }
            }
            catch (Exception) { }
            finally
            {
                // Read once into a local because Dispose may null the field at the same time;
                // ObjectDisposedException covers Dispose running between this read and Change.
                System.Threading.Timer timer = _TimerCheckInactivity;
                if (timer != null)
                {
                    try
                    {
                        timer.Change(_CheckInactivityInterval, TimeSpan.Zero);
                    }
                    catch (ObjectDisposedException) { }
                }
            }
        }

        /// <summary>
        /// Shows a modal unlock form whose password validator works against the main session. It
        /// returns true only when the form closes with OK and reports the unlock as allowed. In
        /// that case activity is renewed and Locked is cleared before returning, so the caller's
        /// Locked check sees false unless another lock began meanwhile.
        /// </summary>
        private Boolean _ShowUnlockDialog()
        {
            ILockUIManager lockUIManager = JalmeZoSession.LockUIManager;
            PasswordValidator passordValidator = new PasswordValidator(JalmeZoSession.Session);
            UnlockClientForm form = new UnlockClientForm();
            form.PasswordValidator = passordValidator;
            if (form.ShowDialog() == DialogResult.OK && form.UnlockAllowed)
            {
                lockUIManager.RenewUserActivityStatus();
                lockUIManager.Locked = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each root OID in the tree to the name shown for it; compared with the OID equality
        /// comparer.
        /// </summary>
        private Dictionary<OID, String> _RootOIDOnDisplayName;
        /// <summary>
        /// Created on first read; after Dispose sets the field to null, a later read returns a new
        /// empty map.
        /// </summary>
        public Dictionary<OID, String> RootOIDOnDisplayName
        {
            get
            {
                if (_RootOIDOnDisplayName == null)
                    _RootOIDOnDisplayName = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                return _RootOIDOnDisplayName;
            }
        }

        /// <summary>
        /// Builds the window and fills its tree in a fixed order: private root, public root,
        /// additional public roots, then act-as users' private and public roots, then archive
        /// roots. It then restores expansion and selection, and falls back to selecting the mail
        /// inbox. Each root on another account gets its own session added to _Sessions.
        /// </summary>
        private BrowserForm _CreateBrowserForm()
        {
            // Cleared because each build adds every root again.
            RootOIDOnDisplayName.Clear();

            if (String.IsNullOrEmpty(_ServerDisplayName))
                _ServerDisplayName = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.GetKeyValue(ConnectionString, "ServerDisplayName");
            // The login must be resolved here because the full-name lookup below may overwrite it.
            _EnsureUserLoginNotEmpty();

            // The main session's unique name becomes its root's display name; this is also the
            // name stored for the public root further down.
            JalmeZoSession.UniqueName = JalmeZoSession.RootObject.DisplayName;

            UserInfo[] userInfos = JalmeZoSession.AccessControlManager.UserManagment.GetUserInfos(new OID[] { JalmeZoSession.UserId });
            // With a full name present, later titles use it; for example, act-as titles read
            // "Sales (Main User)" instead of showing the login.
            if (!String.IsNullOrEmpty(userInfos[0].FullName))
                _UserLogin = userInfos[0].FullName;

            // Passes _FormManager, which is set only if FormManager was read before the window
            // existed; after this, FormManager returns the window's own manager.
            BrowserForm browserForm = new BrowserForm(_FormManager);
            // The About item is looked up by name directly under the Help menu (no deep search)
            // and bound to an action whose Perform opens AboutBox for the main session; nothing is
            // attached if either item is missing.
            var items = browserForm.MainMenuStrip.Items.Find(StandardMenuNames.MenuItemHelp, false);
            if (items.Length > 0 && items[0] != null)
            {
                ToolStripMenuItem menuItemHelp = items[0] as ToolStripMenuItem;
                if (menuItemHelp != null)
                {
                    var aboutToolStripItems = menuItemHelp.DropDownItems.Find("_AboutToolStripMenuItem", false);
                    if (aboutToolStripItems.Length > 0 && aboutToolStripItems[0] != null)
                    {
                        Action actionAbout = new Action()
                        {
                            Text = aboutToolStripItems[0].Text,
                            Name = StandardActionNames.ActionAbout,
                            Image = aboutToolStripItems[0].Image,
                            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
                        };

                        actionAbout.Attach(aboutToolStripItems[0]);
                        actionAbout.Perform += new EventHandler(actionAbout_Perform);
                    }
                }
            }

            // Logout is offered only when the password was saved. It is inserted at the index of
            // the exit item, so it appears directly above it, and it is skipped if the File menu
            // or the exit item is not found.
            if (_SavePassword)
            {
                var menuItems = browserForm.MainMenuStrip.Items.Find(StandardMenuNames.MenuItemFile, false);
                if (menuItems.Length > 0 && menuItems[0] != null)
                {
                    ToolStripMenuItem menuItemFile = menuItems[0] as ToolStripMenuItem;
                    if (menuItemFile != null)
                    {
                        var appExitMenuItems = menuItemFile.DropDownItems.Find(StandardActionNames.ActionAppExit, false);
                        if (appExitMenuItems.Length > 0 && appExitMenuItems[0] != null)
                        {
                            Int32 idx = menuItemFile.DropDownItems.IndexOf(appExitMenuItems[0]);
                            if (idx != -1)
                            {
                                Action actionLogout = new Action();
                                actionLogout.Text = Dravodor.JalmeZo.Client.Resources.ActionLogoutText;
                                actionLogout.Name = "ActionLogout";
                                actionLogout.Image = Dravodor.JalmeZo.Client.Resources.image_Logout;
                                actionLogout.Perform += new EventHandler(actionLogout_Perform);
                                menuItemFile.DropDownItems.Insert(idx, actionLogout.CreateToolStripMenuItem());
                            }
                        }
                    }
                }
            }

            if (ProductName.IsRalteVan)
                browserForm.Icon = Resources.appRalteVan;
            else
                browserForm.Icon = Resources.app;
            // The product name stands in when no server display name is known.
            String serverName = _ServerDisplayName ?? Dravodor.JalmeZo.ApplicationServer.ProductName.Name;
            browserForm.Text = _GetBrowserFormText(JalmeZoSession, serverName, userInfos[0]);
            // A null sorter keeps the roots in the order they are appended below.
            browserForm.ObjectsTree.TreeView.TreeViewNodeSorter = null;

            // Each act-as user's login, display name and entry folders are read while acting as
            // that user. BeginActAs and EndActAs are paired in try/finally, so the main session
            // returns to its own identity on continue or on an exception.
            var actAsUserInfos = new List<ActAsUserInfo>();
            var usersCurrentUserCanActAs = JalmeZoSession.UsersCurrentUserCanActAs;
            if (usersCurrentUserCanActAs != null && usersCurrentUserCanActAs.Length > 0)
            {
                foreach (OID appendedUserId in usersCurrentUserCanActAs)
                {
                    JalmeZoSession.AccessControlManager.RoleManager.BeginActAs(appendedUserId);
                    try
                    {
                        var propVals = JalmeZoSession.Session.ObjectDataManager.GetProperties(new[] { appendedUserId},
                            new[] 
                            { 
                                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
                                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
                                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint
                            })[0];

                        // A user whose login cannot be read is skipped; the finally block still
                        // ends the act-as.
                        if (propVals[0].Value.Discriminator == ptError.ConstVal)
                            continue;

                        ActAsUserInfo ai = new ActAsUserInfo();
                        // Appends ActAsLogin to the main connection string; for example, the login
                        // "clerk" adds "ActAsLogin=clerk".
                        ai.ConnectionString = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Merge(ConnectionString, String.Format("{0}={1}", "ActAsLogin", propVals[0].Value.GetstrVal()));
                        // The display name falls back to the login when it cannot be read.
                        if (propVals[1].Value.Discriminator != ptError.ConstVal)
                            ai.DisplayName = propVals[1].Value.GetstrVal();
                        else
                            ai.DisplayName = propVals[0].Value.GetstrVal();
                        // Folder OIDs that return an error are left unset; the loop below adds a
                        // root only for OIDs that are neither empty nor unspecified.
                        if (propVals[2].Value.Discriminator != ptError.ConstVal)
                            ai.PublicFolderOID = propVals[2].Value.GetoidVal();
                        if (propVals[3].Value.Discriminator != ptError.ConstVal)
                            ai.PrivateFolderOID = propVals[3].Value.GetoidVal();

                        actAsUserInfos.Add(ai);
                    }
                    finally
                    {
                        JalmeZoSession.AccessControlManager.RoleManager.EndActAs();
                    }
                }
            }

            // Kept so the inbox can be selected under it later without opening it again.
            IObjectHolder privateRoot = null;

            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(JalmeZoSession.UserPrivateRootOID))
            {
                privateRoot = JalmeZoSession.OpenObject(JalmeZoSession.UserPrivateRootOID);
                privateRoot.SetRoot();
                browserForm.ObjectsTree.AppendRootObject(privateRoot, null);
                RootOIDOnDisplayName[privateRoot.Id] = privateRoot.DisplayName;
            }

            // The public root is appended through the main session itself rather than through an
            // opened object.
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(JalmeZoSession.UserPublicRootOID))
            {
                browserForm.ObjectsTree.AppendRoot(JalmeZoSession, null);
                RootOIDOnDisplayName[JalmeZoSession.UserPublicRootOID] = JalmeZoSession.UniqueName;
            }

            // Each additional root is opened as an object, marked as a root and appended;
            // unspecified entries are skipped.
            if (JalmeZoSession.UserPublicRoot2OIDs != null)
            {
                foreach (var rootOID in JalmeZoSession.UserPublicRoot2OIDs)
                {
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(rootOID))
                    {
                        IObjectHolder rootFolder = JalmeZoSession.OpenObject(rootOID);
                        rootFolder.SetRoot();
                        browserForm.ObjectsTree.AppendRootObject(rootFolder, null);
                        RootOIDOnDisplayName[rootFolder.Id] = rootFolder.DisplayName;
                    }
                }
            }

            // Each act-as user can add up to two roots, each with a new session on the act-as
            // connection string that shares the main LockUIManager. These sessions go into
            // _Sessions for disposal but not into _ConnectionStringSessions, so GetSession builds
            // its own session for the same user.
            foreach (ActAsUserInfo ai in actAsUserInfos)
            {
                if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(ai.PrivateFolderOID))
                {
                    // The title comes from a resource format filled with the user's display name
                    // and _UserLogin; the same text is stored in the root map.
                    JalmeZoSession s = new JalmeZoSession(String.Format(Dravodor.JalmeZo.Client.Resources.PrivateFolderRootUniqueName, ai.DisplayName, _UserLogin), ai.ConnectionString,
                        DefaultProfileResolver.Instance, JalmeZoSession.LockUIManager);
                    RootOIDOnDisplayName[ai.PrivateFolderOID] = String.Format(Dravodor.JalmeZo.Client.Resources.PrivateFolderRootUniqueName, ai.DisplayName, _UserLogin);
                    s.ViewSite = new ViewSite();
                    s.InfoManagerProvider = new InfoManagerProvider();
                    _Sessions[s] = null;
                    s.RootObjectId = ai.PrivateFolderOID;
                    browserForm.ObjectsTree.AppendRoot(s, null);
                }
                if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(ai.PublicFolderOID))
                {
                    // For example, display name "Sales" and _UserLogin "Main User" give "Sales
                    // (Main User)", used both as the session name and in the root map.
                    JalmeZoSession s = new JalmeZoSession(String.Format("{0} ({1})", ai.DisplayName, _UserLogin), ai.ConnectionString,
                        DefaultProfileResolver.Instance, JalmeZoSession.LockUIManager);
                    RootOIDOnDisplayName[ai.PublicFolderOID] = String.Format("{0} ({1})", ai.DisplayName, _UserLogin);
                    s.ViewSite = new ViewSite();
                    s.InfoManagerProvider = new InfoManagerProvider();
                    _Sessions[s] = null;
                    s.RootObjectId = ai.PublicFolderOID;
                    browserForm.ObjectsTree.AppendRoot(s, null);
                }
            }

            // Archive roots are added only when the DocumentArchive license value parses as true;
            // a missing, blank or unparsable value skips them. Archive sessions are built without
            // the shared LockUIManager.
            String usingArchiveNodeString = JalmeZoSession.GetLicenseValue("DocumentArchive");
            if (!String.IsNullOrWhiteSpace(usingArchiveNodeString))
            {
                Boolean usingArchive = false;
                if (Boolean.TryParse(usingArchiveNodeString, out usingArchive))
                {
                    if (usingArchive)
                    {
                        var archiveServers = JalmeZoSession.UserSettingsManager.Settings.ArchiveServers;
                        if (archiveServers != null && archiveServers.Length > 0)
                        {
                            for (Int32 i = 0; i < archiveServers.Length; i++)
                            {
                                // Each ServerURL is parsed as a connection string; a missing
                                // ServerDisplayName or Login key yields null, which String.Format
                                // renders as empty text.
                                StringDictionary csDictionary = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Parse(archiveServers[i].ServerURL);
                                String serverDisplayName = csDictionary["ServerDisplayName"];
                                String loginName = csDictionary["Login"];

                                if (!String.IsNullOrEmpty(archiveServers[i].PublicFolderOID))
                                {
                                    // A bad public folder OID or a failing session skips only that
                                    // root; the private folder block has no such guard, so its
                                    // exceptions leave _CreateBrowserForm.
                                    try
                                    {
                                        OID oidArchivePublicFolder = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(archiveServers[i].PublicFolderOID);
                                        JalmeZoSession s = new JalmeZoSession(String.Format("{0} ({1})", serverDisplayName, loginName), archiveServers[i].ServerURL, DefaultProfileResolver.Instance);
                                        s.ViewSite = new ViewSite();
                                        s.InfoManagerProvider = new InfoManagerProvider();
                                        _Sessions[s] = null;
                                        s.RootObjectId = oidArchivePublicFolder;
                                        browserForm.ObjectsTree.AppendRoot(s, null);

                                        // The map stores the session's unique name, which is the
                                        // title just passed to its constructor.
                                        RootOIDOnDisplayName[oidArchivePublicFolder] = s.UniqueName;
                                    }
                                    catch { }
                                }

                                if (!String.IsNullOrEmpty(archiveServers[i].PrivateFolderOID))
                                {
                                    OID oidArchivePrivateFolder = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(archiveServers[i].PrivateFolderOID);
                                    JalmeZoSession s = new JalmeZoSession(String.Format(Dravodor.JalmeZo.Client.Resources.PrivateFolderRootUniqueName, serverDisplayName, loginName), archiveServers[i].ServerURL, DefaultProfileResolver.Instance);
                                    s.ViewSite = new ViewSite();
                                    s.InfoManagerProvider = new InfoManagerProvider();
                                    _Sessions[s] = null;
                                    s.RootObjectId = oidArchivePrivateFolder;
                                    browserForm.ObjectsTree.AppendRoot(s, null);

                                    RootOIDOnDisplayName[oidArchivePrivateFolder] = s.UniqueName;
                                }
                            }
                        }
                    }
                }
            }

            // This handler saves tree state and removes the holder once the window is gone.
            browserForm.OnAfterShutdown += new EventHandler(browserForm_OnAfterShutdown);

            // Stays true until saved expansion is restored or a main root is expanded; it decides
            // whether the inbox is selected at the end.
            Boolean _shouldSelectInboxFolder = true;

            // Saved expanded nodes are copied into an array; if applying them throws, the flag
            // stays true and the inbox is selected instead.
            StringCollection expandedNodes = JalmeZo.Client.Properties.Settings.Default.ExpandedNodes;
            if (expandedNodes != null && expandedNodes.Count > 0)
            {
                String[] expNodes = new String[expandedNodes.Count];
                for (Int32 i = 0; i < expandedNodes.Count; i++)
                {
                    expNodes[i] = expandedNodes[i];
                }
                try
                {
                    browserForm.ObjectsTree.ExpandedLocationStrings = expNodes;
                    _shouldSelectInboxFolder = false;
                }
                catch { }
            }
            else
            {
                // Used as a set of the main private and public root OIDs; the stored values are
                // not read.
                var mainRootsOIDsInDescOrder = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                if (!JalmeZoSession.UserPrivateRootOID.IsEmptyOrUnspecified())
                {
                    mainRootsOIDsInDescOrder[JalmeZoSession.UserPrivateRootOID] = 1;
                }
                if (!JalmeZoSession.UserPublicRootOID.IsEmptyOrUnspecified())
                {
                    mainRootsOIDsInDescOrder[JalmeZoSession.UserPublicRootOID] = 2;
                }

                RootObjectTreeNode selectedTreeRootNodeByModule = null;
                // Picks the first loaded main root, but the public root wins whenever it is found;
                // for example, private at index 0 and public at index 1 leads to the public root
                // being expanded.
                for (Int32 i = 0; i < browserForm.ObjectsTree.TreeView.Nodes.Count; i++)
                {
                    RootObjectTreeNode rootNode = browserForm.ObjectsTree.TreeView.Nodes[i] as RootObjectTreeNode;
                    if (rootNode != null && rootNode.Loaded && mainRootsOIDsInDescOrder.ContainsKey(rootNode.Object.Id))
                    {
                        if (selectedTreeRootNodeByModule == null || Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(rootNode.Object.Id, JalmeZoSession.UserPublicRootOID))
                        {
                            selectedTreeRootNodeByModule = rootNode;
                            _shouldSelectInboxFolder = false;
                        }
                    }
                }
                if (selectedTreeRootNodeByModule != null)
                {
                    selectedTreeRootNodeByModule.Expand();
                }
            }

            try
            {
                // The saved selection is applied after expansion, and failures are ignored; the
                // inbox selection below can still replace it.
                String treeViewSelectionTemp = JalmeZo.Client.Properties.Settings.Default.ObjectsTreeViewSelection;
                if (!String.IsNullOrEmpty(treeViewSelectionTemp))
                {
                    browserForm.ObjectsTree.SelectionLocationString = treeViewSelectionTemp;
                }
            }
            catch { }

            // The inbox is selected only when nothing was expanded above and a private root
            // exists.
            if (_shouldSelectInboxFolder && privateRoot != null)
            {
                _SelectInboxFolder(browserForm, privateRoot);
            }

            // The browser is its sessions' context form while it is open (it clears this when it closes), so the windows
            // the plug-ins open for them (mail, replies) open from it.
            foreach (IJalmeZoSession session in browserForm.ObjectsTree.JalmeZoSessions)
                ((IViewSiteChanger)session.ViewSite).ContextForm = browserForm;

            return browserForm;
        }

        /// <summary>
        /// Builds a location of the form "publicRootName/publicRootOID". If a child folder whose
        /// UniqueName is TaskInbox exists, it appends that folder with the same fixed segment the
        /// inbox path uses, then selects the result. Any exception returns false;
        /// _SelectInboxFolder uses this as its fallback. The opened root is disposed by the using
        /// block.
        /// </summary>
        private Boolean _SelectDocumentsFolder(BrowserForm browserForm)
        {
            try
            {
                using (IObjectHolder publicRoot = JalmeZoSession.OpenObject(JalmeZoSession.UserPublicRootOID))
                {
                    String publicRootDisplayName = publicRoot.DisplayName;
                    String locationString = String.Format("{0}/{1}", publicRootDisplayName, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(publicRoot.Id));

                    PropertyRestrictionHelper taskInboxNameRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, "TaskInbox", relopEQ.ConstVal);
                    TableRestrictionHelper taskInboxNameRestrictionHelper = new TableRestrictionHelper(resAND.ConstVal, taskInboxNameRestriction);

                    // Only the first matching child is used.
                    OID[] childIds = JalmeZoSession.ObjectDataManager.GetChildren(new[] { publicRoot.Id }, new[] { Folders.Tag }, taskInboxNameRestrictionHelper);
                    if (childIds != null && childIds.Length > 0)
                    {
                        locationString += String.Format("/{0}/{1}", "0x360E1F00", childIds[0].ToStringRepresentation());
                    }

                    browserForm.ObjectsTree.SelectionLocationString = locationString;

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Selects the private inbox using a path of private root name, root OID, a fixed segment
        /// and the inbox OID. A private root passed in by the caller is left open; one opened here
        /// is disposed in finally.
        /// </summary>
        private void _SelectInboxFolder(BrowserForm browserForm, IObjectHolder privateRoot)
        {
            Boolean disposePrivateRoot = false;

            if (privateRoot == null)
            {
                privateRoot = JalmeZoSession.OpenObject(JalmeZoSession.UserPrivateRootOID);
                disposePrivateRoot = true;
            }

            String message = null;

            try
            {
                String privateFolderName = privateRoot.DisplayName;

                // A slash would be read as a path separator, so a message naming the folder is
                // prepared; it is shown only if selection fails and the documents fallback fails
                // too.
                if (privateFolderName != null &&
                    privateFolderName.Contains("/"))
                {
                    message = String.Format(Dravodor.JalmeZo.Client.Resources.FolderNameContainsInvalidSymbols, privateFolderName);
                }

                OID privateInboxFolderOID = JalmeZoSession.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);

                String locationString = String.Format("{0}/{1}/{2}/{3}", privateFolderName, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(privateRoot.Id), "0x360E1F00", Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(privateInboxFolderOID));
                browserForm.ObjectsTree.SelectionLocationString = locationString;
            }
            catch (Exception exception)
            {
                // The generic message is used when the folder name gave no specific reason.
                if (message == null)
                    message = Resources.ErrorSelectingMailInboxFolder;

                // The error dialog appears only when both the inbox and the documents folder fail
                // to be selected.
                Boolean selected = _SelectDocumentsFolder(browserForm);
                if (!selected)
                {
                    ExceptionForm.ShowException(message, exception.ToString(), Resources.ErrorSelectingMailInboxFolder);
                }
            }
            finally
            {
                if (disposePrivateRoot)
                {
                    privateRoot.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the title as product, full name, license owner and server. If the license check
        /// reports the demo period as finished, a demo notice is inserted and returned at once;
        /// other check failures are ignored. A parsable expiry date 14 days or less away, including
        /// one already past, inserts a warning instead.
        /// </summary>
        private String _GetBrowserFormText(IJalmeZoSession session, String serverDisplayName, UserInfo userInfo)
        {
            String name = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo(session.Session, ProductInfoFields.ProductName);

            String expireDateString = session.GetLicenseValue(_LICENSE_EXPIRE_KEY);
            String licenseOwner = session.GetLicenseValue(_LICENSE_OWNER_KEY);

            // Only a name with exactly one dash is shortened; for example, "Srv - Main" becomes
            // "Srv", while "A-B-C" stays whole. Split never returns null.
            String[] parts = serverDisplayName.Split('-');
            if (parts != null && parts.Length == 2)
            {
                serverDisplayName = parts[0].Trim();
            }

            String text = String.Format("{0} - {1} - {2} ({3})", name, userInfo.FullName, licenseOwner, serverDisplayName);

            try
            {
                session.EnsureObjectCreationAllowed();
            }
            catch (TermsViolatedException) // demo period is finished
            {
                text = String.Format("{0} - {1} - {2} - {3} ({4})", name, userInfo.FullName, Dravodor.JalmeZo.Client.Resources.DemoPeriodFinished, licenseOwner, serverDisplayName);
                return text;
            }
            catch (Exception) { }

            DateTime expireDate;
            if (!String.IsNullOrEmpty(expireDateString) &&
                DateTime.TryParse(expireDateString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out expireDate))
            {
                // For example, an expiry 10 days ahead gives 10, which is 14 or less, so the
                // warning is shown; a date already past gives a negative value and also warns.
                if ((expireDate - DateTime.Now).TotalDays <= 14)
                {
                    String warning = String.Format(Dravodor.JalmeZo.Client.Resources.WarningExpireDate, expireDate);
                    text = String.Format("{0} - {1} - {2} - {3} ({4})", name, userInfo.FullName, warning, licenseOwner, serverDisplayName);
                }
            }
            return text;
        }

        /// <summary>
        /// Reads HideSplash under the local-machine key, trying the Wow6432Node key only when the
        /// first key is absent, not when it merely lacks the value. Only a string value equal to
        /// "true" returns true; non-string values read as null, and any registry error gives false.
        /// </summary>
        public static Boolean HideSplashScreen
        {
            get
            {
                String value;
                try
                {
                    using (RegistryKey MyReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client\FDSearchEngine"))
                    {
                        if (MyReg == null)
                        {
                            using (RegistryKey myRegWow64 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Client\FDSearchEngine"))
                            {
                                if (myRegWow64 == null)
                                    return false;
                                value = myRegWow64.GetValue("HideSplash") as String;
                                if (value != null && value.CompareTo("true") == 0)
                                    return true;
                            }
                        }
                        else
                        {
                            value = MyReg.GetValue("HideSplash") as String;
                            if (value != null && value.CompareTo("true") == 0)
                                return true;
                        }
                    }
                }
                catch
                {
                }
                return false;
            }
        }

#region Events

        /// <summary>
        /// The flag is set before closing so the shutdown handler clears the saved password and the
        /// startup notifier shortcut; the updater is started whether or not the close completes.
        /// </summary>
        private void actionLogout_Perform(System.Object sender, System.EventArgs e)
        {
            _Logout = true;
            _CloseBrowserForm();
            _CallUpdaterAndDeleteIsolatedStorage();
        }

        /// <summary>
        /// The install path is read from the local-machine key; the Wow6432Node key is tried only
        /// in a 64-bit process when the first key gives nothing. The updater is started with
        /// ForgetPassword, no window and no wait, and failures are ignored.
        /// </summary>
        private void _CallUpdaterAndDeleteIsolatedStorage()
        {
            try
            {
                String installPath = null;
                var reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client");
                if (reg != null)
                {
                    installPath = reg.GetValue("InstallPath") as String;
                }
                if (String.IsNullOrWhiteSpace(installPath) && Environment.Is64BitProcess)
                {
                    reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Client");
                    if (reg != null)
                    {
                        installPath = reg.GetValue("InstallPath") as String;
                    }
                }
                if (!String.IsNullOrWhiteSpace(installPath))
                {
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = Path.Combine(installPath, "Dravodor.JalmeZo.Updater.exe");
                    psi.WorkingDirectory = installPath;
                    psi.Arguments = "ForgetPassword";
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    Process p = new Process();
                    p.StartInfo = psi;
                    p.EnableRaisingEvents = true;
                    p.Start();
                }
            }
            catch (Exception) { }
        }

        private void _CloseBrowserForm()
        {
            if (_BrowserForm != null)
                _BrowserForm.Close();
        }

        private void SystemEvents_SessionEnding(Object sender, SessionEndingEventArgs e)
        {
            _CloseBrowserForm();
        }

        /// <summary>
        /// The login falls back in order: the given login, then the connection string's Login key,
        /// then the Windows user name.
        /// </summary>
        private void _EnsureUserLoginNotEmpty()
        {
            if (!String.IsNullOrEmpty(_UserLogin))
                return;

            _UserLogin = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.GetKeyValue(ConnectionString, "Login");
            if (String.IsNullOrEmpty(_UserLogin))
                _UserLogin = Environment.UserName;
        }
#endregion

        #region Context

        /// <summary>
        /// Set only by the logout action and read by both shutdown handlers to pass the logout to
        /// Program.
        /// </summary>
        private Boolean _Logout;
        /// <summary>
        /// Makes the browser's shutdown handler run once and tells form_OnAfterShutdown that the
        /// browser has already gone.
        /// </summary>
        private Boolean _ShutdownHandled;

        public JalmeZoSession JalmeZoSession { get; private set; }

        /// <summary>
        /// Copied from the main session at construction; GetSession and the act-as roots merge
        /// ActAsLogin into it.
        /// </summary>
        public String ConnectionString { get; private set; }

        private BrowserForm _BrowserForm = null;

        /// <summary>
        /// The first read builds the whole window and its tree, which reads data from the server;
        /// Shown is hooked once, at build time.
        /// </summary>
        public BrowserForm BrowserForm
        {
            get
            {
                if (_BrowserForm == null)
                {
                    _BrowserForm = _CreateBrowserForm();
                    _BrowserForm.Shown += _BrowserForm_Shown;
                }
                return _BrowserForm;
            }
        }

        /// <summary>
        /// Unsubscribes itself, so this runs only on the first show. If nothing is expanded, the
        /// inbox is selected again, this time opening and disposing its own private root. Errors
        /// are ignored.
        /// </summary>
        private void _BrowserForm_Shown(object sender, EventArgs e)
        {
            try
            {
                _BrowserForm.Shown -= _BrowserForm_Shown;
                var expandedNodes = _BrowserForm.ObjectsTree.ExpandedLocationStrings;
                if (expandedNodes == null || expandedNodes.Length == 0)
                {
                    _SelectInboxFolder(_BrowserForm, null);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs once per holder. When logging out, SavePassword is cleared before the save below,
        /// so Settings.Save persists it. Errors while saving are ignored, and the holder can still
        /// be removed afterwards.
        /// </summary>
        private void browserForm_OnAfterShutdown(object sender, EventArgs e)
        {
            if (_ShutdownHandled)
                return;
            BrowserForm bf = sender as BrowserForm;
            if (bf == null)
                return;
            try
            {
                if (_Logout)
                {
                    Dravodor.JalmeZo.Client.Properties.Settings.Default.SavePassword = false;
                    NotificatorTrayManager.DeleteShortCutToStartUpNotifier();
                }
                SaveBrowserFormSelectedFolderAndExpandedNodes(bf);
            }
            catch { }

            // If this holder is not removed here, form_OnAfterShutdown removes it once the last
            // extra form has closed.
            if (_OpenedForms.Count == 0)
                Program.RemoveBrowserFormHolder(this, _Logout);

            _ShutdownHandled = true;
        }

        /// <summary>
        /// An empty collection is stored when nothing is expanded, so the next build takes the
        /// default-root branch. Application settings are saved before the cached settings
        /// providers.
        /// </summary>
        public void SaveBrowserFormSelectedFolderAndExpandedNodes(BrowserForm form)
        {
            JalmeZo.Client.Properties.Settings.Default.ObjectsTreeViewSelection = form.ObjectsTree.SelectionLocationString;
            String[] expandedStrings = form.ObjectsTree.ExpandedLocationStrings;
            if (expandedStrings != null && expandedStrings.Length > 0)
            {
                StringCollection expNodes = new StringCollection();
                foreach (String expandedNodeString in expandedStrings)
                {
                    expNodes.Add(expandedNodeString);
                }
                JalmeZo.Client.Properties.Settings.Default.ExpandedNodes = expNodes;
            }
            else
            {
                JalmeZo.Client.Properties.Settings.Default.ExpandedNodes = new StringCollection();
            }
            JalmeZo.Client.Properties.Settings.Default.Save();
            CachedSettingsProvider.SaveAll();
        }

        private void actionAbout_Perform(object sender, EventArgs e)
        {
            using (AboutBox aboutBox = new AboutBox())
            {
                aboutBox.Session = JalmeZoSession;
                aboutBox.ShowDialog();
            }
        }

#endregion

#region Forms

        /// <summary>
        /// An empty login uses the main session; otherwise GetSession finds or creates the act-as
        /// session, outside the try, so its errors propagate. A form seen before is not subscribed
        /// again, so reopening an object that returns the same form adds no second handler. Open
        /// failures show an error and return null.
        /// </summary>
        public Form OpenForm(OID objectOID, String actAsUserLogin)
        {
            IJalmeZoSession session;
            if (String.IsNullOrEmpty(actAsUserLogin))
            {
                session = JalmeZoSession;
            }
            else
            {
                session = GetSession(actAsUserLogin, true);
            }

            Form form = null;
            try
            {
                IWindowForm wf = FormManager.OpenForm(session, null, objectOID, null, true);
                if (!_OpenedForms.ContainsKey(wf.Form))
                {
                    wf.OnAfterShutdown += new EventHandler(form_OnAfterShutdown);
                    _OpenedForms[wf.Form] = null;
                }
                form = wf.Form;
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, String.Format(Resources.UnableConnectToJalmeZo, ProductName.Name));
                return null;
            }

            return form;
        }

        /// <summary>
        /// Used as a set of forms opened through OpenForm that have not yet shut down.
        /// </summary>
        private readonly Dictionary<Form, Object> _OpenedForms = new Dictionary<Form, Object>();

        /// <summary>
        /// Once the browser has shut down and the last tracked form closes, the holder is removed
        /// here.
        /// </summary>
        private void form_OnAfterShutdown(object sender, EventArgs e)
        {
            Form form = sender as Form;
            if (form == null)
                return;
            _OpenedForms.Remove(form);
            if (_ShutdownHandled && _OpenedForms.Count < 1)
                Program.RemoveBrowserFormHolder(this, _Logout);
        }

#endregion

#region IFormManager

        private IFormManager _FormManager;

        /// <summary>
        /// Before the window exists, this returns a manager created once from the main session's
        /// ViewSite; that manager is then handed to the BrowserForm constructor. Afterwards it
        /// returns the window's own manager.
        /// </summary>
        public IFormManager FormManager
        {
            get
            {
                if (_BrowserForm == null)
                {
                    if (_FormManager == null)
                        _FormManager = JalmeZoSession.ViewSite.CreateFormManager();
                    return _FormManager;
                }
                return _BrowserForm.FormManager;
            }
        }

#endregion

#region IDisposable

        /// <summary>
        /// Disposes only the sessions in _Sessions. A session passed in with sessionOwning false is
        /// never added there, so the caller keeps ownership of it. The timer and the SessionEnding
        /// subscription are also released here.
        /// </summary>
        public void Dispose()
        {
            SystemEvents.SessionEnding -= SystemEvents_SessionEnding;
            System.Threading.Timer timer = _TimerCheckInactivity;
            // The field is cleared before disposal so a callback already running sees null and
            // does not rearm the timer.
            _TimerCheckInactivity = null;
            if (timer != null)
                timer.Dispose();
            foreach (KeyValuePair<IJalmeZoSession, Object> kvp in _Sessions)
            {
                ((IDisposable)kvp.Key).Dispose();
            }
            if (_RootOIDOnDisplayName != null)
            {
                _RootOIDOnDisplayName.Clear();
                _RootOIDOnDisplayName = null;
            }

            // Clearing the collections means a second Dispose call disposes no session again.
            _Sessions.Clear();
            _ConnectionStringSessions.Clear();
            _OpenedForms.Clear();
        }
#endregion

#region GetSession

        /// <summary>
        /// An empty login returns the main session. Otherwise the key is the main connection string
        /// with ActAsLogin merged in: a cached session is reused, and when none exists and
        /// createNewSession is false, null is returned. New sessions are owned, cached and named,
        /// for example, "Main User (clerk) - Form Manager Session".
        /// </summary>
        public IJalmeZoSession GetSession(String actAsUserLogin, Boolean createNewSession)
        {
            if (String.IsNullOrEmpty(actAsUserLogin))
            {
                return JalmeZoSession;
            }
            String actAsConnectionString = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Merge(ConnectionString, String.Format("{0}={1}", "ActAsLogin", actAsUserLogin));
            IJalmeZoSession s;
            if (_ConnectionStringSessions.TryGetValue(actAsConnectionString, out s))
            {
                return s;
            }
            else if (!createNewSession)
            {
                return null;
            }

            _EnsureUserLoginNotEmpty();
            JalmeZoSession session = new JalmeZoSession(String.Format("{0} ({1}) - Form Manager Session", _UserLogin, actAsUserLogin), actAsConnectionString, DefaultProfileResolver.Instance);
            session.ViewSite = new ViewSite();
            session.InfoManagerProvider = new InfoManagerProvider();
            _Sessions[session] = null;
            _ConnectionStringSessions[actAsConnectionString] = session;
            return session;
        }
#endregion

        /// <summary>
        /// With a window, HideOnClose is cleared for the query and restored only when the user
        /// cancels; after any other answer the window is shut down and that status is returned.
        /// Without a window, the early form manager is queried and shut down the same way. With
        /// neither, Done is returned.
        /// </summary>
        internal ShutdownStatus TryShutdown()
        {
            ShutdownStatus shutdownStatus = ShutdownStatus.Done;
            if (_BrowserForm != null)
            {
                Boolean hide = _BrowserForm.HideOnClose;
                _BrowserForm.HideOnClose = false;
                shutdownStatus = _BrowserForm.QueryShutdown(ShutdownMode.QuerySaveChanges);
                if (shutdownStatus == ShutdownStatus.UserCancel)
                {
                    _BrowserForm.HideOnClose = hide;
                    return shutdownStatus;
                }
                _BrowserForm.Shutdown();
            }
            else if (_FormManager != null)
            {
                shutdownStatus = _FormManager.QueryShutdown(ShutdownMode.QuerySaveChanges);
                if (shutdownStatus == ShutdownStatus.UserCancel)
                {
                    return shutdownStatus;
                }
                _FormManager.Shutdown();
            }
            return shutdownStatus;
        }
        
    }
}
