/*
 * Serves one authenticated POP3 session from the user's Inbox folders. The message list is read
 * lazily once, numbered from 1 and kept in a map. WriteMessageData and GetMessageTopLines load a
 * message object, serialize it through a loader site that maps non-ASCII or login-style addresses
 * to internal addresses, and dot-stuff it. DeleteMessage and RollbackChanges only flip marks.
 * CommitChanges takes the marked messages and, on a pool thread using a cloned server session that
 * acts as the user, deletes them or marks them read, depending on the deletion setting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Dravodor.InternetMail.POP3;
using Dravodor.InternetMail.POP3.Server;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.POP3
{
    /// <summary>
    /// Wraps the default loader site, passing MailObject and Session through, and changes only how
    /// addresses are pre-processed while a stored message is turned into a mail message.
    /// </summary>
    class Pop3MailMessageLoaderSite : JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite.IMailMessageLoaderSite
    {
        ServerSession _ServerSession;
        JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite.DefaultMailMessageLoaderSite _DefaultSite;

        public Pop3MailMessageLoaderSite(
            JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite.DefaultMailMessageLoaderSite defaultSite,
            ServerSession serverSession)
        {
            this._DefaultSite = defaultSite;
            this._ServerSession = serverSession;
        }

        #region IMailMessageLoaderSite Members

        public DS.IObject MailObject
        {
            get { return _DefaultSite.MailObject; }
        }

        public JalmeZo.ApplicationServer.ISession Session
        {
            get { return _DefaultSite.Session; }
        }

        public string PreProccessMailAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return address;
            }
            // An ASCII address that contains '@' is used as is; anything else, such as a bare
            // login or a Cyrillic address, is normalized.
            if (Dravodor.InternetMail.CodingHelper.IsAscii(address) && address.Contains('@'))
            {
                return address;
            }
            return this._NormalizeAddress(address);
        }

        #endregion

        private string _NormalizeAddress(string address)
        {
            // The address is first treated as a login; a match yields the user's highest-priority
            // internal mail address, so login "user1" becomes that account's address.
            DS.OID? oid = this._ServerSession.UsersAddresses.GetUserOidByLogin(address);

            if (oid.HasValue)
            {
                JalmeZo.ApplicationServer.Messaging.AddressDescription2 internalMailAccount = this._ServerSession.UsersAddresses.
                    GetHighestPriorityInternalMailAccount(oid.Value);
                if (internalMailAccount != null && !string.IsNullOrEmpty(internalMailAccount.Address))
                {
                    return internalMailAccount.Address;
                }
            }
            // Without a matching user or a non-empty address, the text is transliterated from
            // Russian to English characters instead.
            return Dravodor.InternetMail.Address.SMTPAddressNormalizer.TransliterateFromRussianToEnglish(address);
        }
    }

    /// <summary>
    /// Implements the mailbox side of one POP3 session for the user whose session was opened at
    /// login.
    /// </summary>
    class POP3SessionSite : IPOP3SessionSite
    {
        /// <summary>
        /// Site для аутентификации пользователя в пользовательском домене.
        /// </summary>
        private readonly Dravodor.InternetMail.Authentication.IAuthenticationSite _AuthenticationSite;
        private POP3Channel _POP3Channel;
        /// <summary>
        /// Сессия, открытая в результате успешной аутентификации пользователя в пользовательском домене либо в доменном.
        /// </summary>
        private JalmeZo.ApplicationServer.ISession _UserSession;
        /// <summary>
        /// Сессия, открытая в доменном домене.
        /// </summary>
        private JalmeZo.ApplicationServer.ISession _ServerSession;

        /// <summary>
        /// Cached Inbox message OIDs, filled on first use and kept for the whole session, so
        /// MessagesCount and the message numbers stay stable.
        /// </summary>
        private DS.OID[] _ObjectOIDs;

        #region Constructor, Dispose

        public POP3SessionSite(Dravodor.InternetMail.Authentication.IAuthenticationSite authenticationSite, POP3Channel channel,
            JalmeZo.ApplicationServer.ISession session, JalmeZo.ApplicationServer.ISession serverSession, string login)
        {
            this._AuthenticationSite = authenticationSite;
            this._POP3Channel = channel;
            this._UserSession = session;
            if (string.IsNullOrEmpty(login))
            {
                login = this._AuthenticationSite.Login;
            }
            this.Login = login;
            this._ServerSession = serverSession;
        }

        #endregion

        #region Properties

        private JalmeZo.ApplicationServer.ISession UserSession
        {
            get { return _UserSession; }
        }

        private FD.IUserSession UserSession2
        {
            get { return this._UserSession as FD.IUserSession; }
        }

        public int MessagesCount
        {
            // This counts the cached OID list, not the map, so it stays valid after CommitChanges
            // clears the map.
            get { return ObjectOIDs.Length; }
        }

        public long TotalMessagesSize
        {
            get
            {
                // Sizes are queried again on each call rather than taken from the map, and their
                // sum is returned as a long.
                long[] sizes = UserSession.ObjectDataManager.GetObjectSizes(ObjectOIDs);
                return sizes.Sum();
            }
        }

        public IEnumerable<POP3Message> Messages
        {
            get { return InternalMessages.Values; }
        }

        /// <summary>
        /// Maps message number to message; it is null until first read and is reset to null by
        /// CommitChanges.
        /// </summary>
        Dictionary<int, POP3Message> _Messages;
        public Dictionary<int, POP3Message> InternalMessages
        {
            get
            {
                lock (this)
                {
                    if (_Messages == null)
                    {
                        _Messages = new Dictionary<int, POP3Message>();
                        // Sizes come back in the same order as ObjectOIDs, so sizes[i] belongs to
                        // message i + 1.
                        long[] sizes = UserSession.ObjectDataManager.GetObjectSizes(ObjectOIDs);
                        for (int i = 0; i < ObjectOIDs.Length; i++)
                        {
                            // POP3 numbers start at 1: three OIDs become messages 1, 2 and 3.
                            // MessageID holds the OID as text so that it can be parsed back later.
                            _Messages.Add(i + 1, new POP3Message()
                            {
                                MessageID = DS.OIDExtensions.ToStringRepresentation(ObjectOIDs[i]),
                                MessageNr = i + 1,
                                MessageSize = sizes[i]
                            });
                        }
                    }
                    return _Messages;
                }
            }
        }

        public POP3Message GetMessage(int messageNr)
        {
            POP3Message TMP;
            // An unknown number leaves TMP null, so null is returned instead of an exception.
            this.InternalMessages.TryGetValue(messageNr, out TMP);
            return TMP;
        }

        public string GetMessageTopLines(int messageNr, int numberOfLines)
        {
            StringBuilder builder = new StringBuilder();
            using (Dravodor.TemplateLibrary.TemporaryStorageService stream = Dravodor.TemplateLibrary.TemporaryStorageService.CreateStream())
            {
                // The whole message is rendered first, already dot-stuffed, and then re-read as
                // text lines.
                this.WriteMessageData(messageNr, stream);
                stream.Position = 0;
                StreamReader reader = new StreamReader(stream, System.Text.Encoding.ASCII, false);
                bool flag = false;
                // Header lines never decrement the counter; the blank separator line and each body
                // line do, and the loop stops once the counter drops below 0. Example:
                // numberOfLines 2 returns all headers, the blank line and two body lines; 0
                // returns the headers and the blank line.
                while (numberOfLines >= 0)
                {
                    string item = reader.ReadLine();
                    if (item == null)
                    {
                        break;
                    }
                    // The first empty line ends the headers, and the flag then stays set for the
                    // rest of the message.
                    if (string.IsNullOrEmpty(item))
                    {
                        flag = true;
                    }
                    if (flag)
                    {
                        numberOfLines--;
                    }
                    builder.AppendLine(item);
                }
            }
            return builder.ToString();
        }

        public void WriteMessageData(int messageNr, Stream messageData)
        {
            POP3Message TMP;
            if (!this.InternalMessages.TryGetValue(messageNr, out TMP))
            {
                // Unlike GetMessage, an unknown number throws here.
                throw new ArgumentException("messageNr");
            }
            // The OID is recovered from the text form stored in MessageID when the map was built.
            DS.OID oid = JalmeZo.ApplicationServer.Converters.OID.FromString(TMP.MessageID);
            DS.IObject obj2 = this.UserSession2.OpenLoneObject(oid);
            try
            {
                // Addresses in the loaded message pass through Pop3MailMessageLoaderSite, which
                // uses the channel's server session for user lookups.
                using (Dravodor.InternetMail.Mail.MailMessage message = new JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoader(new Pop3MailMessageLoaderSite(
                        new JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite.DefaultMailMessageLoaderSite(obj2, this.UserSession),
                        this._POP3Channel.ChannelsController.ServerSession)
                    ).Load(JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.ExtendedMailMessageFutures.None))
                {
                    // The mail library saves the message without dot-stuffing, and its POP3 server
                    // writes the data as given before the ending "." line: lines starting with a
                    // dot get a second one here (RFC 1939, 3; see DotStuffing).
                    using (var saved = new Dravodor.TemplateLibrary.TemporaryStorageService())
                    {
                        message.SaveTo(saved);
                        saved.Position = 0;
                        DotStuffing.CopyStuffed(saved, messageData, 32 * 1024);
                    }
                }
            }
            finally
            {
                // Destroy runs even when loading or copying throws, so the opened object is
                // destroyed on every path.
                obj2.Destroy();
            }
        }

        public bool DeleteMessage(int messageNr)
        {
            POP3Message TMP;
            if (!this.InternalMessages.TryGetValue(messageNr, out TMP))
            {
                return false;
            }
            // Only a mark is set here; nothing is removed until CommitChanges, and RollbackChanges
            // clears the mark.
            TMP.MarkedForDelete = true;
            return true;
        }

        public void RollbackChanges()
        {
            // Before the map is built, no message can have been marked, so there is nothing to
            // reset.
            if (this._Messages == null)
            {
                return;
            }
            foreach (var item in this._Messages)
            {
                item.Value.MarkedForDelete = false;
            }
        }

        private bool UploadOnlyUnreaded
        {
            get { return this._POP3Channel.ChannelsController.ServerSession.UploadOnlyUnreaded; }
        }
        private bool AllowMessageDeletionViaPOP3
        {
            get { return this._POP3Channel.ChannelsController.ServerSession.AllowMessageDeletionViaPOP3; }
        }

        bool? _AllowDeleteMessages;
        private bool AllowDeleteMessages
        {
            get
            {
                // The value is computed once per session site, and a per-account value overrides
                // the server-wide setting.
                if (!_AllowDeleteMessages.HasValue)
                {
                    bool? temp = null;
                    var ai = this._POP3Channel.ChannelsController.ServerSession.UsersAddresses.GetHighestPriorityInternalMailAccount(this.UserSession.AccessControlManager.CurrentUserOID);
                    if (ai != null)
                    {

                        DS.ObjectProperty[] props = this.UserSession.ObjectDataManager.GetProperties(ai.ObjectOID,
                            new DS.TPropertyTag[] { JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag });
                        // A ptError discriminator means the property has no usable value, so temp
                        // stays null and the server-wide AllowMessageDeletionViaPOP3 is used; the
                        // same happens when the user has no internal account.
                        if (props[0].Value.Discriminator != DS.ptError.ConstVal)
                        {
                            temp = props[0].Value.GetbVal();
                        }
                    }
                    if (temp.HasValue)
                    {

                        _AllowDeleteMessages = temp;
                    }
                    else
                    {
                        _AllowDeleteMessages = this.AllowMessageDeletionViaPOP3;
                    }
                }
                return _AllowDeleteMessages.Value;
            }
        }

        public void CommitChanges()
        {
            // If the map was never built or was already committed, there are no marks to apply.
            if (this._Messages == null)
            {
                return;
            }
            //Create a immutable list of messagdes
            DS.OID[] ids = this._Messages.Values.Where(m => m.MarkedForDelete).Select(m => JalmeZo.ApplicationServer.Converters.OID.FromString(m.MessageID)).ToArray();
            // Clearing the map makes a later read rebuild it, unmarked, from the cached OID list.
            this._Messages = null;

            // This is read on the calling thread, before the work is queued, because the getter
            // uses the user session, which Dispose may release before the queued work runs.
            bool allowDeleteMessages = AllowDeleteMessages;

            // The worker disposes its session in finally, so it gets a clone and the shared server
            // session passed in at construction stays open; BeginActAs makes the changes run as
            // the logged-in user.
            var session = this._ServerSession.Clone();
            session.AccessControlManager.RoleManager.BeginActAs(this.UserSession.AccessControlManager.CurrentUserOID);

            // CommitChanges returns as soon as the work is queued; errors inside the work reach
            // only the transport log, with the channel as the logging site.
            JalmeZo.ThreadManagement.MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
            {
                try
                {
                    // With deletion disallowed, the messages are kept and only flagged as read, so
                    // with UploadOnlyUnreaded they are not listed in the next session.
                    if (allowDeleteMessages)
                    {
                        //delelte messages
                        session.ObjectDataManager.DeleteObjects(ids);
                    }
                    else
                    {
                        //mark as read by client
                        DS.ObjectProperty TMP = new DS.ObjectProperty()
                        {
                            PropertyTag = JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded
                        };
                        TMP.Value.SetbVal(true);
                        session.ObjectDataManager.SetProperties(ids, new DS.ObjectProperty[] { TMP });
                    }
                }
                catch (Exception ex)
                {
                    Logger.TransportLoggerFactory.Logger.WriteError(this._POP3Channel, ex.ToString());
                }
                finally
                {
                    // A failure while disposing the clone is ignored, so it cannot escape the pool
                    // thread.
                    try { session.Dispose(); }
                    catch { }
                }
            }, "POP3SessionSite_CommitChanges");
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            if (this._UserSession != null)
            {
                // Only the user session is disposed; the server session is just dropped, because
                // it is shared with the channel's controller and with other session sites.
                this._UserSession.Dispose();
            }
            this._UserSession = null;
            this._ServerSession = null;
        }

        #endregion

        private DS.OID[] FolderOIDs
        {
            get
            {
                // All of the user's Inbox folders are returned, and their messages are listed
                // together.
                return this.UserSession.MessagingManager.GetSpecialMessagingFolders(JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder.Inbox);
            }
        }

        private DS.OID[] ObjectOIDs
        {
            get
            {
                if (_ObjectOIDs != null)
                {
                    return _ObjectOIDs;
                }
                DS.TableRestriction restriction = default(DS.TableRestriction);
                // With UploadOnlyUnreaded, the restriction keeps messages whose ObjectReaded is
                // false or that have no ObjectReaded property; otherwise the default restriction
                // is passed.
                if (this.UploadOnlyUnreaded)
                {
                    restriction = new JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resOR.ConstVal, new JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { 
						new JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resProperty.ConstVal, new JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { 
							new JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded, false, DS.relopEQ.ConstVal) }), 
						new JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resNOT.ConstVal, new JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { 
							new JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resExist.ConstVal, new JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] { 
								new JalmeZo.ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded) })})}).GetTableRestriction();
                }
                DS.OID[] folders = this.FolderOIDs;
                // Messages are ordered by PR_CLIENT_SUBMIT_TIME using relopLT, which fixes the
                // order that the message numbers follow.
                DS.SortOrder sortOrder = new DS.SortOrder() { Order = DS.relopLT.ConstVal };
                sortOrder.SortProperty.SetPropertyTag(JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_CLIENT_SUBMIT_TIME);
                _ObjectOIDs = this.UserSession.ObjectDataManager.GetChildren(folders, new DS.TPropertyTag[] {
											JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS }, restriction, new DS.SortOrderSet(0, 0, new DS.SortOrder[] {
											sortOrder }));
                return _ObjectOIDs;
            }
        }

        /// <summary>
        /// Holds the actual login returned by authentication, or the authentication site's login
        /// when none was returned.
        /// </summary>
        public string Login
        {
            get;
            protected set;
        }
    }
}
