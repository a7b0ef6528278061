/*
 * Starts the client: a few special argument forms are handled first and end the process, then the
 * DLLs next to the executable must pass a strong-name check before any UI appears. A connection
 * string is then looked for in the arguments, then the machine registry, then the saved settings,
 * then config files in the user's profile. The connection dialog is filled from it, with a stored
 * password added when saving is enabled. After the user confirms, the settings are saved without
 * the password and the first .exe in the plugins folder is started with a credential-free
 * connection string and the forwarded arguments. The settings section is chosen by client type,
 * and passwords are kept in KnownUserAndPasswordRegistry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Dravodor.JalmeZo.Client;
using Dravodor.FUIS.Localization;
using Microsoft.Win32;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.PluginsUpdater;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using AuthenticationAlgorithms = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;


namespace Dravodor.JalmeZo.Updater
{
  /// <summary>
  /// Основной класс приложения.
  /// </summary>
  internal static class Program
  {
    /// <summary>
    /// Основная точка входа для приложения.
    /// </summary>
    [STAThread]
    private static void Main(params string[] args)
    {
      // The launcher's Main is virtual, so a subclass of ProgramLauncher can replace the whole
      // startup flow while this entry point stays the same.
      new ProgramLauncher().Main(args);
    }
  }

  public class ProgramLauncher
  {
    #region Поля

    /// <summary>
    /// The lowercased first argument is compared with these values, and it also becomes the
    /// settings key, so each client type keeps its own settings section.
    /// </summary>
    private const string CLIENT_TYPE_CLIENT = "client";
    private const string CLIENT_TYPE_ADMIN = "admin";
    // folder for updating JalmeZo
    private const string DRAVODOR_ON_LINE = "DRAVODOR-On-Line";
    // name of config for Client
    private const string JALMEZO_CLIENT_CONFIG = @"JalmeZo_Client\JalmeZo_Client_user.config";
    
    // userName - user that receive privilege from Administator to process request from infosystem
    private const string CONNECTION_STRING_TEMPLATE = "URL=corbaloc::1.2@localhost:11301/AccessRoot;Login={0};Password=<password>;AuthenticationAlgorithm=JalmeZo;ServerDisplayName=localhost";
    /// <summary>
    /// Filled in for the admin client type when no connection string is found, and refused as a
    /// login for the client type after the dialog closes.
    /// </summary>
    private const string LOGIN_ADMINISTRATOR = "Administrator";
    private const string _FORGET_PASSWORD = "ForgetPassword";
    private const string _OPEN_OID = "openoid";
    #endregion Поля 

    public virtual void Main(params string[] args)
    {
      // Забыть пароль.
      if (args != null)
      {
        // The match is exact and case-sensitive, and it needs this to be the only argument; the
        // process then exits without showing any window.
        if (args.Length == 1 && args[0] == _FORGET_PASSWORD)
        {
          _ForgetPassword();

          // The key is switched before SavePassword is changed, so the cleared flag is written
          // into the client section and not into some other one.
          Properties.Settings.Default.SettingsKey = CLIENT_TYPE_CLIENT;
          Properties.Settings.Default.SavePassword = false;
          Properties.Settings.Default.Save();

          // Cached settings are flushed as well; without this, changes held by that provider could
          // be lost when the process exits.
          Dravodor.FUIS.Settings.CachedSettingsProvider.SaveAll();

          return;
        }
        if (args.Length == 2 && args[0] == _OPEN_OID)
        {
          string idDocument = args[1];
          // Only a 40-character id is passed on to the running client, and any other length exits
          // silently; the remote object is first contacted on the OpenDocument call, not in
          // Connect.
          if ( idDocument.Length == 40 )
          { 
            var connect = new ClientIPCConnector();
            var jalmeZoClient = connect.Connect();
            jalmeZoClient.OpenDocument(idDocument);
          }
          return;
        }
      }

      string currentDirectory = Path.GetDirectoryName(Application.ExecutablePath);
      // The working directory is set to the executable's folder, so relative paths used later
      // point at the install folder and not at the caller's.
      Directory.SetCurrentDirectory(currentDirectory);

      // If localization or visual-style setup fails, startup continues with the defaults.
      try
      {
        LocalizationManager.SetSupportedApplicationLocales(new string[] { "ru", "uk", "en" });
        LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
      }
      catch { }

      StrongNameValidator nh = new StrongNameValidator();
      string strFailedModules;
      bool retVal;
      // Only DLLs in the top folder are checked, and files that are not .NET assemblies are
      // skipped; every failing or unreadable file is listed, one name per line.
      retVal = nh.ValidateModulesStrongName(currentDirectory, false, out strFailedModules);

      if (!retVal)
      {
        // The error form is the only window shown; once it closes, the launcher exits without
        // connecting.
        Application.Run(new ErrorForm() { ErrorMessage = string.Format(Properties.Resources.CRCFailedForModules, strFailedModules) });
        return;
      }

      string cs = String.Empty; // current connection string
      string clientType = CLIENT_TYPE_CLIENT;
      bool autoConnect = false;
      bool intergation = false;

      if (args != null)
      {
        if (args.Length >= 1)
        {
          // The first argument becomes the client type whatever it holds; for example, "Admin"
          // gives "admin", and "notifier" on its own gives "notifier".
          clientType = args[0].ToLower();
        }

        // Holding Shift at startup skips argument parsing and the registry lookup, so no
        // connection string or notifier flag is picked up and saved settings are used instead.
        if (Control.ModifierKeys != Keys.Shift)
        {
          // В аргументах могла быть передана строка подключения и признак интеграции
          foreach (string a in args)
          {
            // "notifier" may appear anywhere and in any case; if several arguments are valid
            // connection strings, the last one wins.
            if (String.Compare(a, "notifier", ignoreCase: true) == 0)
              intergation = true;
            if (ConnectionString.IsValid(a))
              cs = a;
          }

          // Строки подключения по прежнему нет. Неверная, дефолтная или ее просто нет
          if (String.IsNullOrEmpty(cs) && clientType != CLIENT_TYPE_ADMIN)
          {
            // пробуем получить адрес из системных настроек
            try
            {
              // The native registry view is tried first and the WOW6432Node view only when that
              // key is missing; the Server value is taken as the connection string without being
              // checked here.
              using (var keySearch = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DRAVODOR\JalmeZo Client\FDSearchEngine"))
              {
                if (keySearch != null)
                {
                  cs = keySearch.GetValue(@"Server") as String;
                }
                else
                {
                  using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Client\FDSearchEngine"))
                  {
                    if (key != null)
                    {
                      cs = key.GetValue(@"Server") as String;
                    }
                  }
                }
              }
            }
            catch { }
          }

        }
      }

      Properties.Settings.Default.SettingsKey = clientType;
      // The settings are reloaded after the key changes, so ConnectionString, SavePassword and
      // DontValidateSSLCertificate below are read from the section for this client type.
      Properties.Settings.Default.Reload();
      if (args.Length > 1)
      {
        // With two or more arguments the first is dropped and the rest are forwarded; a single
        // argument is kept, so it is forwarded too.
        args = args.Skip(1).ToArray();
      }

      // так как в будущем все клиентские платформы будут разными, то для различных клиентов
      // можно будет определять необходимость обновления плагинов
      ClientInformation clientInfo = new ClientInformation()
      {
        ClientType = clientType,  // Client или Admin
        PlatformType = "x86",     // x86 или x64
        ClientVersion = "1.0"
      };

      if (!String.IsNullOrEmpty(cs) | intergation)
        autoConnect = true;

      // The last fallbacks are tried in order: the saved ConnectionString, used only if valid,
      // then the old profile config files, which return null for anything but the client type.
      if (string.IsNullOrEmpty(cs))
      {
        // строка подключения не передана или неверная, проверим наличие настроек из старых версий
        if (ConnectionString.IsValid(Properties.Settings.Default.ConnectionString))
          cs = Properties.Settings.Default.ConnectionString;
        else
          cs = _DetectOldConnectionSettings(clientType);
      }

      // The setting stores the inverse flag, so certificate validation stays on unless it was
      // explicitly switched off.
      var useSSL = !Properties.Settings.Default.DontValidateSSLCertificate;

      using (Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog conectionDialog = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog())
      {
        // The dialog gets a fresh copy of the stored user-to-password map, so its edits don't
        // change the registry.
        conectionDialog.UsersAndPasswords = KnownUserAndPasswordRegistry.UsersAndPasswords;

        // Парсим строку подключения для автовхода на основе последних настроек 
        if (!String.IsNullOrEmpty(cs))
        {
          bool unknownAlgorithm = false;

          StringDictionary cd = ConnectionString.Parse(cs);

          string authAlgorithmName = cd["AuthenticationAlgorithm"];
          if (!String.IsNullOrEmpty(authAlgorithmName))
          {
            // unknownAlgorithm becomes true only when the name matches a registered algorithm
            // exactly (case-sensitive) and that algorithm has no UI; an unregistered name leaves
            // it false.
            foreach (var name in AuthenticationAlgorithms.Registry.Names)
            {
              if (authAlgorithmName.CompareTo(name) == 0)
              {
                var algorithm = AuthenticationAlgorithms.Registry.Get(name);

                if (!algorithm.UIAvailable)
                  unknownAlgorithm = true;
              }
            }
          }

          // если алгоритм аутентификации поддерживает UI, то прикручиваем сохраненный пароль
          if (!unknownAlgorithm)
          {
            // Если галочка "Сохранить пароль" не установлена и пользователь
            // не разрешил автовход командной строкой, то сбрасываем пароль, иначе его пришлось бы потом прибивать
            if (!Properties.Settings.Default.SavePassword && !intergation)
              conectionDialog.Control.Password = string.Empty;

            // With SavePassword on, the stored value for the Login replaces Password in the
            // string, e.g. Login=ivan with a stored entry "x" is recompiled with Password=x.
            if (Properties.Settings.Default.SavePassword)
            {
              string userName = cd["Login"];
              if (!String.IsNullOrEmpty(userName))
              {
                string userPassword = KnownUserAndPasswordRegistry.GetPasswordHash(userName);

                if (!String.IsNullOrEmpty(userPassword))
                {
                  cd["Password"] = userPassword;
                  cs = ConnectionString.Compile(cd);
                }
              }
            }

            conectionDialog.Control.ConnectionString = cs;

            if (intergation)
              conectionDialog.AutoConnect = true;
          }
        }
        else if (String.Compare(clientType, CLIENT_TYPE_ADMIN, ignoreCase: true) == 0)
        {
          // The admin type without any connection string still opens with the Administrator login
          // filled in.
          conectionDialog.Control.Login = LOGIN_ADMINISTRATOR;
        }

        conectionDialog.VisibleSavePassword = true;
        conectionDialog.SavePassword = Properties.Settings.Default.SavePassword;

        {
          conectionDialog.ShowInTaskbar = true;
          conectionDialog.StartPosition = FormStartPosition.CenterScreen;
          conectionDialog.TopMost = true;

          conectionDialog.ValidateSSLCert = useSSL;

          // делегат обновления плагинов
          ClientPluginsUpdater pluginsUpdater = new ClientPluginsUpdater(clientInfo);
          conectionDialog.EnableUpdates(clientInfo);

          // Closing the dialog with anything but OK ends the launch before any settings or
          // passwords are saved.
          if (conectionDialog.ShowDialog() != DialogResult.OK)
            return;

          string connectString = conectionDialog.Control.ConnectionString;
          if (String.Compare(clientType, CLIENT_TYPE_CLIENT, ignoreCase: true) == 0)
          {
            // The client type refuses the Administrator login in any letter case, and the launch
            // exits before settings are saved.
            if (String.Compare(ConnectionString.GetKeyValue(connectString, "Login"), LOGIN_ADMINISTRATOR, ignoreCase: true) == 0)
            {
              MessageBox.Show(Dravodor.JalmeZo.Updater.Properties.Resources.DoNotLoginWithAdminToClient, Dravodor.JalmeZo.Updater.Properties.Resources.LoginWarning,
                  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              return;
            }
          }

          string[] assemblies = Directory.EnumerateFiles(pluginsUpdater.PluginsPath, "*.exe").ToArray();
          // If the plugins folder has no .exe, the launch ends silently without saving settings;
          // otherwise the first file found is the one started.
          if (assemblies.Count() == 0)
            return;

          bool savePassword;
          // Settings are saved without the password, and savePassword may come back false even if
          // the box was checked.
          _SaveSettings(conectionDialog, connectString, out savePassword);

          //
          // Установлен клиент выпуска Стандарт .Net, создает проекты в виде .Net
          //
          if (!String.IsNullOrEmpty(conectionDialog.TokenConnectionString))
          {
            // On the token path, only the token connection string and the marker are passed: no
            // forwarded arguments, no SavePassword flag, and the password store is left untouched.
            string arguments = String.Format("\"{0}\" {1} ", conectionDialog.TokenConnectionString, "runFromUpdater");

            try
            {
              Process.Start(assemblies.First(), arguments);
            }
            catch (Exception excep)
            {
              // Launch errors are shown in the shared exception form, titled with the on-line
              // folder name.
              ExceptionForm.ShowException(excep, DRAVODOR_ON_LINE);
            }

            return;
          }

          // bool.ToString gives "True" or "False", so the flag reads e.g. "SavePassword=False".
          string savePasswordArgs = String.Format("SavePassword={0}", savePassword.ToString());
          // Not saving removes the whole password store, so the stored passwords of every user are
          // deleted, not only this login's.
          if (!savePassword)
          {
            // пароль запомнен не будет, удалим предыдущий
            _ForgetPassword();
          }
          else
          {
            // удалять пароли, если их не сохранять, нельзя, т.к. для разных туннелей
            // может быть несколько паролей

            // если пароль отличен от пустого, то запоминаем его
            StringDictionary cd = ConnectionString.Parse(ConnectionString.HideCredentials(connectString));

            string userName = cd["Login"];
            // The password is read after HideCredentials, so what is stored is whatever that call
            // leaves in the Password field.
            string userPassword = cd["Password"];

            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(userPassword))
            {
              // Add replaces an existing entry for the same login instead of failing on a
              // duplicate key.
              KnownUserAndPasswordRegistry.Add(userName, userPassword);
            }
          }

          string updateCS_noCred = connectString;
          StringDictionary ccw = ConnectionString.Parse(updateCS_noCred);
          // KnownConnectionString is removed before the credentials are hidden, so it is never
          // passed to the started program.
          if (ccw.ContainsKey("KnownConnectionString"))
          {
            ccw.Remove("KnownConnectionString");
            updateCS_noCred = ConnectionString.Compile(ccw);
          }

          updateCS_noCred = ConnectionString.HideCredentials(updateCS_noCred);

          string updateArguments = String.Format("\"{0}\" {1} ", updateCS_noCred, "runFromUpdater");

          try
          {
            // Argument layout, e.g. "\"cs\" runFromUpdater  SavePassword=True" with nothing to
            // forward, or "\"cs\" runFromUpdater a b SavePassword=True" with forwarded a and b.
            if (args.Count() == 0)
              Process.Start(assemblies.First(), updateArguments + " " + savePasswordArgs);
            else
              Process.Start(assemblies.First(), updateArguments + String.Join(" ", args) + " " + savePasswordArgs);
          }
          catch (Exception excep)
          {
            ExceptionForm.ShowException(excep, DRAVODOR_ON_LINE);
          }
        }
      }
    }

    // Сохраним описывающие подключение данные в файл настроек данной версии и провайдрер кэша 
    private static void _SaveSettings(Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog connectionDialog,
        string connectionString, out bool savePassword)
    {
      savePassword = connectionDialog.SavePassword;

      // Для некоторых алгоритмов аутентификации мы всегде запрещаем сохранять пароль, если пользователь его ввел
      string authAlgorithmName = connectionDialog.Control.AuthenticationAlgorithm.Name;  // выбранный алгоритм
      // The MobileID and DigitalSignature algorithms (any case) always turn saving off, and the
      // caller then deletes the password store.
      if (String.Compare(authAlgorithmName, "MobileID", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(authAlgorithmName, "DigitalSignature", StringComparison.OrdinalIgnoreCase) == 0)
        savePassword = false;

      // в любом случае удаляем пароль из строки подключения
      StringDictionary cd = ConnectionString.Parse(connectionString);
      // The password is removed before saving, so the settings file only ever holds a connection
      // string without it.
      cd.Remove("Password");
      string userConnectionString = ConnectionString.Compile(cd);

      // обновляем настройки в реестре
      Properties.Settings.Default.SavePassword = savePassword;
      Properties.Settings.Default.ConnectionString = userConnectionString;
      Properties.Settings.Default.DontValidateSSLCertificate = !connectionDialog.ValidateSSLCert;
      Properties.Settings.Default.Save();

      // Flushes the cached provider too, as in the forget-password path, so both settings stores
      // stay in step.
      Dravodor.FUIS.Settings.CachedSettingsProvider.SaveAll();
    }

    private string _DetectOldConnectionSettings(string clientType)
    {
      string connectionString = null;

      try
      {
        // Only the client type has old config files; the roaming profile copy is tried before the
        // local one, and the first valid string wins.
        if (String.Compare(clientType, CLIENT_TYPE_CLIENT, ignoreCase: true) == 0)
        {
          string userConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DRAVODOR_ON_LINE, JALMEZO_CLIENT_CONFIG);
          string commonConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DRAVODOR_ON_LINE, JALMEZO_CLIENT_CONFIG);

          string[] configPaths = { userConfig, commonConfig };

          foreach (string configPath in configPaths)
          {
            string cs = _ExtractConnectionStringFromXML(configPath);

            if (!String.IsNullOrWhiteSpace(cs) && ConnectionString.IsValid(cs))
            {
              connectionString = cs;
              break;
            }
          }
        }
      }
      catch (Exception) { }

      // Any exception while building paths or reading files is swallowed, and null is returned as
      // if nothing were found.
      return connectionString;
    }

    private string _ExtractConnectionStringFromXML(string fileName)
    {
      string connectionString = null;

      try
      {
        if (!File.Exists(fileName))
          return connectionString;

        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.Load(fileName);

        // The "//ConnectionString" search takes the first element with that name anywhere in the
        // document, whatever its parent.
        System.Xml.XmlNode csNode = doc.DocumentElement.SelectSingleNode("//ConnectionString");

        if (csNode != null && !String.IsNullOrWhiteSpace(csNode.InnerText))
        {
          connectionString = csNode.InnerText;
          return connectionString;
        }
      }
      catch (Exception) { }

      // A missing file, unreadable XML, no matching element or blank text all give null.
      return connectionString;
    }

    private void _ForgetPassword()
    {
      try
      {
        // Uninstall deletes the isolated store with the password file; failures are ignored so
        // startup can go on.
        KnownUserAndPasswordRegistry.Uninstall();
      }
      catch (Exception excep)
      {
        // Ошибка не существенна для корректного запуска приложения  
      }
    }
  } // class ProgramLauncher
} // namespace Dravodor.JalmeZo.Updater
