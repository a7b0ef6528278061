using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Client.Tray;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// The client's tray icon, attached by Program to the hidden main form. It keeps the session the
    /// client was started with, so the browser window can be opened again from the tray after it was
    /// closed, or opened for the first time after a notifier-only start. It watches the user's inbox
    /// on the server: when something arrives there the icon flashes, a balloon tip shows for
    /// TimeToShowNotificationWindow seconds and the notification sound plays; with
    /// RepeatNotifications the tip and the sound come back every TimeToRepeatNotificationWindow
    /// minutes until the window is opened. It also runs the Task Reception Informer companion for
    /// the connection and keeps the notifier's autorun shortcut in the user's Startup folder.
    /// </summary>
    internal class NotificatorTrayManager : TrayManager
    {
        private static readonly string _StartupFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

        private JalmeZoSession _Session;
        private bool _SessionOwning;
        private string _ServerDisplayName;
        private string _UserLogin;
        private bool _SavePassword;

        private TaskReceptionInformerManager _TaskReceptionInformerManager;
        private InboxEventsCallback _InboxEvents;
        private SoundPlayer _SoundPlayer;

        private readonly Timer _FlashTimer = new Timer { Interval = 500 };
        private readonly Timer _RepeatTimer = new Timer();
        private bool _FlashIconShown;

        public NotificatorTrayManager()
        {
            _FlashTimer.Tick += _FlashTimer_Tick;
            _RepeatTimer.Tick += _RepeatTimer_Tick;
        }

        public static Icon AppIcon
        {
            get { return ProductName.IsRalteVan ? Resources.appRalteVan : Resources.app; }
        }

        /// <summary>
        /// The holder of the browser window the tray opens; null while no window is open.
        /// </summary>
        public BrowserFormHolder TrayManagerBrowserFormHolder { get; private set; }

        /// <summary>
        /// Seconds a notification stays on screen.
        /// </summary>
        public decimal TimeToShowNotificationWindow { get; set; }

        /// <summary>
        /// Minutes between repeated notifications.
        /// </summary>
        public decimal TimeToRepeatNotificationWindow { get; set; }

        public bool RepeatNotifications { get; set; }

        /// <summary>
        /// A sound file that does not exist leaves the notifications silent.
        /// </summary>
        public void SetSoundNotification(string soundFilePath, bool notifyWithSound)
        {
            _SoundPlayer = notifyWithSound && File.Exists(soundFilePath) ? new SoundPlayer(soundFilePath) : null;
        }

        /// <summary>
        /// Takes over the session the client connected with (the same values Program gives a
        /// browser window, which ShowBrowserForm passes on) and the window already open for it, if
        /// any, then starts the companion and the inbox watch. Neither of those may stop the
        /// client, so their failures are only traced.
        /// </summary>
        public void Activate(JalmeZoSession session, bool sessionOwning, string serverDisplayName, string userLogin,
            bool savePassword, BrowserFormHolder browserFormHolder)
        {
            _Session = session;
            _SessionOwning = sessionOwning;
            _ServerDisplayName = serverDisplayName;
            _UserLogin = userLogin;
            _SavePassword = savePassword;
            TrayManagerBrowserFormHolder = browserFormHolder;

            if (NotifyIcon != null)
            {
                NotifyIcon.BalloonTipClicked += (sender, e) => OpenFormOnDoubleClick();
            }

            _TaskReceptionInformerManager = new TaskReceptionInformerManager(session.ConnectionString);
            _TaskReceptionInformerManager.StartTaskReceptionInformer();

            try
            {
                DS.IAdviseManager adviseManager = session.Session as DS.IAdviseManager;
                if (adviseManager != null)
                {
                    DS.OID inboxOID = session.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
                    var events = new[] { DS.Events.EventTypeEnum.eChildCreated, DS.Events.EventTypeEnum.eChildMovedTo };
                    _InboxEvents = new InboxEventsCallback(this);
                    adviseManager.AdviseOnObjectsEvents(new[] { new DS.IAdviseManager_package.AdviseInfo(events, inboxOID) }, _InboxEvents);
                }
            }
            catch (Exception exception)
            {
                _InboxEvents = null;
                Trace.TraceWarning("The notifier does not watch the inbox: " + exception.Message);
            }
        }

        /// <summary>
        /// Shows the browser window, making it first when none is open.
        /// </summary>
        public void ShowBrowserForm()
        {
            if (TrayManagerBrowserFormHolder == null)
            {
                if (_Session == null)
                {
                    return;
                }
                TrayManagerBrowserFormHolder = Program.CreateBrowserFormFromNotificatorManager(
                    _Session, _SessionOwning, _ServerDisplayName, _UserLogin, _SavePassword);
            }

            Form browserForm = TrayManagerBrowserFormHolder.BrowserForm;
            if (browserForm == null)
            {
                return;
            }
            browserForm.Show();
            if (browserForm.WindowState == FormWindowState.Minimized)
            {
                browserForm.WindowState = FormWindowState.Normal;
            }
            browserForm.Activate();
        }

        /// <summary>
        /// Forgets the holder of the browser window; the holder is disposed too when asked.
        /// </summary>
        public void CloseBrowserFormHolder(bool disposeHolder)
        {
            BrowserFormHolder holder = TrayManagerBrowserFormHolder;
            TrayManagerBrowserFormHolder = null;
            if (disposeHolder && holder != null)
            {
                holder.Dispose();
            }
        }

        /// <summary>
        /// Ends a notification: the icon is shown steady again and no repeat is due.
        /// </summary>
        public void StopFlashing()
        {
            _FlashTimer.Stop();
            _RepeatTimer.Stop();
            if (NotifyIcon != null)
            {
                NotifyIcon.Icon = AppIcon;
            }
        }

        #region Notification

        /// <summary>
        /// Runs on the remoting thread that delivers the server's events, so the notification is
        /// handed to the thread of the form the icon is attached to.
        /// </summary>
        private void _OnInboxEvents()
        {
            Form form = AttachedForm;
            if (form != null && form.IsHandleCreated)
            {
                SynchronizeInvoker.InvokeAsync(form, _Notify);
            }
        }

        private void _Notify()
        {
            if (NotifyIcon == null)
            {
                return;
            }
            _FlashTimer.Start();
            _ShowNotification();
            _RepeatTimer.Stop();
            if (RepeatNotifications && TimeToRepeatNotificationWindow > 0)
            {
                _RepeatTimer.Interval = (int)(TimeToRepeatNotificationWindow * 60000);
                _RepeatTimer.Start();
            }
        }

        private void _ShowNotification()
        {
            NotifyIcon.ShowBalloonTip((int)(TimeToShowNotificationWindow * 1000), ProductName.Name, Resources.NotifierNewItems, ToolTipIcon.Info);
            if (_SoundPlayer != null)
            {
                _SoundPlayer.Play();
            }
        }

        private void _FlashTimer_Tick(object sender, EventArgs e)
        {
            _FlashIconShown = !_FlashIconShown;
            NotifyIcon.Icon = _FlashIconShown ? SystemIcons.Information : AppIcon;
        }

        private void _RepeatTimer_Tick(object sender, EventArgs e)
        {
            _ShowNotification();
        }

        /// <summary>
        /// The server calls back through remoting; the object lives as long as the client.
        /// </summary>
        private class InboxEventsCallback : MarshalByRefObject, DS.IEventsCallback
        {
            private readonly NotificatorTrayManager _Owner;

            public InboxEventsCallback(NotificatorTrayManager owner)
            {
                _Owner = owner;
            }

            public void OnEvent(DS.Events._Event _event)
            {
                _Owner._OnInboxEvents();
            }

            public void OnEvents(DS.Events._Event[] _event)
            {
                _Owner._OnInboxEvents();
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        #endregion

        #region TrayManager

        protected override void OpenFormOnDoubleClick()
        {
            StopFlashing();
            ShowBrowserForm();
        }

        protected override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                var menu = new ContextMenuStrip();
                menu.Items.Add(Resources.TrayOpen, null, (sender, e) => OpenFormOnDoubleClick());
                menu.Items.Add(Resources.TrayExit, null, (sender, e) =>
                {
                    // The tray form is closed only when every browser window agreed to shut down.
                    if (Program.ApplicationExit() && Program.ApplicationMainForm != null)
                    {
                        Program.ApplicationMainForm.Close();
                    }
                });
                return menu;
            }
        }

        protected override void Dispose(bool disposing)
        {
            StopFlashing();
            _FlashTimer.Dispose();
            _RepeatTimer.Dispose();
            if (_InboxEvents != null)
            {
                try
                {
                    ((DS.IAdviseManager)_Session.Session).UnadviseFromEvents(_InboxEvents);
                }
                catch (Exception exception)
                {
                    Trace.TraceWarning(exception.Message);
                }
                _InboxEvents = null;
            }
            if (_TaskReceptionInformerManager != null)
            {
                _TaskReceptionInformerManager.CloseTaskReceptionInformer();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Autorun shortcut

        /// <summary>
        /// The shortcut in the user's Startup folder that starts this executable with the notifier
        /// switch; null where the system has no Startup folder.
        /// </summary>
        private static string _ShortcutPath
        {
            get
            {
                return string.IsNullOrEmpty(_StartupFolder) ? null : Path.Combine(_StartupFolder, ProductName.Name + " Notifier.lnk");
            }
        }

        public static bool AutoRunShortcutExists
        {
            get { return _ShortcutPath != null && File.Exists(_ShortcutPath); }
        }

        public static void CreateShortCutToStartUpNotifier()
        {
            if (_ShortcutPath == null)
            {
                return;
            }
            var link = (IShellLinkW)new ShellLink();
            link.SetPath(Application.ExecutablePath);
            link.SetWorkingDirectory(Application.StartupPath);
            link.SetArguments(ArgumentAnalyzer.NotifierArgument);
            ((System.Runtime.InteropServices.ComTypes.IPersistFile)link).Save(_ShortcutPath, false);
            Marshal.ReleaseComObject(link);
        }

        public static void DeleteShortCutToStartUpNotifier()
        {
            if (AutoRunShortcutExists)
            {
                File.Delete(_ShortcutPath);
            }
        }

        /// <summary>
        /// The Windows shell's link object (CLSID_ShellLink).
        /// </summary>
        [ComImport, Guid("00021401-0000-0000-C000-000000000046")]
        private class ShellLink
        {
        }

        /// <summary>
        /// The methods of the shell's IShellLinkW in their vtable order; only the setters used
        /// above are called.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
        private interface IShellLinkW
        {
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder file, int maxPath, IntPtr findData, int flags);
            void GetIDList(out IntPtr idList);
            void SetIDList(IntPtr idList);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder name, int maxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string name);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder dir, int maxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string dir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder args, int maxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string args);
            void GetHotkey(out short hotkey);
            void SetHotkey(short hotkey);
            void GetShowCmd(out int showCmd);
            void SetShowCmd(int showCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder iconPath, int maxIconPath, out int iconIndex);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string iconPath, int iconIndex);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string relativePath, int reserved);
            void Resolve(IntPtr hwnd, int flags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string file);
        }

        #endregion
    }
}
