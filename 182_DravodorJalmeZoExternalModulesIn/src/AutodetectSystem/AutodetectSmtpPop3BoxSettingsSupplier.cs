/*
 * Detects working SMTP plus POP3 or IMAP server settings for a mailbox, and tests given or stored
 * settings by sending a real message to the box. Every public method first applies localization
 * settings to the calling thread and loads the scrambled password into the shared
 * _PasswordChanger, then reads Password back from it and passes that to a private worker.
 * Autodetection runs the library SMTP supplier first and the POP3 or IMAP supplier second, copying
 * each result into one settings object. The IMAP test connects, records the UIDs already in the
 * box, sends a uniquely tagged message over SMTP, then polls the mailbox for a new message with
 * that subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.IMAP;
using Dravodor.InternetMail.IMAP.Client;
using Dravodor.InternetMail.IMAP.Client.AutodetectSupplier;
using Dravodor.InternetMail.POP3;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.POP3.Client.AutodetectSupplier;
using Dravodor.InternetMail.Protocols;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using DS;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Settings;
using Dravodor.FUIS.Localization;
using String = System.String;
using MailServerAccountSettings = Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem
{
    /// <summary>
    /// Предоставляет функциональность определения, проверки пользовательских настроек SMTP, POP3 почтовых серверов.
    /// </summary>
    partial class AutodetectSmtpPop3BoxSettingsSupplier : DisposableMarshalByRefObject, IAutodetectSupplier
    {
        /// <summary>Сессия, которая вызвала данный модуль, через нее получаем доступ к докам юзера</summary>
        private ServerSession _ServerSession;

        /// <summary>
        /// One instance serves every call on this object; each public method assigns
        /// ScrambledPassword before it reads Password, so the Password read afterwards comes from
        /// the current call's argument and not from a previous one.
        /// </summary>
        private AutodetectPasswordChanger _PasswordChanger = new AutodetectPasswordChanger();

        /// <summary>
        /// Экжемпляр класса AutodetectSmtpPop3BoxSettingsSupplier.
        /// </summary>
        /// <param name="serverSession">Серверная пользовательская сессия.</param>
        public AutodetectSmtpPop3BoxSettingsSupplier(ServerSession serverSession)
        {
            // The stored session gives access to the object data manager, the user address cache
            // and the bad-messages path that the test methods use.
            _ServerSession = serverSession;
        }

        /// <summary>
        /// Предоставляет доступ к смене пароля.
        /// </summary>
        public IPasswordChanger PasswordChanger { get { return _PasswordChanger; } }

        /// <summary>
        /// Автоопределение настроек почты
        /// </summary>
        /// <param name="login">Имя пользователя почты</param>
        /// <param name="emailAddress">Email адрес пользователя</param>
        /// <param name="scrambledPassword">Перемешанный пароль пользователя</param>
        /// <param name="progressCallBack">Колбек процесса определения</param>
        /// <returns>Настройки почтовой учетной записи или null, если не получилось получить настройки</returns>
        public MailServerAccountSettings Autodetect(string login, string emailAddress, byte[] scrambledPassword, IAsyncProgressCallback progressCallBack)
        {
            // Applied before any other work so that localized text produced on this thread follows
            // the configured settings.
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            // Order matters: the scrambled bytes must be set before Password is read on the next
            // line.
            _PasswordChanger.ScrambledPassword = scrambledPassword;

            return _Autodetect(login, emailAddress, _PasswordChanger.Password, progressCallBack);
        }

        /// <summary>
        /// Автоопределение настроек IMAP почты
        /// </summary>
        /// <param name="login">Имя пользователя почты</param>
        /// <param name="emailAddress">Email адрес пользователя</param>
        /// <param name="scrambledPassword">Перемешанный пароль пользователя</param>
        /// <param name="progressCallBack">Колбек процесса определения</param>
        /// <returns>Настройки IMAP почтовой учетной записи или null, если не получилось получить настройки</returns>
        public MailServerAccountSettingsIMAP AutodetectIMAP(string login, string emailAddress, byte[] scrambledPassword, IAsyncProgressCallback progressCallBack)
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            _PasswordChanger.ScrambledPassword = scrambledPassword;

            return _AutodetectIMAP(login, emailAddress, _PasswordChanger.Password, progressCallBack);
        }

        /// <summary>
        /// Returns null as soon as either stage fails, so a caller never gets SMTP settings without
        /// IMAP ones; for example, if SMTP detection succeeds and IMAP detection returns null, the
        /// whole result is null.
        /// </summary>
        private MailServerAccountSettingsIMAP _AutodetectIMAP(string login, string emailAddress, string password, IAsyncProgressCallback progressCallBack)
        {
            String SMTPUserName;
            // Each supplier gets its own ProgressCallbackRetranslartor wrapping the caller's
            // callback; a null callback is passed on as null instead of being wrapped.
            var autodetectSmtpSupplier = new Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier.AutodetectSupplier(login, emailAddress, password, progressCallBack != null ? new ProgressCallbackRetranslartor(progressCallBack) : null);
            // TryToAutodetect signals failure with null and reports the login it settled on
            // through the out parameter.
            ServerConnectionSettings autodetectSmtpSettings = autodetectSmtpSupplier.TryToAutodetect(out SMTPUserName);
            if (autodetectSmtpSettings == null)
                return null;

            MailServerAccountSettingsIMAP smptSettings = new MailServerAccountSettingsIMAP();
            // Values are copied field by field into the SMTP block the new settings object already
            // holds, not by replacing that block.
            smptSettings.SMTPLogin = SMTPUserName;
            smptSettings.SMTP.Address = autodetectSmtpSettings.Address;
            smptSettings.SMTP.AuthenticationType = autodetectSmtpSettings.AuthenticationType;
            smptSettings.SMTP.ChannelCertificate = autodetectSmtpSettings.ChannelCertificate;
            smptSettings.SMTP.ChannelType = autodetectSmtpSettings.ChannelType;
            smptSettings.SMTP.Port = autodetectSmtpSettings.Port;
            smptSettings.SMTP.UseIPv6 = autodetectSmtpSettings.UseIPv6;

            var autodetectIMAPSupplier = new Dravodor.InternetMail.IMAP.Client.AutodetectSupplier.AutodetectSupplier(login, emailAddress, password, progressCallBack != null ? new ProgressCallbackRetranslartor(progressCallBack) : null);
            // The same out variable is reused, so after this call it holds the IMAP login; the
            // SMTP login was already copied above.
            ServerConnectionSettingsIMAP autodetectIMAPSettings = autodetectIMAPSupplier.TryToAutodetect(out SMTPUserName);
            if (autodetectIMAPSettings == null)
                return null;

            smptSettings.IMAPLogin = SMTPUserName;
            smptSettings.IMAP.Address = autodetectIMAPSettings.Address;
            smptSettings.IMAP.AuthenticationType = autodetectIMAPSettings.AuthenticationType;
            smptSettings.IMAP.Port = autodetectIMAPSettings.Port;
            smptSettings.IMAP.UseSSLConnection = autodetectIMAPSettings.UseSSLConnection;
            // IMAP results carry SSL and revocation flags in place of the channel type,
            // certificate and IPv6 fields copied for SMTP.
            smptSettings.IMAP.CheckCertificateRevocation = autodetectIMAPSettings.CheckCertificateRevocation;

            return smptSettings;
        }

        /// <summary>
        /// Same two-stage flow as the IMAP variant but with the POP3 supplier; a null from either
        /// stage makes the whole result null.
        /// </summary>
        private MailServerAccountSettings _Autodetect(string login, string emailAddress, string password, IAsyncProgressCallback progressCallBack)
        {
            String SMTPUserName;
            ServerConnectionSettings autodetectSmtpSettings = new Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier.AutodetectSupplier(login, emailAddress, password, progressCallBack != null ? new ProgressCallbackRetranslartor(progressCallBack) : null).TryToAutodetect(out SMTPUserName);
            if (autodetectSmtpSettings == null)
                return null;

            MailServerAccountSettings smptSettings = new MailServerAccountSettings();
            smptSettings.SMTPLogin = SMTPUserName;
            smptSettings.SMTP.Address = autodetectSmtpSettings.Address;
            smptSettings.SMTP.AuthenticationType = autodetectSmtpSettings.AuthenticationType;
            smptSettings.SMTP.ChannelCertificate = autodetectSmtpSettings.ChannelCertificate;
            smptSettings.SMTP.ChannelType = autodetectSmtpSettings.ChannelType;
            smptSettings.SMTP.Port = autodetectSmtpSettings.Port;
            smptSettings.SMTP.UseIPv6 = autodetectSmtpSettings.UseIPv6;

            // POP3 detection starts only after SMTP detection succeeded, so a failing SMTP probe
            // skips the POP3 probe entirely.
            ServerConnectionSettings autodetectPOP3Settings = new Dravodor.InternetMail.POP3.Client.AutodetectSupplier.AutodetectSupplier(login, emailAddress, password, progressCallBack != null ? new ProgressCallbackRetranslartor(progressCallBack) : null).TryToAutodetect(out SMTPUserName);
            if (autodetectPOP3Settings == null)
                return null;

            // SMTPUserName now holds the login reported by the POP3 supplier.
            smptSettings.POP3Login = SMTPUserName;
            smptSettings.POP3.Address = autodetectPOP3Settings.Address;
            smptSettings.POP3.AuthenticationType = autodetectPOP3Settings.AuthenticationType;
            smptSettings.POP3.ChannelCertificate = autodetectPOP3Settings.ChannelCertificate;
            smptSettings.POP3.ChannelType = autodetectPOP3Settings.ChannelType;
            smptSettings.POP3.Port = autodetectPOP3Settings.Port;
            smptSettings.POP3.UseIPv6 = autodetectPOP3Settings.UseIPv6;

            return smptSettings;
        }

        /// <summary>
        /// Тестировать почтовые настройки указанной почтовой учетной записи.
        /// </summary>
        /// <param name="login">Логин.</param>
        /// <param name="scrambledPassword">Перемешанный пароль почтового сервера.</param>
        /// <param name="settings">Настройки почтовой учетной записи.</param>
        /// <param name="progressCallBack">Колбек.</param>
        public void TestSettings(string login, byte[] scrambledPassword, MailServerAccountSettings settings, IProgressCallbackEx progressCallBack)
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            _PasswordChanger.ScrambledPassword = scrambledPassword;

            // The caller's settings object is changed in place: the one login and the password
            // read from the changer are written to both the SMTP and POP3 fields, replacing
            // whatever they held.
            settings.SMTPLogin = login;
            settings.SMTPPassword = _PasswordChanger.Password;
            settings.POP3Login = login;
            settings.POP3Password = _PasswordChanger.Password;

            // OID.Unspecified is passed because these settings come from the caller and not from a
            // stored account.
            _TestSettings(settings, progressCallBack, OID.Unspecified);
        }

        /// <summary>
        /// Checks fields in a fixed order and throws ArgumentException with a localized message at
        /// the first null or empty one, so settings missing both the mail address and the POP3
        /// address report only the mail address.
        /// </summary>
        private void _ValidateParameters(MailServerAccountSettings settings)
        {
            if (String.IsNullOrEmpty(settings.MailAddress))
                throw new ArgumentException(Resource.EmptyEmail);

            if (String.IsNullOrEmpty(settings.POP3.Address))
                throw new ArgumentException(Resource.EmptyPOP);

            if (String.IsNullOrEmpty(settings.SMTP.Address))
                throw new ArgumentException(Resource.EmptySMTP);

            if (String.IsNullOrEmpty(settings.SMTPLogin))
                throw new ArgumentException(Resource.EmptyLogin);

            if (String.IsNullOrEmpty(settings.SMTPPassword))
                throw new ArgumentException(Resource.EmptyPassword);

            if (String.IsNullOrEmpty(settings.POP3Login))
                throw new ArgumentException(Resource.EmptyLogin);

            if (String.IsNullOrEmpty(settings.POP3Password))
                throw new ArgumentException(Resource.EmptyPassword);
        }

        /// <summary>
        /// Same order of checks as _ValidateParameters, with the IMAP address, login and password
        /// in place of the POP3 ones.
        /// </summary>
        private void _ValidateParametersIMAP(MailServerAccountSettingsIMAP settings)
        {
            if (String.IsNullOrEmpty(settings.MailAddress))
                throw new ArgumentException(Resource.EmptyEmail);

            if (String.IsNullOrEmpty(settings.IMAP.Address))
                throw new ArgumentException(Resource.EmptyPOP);

            if (String.IsNullOrEmpty(settings.SMTP.Address))
                throw new ArgumentException(Resource.EmptySMTP);

            if (String.IsNullOrEmpty(settings.SMTPLogin))
                throw new ArgumentException(Resource.EmptyLogin);

            if (String.IsNullOrEmpty(settings.SMTPPassword))
                throw new ArgumentException(Resource.EmptyPassword);

            if (String.IsNullOrEmpty(settings.IMAPLogin))
                throw new ArgumentException(Resource.EmptyLogin);

            if (String.IsNullOrEmpty(settings.IMAPPassword))
                throw new ArgumentException(Resource.EmptyPassword);
        }

        /// <summary>
        /// Forwards trace output to the transport logger's error channel, passing null as the first
        /// argument.
        /// </summary>
        private void smtpClient_Trace(object sender, string format, params object[] param)
        {
            TransportLoggerFactory.Logger.WriteError(null, format, param);
        }

        /// <summary>
        /// Проверка настроек почтового сервера.
        /// </summary>
        /// <param name="accountOID">Id внешнего почтового сервера.</param>
        /// <param name="progressCallBack"></param>
        public void TestSettings(DS.OID accountOID, IProgressCallbackEx progressCallBack)
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            // Only the parent object OID of the account is requested; it identifies the owner
            // whose address cache is refreshed next.
            ObjectProperty[] properties = _ServerSession.Session.ObjectDataManager.GetProperties(accountOID, new TPropertyTag[] { PropertyTags.ParentObjectOID });
            // The cache is refreshed only when a property came back and it is the requested one;
            // otherwise the lookup below uses the cache as it stands.
            if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(PropertyTags.ParentObjectOID))
            {
                _ServerSession.UsersAddresses.UpdateUserAddressesCache(new DS.OID[] { properties[0].Value.GetoidVal() });
            }

            // The account is read through the user address cache, so the refresh above lets the
            // lookup see the account's current stored settings.
            ExternalMailServerAccountSettings settings = _ServerSession.UsersAddresses.GetExternalMailAccount(accountOID);
            // An unknown account OID yields null and is reported as a plain Exception, not an
            // ArgumentException.
            if (settings == null)
                throw new Exception(Resource.InvalidAccountOID);

            // Empty stored SMTP credentials fall back to the POP3 ones, so an account that stores
            // only POP3 credentials still passes validation.
            if (String.IsNullOrEmpty(settings.SMTPLogin))
                settings.SMTPLogin = settings.POP3Login;
            if (String.IsNullOrEmpty(settings.SMTPPassword))
                settings.SMTPPassword = settings.POP3Password;

            // The real account OID is passed on, unlike the overload that takes explicit settings.
            _TestSettings(settings, progressCallBack, accountOID);
        }

        /// <summary>
        /// Тестировать IMAP почтовые настройки указанной почтовой учетной записи.
        /// </summary>
        /// <param name="login">Логин.</param>
        /// <param name="scrambledPassword">Перемешанный пароль почтового сервера.</param>
        /// <param name="settings">Настройки почтовой учетной записи.</param>
        /// <param name="progressCallBack">Колбек.</param>
        public void TestSettingsIMAP(string login, byte[] scrambledPassword, MailServerAccountSettingsIMAP settings, IProgressCallbackEx progressCallBack)
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            _PasswordChanger.ScrambledPassword = scrambledPassword;

            settings.SMTPLogin = login;
            settings.SMTPPassword = _PasswordChanger.Password;
            settings.IMAPLogin = login;
            settings.IMAPPassword = _PasswordChanger.Password;

            _TestSettingsIMAP(settings, progressCallBack, OID.Unspecified);
        }

        /// <summary>
        /// Проверка IMAP настроек почтового сервера.
        /// </summary>
        /// <param name="accountOID">Id внешнего почтового сервера.</param>
        /// <param name="progressCallBack"></param>
        public void TestSettingsIMAP(DS.OID accountOID, IProgressCallbackEx progressCallBack)
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

            ObjectProperty[] properties = _ServerSession.Session.ObjectDataManager.GetProperties(accountOID, new TPropertyTag[] { PropertyTags.ParentObjectOID });
            if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(PropertyTags.ParentObjectOID))
            {
                _ServerSession.UsersAddresses.UpdateUserAddressesCache(new DS.OID[] { properties[0].Value.GetoidVal() });
            }

            ExternalMailServerAccountSettingsIMAP settings = _ServerSession.UsersAddresses.GetExternalMailAccountIMAP(accountOID);
            if (settings == null)
                throw new Exception(Resource.InvalidAccountOID);

            // IMAP credentials stand in for empty SMTP ones, as the POP3 credentials do in the
            // POP3 overload.
            if (String.IsNullOrEmpty(settings.SMTPLogin))
                settings.SMTPLogin = settings.IMAPLogin;
            if (String.IsNullOrEmpty(settings.SMTPPassword))
                settings.SMTPPassword = settings.IMAPPassword;

            _TestSettingsIMAP(settings, progressCallBack, accountOID);
        }

        /// <summary>
        /// Sends a test message from the mailbox address to itself over SMTP and counts the test as
        /// passed only if a new message with the same unique subject appears in the IMAP box within
        /// five polls; otherwise, or on any connection or validation error, it throws.
        /// </summary>
        private void _TestSettingsIMAP(MailServerAccountSettingsIMAP settings, IProgressCallbackEx progressCallBack, DS.OID accountOID)
        {
            Boolean testCompletedOk = false;

            // A new GUID on each call makes the subject unique, so messages left behind by earlier
            // tests cannot satisfy this one.
            String messID = Guid.NewGuid().ToString();
            String testMessageSubj = "Test message #" + messID + "#";

            // Validation runs before any network activity, so incomplete settings fail without
            // connecting to anything.
            _ValidateParametersIMAP(settings);

            using (MailMessage testMess = new MailMessage(settings.MailAddress, settings.MailAddress, testMessageSubj, "Test message"))
            {
                using (TemporaryStorageService messStream = new TemporaryStorageService())
                {
                    // The message is serialized once into temporary storage; the stream is rewound
                    // later, before the SMTP client reads it.
                    testMess.SaveTo(messStream);

                    // A separate settings object is built for the IMAP client from the caller's
                    // values; the login is set on the next line because the template helper takes
                    // none.
                    ExternalMailServerAccountSettingsIMAP settingsIMAP = _GetIMAPAccountTemplateSimple(settings.IMAP.Address, settings.MailAddress, settings.IMAPPassword, settings.IMAP.UseSSLConnection, settings.IMAP.Port, settings.IMAP.CheckCertificateRevocation);
                    settingsIMAP.IMAPLogin = settings.IMAPLogin;
                    
                    IMAPClient imapClient = new IMAPClient(settingsIMAP);
                    try
                    {
                    imapClient.Connect(settingsIMAP.IMAP.Address, settingsIMAP.IMAP.Port, settingsIMAP.IMAP.UseSSLConnection, settingsIMAP.IMAP.CheckCertificateRevocation);
                    
                    // A failed connect is reported through LastError and not an exception, so a
                    // non-empty value is turned into one here; the finally block still
                    // disconnects.
                    if (!String.IsNullOrEmpty(imapClient.LastError))
                        throw new Exception(imapClient.LastError);

                    Dictionary<string, IMAPMessage> startSet = new Dictionary<string, IMAPMessage>();

                    // Records the UIDs present before sending, so anything absent from this set
                    // later counts as new; Dictionary.Add throws if the server lists the same UID
                    // twice.
                    if (imapClient.MessagesOnServer != null)
                    {
                        foreach (var item in imapClient.MessagesOnServer)
                        {
                            startSet.Add(item.MessageUIDL, item);
                        }
                    }

                    // Only address, authentication type and credentials are filled for SMTP; port
                    // and channel type are passed straight to OpenSession below.
                    MailServerAccountSettings SMTPsettings = new MailServerAccountSettings();
                    SMTPsettings.MailAddress = settings.MailAddress;
                    SMTPsettings.SMTP.Address = settings.SMTP.Address;
                    SMTPsettings.SMTP.AuthenticationType = settings.SMTP.AuthenticationType;
                    SMTPsettings.SMTPLogin = settings.SMTPLogin;
                    SMTPsettings.SMTPPassword = settings.SMTPPassword;

                    // Rewinds to the start because the stream was just written and the SMTP
                    // callback reads the message from it.
                    messStream.Seek(0, System.IO.SeekOrigin.Begin);

                    using (SmtpClient _SmtpClient = new SmtpClient(new SmtpExternalAccountClientCallback(settings.SMTP.Address, settings.MailAddress, new String[] { settings.MailAddress }, messStream, SMTPsettings)))
                    {
                        // A Secure channel type selects the SSL wrapper; any other value opens the
                        // connection with no wrapper.
                        _SmtpClient.OpenSession(settings.SMTP.Address, settings.SMTP.Port, settings.SMTP.ChannelType == ChannelType.Secure ? TcpConnectionWrapper.Ssl : TcpConnectionWrapper.None);
                        // Blocks until the SMTP session ends, so polling starts only after sending
                        // has finished.
                        _SmtpClient.WaitForSessions();
                    }

                    // Up to five polls with a five-second pause before each: a missing message
                    // fails after about 25 seconds of waiting, and one found on the second poll
                    // ends the test after about 10. The flag is checked at the top because the
                    // inner break leaves only the download loop.
                    for (int i = 0; i != 5; i++)
                    {
                        if (testCompletedOk == true)
                            break;

                        Thread.Sleep(5000);

                        // Disconnect and Connect are repeated so that MessagesOnServer is read
                        // from a new connection on each poll.
                        imapClient.Disconnect();

                        imapClient.Connect(settingsIMAP.IMAP.Address, settingsIMAP.IMAP.Port, settingsIMAP.IMAP.UseSSLConnection, settingsIMAP.IMAP.CheckCertificateRevocation);

                        List<IMAPMessage> downloadMessages = new List<IMAPMessage>();

                        if (imapClient.MessagesOnServer != null)
                        {
                            foreach (var item in imapClient.MessagesOnServer)
                            {
                                // Only UIDs absent from the pre-send set are downloaded, so mail
                                // that was already there is never fetched.
                                if (!startSet.ContainsKey(item.MessageUIDL))
                                {
                                    downloadMessages.Add(item);
                                }
                            }
                        }

                        if (downloadMessages.Count > 0)
                        {
                            for (int j = 0; j < downloadMessages.Count; j++)
                            {
                                using (TemporaryStorageService messStream1 = MemoryOrFileTemporaryStorageService.CreateStream())
                                {
                                    // A null or empty download is skipped and the next new message
                                    // is tried.
                                    Byte[] bytes = imapClient.GetMailMessage(downloadMessages[j].MessageUIDL);
                                    if ((bytes == null) || (bytes.Length == 0))
                                        continue;

                                    messStream1.Write(bytes, 0, bytes.Length);
                                    messStream1.Position = 0;

                                    MailMessageStreamLoader messLoader = new MailMessageStreamLoader(messStream1);

                                    // A message with load errors is saved to the bad-messages
                                    // folder and logged; the loader may still yield a message, so
                                    // the subject check below can run anyway.
                                    if ((messLoader.LoadExceptions != null) && (messLoader.LoadExceptions.Any()))
                                    {
                                        TransportLoggerFactory.Logger.WriteError(null, String.Format("Message not loaded and stored in folder '{0}'. Reason: '{1}'", messLoader.SaveToFile(_ServerSession.PathHelper.BadMessagesPath), messLoader.LoadExceptionsStringRepresentation));
                                    }

                                    if (messLoader.Message != null)
                                    {
                                        using (MailMessage xMessage = messLoader.Message)
                                        {
                                            // Contains is used instead of equality, so extra text
                                            // around the test subject still matches.
                                            if ((!String.IsNullOrEmpty(xMessage.Subject)) && (xMessage.Subject.Contains(testMessageSubj)))
                                            {
                                                testCompletedOk = true;
                                                // Leaves only the download loop; the outer loop
                                                // stops at its next flag check.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    }
                    finally
                    {
                        // Runs on every exit path, including exceptions from connecting, sending
                        // or downloading, so the IMAP connection is closed before any exception
                        // propagates.
                        imapClient.Disconnect();
                    }
                }
            }

            // Reached only when nothing was thrown; the GUID is appended so the missing message
            // can be identified on the server.
            if (testCompletedOk == false)
                throw new Exception(Resource.AbsentMessageOnServer + messID);
        }

        /// <summary>
        /// Fills password, mail address and connection values only; IMAPLogin stays unset and is
        /// assigned by the caller.
        /// </summary>
        private ExternalMailServerAccountSettingsIMAP _GetIMAPAccountTemplateSimple(String url, String emailAddress, String password, Boolean useSSLConection, Int32 port, Boolean checkCertificateRevocation)
        {
            // The nested IMAP initializer has no new, so it sets properties on the IMAP object the
            // settings already hold instead of assigning a new one.
            return new ExternalMailServerAccountSettingsIMAP
            {
                IMAPPassword = password,
                MailAddress = emailAddress,
                IMAP =
                {
                    Address = url,
                    UseSSLConnection = useSSLConection,
                    Port = port,
                    CheckCertificateRevocation = checkCertificateRevocation
                },
            };
        }

        /// <summary>
        /// Returning null gives this remoting object an unlimited lease, so lease expiry does not
        /// end it while clients still hold a proxy.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
