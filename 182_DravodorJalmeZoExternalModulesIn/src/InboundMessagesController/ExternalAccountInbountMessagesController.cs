/*
 * Polls the external POP3 and IMAP mailboxes of users on a timer and hands each new message to the
 * server's inbound reception. A one-shot timer fires every five seconds and adds up the elapsed
 * time; once the check interval is reached it runs a full pass over all enabled accounts. Accounts
 * are grouped by server address, and each group is worked through one account at a time while
 * groups run side by side. POP3 accounts continue through an asynchronous callback, and IMAP
 * accounts continue inside a background task. Two dictionaries mark which accounts are being
 * checked, so that overlapping passes or on-demand checks skip a mailbox already in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Notification;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses;
using Dravodor.InternetMail.IMAP.Client;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InboundMessagesController
{
    internal class ExternalAccountInbountMessagesController
    {
        /// <summary>
        /// Guards the timer object and the check interval, so that arming, disarming and reading
        /// the interval do not race with Start, Stop or the CheckInterval setter.
        /// </summary>
        private object _LockRoot = new object();
        /// <summary>
        /// Marks POP3 accounts whose check is in progress, with the time each check was claimed. It
        /// is read and changed only under a lock on itself, and the lookup uses whatever equality
        /// the settings type defines.
        /// </summary>
        private Dictionary<ExternalMailServerAccountSettings, DateTime>
            _CheckedExternalMailServerAccountSettings = new Dictionary<ExternalMailServerAccountSettings, DateTime>();

        /// <summary>
        /// Does the same job for IMAP accounts. An entry is added when a check is claimed and
        /// removed when the background task for that account ends.
        /// </summary>
        private Dictionary<ExternalMailServerAccountSettingsIMAP, DateTime>
            _CheckedExternalMailServerAccountSettingsIMAP = new Dictionary<ExternalMailServerAccountSettingsIMAP, DateTime>();
        
        /// <summary>
        /// Holds, per user, the time of a connection failure that has not yet been reported. Keys
        /// are compared with the OID equality comparer rather than by reference.
        /// </summary>
        private Dictionary<DS.OID, DateTime>
            _UsersErrorsCountList = new Dictionary<DS.OID, DateTime>((IEqualityComparer<DS.OID>)Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// This is the period of each one-shot timer tick. The check interval is reached by adding
        /// up these ticks, not by setting the timer to the interval itself.
        /// </summary>
        private const int _TIMER_INTERVAL_SECONDS = 5;
        private const int _DEFAULT_INTERVAL_MINUTES = 10;
        /// <summary>
        /// A claim in the in-flight dictionaries older than this many minutes is treated as stale
        /// and taken over by the next check.
        /// </summary>
        private const int _ELAPSED_ACCOUNT_CHECKING_MINUTES = 120;

        /// <summary>
        /// Seconds counted since the last full pass. Only the timer callback changes it, and the
        /// timer is re-armed only after the callback finishes, so ticks of one timer do not
        /// overlap.
        /// </summary>
        private int _PassedTimeSeconds = 0;
        private TimeSpan _TimerMicroSpan;
        private System.Threading.Timer _Timer;
        private TimeSpan _CheckInterval;
        
        /// <summary>
        /// Ôëàã îçíà÷àþùèé çàïðîøåí îáðàáîòêó çàäà÷, êîòîðûå îæèäàþò ñâîåé î÷åðåäè.
        /// </summary>
        private volatile bool _ForcedTaskProcessingRequested = false;
        /// <summary>
        /// Once set by Stop, the callback does no work and the timer is not re-armed.
        /// </summary>
        private volatile bool _ControllerStopped = false;
        public ServerSession ServerSession { get; private set; }

        /// <summary>
        /// The interval starts at ten minutes. The registry of downloaded message IDs is built from
        /// the session and is owned by this controller for its whole life.
        /// </summary>
        public ExternalAccountInbountMessagesController(ServerSession serverSession)
        {
            _CheckInterval = new TimeSpan(0, _DEFAULT_INTERVAL_MINUTES, 0);
            _TimerMicroSpan = new TimeSpan(0, 0, _TIMER_INTERVAL_SECONDS);
            this.ServerSession = serverSession;
            this.DownloadedMessagesRegistry = new DownloadedMessagesRegistry(serverSession.Session);
        }
        
        /// <summary>
        /// Çàïóñò ïî òàéìåðó
        /// </summary>
        private void _StartTimer()
        {
            // The stop flag is checked under the same lock that Stop's disarm takes. Because of
            // this, a callback that ends after Stop cannot re-arm the timer.
            lock (_LockRoot)
            {
                if (_ControllerStopped)
                {
                    return;
                }
                // The timer may still be null when Start has not been called. The infinite period
                // makes each arming fire only once.
                if (_Timer != null)
                {
                    // çàïóñòèì òàéìåð â latest time, äî ñëåä. ñîáûòèÿ òàéìåðà
                    _Timer.Change(_TimerMicroSpan, TimeSpan.FromTicks(-1));
                }
            }
        }

        /// <summary>
        /// Passing -1 for both due time and period disables the timer without disposing it, so
        /// _StartTimer can arm it again later.
        /// </summary>
        private void _StopTimer()
        {
            lock (_LockRoot)
            {
                if (_Timer != null)
                {
                    _Timer.Change(-1, -1);
                }
            }
        }

        /// <summary>
        /// Each tick disarms the timer, does its work, and re-arms the timer in the finally block.
        /// The next tick is therefore five seconds after this one finishes, however long the pass
        /// took.
        /// </summary>
        private void _TimerCallback(Object state)
        {
            try
            {
                _StopTimer();

                try
                {
                    if (_ControllerStopped)
                    {
                        return;
                    }

                    // With the default ten minutes this needs 120 ticks. The first tick comes 30
                    // seconds after Start and each later tick about 5 seconds after the previous
                    // one ends, so the first pass runs roughly 625 seconds after Start, plus any
                    // processing time.
                    _PassedTimeSeconds += _TIMER_INTERVAL_SECONDS;


                    // A forced request skips the wait for the interval. Both the request and the
                    // counter are cleared before the pass, so the next pass waits a full interval
                    // again.
                    if (!_ForcedTaskProcessingRequested)
                    {
                        if (_PassedTimeSeconds < this.CheckInterval.TotalSeconds)
                        {
                            return;
                        }
                    }

                    _ForcedTaskProcessingRequested = false;
                    _PassedTimeSeconds = 0;

                    _CheckAllAccounts();

                }
                catch (System.Exception ee)
                {
                    // Errors from a pass are logged here and do not stop the timer, because the
                    // finally block still re-arms it.
                    TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._TimerCallback e= " + ee.ToString());
                }
                finally
                {
                    _StartTimer();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Only errors from disarming, re-arming or logging reach these outer handlers,
                // since the inner catch takes all others. A thread abort and any other such error
                // are passed on, while an interrupt is swallowed.
                throw;
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                // Working method has been cancelled. It is normal behaviour
            }
            catch (System.Exception ee)
            {
                TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._TimerCallback ex1= " + ee.ToString());
                throw;
            }
        }

        /// <summary>
        /// Æóðíàë ñêà÷àííûõ ñîîáùåíèé
        /// </summary>
        internal DownloadedMessagesRegistry DownloadedMessagesRegistry
        {
            get;
            private set;
        }

        /// <summary>
        /// A new timer is created on each call and the stop flag is cleared. The first tick comes
        /// after 30 seconds and, like later ticks, fires once until it is re-armed.
        /// </summary>
        public void Start()
        {
            _ControllerStopped = false;
            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController.Start (timer start)");
            _Timer = new System.Threading.Timer(_TimerCallback, null, TimeSpan.FromSeconds(30), TimeSpan.FromTicks(-1));
        }
        /// <summary>
        /// The flag is set before the timer is disarmed, so a callback already running sees it and
        /// does not re-arm the timer.
        /// </summary>
        public void Stop()
        {
            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController.Stop (timer stop)");
            _ControllerStopped = true;
            _StopTimer();
        }

        /// <summary>
        /// Logs which POP3 accounts are still marked as in progress, then groups the enabled POP3
        /// and IMAP accounts by server address. Each group is started as its own chain of checks.
        /// IMAP groups are started after every POP3 group has been started, though not necessarily
        /// after they have finished.
        /// </summary>
        private void _CheckAllAccounts()
        {
            string _CheckedExternalMailServerAccountSettingsInfo = null;
            try
            {
                // The snapshot is built under the lock so that checks finishing at the same time
                // cannot change the dictionary during the loop.
                lock (_CheckedExternalMailServerAccountSettings)
                {
                    if (_CheckedExternalMailServerAccountSettings.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine();
                        foreach (KeyValuePair<ExternalMailServerAccountSettings, DateTime> ii in _CheckedExternalMailServerAccountSettings)
                        {
                            ExternalMailServerAccountSettings key = ii.Key;
                            DateTime value = ii.Value;
                            string line = string.Format(
                                "{0} ({1}): {2}",
                                key.MailAddress,
                                key.AccountID,
                                value
                                );
                            sb.AppendLine(line);
                        }
                        _CheckedExternalMailServerAccountSettingsInfo = sb.ToString();
                    }
                }
            }
            catch (System.Exception eeg)
            {
                // If building the snapshot fails, the exception text is logged in its place, so
                // the pass still goes on.
                _CheckedExternalMailServerAccountSettingsInfo = eeg.ToString();
            }

            TransportLoggerFactory.Logger.WriteInformation(null, string.Empty);
            TransportLoggerFactory.Logger.WriteInformation(null, string.Empty);
            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts (v.2)");
            if (_CheckedExternalMailServerAccountSettingsInfo != null)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts._CheckedExternalMailServerAccountSettings state: " + _CheckedExternalMailServerAccountSettingsInfo);
            }

            var accounts = this.ServerSession.UsersAddresses.ExternalMailAccounts;

            if (accounts != null && accounts.Length > 0)
            {
                try
                {
                    // Each list in this dictionary becomes the work queue of one chain.
                    // _CheckServerAccounts removes items from it as it goes, so the list must not
                    // be shared or reused elsewhere.
                    Dictionary<string, List<ExternalMailServerAccountSettings>> dSenders = new Dictionary<string, List<ExternalMailServerAccountSettings>>();
                    foreach (ExternalMailServerAccountSettings account in accounts)
                    {
                        if (account.DisableAccount)
                        {
                            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController - account disabled: " + account.AccountName + " (" + account.AccountID + ")");
                            continue;
                        }

                        // An account with no POP3 settings or no address is grouped under the
                        // empty string. Later, _CheckServerAccounts releases such an account and
                        // skips it.
                        string popAddress = account.POP3 != null ? account.POP3.Address ?? string.Empty : string.Empty;
                        List<ExternalMailServerAccountSettings> list;
                        if (!dSenders.TryGetValue(popAddress, out list))
                        {
                            list = new List<ExternalMailServerAccountSettings>();
                            dSenders[popAddress] = list;
                        }
                        list.Add(account);
                    }

                    foreach (KeyValuePair<string, List<ExternalMailServerAccountSettings>> kvp in dSenders)
                    {
                        List<ExternalMailServerAccountSettings> accountsToCheck = kvp.Value;

                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts - for {0}", kvp.Key);
                        foreach (ExternalMailServerAccountSettings account in accountsToCheck)
                        {
                            TransportLoggerFactory.Logger.WriteInformation(null, "{0} ({1})", account.MailAddress, account.AccountID);
                        }

                        TransportLoggerFactory.Logger.WriteInformation(null, "_CheckAllAccounts - call _CheckServerAccounts");
                        // This returns once the first account of the group has been started. The
                        // rest of the group runs from OnCheckMailComplete, so groups on different
                        // servers do not wait for each other.
                        _CheckServerAccounts(accountsToCheck, false);
                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts - _CheckServerAccounts for {0} done", kvp.Key);
                    }
                }
                catch (Exception ex)
                {
                    TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._CheckAllAccounts ex=" + ex.ToString());
                }
            }

            var accountsIMAP = this.ServerSession.UsersAddresses.ExternalMailIMAPAccounts;

            if (accountsIMAP != null && accountsIMAP.Length > 0)
            {
                try
                {
                    Dictionary<string, List<ExternalMailServerAccountSettingsIMAP>> dSenders = new Dictionary<string, List<ExternalMailServerAccountSettingsIMAP>>();
                    foreach (ExternalMailServerAccountSettingsIMAP account in accountsIMAP)
                    {
                        if (account.DisableAccount)
                        {
                            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController account disabled: " + account.AccountName + " (" + account.AccountID + ")");
                            continue;
                        }

                        // The grouping key is the IMAP address. An account without IMAP settings
                        // or without an address falls into the empty-string group and is skipped
                        // later.
                        string popAddress = account.IMAP != null ? account.IMAP.Address ?? string.Empty : string.Empty;
                        List<ExternalMailServerAccountSettingsIMAP> list;
                        if (!dSenders.TryGetValue(popAddress, out list))
                        {
                            list = new List<ExternalMailServerAccountSettingsIMAP>();
                            dSenders[popAddress] = list;
                        }
                        list.Add(account);
                    }

                    foreach (KeyValuePair<string, List<ExternalMailServerAccountSettingsIMAP>> kvp in dSenders)
                    {
                        List<ExternalMailServerAccountSettingsIMAP> accountsToCheck = kvp.Value;

                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts - for {0}", kvp.Key);
                        foreach (ExternalMailServerAccountSettingsIMAP account in accountsToCheck)
                        {
                            TransportLoggerFactory.Logger.WriteInformation(null, "{0} ({1})", account.MailAddress, account.AccountID);
                        }

                        TransportLoggerFactory.Logger.WriteInformation(null, "_CheckAllAccounts - call _CheckServerAccounts");
                        // Only the first IMAP account of the group is started on the calling
                        // thread. The rest are continued inside the background task of each
                        // account before it.
                        _CheckServerIMAPAccounts(accountsToCheck, false);
                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts - _CheckServerAccounts for {0} done", kvp.Key);
                    }
                }
                catch (Exception ex)
                {
                    TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._CheckAllAccounts ex=" + ex.ToString());
                }
            }

            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckAllAccounts done" + Environment.NewLine);
        }

        /// <summary>
        /// Êîíòðîëèðóåì íåñêîëüêî àêêàóíòîâ ñ îäíèì èìåíåì ñåðâåðà
        /// </summary>
        /// <param name="list">Ñïèñîê ïî÷òîâûõ ìåéëáîêñîâ ñ îäíèì èìåíåì</param>
        /// <param name="reciveAllMessages">Ïðèíèìàòü âñå ñîîáùåíèÿ íåçàâèñèìî îò ðåæèìà âðåìåííîãî èíòåðâàëà ïðîâåðêè</param>
        private void _CheckServerIMAPAccounts(List<ExternalMailServerAccountSettingsIMAP> list, bool reciveAllMessages)
        {
            // Takes one account off the front of the list, claims it, and checks it on a
            // background task. The list is consumed in place and is empty when the chain ends. An
            // empty list ends the chain.
            if (list.Count == 0)
            {
                return;
            }

            ExternalMailServerAccountSettingsIMAP account = list[0];
            list.RemoveAt(0);

            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerIMAPAccounts account:{0} ({1}), list has {2} items",
                account.MailAddress,
                account.AccountID,
                list.Count);

            bool alreadyChecking = false;

            // The claim is an entry with the current time. If another pass or an on-demand check
            // already holds the account, this call skips it and moves on to the next one.
            lock (_CheckedExternalMailServerAccountSettingsIMAP)
            {
                DateTime dt;
                alreadyChecking = _CheckedExternalMailServerAccountSettingsIMAP.TryGetValue(account, out dt);
                if (!alreadyChecking)
                {
                    _CheckedExternalMailServerAccountSettingsIMAP.Add(account, DateTime.Now);
                }
                else
                {
                    // For example, a claim made at 10:00 is honoured until 11:59, and a check at
                    // 12:00 or later removes it and takes the account over.
                    if ((DateTime.Now - dt).TotalMinutes >= _ELAPSED_ACCOUNT_CHECKING_MINUTES)
                    {
                        _CheckedExternalMailServerAccountSettingsIMAP.Remove(account);
                        alreadyChecking = false;
                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerIMAPAccounts account:{0} ({1}) checking started too long {2}, removed from _CheckedExternalMailServerAccountSettingsIMAP",
                            account.MailAddress,
                            account.AccountID,
                            dt);
                    }

                }
            }

            if (alreadyChecking)
            {
                //checking of the mail box
                TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerIMAPAccounts account:{0} ({1}) alreadyChecking - call _CheckServerIMAPAccounts and exit",
                    account.MailAddress,
                    account.AccountID);
                // Skipping goes to the next account synchronously, on this thread, rather than
                // through a task.
                _CheckServerIMAPAccounts(list, reciveAllMessages);
                return;
            }

            // Without a usable address and port, the account's entry is dropped so that the next
            // round looks at it again. The rest of this list is continued from here.
            if (account.IMAP == null || string.IsNullOrEmpty(account.IMAP.Address) || account.IMAP.Port <= 0)
            {
                lock (_CheckedExternalMailServerAccountSettingsIMAP)
                {
                    _CheckedExternalMailServerAccountSettingsIMAP.Remove(account);
                }
                _CheckServerIMAPAccounts(list, reciveAllMessages);
                return;
            }

            // All network work runs on a pool task, so the timer thread is not held by the IMAP
            // connection. The rest of the list is continued at the end of this task.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                IMAPClient client = null;
                try
                {
                // A fresh settings object is built for the client with the account's login added,
                // so the client never gets the shared account object.
                var imapSettings = _GetIMAPAccountTemplateSimple(account.IMAP.Address, account.MailAddress, account.IMAPPassword, account.IMAP.UseSSLConnection,
                    account.IMAP.Port, account.IMAP.CheckCertificateRevocation);
                imapSettings.IMAPLogin = account.IMAPLogin;

                client = new IMAPClient(imapSettings);
                client.Connect(imapSettings.IMAP.Address, imapSettings.IMAP.Port, imapSettings.IMAP.UseSSLConnection, imapSettings.IMAP.CheckCertificateRevocation);

                // Messages are keyed by UIDL. A UIDL that appears twice makes Add throw, and the
                // check of this account then ends early.
                Dictionary<string, Dravodor.InternetMail.IMAP.Client.IMAPMessage> onlineMessages = new Dictionary<string, Dravodor.InternetMail.IMAP.Client.IMAPMessage>();
                if (client.MessagesOnServer != null)
                {
                    foreach (var item in client.MessagesOnServer)
                    {
                        onlineMessages.Add(item.MessageUIDL, item);
                    }
                }

                if (onlineMessages.Count > 0)
                {
                    // The returned flags are read by position, in step with the dictionary's
                    // enumeration below. So they depend on GetKeyArray giving the keys in that
                    // same order.
                    bool[] received = DownloadedMessagesRegistry.IsMessagesDonwloaded(OID.FromString(account.AccountID), Sets.GetKeyArray<string, Dravodor.InternetMail.IMAP.Client.IMAPMessage>(onlineMessages));

                    int rcvPos = 0;

                    // A limit of zero means no limit. With 15 messages online and a limit of 10,
                    // skipItemsCount is 5, and the first 5 positions are passed over, whether they
                    // were downloaded or not.
                    int skipItemsCount = 0;
                    if (account.MaximumMessagesCountToDownload != 0 && onlineMessages.Count > account.MaximumMessagesCountToDownload)
                    {
                        skipItemsCount = onlineMessages.Count - account.MaximumMessagesCountToDownload;
                    }

                    List<Dravodor.InternetMail.IMAP.Client.IMAPMessage> toRetrive = new List<Dravodor.InternetMail.IMAP.Client.IMAPMessage>();
                    foreach (var item in onlineMessages)
                    {
                        if (!received[rcvPos++])
                        {
                            // rcvPos has already been incremented, so it is the 1-based position.
                            // With skipItemsCount 5, positions 1 to 5 fail the test and position 6
                            // onward pass.
                            if (skipItemsCount == 0 || skipItemsCount < rcvPos)
                            {
                                // Only the UIDL of each entry is used to fetch the message below.
                                // The deletion flag is copied from the account setting.
                                var templateMessage = new Dravodor.InternetMail.IMAP.Client.IMAPMessage()
                                {
                                    MarkedForDelete = account.AllowMessageDeletionViaIMAP,
                                    MessageUIDL = item.Value.MessageUIDL
                                };

                                toRetrive.Add(templateMessage);
                            }
                        }
                    }

                    if (toRetrive.Count > 0)
                    {
                        for (int i = 0; i < toRetrive.Count; i++)
                        {
                            Dravodor.TemplateLibrary.TemporaryStorageService stream = null;
                            try
                            {
                                stream = Dravodor.TemplateLibrary.IO.MemoryOrFileTemporaryStorageService.CreateStream();
                                // The message is fetched by UIDL and copied into a temporary
                                // stream that the loader reads from position zero.
                                byte[] ms = client.GetMailMessage(toRetrive[i].MessageUIDL);

                                // An empty or missing body is skipped without being recorded as
                                // downloaded, so the next pass tries it again.
                                if (ms == null || ms.Length == 0)
                                {
                                    continue;
                                }

                                stream.Write(ms, 0, ms.Length);
                                stream.Position = 0;
                                MailMessageStreamLoader mailMessageStreamLoader = new MailMessageStreamLoader(stream);

                                // Parse errors are logged with the path of a saved copy, but the
                                // message is still delivered if the loader produced one.
                                if (mailMessageStreamLoader.LoadExceptions != null && mailMessageStreamLoader.LoadExceptions.Any())
                                {
                                    TransportLoggerFactory.Logger.WriteError(null, string.Format("Error in retriving message. Message stored in {0}. Reason: {1}",
                                        mailMessageStreamLoader.SaveToFile(ServerSession.PathHelper.BadMessagesPath),
                                        mailMessageStreamLoader.LoadExceptionsStringRepresentation));
                                }

                                if (mailMessageStreamLoader.Message == null)
                                {
                                    // This exception leaves the loop, so the remaining messages of
                                    // this account wait for the next pass. The account is still
                                    // released in the finally block.
                                    throw new ArgumentNullException("mailMessageStreamLoader.Message is null");
                                }

                                using (var message = mailMessageStreamLoader.Message)
                                {
                                    DS.OID userOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(account.UserID);
                                    Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 recipientAddress = ServerSession.UsersAddresses.GetExternalAddressDescriptionByAddress(account.MailAddress);

                                    InboundMessageInformation information = new InboundMessageInformation()
                                    {
                                        RecipientAddress = recipientAddress,
                                        Message = message
                                    };

                                    // The From address is used first, and Sender only when From is
                                    // missing. If both are missing, SenderAddress stays unset.
                                    if (message.From != null)
                                    {
                                        information.SenderAddress = message.From.Address;
                                    }
                                    else if (message.Sender != null)
                                    {
                                        information.SenderAddress = message.Sender.Address;
                                    }

                                    // Reception runs in a cloned session that acts as the
                                    // account's user. Disposing the clone at the end of the block
                                    // releases it.
                                    using (Dravodor.JalmeZo.ApplicationServer.ISession currentClone = ServerSession.Session.Clone())
                                    {
                                        currentClone.AccessControlManager.RoleManager.BeginActAs(userOID);

                                        var tranportSupplier = ServerSession.GetInterface((FD.IUserSession)currentClone, "Dravodor.JalmeZo.InternetMail.TransportSupplier") as IProvidersSupplier;

                                        // The message goes to the first provider of the transport
                                        // supplier that the session returns.
                                        currentClone.MessagingManager.StartInboundMessageReception(tranportSupplier.Providers[0], information);
                                    }


                                    // The UIDL is recorded only after reception has started. A
                                    // message that fails earlier is offered again on the next
                                    // pass.
                                    this.DownloadedMessagesRegistry.UpdateDonwloadedMessageIDs(OID.FromString(account.AccountID),
                                        new string[] { toRetrive[i].MessageUIDL });
                                }
                            }
                            finally
                            {
                                if (stream != null)
                                {
                                    stream.Dispose();
                                    stream = null;
                                }
                            }
                        }
                    }
                }

                // The field is cleared after a clean disconnect, so the finally block disconnects
                // again only when an error cut the work short.
                client.Disconnect();
                client = null;
                }
                catch (Exception exc)
                {
                    // Any failure ends the work on this account for the current pass. The chain
                    // still goes on to the next account below.
                    TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._CheckServerIMAPAccounts ex=" + exc.ToString());
                }
                finally
                {
                    if (client != null)
                    {
                        try
                        {
                            client.Disconnect();
                        }
                        catch (Exception exc)
                        {
                            TransportLoggerFactory.Logger.WriteError(null, "ExternalAccountInbountMessagesController._CheckServerIMAPAccounts disconnect ex=" + exc.ToString());
                        }
                    }

                    // The entry is removed under the lock that the claiming code uses.
                    lock (_CheckedExternalMailServerAccountSettingsIMAP)
                    {
                        _CheckedExternalMailServerAccountSettingsIMAP.Remove(account);
                    }
                }

                // This runs after the claim is released, so the next account of the group is
                // checked only after this one has finished or failed.
                _CheckServerIMAPAccounts(list, reciveAllMessages);
            });
        }

        /// <summary>
        /// Builds a settings object with only the connection fields and the password set. The
        /// nested initializer fills the IMAP object already created by the settings type rather
        /// than making a new one.
        /// </summary>
        private ExternalMailServerAccountSettingsIMAP _GetIMAPAccountTemplateSimple(string url, string emailAddress, string password, 
            bool useSSLConection, int port, bool checkCertificateRevocation)
        {
            return new ExternalMailServerAccountSettingsIMAP()
            {
                IMAPPassword = password,
                MailAddress = emailAddress,
                IMAP =
                        {
                            Address = url,
                            UseSSLConnection = useSSLConection,
                            Port = port,
                            CheckCertificateRevocation = checkCertificateRevocation
                        }
            };
        }
        /// <summary>
        /// Êîíòðîëèðóåì íåñêîëüêî àêêàóíòîâ ñ îäíèì èìåíåì ñåðâåðà
        /// </summary>
        /// <param name="list">Ñïèñîê ïî÷òîâûõ ìåéëáîêñîâ ñ îäíèì èìåíåì</param>
        /// <param name="reciveAllMessages">Ïðèíèìàòü âñå ñîîáùåíèÿ íåçàâèñèìî îò ðåæèìà âðåìåííîãî èíòåðâàëà ïðîâåðêè</param>
        private void _CheckServerAccounts(List<ExternalMailServerAccountSettings> list, bool reciveAllMessages)
        {
            // Uses the same claim-and-skip rules as the IMAP method, but leaves the mailbox work
            // to a POP3 callback object. The next account is taken from OnCheckMailComplete once
            // the check ends, so an empty list ends the chain.
            if (list.Count == 0)
            {
                return;
            }

            ExternalMailServerAccountSettings account = list[0];
            list.RemoveAt(0);

            TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerAccounts account:{0} ({1}), list has {2} items",
                account.MailAddress,
                account.AccountID,
                list.Count);

            bool alreadyChecking = false;

            // The claim is made under the same lock that OnCheckMailComplete uses to release it.
            lock (_CheckedExternalMailServerAccountSettings)
            {
                DateTime dt;
                alreadyChecking = _CheckedExternalMailServerAccountSettings.TryGetValue(account, out dt);
                if (!alreadyChecking)
                {
                    _CheckedExternalMailServerAccountSettings.Add(account, DateTime.Now);
                }
                else
                {
                    if ((DateTime.Now - dt).TotalMinutes >= _ELAPSED_ACCOUNT_CHECKING_MINUTES)
                    {
                        _CheckedExternalMailServerAccountSettings.Remove(account);
                        alreadyChecking = false;
                        TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerAccounts account:{0} ({1}) checking started too long {2}, removed from _CheckedExternalMailServerAccountSettings",
                            account.MailAddress,
                            account.AccountID,
                            dt);
                    }

                }
            }

            if (alreadyChecking)
            {
                //checking of the mail box
                TransportLoggerFactory.Logger.WriteInformation(null, "ExternalAccountInbountMessagesController._CheckServerAccounts account:{0} ({1}) alreadyChecking - call _CheckServerAccounts and exit",
                    account.MailAddress,
                    account.AccountID);
                _CheckServerAccounts(list, reciveAllMessages);
                return;
            }

            if (account.POP3 == null || string.IsNullOrEmpty(account.POP3.Address) || account.POP3.Port <= 0)
            {
                // This is the same rule as for IMAP. An account without an address or port is
                // released, and the rest of its group is continued from here.
                lock (_CheckedExternalMailServerAccountSettings)
                {
                    _CheckedExternalMailServerAccountSettings.Remove(account);
                }
                _CheckServerAccounts(list, reciveAllMessages);
                return;
            }
            // The callback carries the account and the flag for receiving all messages. The state
            // object carries the rest of the list, so the completion handler can continue the
            // chain.
            Pop3ExternalAccountClientCallback callback = new Pop3ExternalAccountClientCallback(this, account, reciveAllMessages);

            CheckMailState checkMailState = new CheckMailState()
            {
                List = list,
                ExternalAccountClientCallback = callback
            };

            // The chain continues only through OnCheckMailComplete. The claim on this account
            // stays in place until that handler runs or the claim becomes stale.
            callback.BeginCheckMail(OnCheckMailComplete, checkMailState);
        }

        /// <summary>
        /// Òåñòîâûé ìåòîä ïðîâåðêè ïî÷òîâîãî êëèåíòà
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnCheckMailComplete(IAsyncResult asyncResult)
        {
            // Runs when a POP3 check ends. It updates the account's connection status, may send
            // the user a notice, releases the claim, and then starts the next account of the
            // group.
            CheckMailState checkMailState = null;

            try
            {
                checkMailState = asyncResult.AsyncState as CheckMailState;

                if (checkMailState == null)
                {
                    return;
                }

                TransportLoggerFactory.Logger.WriteError(null, "OnCheckMailComplete: {0}", checkMailState.ExternalAccountClientCallback.MailAccount.MailAddress);

                // After a successful connection, the success notice is sent only when the account
                // is marked as having been told before that it could not connect.
                if (checkMailState.ExternalAccountClientCallback.IsSuccessful == true)
                {
                    checkMailState.ExternalAccountClientCallback.MailAccount.LastSuccessfulConnection = DateTime.Now;

                    //èñïîëüçóåì óâåäîìëåíèå ïîëüçîâàòåëÿ áåç ïåðåñîçäàíèÿ êëàññà PasswordChangeMessageSender
                    if (checkMailState.ExternalAccountClientCallback.MailAccount.UnableConnectMessageSend == true)
                    {
                        AuhenticationMessageSender messageSender = new AuhenticationMessageSender(ServerSession.Session);
                        messageSender.SendSuccessfulCheckAccountMail(checkMailState.ExternalAccountClientCallback.MailAccount);
                    }

                }
                else if (_SendMessageIfErrors(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(checkMailState.ExternalAccountClientCallback.MailAccount.UserID)))
                {
                    // A failure notice is sent only when _SendMessageIfErrors reports a repeated
                    // failure within the error timeout.
                    AuhenticationMessageSender messageSender = new AuhenticationMessageSender(ServerSession.Session);
                    messageSender.SendUnableCheckAccountMail(checkMailState.ExternalAccountClientCallback.MailAccount, Resource.UnableToConnectToExternalAccount);
                }

                // EndCheckMail is called after the status handling, so an error it throws is
                // logged and does not skip the handling above.
                checkMailState.ExternalAccountClientCallback.EndCheckMail(asyncResult);

            }
            catch (Exception exc)
            {
                TransportLoggerFactory.Logger.WriteError(null, "OnCheckMailComplete: " + exc.ToString());
            }
            finally
            {
                try
                {
                    // The claim is released even when the status handling failed, so the account
                    // can be checked on the next pass.
                    if (checkMailState != null)
                    {
                        lock (_CheckedExternalMailServerAccountSettings)
                        {
                            _CheckedExternalMailServerAccountSettings.Remove(checkMailState.ExternalAccountClientCallback.MailAccount);
                        }
                    }
                }
                catch (Exception exc)
                {
                    TransportLoggerFactory.Logger.WriteError(null, "OnCheckMailComplete: _CheckedExternalMailServerAccountSettings removing account error: " + exc.ToString());
                }
            }

            try
            {
                // The rest of the group continues with the flag for receiving all messages set to
                // false, whatever the first call passed.
                if (checkMailState.List.Count > 0)
                {
                    _CheckServerAccounts(checkMailState.List, false);
                }
            }
            catch (Exception exc)
            {
                TransportLoggerFactory.Logger.WriteError(null, "OnCheckMailComplete: ex3: " + exc.ToString());
            }
        }

        /// <summary>
        /// Reports a failure only when it is the second one close enough to the first. The first
        /// failure records a time and returns false. A second failure within ErrorTimeOut minutes
        /// clears the record and returns true, and a later one clears it and returns false.
        /// </summary>
        private bool _SendMessageIfErrors(DS.OID userOID)
        {
            lock (_UsersErrorsCountList)
            {
            // With ErrorTimeOut 30, a failure at 10:00 is recorded, and one at 10:20 returns true.
            // One at 10:40 instead returns false, and the failure after that starts a new record.
            if (_UsersErrorsCountList.ContainsKey(userOID))
            {
                if ((DateTime.Now - _UsersErrorsCountList[userOID]).TotalMinutes <= ServerSession.ErrorTimeOut)
                {
                    _UsersErrorsCountList.Remove(userOID);
                    return true;
                }

                _UsersErrorsCountList.Remove(userOID);
            }
            else
            {
                _UsersErrorsCountList.Add(userOID, DateTime.Now);
            }
            return false;
            }
        }

        #region NUNIT REQUEST
        /// <summary>
        /// Read and written under the timer lock. The timer callback compares the counted seconds
        /// against this value on every tick.
        /// </summary>
        public System.TimeSpan CheckInterval
        {
            get
            {
                lock (_LockRoot)
                {
                    return _CheckInterval;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    _CheckInterval = value;

                    // A zero interval falls back to the ten-minute default, so the callback never
                    // compares against zero.
                    if (_CheckInterval.TotalMilliseconds == 0)
                    {
                        _CheckInterval = new TimeSpan(0, _DEFAULT_INTERVAL_MINUTES, 0);
                    }
                }
            }
        }
        public TimeSpan ConnectionTimeout { get; set; }

        /// <summary>
        /// Checks the mailboxes of the given users now, outside the timer, with the flag for
        /// receiving all messages set to true. Accounts already being checked are skipped through
        /// the same in-flight claims.
        /// </summary>
        public void CheckUsersExternalAccount(DS.OID[] usersOIDs)
        {
            List<ExternalMailServerAccountSettings> accounts = new List<ExternalMailServerAccountSettings>();
            List<ExternalMailServerAccountSettingsIMAP> accountsIMAP = new List<ExternalMailServerAccountSettingsIMAP>();

            UsersAddressesHolder holder = ServerSession.UsersAddresses;

            foreach (DS.OID userOID in usersOIDs)
            {
                foreach (Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 ad in holder.GetUserAddressesByOID(userOID).Addresses)
                {
                    // An address with an IMAP account is checked through IMAP only, and the POP3
                    // lookup is made only when no IMAP account exists.
                    ExternalMailServerAccountSettingsIMAP accountIMAP = holder.GetExternalMailAccountIMAP(ad.ObjectOID);

                    if (accountIMAP != null)
                    {
                        accountsIMAP.Add(accountIMAP);
                    }
                    else
                    {
                        ExternalMailServerAccountSettings account = holder.GetExternalMailAccount(ad.ObjectOID);

                        if (account != null)
                        {
                            accounts.Add(account);
                        }
                    }
                }
            }

            if (accounts.Count > 0)
            {
                // Each kind of account is sent as one list, not grouped by server, so all of a
                // kind are checked one after another in a single chain.
                _CheckServerAccounts(accounts, true);
            }

            if (accountsIMAP.Count > 0)
            {
                _CheckServerIMAPAccounts(accountsIMAP, true);
            }
        }
        #endregion
    }
}
