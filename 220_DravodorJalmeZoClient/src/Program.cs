/*
 * Starts the desktop client and manages its process-wide state: a hidden tray form, one
 * browser-form holder per server connection, and the notification tray manager. Main reads
 * configuration, may hand off to an external updater, applies UI and settings tweaks and installs
 * exception handlers. It then calls _Main, which either forwards the arguments to an already
 * running instance or resolves a session and shows its browser form. For a first instance, _Main
 * then runs the message loop on the hidden form. The static dictionary, ApplicationMainForm and
 * _NotificatorTrayManager are shared by every entry point, and they are touched on the UI thread
 * by marshalling through SynchronizeInvoker. An unexpected exception of an unrecognized type sets
 * RestartApplication and closes everything, so the loop in _Main ends and the updater is asked to
 * relaunch the client.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using omg.org.CORBA;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.SplashScreen;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Notifier;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.Client.Performance;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Localization;
using Dravodor.FUIS.Settings;
using Dravodor.TemplateLibrary;

using DS;
using String = System.String;
using Form = System.Windows.Forms.Form;
using Culture = Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture;
using ProcessorAcceleration = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;

namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// Предоставляет метод Main(), с которого начинается каждое приложение JalmeZo
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// JalmeZo главную форма. Отображается иконка в трее JalmeZo.
        /// </summary>
        public static Form ApplicationMainForm;

        /// <summary>
        /// Keys read from the application's appSettings section. The updater key and the
        /// hide-save-password key are parsed with Boolean.TryParse, so a missing or unparsable
        /// value leaves the option off.
        /// </summary>
        private const string _CONFIG_KEY_DISABLE_UPDATER = "DisableClientUpdaterLaunch";
        private const string _CONFIG_KEY_PREFFERED_CONNECTION_STRING = "PrefferedConnectionString";
        private const string _CONFIG_KEY_HIDE_SAVE_PASSWORD = "HideSavePasswordOption";

        /// <summary>
        /// Set in _Main from the resolved save-password choice, after any SavePassword=...
        /// command-line argument has overridden it; nothing else in this class reads it back.
        /// </summary>
        private static bool _SavePassword;

        /// <summary>
        /// Shared tray/notification manager. A non-null value is what IsClientAllreadyRun reports,
        /// so creating or clearing it changes whether later calls treat the process as a first or
        /// an additional launch.
        /// </summary>
        internal static NotificatorTrayManager _NotificatorTrayManager;

        /// <summary>
        /// Хэш-таблица где для каждого соединения с JalmeZo задается BrowserFormHolder
        /// </summary>
        private static readonly Dictionary<string, BrowserFormHolder> _ConnectionToBrowserFormHolder =
            new Dictionary<string, BrowserFormHolder>(new ConnectionString.EqualityComparer(new string[] 
            { 
                "ActAsLogin" 
            }));

        /// <summary>
        /// Used as the form passed to Application.Run. It hides itself as soon as it is shown or
        /// focused, so the message loop has an owner window that the user never sees; the tray icon
        /// is the visible part.
        /// </summary>
        private class HiddenForm : Form
        {
            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                // Application.Run shows its main form; resetting Visible right after the Shown
                // event keeps the zero-sized form off screen.
                this.Visible = false;
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                // Focus can reach the form later, for example through activation from the tray;
                // hiding again here keeps it invisible in that case too.
                this.Visible = false;
            }
        }

        /// <summary>
        /// Метод для закрытия из браузера JalmeZo подключения по 
        /// </summary>
        /// <param name="browserFormHolder"></param>
        /// <param name="exitWithOutSavePassword"></param>
        public static void RemoveBrowserFormHolder(BrowserFormHolder browserFormHolder, bool exitWithOutSavePassword)
        {
            // The dictionary and the forms must only be touched on the UI thread. Calls from other
            // threads re-enter this same method through the main form's invoker and return, and
            // any exception in the marshalled call is only traced.
            if (Program.ApplicationMainForm != null && Program.ApplicationMainForm.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(Program.ApplicationMainForm, new SynchronizeInvoker.VoidInvoker(
                    delegate() 
                    {
                        try
                        {
                            RemoveBrowserFormHolder(browserFormHolder, exitWithOutSavePassword);

                        }
                        catch (Exception exception)
                        {
                            Trace.Write(exception.ToString());
                        }
                    }));

                // The marshalled call has already done the work, so this path must not fall
                // through and repeat it on the wrong thread.
                return;
            }

            // The lookup overwrites the parameter with the stored holder whose key the
            // dictionary's comparer treats as equal. The removal, the tray check and Dispose below
            // therefore act on the registered instance, and an unregistered holder is left alone.
            if (_ConnectionToBrowserFormHolder.TryGetValue(browserFormHolder.ConnectionString, out browserFormHolder))
            {
                _ConnectionToBrowserFormHolder.Remove(browserFormHolder.ConnectionString);
                // If the tray manager is currently bound to this connection, it is released first,
                // so it never keeps a reference to a holder that is about to be disposed.
                if (_NotificatorTrayManager.TrayManagerBrowserFormHolder != null &&
                   browserFormHolder.ConnectionString ==
                   _NotificatorTrayManager.TrayManagerBrowserFormHolder.ConnectionString)
                {
                    _NotificatorTrayManager.CloseBrowserFormHolder(false);
                }
                // Dispose comes after removal, so a re-entrant lookup by connection string cannot
                // find a disposed holder.
                browserFormHolder.Dispose();
            }

            // Если это было последнее открытое подключения и, имеется ApplicationMainForm и стоит соответствующая настройка
            if (Program.ApplicationMainForm != null && _ConnectionToBrowserFormHolder.Count == 0 &&
                (NotifierSettings.Default.CloseNotifierWithClient || exitWithOutSavePassword))
            {
                // This closes the last window only when the notifier setting asks for it or the
                // caller requested an exit without saving the password. Closing the form passed to
                // Application.Run ends the message loop in _Main. Clearing the field makes later
                // code treat the process as having no main form.
                Program.ApplicationMainForm.Close();
                Program.ApplicationMainForm = null;

                _NotificatorTrayManager.StopFlashing();
                // The tray icon is disposed explicitly so it leaves the notification area at once
                // rather than lingering until the process exits.
                _NotificatorTrayManager.NotifyIcon.Dispose();

                if (NotifierSettings.Default.ValuesChanged)
                {
                    NotifierSettings.Default.ValuesChanged = false;
                }
            }
        }
        /// <summary>
        /// Главнай метод Главная точка входа для приложения JalmeZo.
        /// </summary>
        /// <param name="arguments">Аргументы переданные с командной строки</param>
        [STAThread]
        public static void Main(string[] arguments)
        {
            // Отключить запуск Updater-а для отладки?
            bool disableUp = false;
            // A missing or empty value keeps disableUp false. A value such as "true" or "True"
            // turns off the updater hand-off below; an unparsable value also leaves it false.
            var disableUpdater = ConfigurationManager.AppSettings[_CONFIG_KEY_DISABLE_UPDATER];
            if (!String.IsNullOrEmpty(disableUpdater))
            {
                Boolean.TryParse(disableUpdater, out disableUp);
            }

            // The updater is considered only for a bare launch. Any command-line argument, such as
            // a connection string passed on restart, skips it, so a launch that the updater itself
            // starts with arguments does not call the updater again.
            if (arguments == null || arguments.Length == 0)
            {
                if (!disableUp)
                {
                    var appStartupPath = Application.StartupPath;
                    bool popitka = false;
                    // popitka is set when the startup folder contains all three path fragments, or
                    // otherwise when it lies under the user's ApplicationData folder. Only those
                    // two installed locations hand off to the updater.
                    if (appStartupPath.Contains("DRAVODOR-On-Line") && appStartupPath.Contains("client") && appStartupPath.Contains("Plugins"))
                    {
                        popitka = true;
                    }
                    else
                    {
                        var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        // An empty ApplicationData path is rejected first, because every string
                        // StartsWith the empty string and the test would then match everywhere.
                        if (!string.IsNullOrWhiteSpace(localAppData) && appStartupPath.StartsWith(localAppData))
                        {
                            popitka = true;
                        }
                    }

                    // The short-circuit means _StartUpdater is called only when popitka is true.
                    // Returning after a successful launch ends this process and leaves startup to
                    // the launched updater.
                    if (popitka && _StartUpdater())
                    {
                        return;
                    }
                }
            }

            // Находим соответствующее ParallelStatus значение и записываем его в MonitoredThreadPool
            MonitoredThreadPoolLocalized.Enabled =
                ProcessorAcceleration.Settings.Default.MultiprocessingEnable;


            // Seting status of disabled disk cache.
            JalmeZoSession.DisableCategoriesCacheOnDisk = !ProcessorAcceleration.Settings.Default.EnableCategoryDiskCache;


            // Set font of FUIS.ErrorUI.ExceptionForm
            ExceptionForm.ExceptionFormFont = FontApplier.GetFont();
            // These are the defaults for text sizes that the switch below does not list.
            ExceptionForm.UpOnSplitterDistance = 0;
            ExceptionForm.ExtendedMessageHeight = 90;
            // Each supported text size maps to a larger splitter offset and message height for the
            // error dialog; for example, a size of 11 gives UpOnSplitterDistance 40 and
            // ExtendedMessageHeight 150. Any other size, including 8 or 14, keeps 0 and 90.
            switch (ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize)
            {
                case 9:
                    ExceptionForm.UpOnSplitterDistance = 20;
                    ExceptionForm.ExtendedMessageHeight = 100;
                    break;
                case 10:
                    ExceptionForm.UpOnSplitterDistance = 30;
                    ExceptionForm.ExtendedMessageHeight = 130;
                    break;
                case 11:
                    ExceptionForm.UpOnSplitterDistance = 40;
                    ExceptionForm.ExtendedMessageHeight = 150;
                    break;
                case 12:
                    ExceptionForm.UpOnSplitterDistance = 50;
                    ExceptionForm.ExtendedMessageHeight = 180;
                    break;
                default:
                    break;
            }

            // Reading or upgrading user settings can throw ConfigurationErrorsException when the
            // user config file is damaged, so this block is guarded before anything else relies on
            // settings.
            try
            {
                Dravodor.JalmeZo.ObjectModel.Settings.ViewSettings.Default.SettingsKey = typeof(Program).FullName;
                // When NeedUpgrade is set, Upgrade copies values from the previous version's
                // settings. The flag is then cleared and saved so the upgrade runs only once per
                // new settings file.
                if (Dravodor.JalmeZo.Client.Properties.Settings.Default.NeedUpgrade)
                {
                    Dravodor.JalmeZo.Client.Properties.Settings.Default.Upgrade();
                    Dravodor.JalmeZo.Client.Properties.Settings.Default.NeedUpgrade = false;
                    Dravodor.JalmeZo.Client.Properties.Settings.Default.Save();
                }
            }
            // Ловим ошибки с настройками CustomizeNamespace.*.exe.config 
            catch (ConfigurationErrorsException exception)
            {
                // The helper is given the assembly path and the original arguments so it can start
                // the client again after removing the faulty settings. This call must not continue
                // with broken configuration.
                SettingsHelper.RemoveSettingsAndRestartApplication(exception,
                                                                   typeof(Program).Assembly.Location, arguments);
                return;
            }

            // When no main form exists yet but the client manager already reports a registered
            // server channel, the user is warned and startup stops. The culture is applied first
            // so the message appears in the configured language.
            if (Program.ApplicationMainForm == null &&
                JalmeZoClientManager.IsServerChannelRegistered)
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                MessageBox.Show(string.Format(Resources.ClientAlreadyStarted, 
                    Dravodor.JalmeZo.ApplicationServer.ProductName.Name), 
                    string.Format(Resources.ProductName, 
                    Dravodor.JalmeZo.ApplicationServer.ProductName.Name), 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Both handlers route into _ProcessUnhandledException: the first covers exceptions on
            // UI threads and the second covers exceptions from any thread that would terminate the
            // process.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += 
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            
            // Управление Windows Forms осуществляется только из того потока, который создал элементы управления.
            // Если мы работаем по не отображаемым запросам, но мы находимся не в управляющем потоке то передадим
            // обработку запроса управляющему потоку.
            if (Program.ApplicationMainForm != null && Program.ApplicationMainForm.InvokeRequired)
            {
                // Main re-runs itself on the main form's thread and returns here. An exception on
                // that thread is only traced, not shown.
                SynchronizeInvoker.Invoke(Program.ApplicationMainForm,
                    new SynchronizeInvoker.VoidInvoker(
                    delegate()
                    {
                        try
                        {
                            Main(arguments);
                        }
                        catch (System.Exception exception)
                        {
                        Trace.Write(exception.ToString());
                        }
                    }));
                return;
            }

            // Localization and visual styles are set before _Main creates any form, since
            // visual-style and text-rendering defaults must be in place before the first window
            // exists.
            InitializeApplicationEnviroment();
            Program._Main(arguments);
        }

        /// <summary>
        /// Вспомогательный метод для обработки исключения что приложения не обработана в домене.
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Аргументы исключения</param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _ProcessUnhandledException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Вспомогательный метод для создания подключения клиента к серверу JalmeZo.
        /// </summary>
        /// <param name="arguments">Параметр подключения клиента к серверу JalmeZo.</param>
        private static void _Main(string[] arguments)
        {
            // The value is captured before anything below creates a tray manager. For the rest of
            // the method it separates a first launch (false) from an additional connection in a
            // running client (true).
            bool isApplicationMainFormExist = IsClientAllreadyRun;

            RestartApplication = false;

            SplashScreenManager splashScreenManager = null;

            try
            {
                // Splash visibility is decided in three steps: the holder's HideSplashScreen flag,
                // then suppression when a main form already exists, then, for any launch with
                // arguments, the notifier argument alone decides.
                bool showSplashScreen = !BrowserFormHolder.HideSplashScreen;

                if (Program.ApplicationMainForm != null)
                {
                    showSplashScreen = false;
                }

                Form browserForm = null;

                bool hideApplicationInformationWindow = false;

                // Пытаемся подключиться к JalmeZo с помощью данных необходимых для подключения
                if (!JalmeZoClientManager.IsServerChannelRegistered)
                {
                    // Registration fails when another process already holds the channel. In that
                    // case the running instance receives these arguments through the remote
                    // manager, and this process exits without showing anything.
                    JalmeZoClientManager.TryRegisterChannel();
                    if (!JalmeZoClientManager.IsServerChannelRegistered)
                    {
                        // Если клиент JalmeZo уже был запущен, передаем новые аргументы уже запущенного.
                        IJalmeZoClientRemoteManager remoteManager = JalmeZoClientManager.Connect();
                        if (remoteManager != null)
                        {
                            try
                            {
                                // If forwarding succeeds, this process is done. If Run throws, the
                                // empty catch lets startup continue as a standalone client.
                                remoteManager.Run(arguments);
                                return;
                            }
                            catch
                            {
                            }
                        }
                    }
                } // if (!JalmeZoClientManager.IsServerChannelRegistered)

                if (arguments != null && arguments.Length > 0)
                {
                    ArgumentAnalyzer argumentAnalyzer = new ArgumentAnalyzer(arguments);

                    // В аргументе пришло указание не открывать главное окно браузера, а запустить спец-класс уведомления.
                    if (argumentAnalyzer.IsNotifier)
                    {
                        // A notifier launch suppresses the browser window and the splash; only the
                        // hidden form and tray are set up later.
                        hideApplicationInformationWindow = argumentAnalyzer.IsNotifier;
                    }

                    // Скрываем сплаш-скрин, если переменная hideApplicationInformationWindow истинная.
                    showSplashScreen = !hideApplicationInformationWindow;
                }

                bool? savePassword = null;
                string connectionString = string.Empty;
                if (arguments != null && arguments.Length > 0)
                {
                    // Only the first argument is treated as a connection string, and only if
                    // ConnectionString.IsValid accepts it. Otherwise connectionString stays empty
                    // and the session is resolved from configuration, settings, registry or the
                    // login dialog.
                    if (ConnectionString.IsValid(arguments[0]))
                    {
                        connectionString = arguments[0];
                        // The Login value is compared case-insensitively, so "administrator" or
                        // "ADMINISTRATOR" also aborts startup with the warning.
                        if (string.Compare(ConnectionString.GetKeyValue(connectionString, 
                            "Login"), "Administrator", true) == 0)
                        {
                            MessageBox.Show(Resources.DoNotLoginWithAdminToClient, 
                                Resources.LoginWarning, MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // Every argument is scanned, not only the first, and the last matching one
                    // wins. For example, "SavePassword=True" sets true and "SavePassword=false"
                    // sets false, but "SavePassword=yes" or "savepassword=true" are ignored
                    // because the value must parse as a Boolean and the key match is
                    // case-sensitive.
                    for (int i = 0; i < arguments.Length; i++)
                    {
                        string[] keyValue = arguments[i].Split('=');
                        bool dummy;
                        // Split('=') must give exactly two parts, so a value that itself contains
                        // '=' is not accepted.
                        if (keyValue.Length == 2 && keyValue[0].CompareTo("SavePassword") == 0 && Boolean.TryParse(keyValue[1], out dummy))
                        {
                            savePassword = dummy;
                        }
                    }

                }

                string serverDisplayName, userLogin;
                bool createdSavePassword;
                // Создаем объект JalmeZoSession, в дальнейшем с помощью него будем получать или изменять данные в JalmeZo.
                var jalmeZoSession = _CreateJalmeZoSession(out serverDisplayName, out userLogin, out createdSavePassword, connectionString);
                // A null session means the login dialog was cancelled or connection failed and was
                // already reported, so startup stops quietly.
                if (jalmeZoSession == null)
                {
                    return;
                }

                // The tag is built from a fixed hex string and read as a Boolean property of the
                // acting user; it is what decides below whether the log folder is kept or created.
                TPropertyTag writeLogFileTag = PropertyTag.FromString("0xBD00000B");

                var pasValue = jalmeZoSession.ObjectDataManager.GetProperties(jalmeZoSession.ActingUserOID,
                                                                                    new TPropertyTag[] { writeLogFileTag });

                var newDeleteLogFlag = true;


                // The result is used only when the first returned entry carries the requested tag.
                // Otherwise newDeleteLogFlag stays true and the log folder is deleted.
                if (pasValue != null && pasValue[0].PropertyTag.IsEquals(writeLogFileTag))
                {
                    if (pasValue[0].Value.GetbVal())
                    {
                        newDeleteLogFlag = false;

                        // The log path is nested two levels under the temp folder. When it is
                        // missing, each level is created in turn.
                        string folderName = Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line\JalmeZo_Client\Log");

                        if (!Directory.Exists(folderName))
                        {
                            string folderTemp = Path.Combine(Path.GetTempPath(), "Dravodor-On-Line");

                            if (!Directory.Exists(folderTemp))
                            {
                                Directory.CreateDirectory(folderTemp);
                            }

                            string folderJalmeZo = Path.Combine(folderTemp, "JalmeZo_Client");

                            if (!Directory.Exists(folderJalmeZo))
                            {
                                Directory.CreateDirectory(folderJalmeZo);
                            }

                            string folderLog = Path.Combine(folderJalmeZo, "Log");

                            if (!Directory.Exists(folderLog))
                            {
                                Directory.CreateDirectory(folderLog);
                            }
                        }
                    }
                }

                // When the property is absent or false, the whole log folder is removed
                // recursively. A folder that does not exist or cannot be deleted throws, and the
                // empty catch ignores it.
                if (newDeleteLogFlag)
                {
                    try
                    {
                        Directory.Delete(Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line\JalmeZo_Client\Log"), true);
                    }

                    catch
                    {
                    }
                }


                // Если задан параметр SavePassword, то запоминаем его
                // Нужно для того, чтобы инициализировать окно уведомлений с параметрами пользователя
                // Перезаписывание параметра в настройках не происходит
                if (savePassword.HasValue && savePassword.HasValue)
                {
                    // A command-line SavePassword argument overrides what session creation
                    // reported, but only for this run; it is not written back to the stored
                    // settings.
                    createdSavePassword = savePassword.Value;
                }

                // Данный параметр сообщает трэйменеджеру об успешном подключении и
                // о необходимости переподключения в случае потери связи.
                // еще раз добавляем подключение к текущему.
                _SavePassword = createdSavePassword;


                // Only the first launch creates the tray manager. Later connections reuse it,
                // which keeps IsClientAllreadyRun true from here on.
                if (!isApplicationMainFormExist)
                {
                    _NotificatorTrayManager = new NotificatorTrayManager();
                }

                // Создаем SplashScreen (заставку JalmeZo, она же окно в котором отображается Version, Connecting, Caching, Initializing)
                if (showSplashScreen)
                {
                    splashScreenManager = new SplashScreenManager();
                    splashScreenManager.SplashScreen = new JalmeZo.ObjectModel.Splash();
                    if (ProductName.IsRalteVan)
                    {
                        splashScreenManager.SplashScreen.BackgroundImage = Resources.RalteVanClientSplashScreen;
                        splashScreenManager.SplashScreen.ClientSize =
                            new Size(Resources.RalteVanClientSplashScreen.Width, Resources.RalteVanClientSplashScreen.Height);
                    }
                    // The splash is told the assembly version to display; it stays up until
                    // HideSplashScreen is called after the browser form and hidden form exist, or
                    // in the finally block if something throws.
                    splashScreenManager.ShowSplashScreen(false, typeof(Program).Assembly.GetName().Version);
                }

                BrowserFormHolder browserFormHolder = null;
                // Если не второй запуск клиента, то создаем форму для отображения текущего контекста (репозитория ...) JalmeZo
                // и запускаем ее, иначе второй запуск клиента не требует отображения браузера
                if (!hideApplicationInformationWindow)
                {
                    // Holders are reused per connection, so launching again with a connection the
                    // comparer treats as equal re-shows the existing browser form instead of
                    // creating a second one.
                    if (!_ConnectionToBrowserFormHolder.TryGetValue(
                        jalmeZoSession.ConnectionString,
                        out browserFormHolder))
                    {
                        // A new holder is registered in the dictionary by
                        // CreateBrowserFormFromNotificatorManager. The first-launch flag is passed
                        // as the holder's session-owning argument.
                        browserFormHolder = CreateBrowserForm(jalmeZoSession, isApplicationMainFormExist, serverDisplayName, userLogin, createdSavePassword);
                    }
                    browserForm = browserFormHolder.BrowserForm;

                    if (browserForm == null)
                    {
                        return;
                    }


                    // With a main form already running, its message loop will serve the new
                    // browser form. The method returns before the hidden form, tray activation and
                    // Application.Run, which must happen only once per process; the finally block
                    // still removes the splash.
                    if (Program.ApplicationMainForm != null)
                    {
                        browserForm.Show();
                        browserForm.Activate();
                        return;
                    }
                    else
                    {
                        browserForm.Show();
                        browserForm.Activate();
                    }
                }

                // This runs on a first launch and also for a notifier launch, which skips the
                // browser form entirely, so the tray icon exists in both cases.
                _CreateApplicationHidenForm();

                // Убираем SplashScreen
                if (splashScreenManager != null)
                {
                    splashScreenManager.HideSplashScreen();
                }

                // Целесообразно использовать TrayManager, если не просто второй запуск клиента.
                if (!isApplicationMainFormExist)
                {
                    // The tray manager receives the session, display names, save-password choice
                    // and holder, so it can show notifications for this connection. The holder is
                    // null for a notifier launch.
                    _NotificatorTrayManager.Activate(
                        jalmeZoSession,
                        false,
                        serverDisplayName,
                        userLogin,
                        createdSavePassword,
                        browserFormHolder);
                }

                // Загружаем сохраненные настройки из реестра, если форма создавалась.
                _LoadSettings();

                if (ApplicationMainForm != null)
                {
                    FontApplier.ApplyFont(ApplicationMainForm);
                }

                // Blocks until the hidden main form is closed, either by RemoveBrowserFormHolder
                // after the last connection closes or by the unhandled-exception path. Settings
                // are saved and the restart check runs only after this returns.
                Application.Run(ApplicationMainForm);

                // Save settings to registry.
                CachedSettingsProvider.SaveAll();

                // Restart application client with recent data.
                if (RestartApplication)
                {
                    // An empty string tells _RestartApplication to relaunch without a connection
                    // argument.
                    string connectionStringToServer = string.Empty;
                    if (jalmeZoSession != null)
                    {
                        var restartFilePath = Path.Combine(Application.StartupPath, "restart.txt");
                        // restart.txt in the startup folder marks a recent restart. If it is
                        // absent, it is created and the current connection string is passed on, so
                        // the relaunched client reconnects automatically.
                        if (!System.IO.File.Exists(restartFilePath))
                        {
                            connectionStringToServer = jalmeZoSession.ConnectionString;

                            try
                            {
                                File.Create(restartFilePath).Close();
                            }
                            catch { }
                        }
                        else
                        {
                            var creationTime = System.IO.File.GetCreationTime(restartFilePath);
                            // The marker's age decides the case. If it was created less than 20
                            // seconds ago, for example 12 seconds, no connection string is passed,
                            // so back-to-back restarts stop reconnecting automatically. If it is
                            // older, or its creation time is not earlier than now, the connection
                            // string is passed.
                            if (DateTime.Now > creationTime)
                            {
                                // Если меньше 20 секунд прошло с последнего запуска.
                                if (creationTime > DateTime.Now.AddSeconds(-20))
                                {
                                    connectionStringToServer = string.Empty;
                                }
                                else
                                {
                                    connectionStringToServer = jalmeZoSession.ConnectionString;
                                }
                            }
                            else
                            {
                                connectionStringToServer = jalmeZoSession.ConnectionString;
                            }

                            try
                            {
                                // The marker is removed after being checked, so the next restart
                                // starts the cycle again by creating a fresh marker.
                                File.Delete(restartFilePath);
                            }
                            catch { }
                        }
                    }
                    // This never returns normally: _RestartApplication ends the process with
                    // Environment.Exit.
                    _RestartApplication(connectionStringToServer);
                }
            }
            catch (Exception exception)
            {
                // Errors during startup or from the message loop that reach this point are shown
                // in the error dialog under the product title; the method then ends and the
                // finally block removes the splash.
                ExceptionForm.ShowException(exception, String.Format(Resources.ProductName, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
            }
            finally
            {
                if (splashScreenManager != null)
                {
                    // Убираем SplashScreen, если на каком то сообщении цикла обработки сообщений процесса
                    // текущего приложения, больше не возникнет исключительная ситуация.
                    splashScreenManager.HideSplashScreen();
                }
            }
        }

        /// <summary>
        /// Restart client.
        /// </summary>
        private static void _RestartApplication(string connectionStringToServer)
        {
            const string UPDATER = "Dravodor.JalmeZo.Updater.exe";
            try
            {
                // Registry.GetValue returns null when the key or value is missing, which sends
                // control to the fallback search below. The key read depends on the ProductName
                // flag.
                string folderUpdater = (string)
                     Microsoft.Win32.Registry.GetValue(
                         ProductName.IsRalteVan ? @"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\RalteVan Client" : @"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\JalmeZo Client",
                         "InstallPath",
                         null);
                // The install folder must both be set and exist on disk before the updater is
                // launched from it.
                if (!string.IsNullOrEmpty(folderUpdater) && Directory.Exists(folderUpdater))
                {
                    ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(folderUpdater, UPDATER));

                    psi.Arguments = "client";
                    if (!string.IsNullOrEmpty(connectionStringToServer))
                    {
                        // The connection string is quoted so the updater receives it as one
                        // argument even when it contains spaces, quotes or backslashes.
                        psi.Arguments += " " + _QuoteArgument(connectionStringToServer);
                    }

                    Process.Start(psi);
                }
                else
                {
                    // The fallback reads an install path stored under a product-specific Path key.
                    // The value name also changes with the ProductName flag.
                    string keyPath = @"SOFTWARE\DRAVODOR\JalmeZo\Path";
                    string keyPathWow = @"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo\Path";
                    string valueName = @"JalmeZo Administrator";
                    if (ProductName.IsRalteVan)
                    {
                        keyPath = @"SOFTWARE\DRAVODOR\RalteVan\Path";
                        keyPathWow = @"SOFTWARE\Wow6432Node\DRAVODOR\RalteVan\Path";
                        valueName = @"RalteVan Administrator";
                    }
                    string valueData = null;
                    var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                    if (key != null)
                    {
                        valueData = key.GetValue(valueName) as string;
                    }
                    if (string.IsNullOrWhiteSpace(valueData))
                    {
                        // The Wow6432Node key is tried only from a 64-bit process, as a second
                        // attempt when the first key gave no usable path.
                        if (Environment.Is64BitProcess)
                        {
                            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPathWow);
                            if (key != null)
                            {
                                valueData = key.GetValue(valueName) as string;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(valueData))
                    {
                        ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(valueData, UPDATER));

                        psi.Arguments = "client";
                        if (!string.IsNullOrEmpty(connectionStringToServer))
                        {
                            psi.Arguments += " " + _QuoteArgument(connectionStringToServer);
                        }

                        Process.Start(psi);
                    }
                }
            }
            catch (Exception)
            {
            }
            // The process exits in every case, whether or not an updater was found and started;
            // any error along the way was swallowed by the empty catch.
            Environment.Exit(0);
        }

        /// <summary>
        /// Заключает аргумент командной строки в кавычки с экранированием.
        /// </summary>
        private static string _QuoteArgument(string argument)
        {
            // Builds a quoted argument using the usual Windows command-line quoting rules.
            // Backslashes are counted and written out only once the next character is known,
            // because their meaning depends on whether a quote follows them.
            var builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in argument)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled and one more is added to escape the
                // quote; before any other character they are written unchanged. For example, x\"y
                // becomes x\\\"y, and a"b becomes a\"b.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they do not escape the closing quote. For
            // example, C:\dir\ becomes "C:\dir\\", and an empty argument becomes "".
            builder.Append('\\', backslashes * 2);
            return builder.Append('"').ToString();
        }

        /// <summary>
        /// Загрузка параметров настройки приложения с реестра.
        /// </summary>
        public static void SetSettingsValues(bool firstRun)
        {
            // Copies the notifier timing and repetition settings into the shared tray manager.
            // _NotificatorTrayManager must already exist, or this throws.
            _NotificatorTrayManager.TimeToShowNotificationWindow = NotifierSettings.Default.TimeToShowNotificationWindow;
            _NotificatorTrayManager.TimeToRepeatNotificationWindow = NotifierSettings.Default.TimeToRepeatNotification;
            _NotificatorTrayManager.RepeatNotifications = NotifierSettings.Default.RepeatNotification;

            string soundNotificationPath = NotifierSettings.Default.SoundNotificationPath;
            // When sound notification is on but no file is configured, a default sound path under
            // the Windows Media folder is filled in. It is saved back to the settings so the
            // choice persists.
            if (NotifierSettings.Default.NotifyWithSound && string.IsNullOrEmpty(soundNotificationPath))
            {
                soundNotificationPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Media", "chimes.wav");
                NotifierSettings.Default.SoundNotificationPath = soundNotificationPath;
                NotifierSettings.Default.Save();
            }
            // The sound path and on/off flag are passed together, so turning sound off still hands
            // over the stored path.
            _NotificatorTrayManager.SetSoundNotification(soundNotificationPath, NotifierSettings.Default.NotifyWithSound);
        }

        /// <summary>
        /// Время (сек.) показа баллунчика нотификатора.
        /// </summary>
        public static int TimeToShowBaloonTip = 3000;

        /// <summary>
        /// Загрузка параметров настройки приложения с реестра.
        /// </summary>
        private static void _LoadSettings()
        {
            // Any failure while applying settings, including a missing tray manager, is ignored so
            // that startup continues with the tray manager's existing values.
            try
            {
                SetSettingsValues(true);
                if (NotifierSettings.Default.ValuesChanged)
                {
                    NotifierSettings.Default.ValuesChanged = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Метод создания скрытой формы приложения JalmeZo, которая обеспечивает отображение иконки в трее JalmeZo.
        /// </summary>
        private static void _CreateApplicationHidenForm()
        {
            // Only the first call creates the form. The zero size, tool-window border, hidden
            // taskbar button and disabled minimize/maximize boxes keep it out of sight along with
            // HiddenForm's own hiding.
            if (Program.ApplicationMainForm == null)
            {
                Program.ApplicationMainForm = new HiddenForm();
                Program.ApplicationMainForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                Program.ApplicationMainForm.ShowInTaskbar = false;
                Program.ApplicationMainForm.Size = new Size(0, 0);
                Program.ApplicationMainForm.MaximizeBox = false;
                Program.ApplicationMainForm.MinimizeBox = false;
            }

            // The tray icon is re-attached every time this runs, including when the form already
            // existed.
            if (Program.ApplicationMainForm != null)
            {
                _TrayManager(Program.ApplicationMainForm);
            }
        }

        /// <summary>
        /// Создание формы для JalmeZo.Client JalmeZo.ObjectModel.BrowserForm оболочки
        /// </summary>        
        public static BrowserFormHolder CreateBrowserForm(JalmeZoSession jalmeZoSession, bool sessionOwning, string serverDisplayName, string userLogin, bool savePassword)
        {
            // Registration in the shared dictionary happens inside the helper. This wrapper also
            // gives the browser form the session it uses for SessionForAdvertising.
            var browserFormHolder = CreateBrowserFormFromNotificatorManager(
                jalmeZoSession,
                sessionOwning,
                serverDisplayName,
                userLogin,
                savePassword);

            // BrowserForm is used without a null check here, while _Main checks the same property
            // for null just after calling this method.
            browserFormHolder.BrowserForm.SessionForAdvertising = jalmeZoSession;

            return browserFormHolder;
        }

        /// <summary>
        /// Создание формы для JalmeZo.Client JalmeZo.ObjectModel.BrowserForm оболочки
        /// </summary>        
        public static BrowserFormHolder CreateBrowserFormFromNotificatorManager(JalmeZoSession jalmeZoSession, bool sessionOwning, string serverDisplayName, string userLogin, bool savePassword)
        {
            var result = new BrowserFormHolder(
                jalmeZoSession,
                sessionOwning,
                serverDisplayName,
                userLogin,
                savePassword);

            // The indexer replaces any existing entry whose key the dictionary's comparer treats
            // as equal. A second holder for the same connection therefore replaces the first in
            // the map without disposing it.
            _ConnectionToBrowserFormHolder[jalmeZoSession.ConnectionString] = result;

            return result;
        }

        /// <summary>
        /// Attach notifier to main form.
        /// </summary>
        private static void _TrayManager(Form form)
        {
            // A tray manager is created on demand, so the icon can be attached even after
            // _ClearAppMainFormAndNotificatorTrayManager has reset it to null.
            if (_NotificatorTrayManager == null)
            {
                _NotificatorTrayManager = new NotificatorTrayManager();
            }
            _NotificatorTrayManager.AttachedForm = form;
            _NotificatorTrayManager.NotifyIcon.Icon = NotificatorTrayManager.AppIcon;

            string text = form.Text;
            // The tooltip is kept to at most 63 characters, the length NotifyIcon.Text accepts; a
            // 70-character form title is cut to its first 63.
            if (text.Length >= 64)
            {
                text = text.Substring(0, 63);
            }
            _NotificatorTrayManager.NotifyIcon.Text = text;
            _NotificatorTrayManager.NotifyIcon.Visible = true;
        }

        /// <summary>
        /// Обрабатываем исключительные ситуации, которые могут возникнуть в приложении JalmeZo
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Параметры исключительной ситуации</param>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            _ProcessUnhandledException(e.Exception);
        }
        /// <summary>
        /// Обработка ошибок
        /// </summary>
        private static void _ProcessUnhandledException(Exception exception)
        {
            // Every exception is traced first, whatever branch handles it below.
            Trace.TraceError(exception.ToString());

            // Если возникло исключение о разрыве связи с объектом на сервере JalmeZo
            if (exception is COMM_FAILURE)
            {
                // The type checks run in order and the first match decides, so an exception
                // deriving from several listed types is handled by the earliest branch.
                ExceptionForm.ShowException(Resources.ServerConnectionFailure, 
                    Resources.ServerConnectionFailureDesc, 
                    ProductName.Name);
            }
            // Если ошибка произошла при работе с виртуальным контейнером 
            else if (exception is VirtualContainerExeption)
            {
                ExceptionForm.ShowException(exception.Message, exception.ToString(), ProductName.Name);
            }
            else if (exception is JalmeZo.ApplicationServer.AccessControl.AccessDenied)
            {
                ExceptionForm.ShowException(Resources.AccessDeniedMessage, 
                    exception.ToString(), ProductName.Name);
            }
            else if (exception is System.Runtime.InteropServices.ExternalException)
            {
                ExceptionForm.ShowException(Resources.ClipboardOperationFailed, 
                    exception.ToString(), ProductName.Name);
            }
            else if (exception is System.ComponentModel.Win32Exception)
            {
                ExceptionForm.ShowException(exception, ProductName.Name);
            }
            else if (exception is QuotaLimitExceededException)
            {
                ExceptionForm.ShowException(exception, ProductName.Name);
            }
            else if (exception is JalmeZoException)
            {
                ExceptionForm.ShowException(exception.Message, exception.ToString(), ProductName.Name);
            }
            else
            {
                // Any type not listed above is treated as a server restart. RestartApplication
                // must be set before the forms close, because closing the main form ends
                // Application.Run in _Main, which then reads the flag and relaunches through the
                // updater.
                ExceptionForm.ShowException(Resources.ServerWasRestarted, exception.ToString(), ProductName.Name);

                RestartApplication = true;

                // ApplicationExit asks each connection to shut down and removes them. Its result
                // is not checked, so the tray and main form are cleared even if a user cancelled
                // one shutdown.
                ApplicationExit();
                _ClearAppMainFormAndNotificatorTrayManager();
            }
        }

        /// <summary>
        /// Очистка ресурсов отображения трэй-иконки
        /// </summary>
        private static void _ClearAppMainFormAndNotificatorTrayManager()
        {
            // The tray manager is disposed and nulled before the main form closes, so
            // IsClientAllreadyRun reports false from here on.
            if (_NotificatorTrayManager != null)
            {
                _NotificatorTrayManager.Dispose();
                _NotificatorTrayManager = null;
            }

            if (Program.ApplicationMainForm != null)
            {
                // Closing the form passed to Application.Run ends the message loop in _Main.
                Program.ApplicationMainForm.Close();
                Program.ApplicationMainForm = null;
            }
        }

        /// <summary>
        /// Инициализация установок для FUIS
        /// </summary>
        public static void InitializeApplicationEnviroment()
        {
            // The guard flag is thread-static, so this setup runs at most once per thread rather
            // than once per process.
            if (_InitializeApplicationEnviroment)
            {
                return;
            }
            Program._InitializeApplicationEnviroment = true;

            try
            {
                // Only the listed locales are offered, and the chosen localization is applied to
                // the calling thread.
                LocalizationManager.SetSupportedApplicationLocales(new string[] { "ru", "uk", "en" });
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                Application.EnableVisualStyles();
                // SetCompatibleTextRenderingDefault throws if a window has already been created.
                // The empty catch keeps such a late call from stopping startup.
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch
            {
            }

        }
        /// <summary>
        /// Cleared at the start of each _Main run and set only by the unhandled-exception path, so
        /// a normal close of the last window does not relaunch the client.
        /// </summary>
        private static bool RestartApplication;

        /// <summary>
        /// Флаг показывающий создан ли initialization environment
        /// </summary>
        [ThreadStatic]
        private static bool _InitializeApplicationEnviroment;
        /// <summary>
        /// Получить OLE диспетчер для заданного соединения с JalmeZo Client.
        /// </summary>
        /// <param name="serverContextHolder">Текущее соединение с JalmeZo Client</param>
        /// <param name="createIfNotExists">Если FormManagerу не существует, </param>
        /// <returns>объект, соответствующий IFormManagerу</returns>
        public static IFormManager GetFormManager(IJalmeZoSession serverContextHolder, bool createIfNotExists)
        {
            // Returns null when no holder exists for this connection and createIfNotExists is
            // false. Otherwise it creates a holder that does not own the session, has empty
            // display names and no saved password, and returns that holder's form manager.
            BrowserFormHolder browserFormHolder;
            if (!_ConnectionToBrowserFormHolder.TryGetValue(
                serverContextHolder.ConnectionString, 
                out browserFormHolder))
            {
                if (!createIfNotExists)
                {
                    return null;
                }

                // The interface is cast to the concrete session class, so a different
                // implementation passed here throws InvalidCastException.
                browserFormHolder = CreateBrowserForm(
                    (Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession)serverContextHolder,
                    false, 
                    string.Empty, 
                    string.Empty, 
                    false);

                _ConnectionToBrowserFormHolder[serverContextHolder.ConnectionString] = browserFormHolder; 
            }
            return browserFormHolder.FormManager;
        }

        /// <summary>
        /// Closes every open connection. It returns false and removes nothing if any holder reports
        /// that the user cancelled shutdown, and true once all holders have been removed.
        /// </summary>
        public static bool ApplicationExit()
        {
            // A snapshot copy is iterated because RemoveBrowserFormHolder removes entries from the
            // shared dictionary during the second pass.
            var exitClientCommands = new Dictionary<string, BrowserFormHolder>(_ConnectionToBrowserFormHolder);
        
            foreach (var itemBrowserFormHolder in exitClientCommands)
            {
                // Every holder is asked before any is removed, so a cancel on the third of three
                // connections leaves all three registered. Shutdown attempts already made on the
                // first two are not undone.
                if ((ShutdownStatus) itemBrowserFormHolder.Value.TryShutdown() == ShutdownStatus.UserCancel)
                {
                    return false;
                }
 	        }

            // Removal passes false for exitWithOutSavePassword, so the main form closes after the
            // last removal only if the notifier setting says so.
            foreach (var itemBrowserFormHolder in exitClientCommands)
            {
                RemoveBrowserFormHolder(itemBrowserFormHolder.Value, false);
            }
            return true;
        }

        /// <summary>
        /// Run application.
        /// </summary>
        public static BrowserForm RunApplication(IJalmeZoSession serverContextHolder, string serverDisplayName, string userLogin)
        {
            // Returns the browser form for the session's connection, creating and registering a
            // session-owning holder with the given display names if none exists; a null session
            // gives null.
            if (serverContextHolder == null)
            {
                return null;
            }

            BrowserFormHolder browserFormHolder;
            if (!_ConnectionToBrowserFormHolder.TryGetValue(serverContextHolder.ConnectionString, out browserFormHolder))
            {
                browserFormHolder = CreateBrowserForm(
                    (Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession)serverContextHolder,
                    true,
                    serverDisplayName, 
                    userLogin,
                    false);

                _ConnectionToBrowserFormHolder[serverContextHolder.ConnectionString] = browserFormHolder; 
            }

            return browserFormHolder.BrowserForm;
        }

        /// <summary>
        /// Получить отображаемое имя сервера из строки подключения.
        /// </summary>
        /// <param name="connectionString">Строка подключения.</param>
        /// <returns>Имя сервера.</returns>
        private static string _GetServerDisplayName(string connectionString)
        {
            // Scans the semicolon-separated pairs for the first key containing "serverdisplayname"
            // in any case. For example, "Server=h;ServerDisplayName=Main;Login=u" gives "Main".
            string serverDisplayName = string.Empty;
            string[] keyValues = connectionString.Split(';');
            foreach (string keyValue in keyValues)
            {
                if (keyValue.ToLower().Contains("serverdisplayname"))
                {
                    string[] keyAndValue = keyValue.Split('=');
                    // Only the text between the first and second '=' is taken. A pair with an
                    // empty value is skipped, and the scan moves on to later pairs.
                    if (keyAndValue.Length > 1 && !string.IsNullOrEmpty(keyAndValue[1]))
                    {
                        serverDisplayName = keyAndValue[1];
                        break;
                    }
                }
            }
            // When no display name is found, the product name is used instead, so callers always
            // get a non-empty caption.
            if (string.IsNullOrEmpty(serverDisplayName))
            {
                serverDisplayName = ProductName.Name;
            }

            return serverDisplayName;
        }

        /// <summary>
        /// Get a value indicating whether the current client was started in addition to already works.
        /// </summary>
        public static bool IsClientAllreadyRun
        {
            get
            {
                // True from the moment a tray manager exists, whether created in _Main or in
                // _TrayManager, until the unhandled-exception path clears it.
                return _NotificatorTrayManager != null;
            }
        }

        #region По исходникам.

        /// <summary>
        /// Resolves a connected session from up to five sources in order: the explicit connection
        /// string, the preferred string in appSettings, the saved settings when a saved password is
        /// allowed, a Server value in the registry, and finally the login dialog. Null means the
        /// dialog was cancelled or a dialog-path error was already shown.
        /// </summary>
        private static Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession _CreateJalmeZoSession(out string serverDisplayName, out string userLogin, out bool savePassword, string connectionString)
        {
            // The UI culture is captured before any session changes the thread's culture, so every
            // later _ApplyCulture call falls back to the same starting culture.
            System.Globalization.CultureInfo currentCultureInfo = Thread.CurrentThread.CurrentUICulture;

            serverDisplayName = String.Empty;
            userLogin = String.Empty;

            savePassword = false;

            // An explicit connection string is used directly. Connection errors from this path are
            // not caught here, so they reach _Main's catch. The string is saved with any password
            // stripped.
            if (String.IsNullOrEmpty(connectionString) == false)
            {
                var jalmeZoSession = _CreateJalmeZoSessionWithUniqueName(connectionString);

                _ApplyCulture(jalmeZoSession, currentCultureInfo);

                _SaveCurrentSettings(connectionString, false);

                serverDisplayName = _GetServerDisplayName(connectionString);

                return jalmeZoSession;
            }
            
            //read configs
            string configVersionConnectionStringConst = ConfigurationManager.AppSettings[_CONFIG_KEY_PREFFERED_CONNECTION_STRING];

            // When this option is true, the save-password checkbox is hidden in the login dialog;
            // missing or unparsable values leave it visible.
            var configVersionOptionSavePassword = ConfigurationManager.AppSettings[_CONFIG_KEY_HIDE_SAVE_PASSWORD];
            bool hidePassword = false;
            if (!string.IsNullOrEmpty(configVersionOptionSavePassword))
            {
                Boolean.TryParse(configVersionOptionSavePassword, out hidePassword);
            }

            // A preferred connection string from appSettings takes precedence over the one stored
            // in user settings.
            if (!string.IsNullOrEmpty(configVersionConnectionStringConst))
            {
                connectionString = configVersionConnectionStringConst;
            }
            else
            {
                connectionString = Dravodor.JalmeZo.Client.Properties.Settings.Default.ConnectionString;
            }

            //save password
            if (!string.IsNullOrEmpty(connectionString) && Dravodor.JalmeZo.Client.Properties.Settings.Default.SavePassword && !IsClientAllreadyRun)
            {
                // This automatic connection is tried only on a first launch with a saved password.
                // Its exceptions are swallowed so that a failed connection falls through to the
                // registry step or the login dialog with the string already filled in.
                try
                {
                    savePassword = true;
                    serverDisplayName = _GetServerDisplayName(connectionString);
                    var jalmeZoSession = _CreateJalmeZoSessionWithUniqueName(connectionString);

                    // Не обрабатываем то исключение, которое может возникнуть если попытка подключения неудачна.
                    // Нужно чтобы добавить возможность подключения к серверу при нажатии на кнопку Cancel при Login.
                    // User can retried login, wenn error occured
                    if (jalmeZoSession != null)
                    {
                        _ApplyCulture(jalmeZoSession, currentCultureInfo);
                        return jalmeZoSession;
                    }
                }
                catch { }
            }

            // Try get .Server value from registry.
            if (String.IsNullOrEmpty(connectionString))
            {
                // This branch runs only when neither configuration nor settings gave a connection
                // string. It reads a Server value under the 64-bit key first and the Wow6432Node
                // key second.
                try
                {
                    // Both keys are opened in using blocks, so the handles are released even if
                    // reading the value or connecting throws.
                    using (var fdSearchEngineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client\FDSearchEngine"))
                    {
                        if (fdSearchEngineKey == null)
                        {
                            using (var fdSearchEngineKeyWow64 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                                @"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Client\FDSearchEngine"))
                            {
                                if (fdSearchEngineKeyWow64 != null)
                                {
                                    connectionString = fdSearchEngineKeyWow64.GetValue("Server") as string;
                                }
                            }
                        }
                        else
                        {
                            connectionString = fdSearchEngineKey.GetValue("Server") as string;
                        }
                    }

                    // If no key or value was found, connectionString may still be null here. The
                    // attempt then fails inside the try and control moves on to the login dialog.
                    var jalmeZoSession = _CreateJalmeZoSessionWithUniqueName(connectionString);

                    // Не обрабатываем то исключение, которое может возникнуть если попытка подключения неудачна.
                    // Нужно чтобы добавить возможность подключения к серверу при нажатии на кнопку Cancel при Login.
                    // User can retried login, wenn error occured
                    if (jalmeZoSession != null)
                    {
                        if (string.IsNullOrEmpty(serverDisplayName))
                        {
                            serverDisplayName = _GetServerDisplayName(connectionString);
                        }

                        _SaveCurrentSettings(connectionString, false);

                        _ApplyCulture(jalmeZoSession, currentCultureInfo);

                        return jalmeZoSession;
                    }
                }
                catch { }
            }

            // Try to open "Login to JalmeZo Client" and get values of connection string, connection manager for JalmeZo.Client.
            //
            try
            {
                // The dialog is disposed after it closes. Every error from creating, showing or
                // using it is caught below and reported as a connection failure.
                using (var dialog = new Dialog())
                {
                    // Set current font 4 JalmeZo Client "Login to JalmeZo Client"
                    FontApplier.ApplyFont(dialog);
                    dialog.ApplyFontToControl();

                    // A known connection string prefills the dialog. The password field is cleared
                    // unless the saved settings allow storing it.
                    if (!string.IsNullOrEmpty(connectionString))
                    {
                        // Initialize login form
                        dialog.Control.ConnectionString = connectionString;
                        if (!Dravodor.JalmeZo.Client.Properties.Settings.Default.SavePassword)
                        {
                            dialog.Control.Password = string.Empty;
                        }
                        dialog.SavePassword = Dravodor.JalmeZo.Client.Properties.Settings.Default.SavePassword;
                    }

                    dialog.ShowInTaskbar = true;
                    dialog.StartPosition = FormStartPosition.CenterScreen;
                    dialog.TopMost = true;
                    // On an additional launch the save-password option is hidden, unchecked and
                    // the password cleared, so a second connection never changes the stored
                    // credentials. The appSettings option can hide the checkbox even on a first
                    // launch.
                    if (IsClientAllreadyRun == false)
                    {
                        dialog.VisibleSavePassword = true;
                    }
                    else
                    {
                        dialog.VisibleSavePassword = false;
                        dialog.Control.Password = string.Empty;
                        dialog.SavePassword = false;
                    }
                    if (hidePassword)
                    {
                        dialog.VisibleSavePassword = false;
                    }

                    // Show login form.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog has already connected, so its user session is wrapped
                        // directly instead of calling Connector.Connect again.
                        connectionString = dialog.Control.ConnectionString;
                        var serverSession = (Dravodor.JalmeZo.ApplicationServer.ISession)dialog.UserSession;
                        serverDisplayName = dialog.Control.ServerDisplayNameNormalized;
                        userLogin = dialog.Control.Login;

                        string serverSessionDisplayName = string.Format("{0} ({1})", serverDisplayName, userLogin);
                        // Only a first launch persists the dialog's connection string and
                        // save-password choice. Additional launches leave both stored settings and
                        // the out savePassword value untouched.
                        if (IsClientAllreadyRun == false)
                        {
                            savePassword = dialog.SavePassword;
                            _SaveCurrentSettings(connectionString, savePassword);
                        }

                        var sessionInstance = new JalmeZoSession(serverSession,
                                                                              serverSessionDisplayName,
                                                                              connectionString,
                                                                               DefaultProfileResolver.Instance);
                        _ApplyCulture(sessionInstance, currentCultureInfo);
                        sessionInstance.ViewSite = new ViewSite();
                        sessionInstance.InfoManagerProvider = new InfoManagerProvider();

                        return sessionInstance;
                    }
                    else
                    {
                        // Return null if close.
                        return null;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures on the dialog path are shown to the user here, and null is returned, so
                // _Main simply stops without a second error message.
                ExceptionForm.ShowException(exception, string.Format(Resources.UnableConnectToJalmeZo, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
                return null;
            }
        }

        /// <summary>
        /// Sets the thread's culture from the session's user settings: the server's solution
        /// culture when the user has no culture or chose the server source, or the user's own
        /// culture name when set by the user. Any other source keeps the culture captured before
        /// connecting.
        /// </summary>
        private static void _ApplyCulture(Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession jalmeZoSession, System.Globalization.CultureInfo currentCultureInfo)
        {
            try
            {
                System.Globalization.CultureInfo newCultureInfo = currentCultureInfo;

                // User settings are loaded before being read; if loading or a culture name fails,
                // the catch at the end leaves the culture as it was at that point.
                jalmeZoSession.UserSettingsManager.LoadSettings();

                UserSettingsData userSettings = jalmeZoSession.UserSettingsManager.Settings;

                if (userSettings.Culture == null)
                {
                    newCultureInfo = new System.Globalization.CultureInfo(jalmeZoSession.Session.LocalizationManager.SolutionCultureName);
                }
                else
                {
                    switch (userSettings.Culture.CultureSource)
                    {
                        case Culture.CultureSourceType.FromServer:
                            newCultureInfo = new System.Globalization.CultureInfo(jalmeZoSession.Session.LocalizationManager.SolutionCultureName);
                            break;
                        case Culture.CultureSourceType.SetByUser:
                            newCultureInfo = new System.Globalization.CultureInfo(userSettings.Culture.UserCultureName);
                            break;

                    }
                }
                // Both formatting and resource cultures are set, so numbers, dates and localized
                // strings all follow the same choice.
                Thread.CurrentThread.CurrentCulture = newCultureInfo;
                Thread.CurrentThread.CurrentUICulture = newCultureInfo;

                // The static default culture properties are found by reflection and set, so
                // threads created later also start with this culture. If GetProperty finds no such
                // property, the null result throws and the catch leaves only the current thread
                // changed.
                Thread.CurrentThread.CurrentCulture.GetType().GetProperty("DefaultThreadCurrentCulture").SetValue(Thread.CurrentThread.CurrentCulture, newCultureInfo, null);
                Thread.CurrentThread.CurrentCulture.GetType().GetProperty("DefaultThreadCurrentUICulture").SetValue(Thread.CurrentThread.CurrentCulture, newCultureInfo, null);
            }
            catch { }
        }

        /// <summary>
        /// Store new parameters for client start. This can by modified connection string.
        /// </summary>
        /// <param name="connectionString">Connection string wich will be saved in client settings</param>
        private static void _SaveCurrentSettings(string connectionString, bool savePassword)
        {
            // Unless the password is to be kept, the Password key is removed from the parsed
            // pairs, and the string is rebuilt before it is stored. For example,
            // Server=h;Login=u;Password=p is saved without its Password pair.
            if (!savePassword)
            {
                StringDictionary parameters = ConnectionString.Parse(connectionString);
                parameters.Remove("Password");
                connectionString = ConnectionString.Compile(parameters);
            }

            // The connection string and the save-password flag are stored together, so a later
            // start can tell whether the stored string may contain a password.
            Dravodor.JalmeZo.Client.Properties.Settings.Default.ConnectionString = connectionString;

            Dravodor.JalmeZo.Client.Properties.Settings.Default.SavePassword = savePassword;

            Dravodor.JalmeZo.Client.Properties.Settings.Default.Save();
            Dravodor.JalmeZo.ObjectModel.Settings.ViewSettings.Default.Save();
        }

        /// <summary>
        /// Connects with the given string and wraps the server session in a client session whose
        /// display name is built from the string's ServerDisplayName and Login values.
        /// </summary>
        private static Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession _CreateJalmeZoSessionWithUniqueName(string connectionString)
        {
            string serverDisplayName = ConnectionString.GetKeyValue(connectionString, "ServerDisplayName");
            string login = ConnectionString.GetKeyValue(connectionString, "Login");

            // Connector.Connect does the network work; its exceptions propagate to the caller,
            // which decides whether to report them or fall through to another source.
            Dravodor.JalmeZo.ApplicationServer.ISession serverSession = 
                (Dravodor.JalmeZo.ApplicationServer.ISession)Dravodor.JalmeZo.ApplicationServer.Connection.
                Connector.Connect(connectionString);

            // Если установлена переменная окружения - то сделаем замер производительности.
            string test = Environment.GetEnvironmentVariable("JALMEZO_CLIENT_PERFORMANCE_LOGGING");
            bool performanceLogging;
            // Setting the JALMEZO_CLIENT_PERFORMANCE_LOGGING environment variable to "true" wraps
            // the session in a stub that records call statistics under a name stamped with the
            // start time.
            if (!String.IsNullOrEmpty(test) && Boolean.TryParse(test, out performanceLogging) && performanceLogging)
            {
                var stats = new FunctionStats(string.Format("Client.Perf.{0:yyyy.MM.dd.HH.mm.ss}", DateTime.Now));
                serverSession = new SessionStub(serverSession, stats);
            }

            // For example, ServerDisplayName=Main and Login=user1 give "Main (user1)"; missing
            // keys leave their part of the name empty.
            var serverSessionDisplayName = string.Format("{0} ({1})", serverDisplayName, login);
            return new Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession(serverSession,
                                                                    serverSessionDisplayName,
                                                                    connectionString,
                                                                    DefaultProfileResolver.Instance)
            {
                ViewSite = new ViewSite(),
                InfoManagerProvider = new InfoManagerProvider()
            };
        }


        /// <summary>
        /// Запустить апдейтер и отменить старт клиента.
        /// </summary>
        private static bool _StartUpdater()
        {
            // Returns true only when the updater was actually launched. Main then exits so the
            // updater can run, and false lets the client start itself.
            bool isStartUpdater = true;

            try
            {
                string folderUpdater = null;
                // The install path is read from the 64-bit key first. The Wow6432Node key is tried
                // only from a 64-bit process when the first key gave nothing.
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client");
                if (key != null)
                {
                    folderUpdater = key.GetValue("InstallPath") as string;
                }
                if (string.IsNullOrWhiteSpace(folderUpdater))
                {
                    if (Environment.Is64BitProcess)
                    {
                        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Client");
                        if (key != null)
                        {
                            folderUpdater = key.GetValue("InstallPath") as string;
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(folderUpdater))
                {
                    // The updater is started on a thread-pool task and waited on, so this call
                    // still blocks until Process.Start returns. Any launch error comes back
                    // wrapped in the task's exception and lands in the catch below.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = Path.Combine(folderUpdater, "Dravodor.JalmeZo.Updater.exe"),
                            WorkingDirectory = folderUpdater
                        });
                    }).Wait();
                    isStartUpdater = true;
                }
                else
                {
                    isStartUpdater = false;
                }
            }
            catch (Exception)
            {
                // A failed lookup or launch returns false, so Main continues and starts the client
                // normally instead of exiting.
                isStartUpdater = false;
            }

            return isStartUpdater;
        }
        #endregion
    }
}
