/*
 * Offers the FMAIL transport to the messaging server: it declares its address types and its
 * polling requirement, and each Logon creates a TransportContext for the given site. Two server
 * settings, the download batch size and the inbound recipient limit, are read from the settings
 * object at most once a minute and otherwise served from fields. PrepareInboundReception asks
 * ProcessorStarter once for the message counts of all boxes of the given users. It stores the
 * boxes that have messages as a BoxesMessageStatus snapshot, which later Logon calls pass to new
 * contexts so their polling can skip empty boxes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.GalviNor.Provider.FPKProcessor;
using DS;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.VelveLin.BoxesStatus;
using System.Linq;
using Dravodor.JalmeZo.VelveLin.UserAddresses;
using Dravodor.JalmeZo.VelveLin.GalviNorConfiguration;

namespace Dravodor.JalmeZo.VelveLin
{
    /// <summary>
    /// TransportProvider
    /// </summary>
    internal class TransportProvider : MarshalByRefObject, IProvider
    {
        /// <summary>
        /// Guards only the box status snapshot, which PrepareInboundReception writes and Logon
        /// reads.
        /// </summary>
        private object _LockRoot = new object();
        private readonly IFMConfiguration _FMConfiguration;

        private string[] _AddressTypes;
        /// <summary>
        /// Served only until the first settings read; the timestamps start at DateTime.MinValue, so
        /// the first call always passes the 60-second check.
        /// </summary>
        private int _MessageCountToLoadOnce = 5; //по умолчанию 
        private int _LimitRecipientsCountForInboundMessage = 0;

        private DateTime _MessageCountToLoadOnceTime;
        private DateTime _LimitRecipientsCountForInboundMessageLoadTime;

        public TransportProvider()
        {
            _FMConfiguration = new FMConfiguration();
            TraceSources.Main.Instance.TraceInformation("TransportProvider.ctor");
        }

        /// <summary>
        /// Set by TransportProvidersSupplier right after construction; it matters only until
        /// AddressTypes is first read, because that array is then cached.
        /// </summary>
        public bool IsSMTPGateActive
        {
            get;
            set;
        }

        /// <summary>
        /// Returning null gives this remoting object an infinite lease, so it is not collected
        /// while the server holds a reference.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region IProvider Members

        public ProviderRequirements Requirements
        {
            get { return ProviderRequirements.PollInbound; }
        }

        /// <summary>
        /// Example: with the SMTP gate active the list is FMAIL and SMTP, otherwise FMAIL alone.
        /// </summary>
        public string[] AddressTypes
        {
            get
            {
                if (_AddressTypes == null)
                {
                    if (IsSMTPGateActive)
                        _AddressTypes = new string[] { "FMAIL", "SMTP" };
                    else
                        _AddressTypes = new string[] { "FMAIL" };
                }

                return _AddressTypes;
            }
        }

        public TransportPriority TransportPriority
        {
            get { return TransportPriority.Normal; }
        }

        /// <summary>
        /// Settings are read through the site's session, and the current snapshot is passed to the
        /// context; it is null until PrepareInboundReception has stored one.
        /// </summary>
        public IContext Logon(ISite transportSite)
        {
            IObjectDataManager ods = transportSite.Session.ObjectDataManager;
            return new TransportContext(transportSite, this, _FMConfiguration, _BoxesStatus, _GetMessageCountToLoadOnce(ods), _GetLimitRecipientsCountForInboundMessage(ods));
        }

        public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvidersSupplier AddressBookProvidersSupplier
        {
            get
            {
                return Dravodor.JalmeZo.VelveLin.AddressBookProvidersSupplier.Instance;
            }
        }

        public ExtendedMailMessageFutures SupportedMessageTransferFutures
        {
            get { return ExtendedMailMessageFutures.None; }
        }

        #endregion

        /// <summary>
        /// Returns the cached value unless more than 60 seconds have passed since the last read. It
        /// then reads NumberOfEmailsDownloadedAtOnce from the settings object, using 5 when the
        /// property is missing or comes back under another tag. No range check happens here;
        /// TransportContext maps zero or less to 5.
        /// </summary>
        private int _GetMessageCountToLoadOnce(IObjectDataManager obj)
        {
            int res = _MessageCountToLoadOnce;

            if ((DateTime.Now - _MessageCountToLoadOnceTime).TotalSeconds > 60)
            {
                ObjectProperty[] values = obj.GetProperties(
                                    Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
                                    new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.MessagingSettings.Attributes.NumberOfEmailsDownloadedAtOnce.Tag });
                if (values == null || values.Length == 0 || !values[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.MessagingSettings.Attributes.NumberOfEmailsDownloadedAtOnce.Tag))
                {
                    res = 5;
                }
                else
                {
                    res = values[0].Value.GetlVal();
                }

                _MessageCountToLoadOnce = res;
                _MessageCountToLoadOnceTime = DateTime.Now;
            }
            return res;
        }

        /// <summary>
        /// Same 60-second refresh rule for LimitRecipientsCountForInboundMessage, using 0 when the
        /// property is missing or comes back under another tag.
        /// </summary>
        private int _GetLimitRecipientsCountForInboundMessage(IObjectDataManager obj)
        {
            int res = _LimitRecipientsCountForInboundMessage;

            if ((DateTime.Now - _LimitRecipientsCountForInboundMessageLoadTime).TotalSeconds > 60)
            {
                ObjectProperty[] values = obj.GetProperties(
                                    Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
                                    new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.MessagingSettings.Attributes.LimitRecipientsCountForInboundMessage.Tag });
                if (values == null || values.Length == 0 || !values[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.MessagingSettings.Attributes.LimitRecipientsCountForInboundMessage.Tag))
                {
                    res = 0;
                }
                else
                {
                    res = values[0].Value.GetlVal();
                }

                _LimitRecipientsCountForInboundMessage = res;
                _LimitRecipientsCountForInboundMessageLoadTime = DateTime.Now;
            }
            return res;
        }

        private BoxesMessageStatus __BoxesMessageStatus;
        /// <summary>
        /// Both reads and writes take _LockRoot, so a snapshot stored by PrepareInboundReception is
        /// visible to a later Logon on another thread.
        /// </summary>
        private BoxesMessageStatus _BoxesStatus
        {
            get
            {
                lock (_LockRoot)
                {
                    return __BoxesMessageStatus;
                }
            }
            set
            {
                lock (_LockRoot)
                {
                    __BoxesMessageStatus = value;
                }
            }
        }

        /// <summary>
        /// Throws for a null session and returns quietly when there are no users, no loaded
        /// addresses or no box names. Any failure while loading or querying is traced and leaves
        /// the previous snapshot in place.
        /// </summary>
        public void PrepareInboundReception(ISession session, OID[] users)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            if (users == null || users.Length == 0)
                return;

            int tickCount = 0;
            try
            {
                tickCount = Environment.TickCount;
                AddressesLoader addLoader = new AddressesLoader(session);
                FMAILAddressDescription[] addrsets = addLoader.Load(users);
                if (addrsets == null || addrsets.Length == 0)
                    return;

                // Addresses without a BoxName are left out; res is later read by index in the same
                // order as this array.
                string[] boxNames = addrsets.Where(fm => !string.IsNullOrEmpty(fm.BoxName)).Select(fm => fm.BoxName).ToArray<string>();
                if (boxNames == null || boxNames.Length == 0)
                    return;

                // Unlike the per-box name that TransportContext builds, this name has no box
                // suffix.
                string apfName = "APF_JALMEZO_" + Environment.MachineName;
                int[] res = null;
                int rc = ProcessorStarter.GetMessageForSendBoxState(apfName, boxNames, out res);
                tickCount = Environment.TickCount - tickCount;

                StringBuilder sbBoxStatus = new StringBuilder();
                List<string> boxesWithMessage = new List<string>();
                for (int i = 0; i < boxNames.Length; i++)
                {
                    int msgCount = res[i];
                    // Example: boxes A, B and C with counts 2, 0 and -1 store only A, log "A:2"
                    // and trace C's negative count on its own line.
                    if (msgCount > 0)
                    {
                        boxesWithMessage.Add(boxNames[i]);
                        if (sbBoxStatus.Length > 0)
                            sbBoxStatus.Append(";");
                        sbBoxStatus.Append(boxNames[i] + ":" + msgCount);
                    }
                    else if (msgCount < 0)
                        TraceSources.Main.Instance.TraceInformation("PrepareInboundReception: " + boxNames[i] + " - msgCount:" + msgCount);
                }

                BoxesMessageStatus boxesMessageStatus = new BoxesMessageStatus(DateTime.Now, boxesWithMessage.ToArray());
                _BoxesStatus = boxesMessageStatus;

                string boxStatus = (sbBoxStatus.Length > 0
                    ? sbBoxStatus.ToString()
                    : "(no messages waiting in boxes)");

                TraceSources.Main.Instance.TraceInformation("PrepareInboundReception: " + boxStatus + " - " + tickCount + " ms");
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceInformation("PrepareInboundReception: " + ex.ToString());
            }
        }
    }
}
