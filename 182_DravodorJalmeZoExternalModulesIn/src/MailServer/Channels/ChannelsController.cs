/*
 * Keeps the running POP3, inbound SMTP and outbound SMTP channels, and the local and additional
 * mail domains, in step with the mail server objects stored under the mail server root. The
 * constructor loads the settings and every channel set through _Reload and then subscribes to
 * object container events. After that, OnRowsAdded, OnRowsDeleted and OnRowsModified append,
 * remove or rebuild single channels as rows change. Each channel type lives in an OID-keyed
 * dictionary that is locked on every access, and channels are disposed outside that lock. Outbound
 * channels and additional domains share one container attribute and are told apart by category,
 * while shared values such as MaxMessageSize, DefaultFQDN and the queue paths are exposed as
 * properties of the controller that each channel receives when it is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.POP3;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Network;
using Dravodor.InternetMail.SMTP;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using EqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels
{
    /// <summary>
    /// Once the constructor subscribes this object, the events manager delivers row changes to the
    /// On* handlers; Dispose unsubscribes it and stops every channel it holds.
    /// </summary>
    internal class ChannelsController : IObjectContainerNotifierEx2, IDisposable
    {
        #region Fields

        /// <summary>
        /// Used when the mail server root has no ptLong MaxMessageSize value; 4 * 1024 * 1024 is
        /// 4,194,304.
        /// </summary>
        private const int DefaultMaxMessageSize = 4 * 1024 * 1024;
        /// <summary>
        /// Used when MaxMessageCountPerSesson is not stored as a ptLong value.
        /// </summary>
        private const int DefaultMaxMessageCountPerSession = 202;

        /// <summary>
        /// Maps each additional domain object's OID to its lowercased display name, so a deleted or
        /// modified object can find the name to drop from _AdditionalDomainAddressesSet.
        /// </summary>
        private readonly Dictionary<OID, string> _AdditionalMailDomains = new Dictionary<OID, string>(EqualityComparer.Instance);
        /// <summary>
        /// Case-insensitive set read by IsLocalAddtitionalDomain; it is locked on every access, and
        /// names are lowercased before they are added.
        /// </summary>
        private readonly HashSet<string> _AdditionalDomainAddressesSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Solution culture captured once in the constructor and applied to event threads by
        /// _SetupThreadCulture.
        /// </summary>
        private System.Globalization.CultureInfo _ServerCulture;
        private readonly MailServerService _MailServerService;
        /// <summary>
        /// Loaded POP3 channels keyed by object OID; every read and write locks this dictionary.
        /// </summary>
        private readonly Dictionary<OID, POP3Channel> _POP3Channels = new Dictionary<OID, POP3Channel>(EqualityComparer.Instance);
        private readonly Dictionary<OID, SMTPOutboundChannel> _SMTPOutboundChannels = new Dictionary<OID, SMTPOutboundChannel>(EqualityComparer.Instance);
        /// <summary>
        /// FQDNs of loaded outbound channels, consulted by IsLocalDomainAddresses without regard to
        /// case.
        /// </summary>
        private readonly HashSet<string> _LocalDomainAddressesSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<OID, SMTPInboundChannel> _SMTPInboundChannels = new Dictionary<OID, SMTPInboundChannel>(EqualityComparer.Instance);
        /// <summary>
        /// Null until an outbound channel sets it; the DefaultFQDN getter then falls back to the
        /// remoting domain name.
        /// </summary>
        private string _DefaultFQDN;
        /// <summary>
        /// Overwritten for each outbound channel that is loaded, so it holds the value read for the
        /// last channel of the most recent append.
        /// </summary>
        private string _AlternativeQueueFolderPath;
        #endregion

        #region Constructor

        /// <summary>
        /// The culture is read before _Reload, and the subscription is added only after the first
        /// full load, so row events reach the handlers only once the channel dictionaries have been
        /// filled.
        /// </summary>
        public ChannelsController(MailServerService mailServerService)
        {
            _MailServerService = mailServerService;
            _ServerCulture = mailServerService.ServerSession.Session.LocalizationManager.SolutionCultureInfo;
            _Reload(ReloadOptionEnum.Settings | ReloadOptionEnum.SMTPInboundChannels | ReloadOptionEnum.SMTPOutboundChannels | ReloadOptionEnum.POP3Channels);
            ServerSession.EventsManager.AddSubscriber(this);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets both the culture and the UI culture of the current thread to the solution culture.
        /// OnRowsAdded, OnRowsDeleted and OnRowsModified call it first, so log text built with
        /// ToString and string.Format on the event thread follows that culture.
        /// </summary>
        protected void _SetupThreadCulture()
        {
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }
        /// <summary>
        /// Events that are not about container rows need no action here.
        /// </summary>
        public void OnNonContainerEvents(_Event[] events) { }
        /// <summary>
        /// Treats the arrays as parallel, so entry i of parentOIDs, containerTags and newObjectOIDs
        /// describes one added row. Only rows added directly under the mail server root in one of
        /// the three channel containers are acted on; every other row is ignored.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                TPropertyTag tag = containerTags[i];
                if (tag.IsEquals(Schema.MailServer.Attributes.SMTPInboundChannels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        _AppendSMTPInboundChannels(newObjectOIDs[i]);
                    }
                }
                else if (tag.IsEquals(Schema.MailServer.Attributes.SMTPOutboundChannels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        // An object in the outbound container can belong to the additional domain
                        // category, the outbound channel category or both, so the two tests run
                        // independently rather than as else-if.
                        if (_IsAdditionalDomain(newObjectOIDs[i]))
                        {
                            _AppendAdditionalMailDomains(newObjectOIDs[i]);
                        }
                        if (_IsOutboundChannel(newObjectOIDs[i]))
                        {
                            _AppendSMTPOutboundChannels(newObjectOIDs[i]);
                        }
                    }
                }
                else if (tag.IsEquals(Schema.MailServer.Attributes.POP3Channels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        _AppendPOP3Channels(newObjectOIDs[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same parallel-array layout as OnRowsAdded. For each channel row removed from a
        /// root container, the running channel is removed and disposed first, and then the object
        /// itself is deleted from the data store; a delete failure is logged and the loop goes on
        /// with the next row.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {
            _SetupThreadCulture();

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                TPropertyTag tag = containerTags[i];
                if (tag.IsEquals(Schema.MailServer.Attributes.SMTPInboundChannels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        _RemoveSMTPInboundChannel(objectOIDs[i]);
                        try
                        {
                            Session.ObjectDataManager.DeleteObjects(objectOIDs[i]);
                        }
                        catch(Exception e)
                        {
                            TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                        }
                    }
                }
                else if (tag.IsEquals(Schema.MailServer.Attributes.SMTPOutboundChannels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        // The category comes from the event arrays here, not from
                        // _IsAdditionalDomain as in OnRowsAdded.
                        if (objectCategoryOIDs[i].IsEquals(Schema.SMTPOutboundChannel.AdditionalMailDomain.Category.OID))
                        {
                            _RemoveAdditionalMailDomain(objectOIDs[i]);
                        }
                        if (objectCategoryOIDs[i].IsEquals(Schema.SMTPOutboundChannel.Category.OID))
                        {
                            _RemoveSMTPOutboundChannel(objectOIDs[i]);
                            // Dependent internal accounts and the object itself are deleted only
                            // while the object still exists in the data store; if it is already
                            // gone, only the running channel is removed.
                            if (Session.ObjectDataManager.GetExistance(objectOIDs[i]))
                            {
                                _RemoveAllInternalAcounts(objectOIDs[i]);
                                try
                                {
                                    Session.ObjectDataManager.DeleteObjects(objectOIDs[i]);
                                }
                                catch (Exception e)
                                {
                                    TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                                }
                            }
                        }
                    }
                }
                else if (tag.IsEquals(Schema.MailServer.Attributes.POP3Channels.Tag)) //channels
                {
                    if (parentOIDs[i].IsEquals(Schema.MailServer.Objects.MailServerRootOID))
                    {
                        _RemovePOP3Channel(objectOIDs[i]);
                        try
                        {
                            Session.ObjectDataManager.DeleteObjects(objectOIDs[i]);
                        }
                        catch (Exception e)
                        {
                            TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the objects that point at this outbound channel through the internal account
        /// SMTPServer attribute and deletes them all in one call; when there are no such parents,
        /// nothing is deleted.
        /// </summary>
        private void _RemoveAllInternalAcounts(OID smtpOutboundChannelOID)
        {
            var internalAccounts = Session.ObjectDataManager.GetParents(new[] {smtpOutboundChannelOID}, new[] {Schema.Addreess.InternalAccount.Attributes.SMTPServer.Tag}, default(TableRestriction), true, true);
            if (internalAccounts.Length == 0)
            {
                return;
            }
            Session.ObjectDataManager.DeleteObjects(internalAccounts);
        }
        /// <summary>
        /// Dispatches each modified object by its category. Every _Update* helper removes and
        /// re-creates the runtime object only when it is already loaded, so a modified channel that
        /// was never loaded, for example while the server is disabled, stays unloaded.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            _SetupThreadCulture();

            for (int i = 0; i < objectOIDs.Length; i++)
            {
                OID categoryOID = objectCategoryOIDs[i];
                // Only the root object triggers a settings reload, because _UpdateServer ignores
                // every other mail server object.
                if (categoryOID.IsEquals(Schema.MailServer.Category.OID)) //MailServer
                {
                    _UpdateServer(objectOIDs[i]);
                }
                else if (categoryOID.IsEquals(Schema.POP3Channel.Channel.Category.OID)) //POP3Channel
                {
                    _UpdatePOP3Channels(objectOIDs[i]);
                }
                else if (categoryOID.IsEquals(Schema.SMTPInboundChannel.Category.OID)) //SMTPInboundChannel
                {
                    _UpdateSMTPInboundChannel(objectOIDs[i]);
                }
                else if (categoryOID.IsEquals(Schema.SMTPOutboundChannel.Category.OID) || categoryOID.IsEquals(Schema.SMTPOutboundChannel.AdditionalMailDomain.Category.OID))
                {
                    _UpdateOutboundChannels(objectOIDs[i]);
                }
            }
        }
        /// <summary>
        /// Reads every server setting in one GetProperties call and applies only the values that
        /// changed, logging each change. The result is read by position, so the tag order fixed
        /// here must match the indexes 0 to 9 used below.
        /// </summary>
        private void _Reload(ReloadOptionEnum reloadOption)
        {
            // A channel container tag that reloadOption does not request is replaced by
            // default(TPropertyTag) instead of being left out, so positions 5 to 9 keep their
            // meaning whether or not those containers are requested.
            var values = Session.ObjectDataManager.GetProperties(Schema.MailServer.Objects.MailServerRootOID, new[]
            {
                Schema.MailServer.Attributes.MaxMessageSize.Tag,
                Schema.MailServer.Attributes.MaxMessageCountPerSesson.Tag,
                Schema.SMTPInboundChannel.Attributes.AddressTranslationList.Tag,
                Schema.SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag,
                Schema.MailServer.Attributes.Enabled.Tag,
                (reloadOption & ReloadOptionEnum.SMTPInboundChannels) != 0 ? Schema.MailServer.Attributes.SMTPInboundChannels.Tag : default(TPropertyTag),
                (reloadOption & ReloadOptionEnum.SMTPOutboundChannels) != 0 ? Schema.MailServer.Attributes.SMTPOutboundChannels.Tag : default(TPropertyTag),
                (reloadOption & ReloadOptionEnum.POP3Channels) != 0 ? Schema.MailServer.Attributes.POP3Channels.Tag : default(TPropertyTag),
                Schema.MailServer.Attributes.FromAddressesNotToCheck.Tag,
                Schema.MailServer.Attributes.DoNotSaveCopyOfInboundMessages.Tag
            });

            // Falls back to DefaultMaxMessageSize when the value is absent or of another type, and
            // logs only when the resulting value differs from the current property. On the first
            // call the property is still 0, so the loaded value is logged then unless it is 0.
            var maxMessageSize = values[0].Value.Discriminator == DS.ptLong.ConstVal ? values[0].Value.GetlVal() : DefaultMaxMessageSize;
            if (MaxMessageSize != maxMessageSize)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"MaxMessageSize\" changed to: {0}", maxMessageSize.ToString()));
                MaxMessageSize = maxMessageSize;
            }

            // Same pattern, with DefaultMaxMessageCountPerSession (202) as the fallback.
            var maxMessageCountPerSession = values[1].Value.Discriminator == DS.ptLong.ConstVal ? values[1].Value.GetlVal() : DefaultMaxMessageCountPerSession;
            if (MaxMessageCountPerSesson != maxMessageCountPerSession)
            {
                TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"MaxMessageCountPerSesson\" changed to: {0}", maxMessageCountPerSession.ToString()));
                MaxMessageCountPerSesson = maxMessageCountPerSession;
            }

            // Compares the new translation list with the current one entry by entry, matching Key
            // and Value in order. A different length, a different pair, or the same pairs in
            // another order all count as a change. For example, current [a;b] and new [a;c] differ
            // in Value at index 0, so the list is replaced and logged.
            if (values[2].Value.Discriminator == DS.ptmvString8.ConstVal)
            {
                var addressTranslations = _LoadAddressTranslationsList(values[2].Value.GetMVstrVal());
                var isChanged = GlobalAddressTranslationList == null || GlobalAddressTranslationList.Length != addressTranslations.Length;
                for (int i = 0; !isChanged && i < GlobalAddressTranslationList.Length; i++)
                {
                    isChanged = !GlobalAddressTranslationList[i].Key.Equals(addressTranslations[i].Key) || !GlobalAddressTranslationList[i].Value.Equals(addressTranslations[i].Value);
                }
                if (isChanged)
                {
                    _SetGlobalAddressTranslationListAndWriteLog(addressTranslations);
                }
            }
            else
            {
                // A value that is absent or not a string list clears the list and logs null on
                // every reload, even when the list was already null.
                TransportLoggerFactory.Logger.WriteInformation(null, "Parameter \"GlobalAddressTranslationList\" changed to: null");
                GlobalAddressTranslationList = null;
            }

            // Excluded addresses are compared in order by the text of each Address; entries that
            // failed to parse have already been dropped by _LoadExcludedInternalAddressesList.
            if (values[3].Value.Discriminator == DS.ptmvString8.ConstVal)
            {
                var excludedAddresses = _LoadExcludedInternalAddressesList(values[3].Value.GetMVstrVal());
                var isChanged = ExcludedInternalAddresses == null || ExcludedInternalAddresses.Length != excludedAddresses.Length;
                for (int i = 0; !isChanged && i < ExcludedInternalAddresses.Length; i++)
                {
                    isChanged = !ExcludedInternalAddresses[i].Address.ToString().Equals(excludedAddresses[i].Address.ToString());
                }
                if (isChanged)
                {
                    _SetExcludeInternalAddressesAndWriteLog(excludedAddresses);
                }
            }
            else
            {
                TransportLoggerFactory.Logger.WriteInformation(null, "Parameter \"ExcludedInternalAddresses\" changed to: null");
                ExcludedInternalAddresses = null;
            }

            // wasEnabled holds the state from before this reload, so a switch from disabled to
            // enabled can be detected below.
            var wasEnabled = Enabled;
            // Anything other than a stored true, including an absent value, disables the server.
            var enabled = values[4].Value.Discriminator == DS.ptBoolean.ConstVal && values[4].Value.GetbVal();
            if (Enabled != enabled)
            {
                Enabled = enabled;
                TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"Enabled\" changed to: {0}", enabled.ToString()));
            }

            // With the server disabled, every channel and domain is unloaded and the method
            // returns, so FromAddressesNotToCheck and DoNotStoreCopyOfInboundMessages keep their
            // previous values.
            if (!Enabled)
            {
                _UnloadChannelsAndDomains();
                TransportLoggerFactory.Logger.WriteError(null, Resource.AllChannelsDisabled);
                return;
            }

            // When coming from disabled, all channel sets were unloaded earlier, so all three are
            // reloaded whatever option was requested. Their container values are fetched here
            // because the first query may have used placeholder tags for them.
            if (!wasEnabled)
            {
                reloadOption = ReloadOptionEnum.SMTPInboundChannels | ReloadOptionEnum.SMTPOutboundChannels | ReloadOptionEnum.POP3Channels;
                var channelValues = Session.ObjectDataManager.GetProperties(Schema.MailServer.Objects.MailServerRootOID, new[]
                {
                    Schema.MailServer.Attributes.SMTPInboundChannels.Tag,
                    Schema.MailServer.Attributes.SMTPOutboundChannels.Tag,
                    Schema.MailServer.Attributes.POP3Channels.Tag
                });
                values[5] = channelValues[0];
                values[6] = channelValues[1];
                values[7] = channelValues[2];
            }

            // Each requested set is fully unloaded and rebuilt from the current container
            // contents, so the old channels are disposed before the new ones start.
            if ((reloadOption & ReloadOptionEnum.SMTPInboundChannels) != 0)
            {
                _UnloadSMTPInboundChannels();
                if (values[5].Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    _AppendSMTPInboundChannels(values[5].Value.GetMVoidVal());
                }
            }

            if ((reloadOption & ReloadOptionEnum.SMTPOutboundChannels) != 0)
            {
                // Outbound channels and additional domains share one container attribute, so both
                // are cleared and rebuilt together. Each OID is sorted by category, and an entry
                // in both categories goes to both lists.
                _UnloadSMTPOutboundChannels();
                _UnloadAdditionalDomains();
                if (values[6].Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    var outboundChannelOIDs = new List<OID>();
                    var additionalDomainOIDs = new List<OID>();
                    foreach (var oid in values[6].Value.GetMVoidVal())
                    {
                        if (_IsOutboundChannel(oid))
                        {
                            outboundChannelOIDs.Add(oid);
                        }
                        if (_IsAdditionalDomain(oid))
                        {
                            additionalDomainOIDs.Add(oid);
                        }
                    }
                    _AppendSMTPOutboundChannels(outboundChannelOIDs.ToArray());
                    _AppendAdditionalMailDomains(additionalDomainOIDs.ToArray());
                }
            }

            if ((reloadOption & ReloadOptionEnum.POP3Channels) != 0)
            {
                _UnloadPOP3Channels();
                if (values[7].Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    _AppendPOP3Channels(values[7].Value.GetMVoidVal());
                }
            }

            // The server's own address always heads the list. The list is built after the outbound
            // channels are reloaded, so ServerEMailAddress uses the DefaultFQDN those channels
            // have just set.
            var fromAddressesNotToCheck = new List<string> { ServerEMailAddress };
            if (values[8].Value.Discriminator == DS.ptmvString8.ConstVal)
            {
                fromAddressesNotToCheck.AddRange(values[8].Value.GetMVstrVal());
            }
            FromAddressesNotToCheck = fromAddressesNotToCheck.ToArray();

            // True only when the stored value is a ptBoolean true.
            DoNotStoreCopyOfInboundMessages = values[9].Value.Discriminator == DS.ptBoolean.ConstVal && values[9].Value.GetbVal();
        }
        public bool DoNotStoreCopyOfInboundMessages { get; set; }
        /// <summary>
        /// Built from DefaultFQDN on every read, so it follows later DefaultFQDN changes; while no
        /// outbound FQDN is set, it uses the remoting domain name.
        /// </summary>
        public string ServerEMailAddress
        {
            get
            {
                return "MAILER-DAEMON@" + DefaultFQDN;
            }
        }
        /// <summary>
        /// Builds the log text with each address preceded by a newline, giving one address per
        /// line; an empty array is logged as "No addresses to exclude". The property is assigned
        /// after the log entry is written.
        /// </summary>
        private void _SetExcludeInternalAddressesAndWriteLog(UnicastIPAddressInformation[] excludedInternalAddressesNewValue)
        {
            string excludedInternalAddressesWriteToLogValue = string.Empty;
            for (int i = 0; i < excludedInternalAddressesNewValue.Length; i++)
            {
                excludedInternalAddressesWriteToLogValue = excludedInternalAddressesWriteToLogValue + Environment.NewLine + excludedInternalAddressesNewValue[i].Address.ToString();
                
            }
            TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"ExcludedInternalAddresses\" changed to: {0}",
                                                                               string.IsNullOrEmpty(excludedInternalAddressesWriteToLogValue)
                                                                                   ? "No addresses to exclude"
                                                                                   : excludedInternalAddressesWriteToLogValue));
            ExcludedInternalAddresses = excludedInternalAddressesNewValue;
        }
        /// <summary>
        /// Logs each pair as Key;Value on its own line before assigning the new list; an empty
        /// array leaves nothing after the colon in the log entry.
        /// </summary>
        private void _SetGlobalAddressTranslationListAndWriteLog(AddressTranslation[] globalAddressTranslationListNewValue)
        {
            string globalAddressTranslationListWriteToLogValue = string.Empty;
            foreach (var globalAddressTranslation in globalAddressTranslationListNewValue)
            {
                globalAddressTranslationListWriteToLogValue = globalAddressTranslationListWriteToLogValue + Environment.NewLine + string.Format("{0};{1}", globalAddressTranslation.Key, globalAddressTranslation.Value);
            }
            TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"GlobalAddressTranslationList\" changed to: {0}", globalAddressTranslationListWriteToLogValue));
            GlobalAddressTranslationList = globalAddressTranslationListNewValue;
        }
        /// <summary>
        /// Creates one POP3Channel per OID from a single batched property read, where values[i]
        /// holds the properties of channelOIDs[i] in the order of the tag array. Each change
        /// message compares against the defaults of the newly built channel, so it is written
        /// whenever the stored value differs from that default. A channel is added to _POP3Channels
        /// before Start is tried, so a channel that fails to start is still tracked and can be
        /// removed or updated later. Null or empty input returns before any data store call.
        /// </summary>
        private void _AppendPOP3Channels(params OID[] channelOIDs)
        {
            if (channelOIDs == null || channelOIDs.Length == 0)
            {
                return;
            }

            var values = Session.ObjectDataManager.GetProperties(channelOIDs, new[]
            {
                PropertyTags.DisplayName,
                Channel.Attributes.Port.Tag,
                Channel.Attributes.UseIpv6.Tag,
                Channel.Attributes.NetworkInterface.Tag,
                Channel.Attributes.SocketConnectionTimeout.Tag,
                Channel.Attributes.ChannelType.Tag,
                Channel.Attributes.ChannelCertificate.Tag,
                Channel.Attributes.Enabled.Tag
            });

            for (var i = 0; i < channelOIDs.Length; i++)
            {
                var value = values[i];
                var oid = channelOIDs[i];
                // A missing display name becomes "No name", which is then also used in the log
                // messages.
                var name = value[0].Value.Discriminator == DS.ptString8.ConstVal ? value[0].Value.GetstrVal() : "No name";
                var channel = new POP3Channel(oid, name, this);

                if (value[1].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var port = value[1].Value.GetlVal();
                    if (!channel.Port.Equals(port))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"Port\" changed to: {1}", name, port));
                    }
                    channel.Port = port;
                }

                if (value[2].Value.Discriminator == DS.ptBoolean.ConstVal)
                {
                    var useIpv6 = value[2].Value.GetbVal();
                    if (!channel.UseIPv6.Equals(useIpv6))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"UseIPv6\" changed to: {1}", name, useIpv6));
                    }
                    channel.UseIPv6 = useIpv6;
                }

                if (value[3].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    var networkInterface = value[3].Value.GetstrVal();
                    // No change message is written while the new channel's Address is null.
                    if (channel.Address != null && channel.Address.CompareTo(networkInterface) != 0)
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"NetworkInterface\" changed to: {1}", name, networkInterface));
                    }

                    channel.Address = networkInterface;
                }

                if (value[4].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var connectionTimeout = value[4].Value.GetlVal();
                    if (!channel.ConnectionTimeout.Equals(connectionTimeout))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"SocketConnectionTimeout\" changed to: {1}", name, connectionTimeout));
                    }

                    channel.ConnectionTimeout = connectionTimeout;
                }

                if (value[5].Value.Discriminator == DS.ptI2.ConstVal)
                {
                    var channelType = (ChannelType)value[5].Value.GetiVal();
                    // The change message is skipped when the channel's current type is Anonymous.
                    if (channel.ChannelType != ChannelType.Anonymous && !channel.ChannelType.Equals(channelType))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"Channel Type\" changed to: {1}", name, channelType));
                    }
                    channel.ChannelType = channelType;
                }
                // With no certificate name, ChannelCertificate is left unset. A lookup failure,
                // including CertificateNotFoundException from _FindCertificate, is logged, and the
                // channel is still registered and started without a certificate.
                var certificateName = string.Empty;
                try
                {
                    if (value[6].Value.Discriminator == DS.ptString8.ConstVal)
                    {
                        certificateName = value[6].Value.GetstrVal();
                    }

                    if (!string.IsNullOrEmpty(certificateName))
                    {
                        channel.ChannelCertificate = _FindCertificate(certificateName);
                    }
                }
                catch (Exception e)
                {
                    TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                }

                // The indexer assignment replaces any channel already stored under the same OID.
                lock (_POP3Channels)
                {
                    _POP3Channels[channel.Id] = channel;
                }

                try
                {
                    // enabledValue starts as false, so the change message is written whenever the
                    // stored value is true. An absent value leaves the channel stopped and logs it
                    // as disabled.
                    bool enabledValue = false;
                    if (value[7].Value.Discriminator == DS.ptBoolean.ConstVal)
                    {
                        bool newEnableValue = value[7].Value.GetbVal();
                        if (!enabledValue.Equals(newEnableValue))
                        {
                            TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"Enabled POP3Channels\" changed to: {1}", name, newEnableValue.ToString()));
                        }
                        enabledValue = newEnableValue;
                    }
                    if (enabledValue)
                    {
                        channel.Start();
                    }
                    else
                    {
                        TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.POP3ChannelDisabledFormat, name, oid.ToStringRepresentation()));
                    }
                }
                catch (Exception e)
                {
                    // A start failure is logged with the channel name and OID, and the channel
                    // stays in _POP3Channels.
                    TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.POP3FailedStartFormat, name, oid.ToStringRepresentation(), Environment.NewLine + e.ToString()));
                }
            }
        }
        /// <summary>
        /// Takes the key array under the lock and then removes each channel outside it, so the
        /// dictionary is not changed while it is being enumerated.
        /// </summary>
        private void _UnloadPOP3Channels()
        {
            OID[] oids;
            lock (_POP3Channels)
            {
                oids = _POP3Channels.GetKeyArray();
            }

            foreach (var oid in oids)
            {
                _RemovePOP3Channel(oid);
            }
        }
        /// <summary>
        /// Returns a new SortedDictionary of the enabled outbound channels keyed by Weight, so
        /// enumeration runs from the lowest weight up. Two enabled channels with the same weight
        /// share one key, and only the one enumerated later remains. The result is built under the
        /// dictionary lock, and later adds and removes do not change it.
        /// </summary>
        internal SortedDictionary<int, SMTPOutboundChannel> SMTPOutboundChannels
        {
            get
            {
                lock (_SMTPOutboundChannels)
                {
                    var result = new SortedDictionary<int, SMTPOutboundChannel>();
                    foreach (var kvp in _SMTPOutboundChannels)
                    {
                        if (kvp.Value.Enabled) //Add only enabled channel
                        {
                            result[kvp.Value.Weight] = kvp.Value;
                        }

                    }
                    return result;
                }
            }
        }
        /// <summary>
        /// This test and _IsOutboundChannel sort the objects in the shared outbound container by
        /// category; one object may pass both.
        /// </summary>
        private bool _IsAdditionalDomain(OID channelOID)
        {
            return Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(channelOID, Schema.SMTPOutboundChannel.AdditionalMailDomain.Category.OID, false);
        }
        private bool _IsOutboundChannel(OID channelOID)
        {
            return Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(channelOID, Schema.SMTPOutboundChannel.Category.OID, false);
        }
        /// <summary>
        /// Builds one SMTPOutboundChannel per OID from a single batched property read and registers
        /// it whether or not it is enabled; SMTPOutboundChannels returns only the enabled ones. A
        /// channel with no ptI2 weight gets the next value of a counter that starts at 100 on every
        /// call. For example, three such channels in one call get 100, 101 and 102, and a stored
        /// weight does not advance the counter.
        /// </summary>
        private void _AppendSMTPOutboundChannels(params OID[] channelOIDs)
        {
            if (channelOIDs == null || channelOIDs.Length == 0)
            {
                return;
            }

            var values = Session.ObjectDataManager.GetProperties(channelOIDs, new[]
            {
                PropertyTags.DisplayName,
                Schema.SMTPOutboundChannel.Attributes.Port.Tag,
                Schema.SMTPOutboundChannel.Attributes.FrameRelayAddress.Tag,
                Schema.SMTPOutboundChannel.Attributes.Weight.Tag,
                Schema.SMTPOutboundChannel.Attributes.AddressMasks.Tag,
                Schema.SMTPOutboundChannel.Attributes.FQDN.Tag,
                Channel.Attributes.Enabled.Tag,
                Schema.SMTPOutboundChannel.Attributes.AlternativeQueueFolderPath.Tag,
            });

            short weight = 100;
            for (int i = 0; i < channelOIDs.Length; i++)
            {
                var value = values[i];
                var oid = channelOIDs[i];
                var name = value[0].Value.Discriminator == DS.ptString8.ConstVal ? value[0].Value.GetstrVal() : "No name";
                // Read for each channel and overwritten on every pass, so after the loop the field
                // holds the last channel's value, or null if that channel has none.
                _AlternativeQueueFolderPath = value[7].Value.Discriminator == DS.ptString8.ConstVal ? value[7].Value.GetstrVal() : null;
                var channel = new SMTPOutboundChannel(oid, name, this);

                if (value[1].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    channel.Port = value[1].Value.GetlVal();
                }

                if (value[2].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    channel.SmartHost = value[2].Value.GetstrVal();
                }
                if (value[3].Value.Discriminator == DS.ptI2.ConstVal)
                {
                    channel.Weight = value[3].Value.GetiVal();
                }
                else
                {
                    channel.Weight = weight++;
                }

                if (value[4].Value.Discriminator == DS.ptmvString8.ConstVal)
                {
                    channel.RecipientAddressMasks = value[4].Value.GetMVstrVal();
                }

                if (value[5].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    channel.FQDN = value[5].Value.GetstrVal();
                }

                // DefaultFQDN comes from the default outbound channel, or from any channel that is
                // the only OID passed. An update reloads one channel at a time, so that channel's
                // FQDN then becomes DefaultFQDN, and a null FQDN sends DefaultFQDN back to the
                // remoting domain name.
                if (channel.Id.IsEquals(Schema.SMTPOutboundChannel.Objects.DefaultOutboundChannelOID) || channelOIDs.Length == 1)
                {
                    DefaultFQDN = channel.FQDN;
                }

                // The FQDN counts as a local domain from this point on, even for a channel that
                // turns out to be disabled below.
                if (!string.IsNullOrEmpty(channel.FQDN))
                {
                    lock (_LocalDomainAddressesSet)
                    {
                        _LocalDomainAddressesSet.Add(channel.FQDN);
                    }
                }
                lock (_SMTPOutboundChannels)
                {
                    _SMTPOutboundChannels[channel.Id] = channel;
                }

                // Enabled is applied after registration; when no value is stored, the constructor
                // default stays.
                if (value[6].Value.Discriminator == DS.ptBoolean.ConstVal)
                {
                    channel.Enabled = value[6].Value.GetbVal();
                }

                try
                {
                    if (!channel.Enabled)
                    {
                        TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.SMTPOutboundChannelDisabledFormat, name, oid.ToStringRepresentation()));
                    }
                }
                catch (Exception e)
                {
                    TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                }
            }
        }
        /// <summary>
        /// True when the name matches an outbound channel FQDN or an additional domain; both sets
        /// ignore case.
        /// </summary>
        public bool IsLocalDomain(string domainName)
        {
            return IsLocalDomainAddresses(domainName) || IsLocalAddtitionalDomain(domainName);
        }
        public bool IsLocalAddtitionalDomain(string domainName)
        {
            lock (_AdditionalDomainAddressesSet)
            {
                return _AdditionalDomainAddressesSet.Contains(domainName);
            }
        }
        public bool IsLocalDomainAddresses(string domainName)
        {
            lock (_LocalDomainAddressesSet)
            {
                return _LocalDomainAddressesSet.Contains(domainName);
            }
        }
        /// <summary>
        /// Same key-array pattern as _UnloadPOP3Channels; each removal also drops the channel's
        /// FQDN from the local domain set.
        /// </summary>
        private void _UnloadSMTPOutboundChannels()
        {
            OID[] oids;
            lock (_SMTPOutboundChannels)
            {
                oids = _SMTPOutboundChannels.GetKeyArray();
            }
            
            foreach (var oid in oids)
            {
                _RemoveSMTPOutboundChannel(oid);
            }
        }
        /// <summary>
        /// Builds one SMTPInboundChannel per OID from a single batched read, in the order of the
        /// tag array below. It logs settings that differ from a new channel's defaults, registers
        /// the channel, and starts it when it is enabled. With no stored
        /// MaximumConnectionsFromOneHost the limit is 3 sessions per host, and with no stored
        /// AllowRelaying value relaying is off.
        /// </summary>
        private void _AppendSMTPInboundChannels(params OID[] channelOIDs)
        {
            if (channelOIDs == null || channelOIDs.Length == 0)
            {
                return;
            }

            var values = Session.ObjectDataManager.GetProperties(channelOIDs, new[]
            {
                PropertyTags.DisplayName,
                Channel.Attributes.Port.Tag,
                Channel.Attributes.UseIpv6.Tag,
                Channel.Attributes.NetworkInterface.Tag,
                Channel.Attributes.SocketConnectionTimeout.Tag,
                Channel.Attributes.ChannelType.Tag,
                Channel.Attributes.ChannelCertificate.Tag,
                Schema.SMTPInboundChannel.Attributes.AddressTranslationList.Tag,
                Channel.Attributes.Enabled.Tag,
                Schema.SMTPInboundChannel.Attributes.FQDN.Tag,
                Schema.SMTPInboundChannel.Attributes.AntiSpam.GreyList.AntiSpamFilterGreyListingEnable.Tag,
                Schema.SMTPInboundChannel.Attributes.AntiSpam.BlackList.AntiSpamFilterBlackListEnable.Tag,
                Schema.SMTPInboundChannel.Attributes.AntiSpam.GreyList.AntiSpamFilterGreyListingRetryCount.Tag,
                Schema.SMTPInboundChannel.Attributes.MaximumConnectionsFromOneHost.Tag,
                Schema.SMTPInboundChannel.Attributes.AllowRelaying.Tag, 
                
            });

            for (int i = 0; i < channelOIDs.Length; i++)
            {
                var value = values[i];
                var oid = channelOIDs[i];
                var name = value[0].Value.Discriminator == DS.ptString8.ConstVal ? value[0].Value.GetstrVal() : "No name";
                var channel = new SMTPInboundChannel(oid, name, this);
                if (value[1].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var port = value[1].Value.GetlVal();
                    if (!channel.Port.Equals(port))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null,string.Format("Channel name: \"{0}\"; Parameter \"Port\" changed to: {1}",name, port));
                    }
                    channel.Port = port;
                }

                if (value[2].Value.Discriminator == DS.ptBoolean.ConstVal)
                {
                    var useIpv6 = value[2].Value.GetbVal();
                    if (!channel.UseIPv6.Equals(useIpv6))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"UseIPv6\" changed to: {1}", name, useIpv6));
                    }
                    channel.UseIPv6 = useIpv6;
                }

                if (value[3].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    var networkInterface = value[3].Value.GetstrVal();
                    if (channel.Address != null && channel.Address.CompareTo(networkInterface) != 0)
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"NetworkInterface\" changed to: {1}", name, networkInterface));
                    }
                    channel.Address = networkInterface;
                }

                if (value[4].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var txConnectionTimeout = value[4].Value.GetlVal();
                    if (!channel.ConnectionTimeout.Equals(txConnectionTimeout))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"SocketConnectionTimeout\" changed to: {1}", name, txConnectionTimeout));
                    }

                    channel.ConnectionTimeout = txConnectionTimeout;
                }

                if (value[5].Value.Discriminator == DS.ptI2.ConstVal)
                {
                    var channelType = (ChannelType)value[5].Value.GetiVal();
                    if (channel.ChannelType != ChannelType.Anonymous && !channel.ChannelType.Equals(channelType))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"Channel Type\" changed to: {1}", name, channelType));
                    }
                    channel.ChannelType = channelType;
                }

                // The per-channel translation list is parsed with the same Key;Value rule as the
                // global list; when it is absent, the constructor default stays.
                if (value[7].Value.Discriminator == DS.ptmvString8.ConstVal)
                {
                    channel.AddressTranslations = _LoadAddressTranslationsList(value[7].Value.GetMVstrVal());
                }

                if (value[9].Value.Discriminator == DS.ptString8.ConstVal)
                {
                    var fqdn = value[9].Value.GetstrVal();

                    // The FQDN change message is written only when the channel already has a
                    // non-null FQDN.
                    if (channel.FQDN != null && channel.FQDN.CompareTo(fqdn) != 0)
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"FQDN\" changed to: {1}", name, fqdn));
                    }
                    channel.FQDN = fqdn;
                }

                if (value[13].Value.Discriminator == DS.ptLong.ConstVal)
                {
                    var maxConnectionsFromOneHost = value[13].Value.GetlVal();
                    if (!channel.SocketSecurityManager.MaxSessionCount.Equals(maxConnectionsFromOneHost))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"MaxConnectionsFromOneHost\" changed to: {1}", name, maxConnectionsFromOneHost));
                    }
                    channel.SocketSecurityManager.MaxSessionCount = maxConnectionsFromOneHost;
                }
                else
                {
                    channel.SocketSecurityManager.MaxSessionCount = 3;
                }
                
                if (value[14].Value.Discriminator == DS.ptBoolean.ConstVal)
                {
                    var relayEnable = value[14].Value.GetbVal();
                    if (!channel.RelayingAllowed.Equals(relayEnable))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Channel name: \"{0}\"; Parameter \"Relaying Enabled\" changed to: {1}", name, relayEnable));
                    }
                    channel.RelayingAllowed = relayEnable;
                }
                else
                {
                    channel.RelayingAllowed = false;
                }
                var certificateName = string.Empty;
                try
                {
                    if (value[6].Value.Discriminator == DS.ptString8.ConstVal)
                    {
                        certificateName = value[6].Value.GetstrVal();
                    }
                    if (!string.IsNullOrEmpty(certificateName))
                    {
                        channel.ChannelCertificate = _FindCertificate(certificateName);
                    }
                }
                catch (Exception e)
                {
                    TransportLoggerFactory.Logger.WriteError(null, e.ToString());
                }

                lock (_SMTPInboundChannels)
                {
                    _SMTPInboundChannels[channel.Id] = channel;
                }

                // As in the POP3 loader, enabledValue starts as false, so the message is logged
                // whenever the stored value is true; unlike the POP3 message, it does not name the
                // channel.
                var enabledValue = false;
                if (value[8].Value.Discriminator == DS.ptBoolean.ConstVal)
                {
                    var newEnableValue = value[8].Value.GetbVal();
                    if (!enabledValue.Equals(newEnableValue))
                    {
                        TransportLoggerFactory.Logger.WriteInformation(null, string.Format("Parameter \"Enabled SMTPInboundChannels\" changed to: {0}", newEnableValue.ToString()));
                    }
                    enabledValue = newEnableValue;
                }
                try
                {
                    if (enabledValue)
                    {
                        channel.Start();
                    }
                    else
                    {
                        TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.SMTPInboundChannelDisabledFormat, name, oid.ToStringRepresentation()));
                    }
                }
                catch (Exception e)
                {
                    // A start failure is logged, and the channel stays registered in
                    // _SMTPInboundChannels.
                    TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.SMTPFailedStartFormat, name, oid.ToStringRepresentation(), Environment.NewLine + e.ToString()));
                }

            }
        }
        public void SubmitMessage()
        {
        }
        /// <summary>
        /// Resolves a certificate name in three steps. A path to an existing file is loaded
        /// directly; otherwise the CurrentUser personal store and then the LocalMachine personal
        /// store are searched by subject distinguished name. When nothing matches, it throws
        /// CertificateNotFoundException, which the channel loaders catch and log.
        /// </summary>
        private X509Certificate _FindCertificate(string name)
        {
            if (File.Exists(name))
            {
                return new X509Certificate(name);
            }

            var result = _FindSertificateByName(name, StoreLocation.CurrentUser);
            if (result != null)
            {
                return result;
                
            }
            result = _FindSertificateByName(name, StoreLocation.LocalMachine);
            if (result != null)
            {
                return result;
            }
            throw new CertificateNotFoundException(name);
        }
        /// <summary>
        /// Returns the first certificate whose subject distinguished name matches, with validOnly
        /// set to false so validity is not required, or null when none matches. With
        /// OpenExistingOnly, Open throws rather than creating a store that does not exist; the
        /// finally block closes the store in every case, and the exception reaches the caller.
        /// </summary>
        private X509Certificate _FindSertificateByName(string name, StoreLocation storeLocation)
        {
            var store = new X509Store(StoreName.My, storeLocation);
            try
            {
                store.Open(OpenFlags.OpenExistingOnly);
                foreach (var certificateFound in store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, name, false))
                {
                    return certificateFound;
                }
            }
            finally
            {
                store.Close();
            }
            return null;
        }
        /// <summary>
        /// Same key-array pattern as the other unload methods.
        /// </summary>
        private void _UnloadSMTPInboundChannels()
        {
            OID[] oids;
            lock (_SMTPInboundChannels)
            {
                oids = _SMTPInboundChannels.GetKeyArray();
            }

            foreach (var oid in oids)
            {
                _RemoveSMTPInboundChannel(oid);
            }
        }
        /// <summary>
        /// Parses each entry with CustomUnicastIPAddressInformation.TryParse; an entry that fails
        /// is logged and skipped, so the result can be shorter than the input.
        /// </summary>
        private static UnicastIPAddressInformation[] _LoadExcludedInternalAddressesList(IEnumerable<string> addresses)
        {
            var result = new List<UnicastIPAddressInformation>();

            foreach (var address in addresses)
            {
                UnicastIPAddressInformation uipi;

                if (!CustomUnicastIPAddressInformation.TryParse(address, out uipi))
                {
                    TransportLoggerFactory.Logger.WriteError(null, string.Format(Resource.SMTPSettingsFailedToExcludeIPAddressFormat, address));
                    continue;
                }
                result.Add(uipi);
            }
            return result.ToArray();
        }
        /// <summary>
        /// Splits each entry on ';' and keeps the first two parts as Key and Value. For example,
        /// "a;b" gives Key a and Value b, "a;b;c" also gives a and b, and an entry with no ';' is
        /// skipped.
        /// </summary>
        private static AddressTranslation[] _LoadAddressTranslationsList(IEnumerable<string> portSettings)
        {
            var result = new List<AddressTranslation>();
            foreach (var portSetting in portSettings)
            {
                var parts = portSetting.Split(';');
                if (parts.Length >= 2)
                {
                    result.Add(new AddressTranslation { Key = parts[0], Value = parts[1] });
                }
            }
            return result.ToArray();
        }
        #endregion

        #region Properties

        internal MailServerService MailServerService { get { return _MailServerService; } }
        internal ServerSession ServerSession { get { return _MailServerService.ServerSession; } }
        /// <summary>
        /// Each of these accessors walks from the service to its ServerSession and Session on every
        /// call.
        /// </summary>
        internal ISession Session { get { return ServerSession.Session; } }

        /// <summary>
        /// Set only by _Reload, and 0 until the constructor's first load.
        /// </summary>
        public int MaxMessageSize { get; protected set; }
        public int MaxMessageCountPerSesson { get; protected set; }

        public AddressTranslation[] GlobalAddressTranslationList { get; protected set; }
        /// <summary>
        /// Null until a reload finishes with the server enabled; after that, it starts with
        /// ServerEMailAddress.
        /// </summary>
        public IEnumerable<string> FromAddressesNotToCheck { get; protected set; }
        /// <summary>
        /// Null when the stored value is absent or of another type.
        /// </summary>
        public UnicastIPAddressInformation[] ExcludedInternalAddresses { get; protected set; }

        /// <summary>
        /// Returns the FQDN chosen by _AppendSMTPOutboundChannels, or the remoting manager's domain
        /// name while none has been set.
        /// </summary>
        public string DefaultFQDN
        {
            get
            {
                if (_DefaultFQDN != null)
                {
                    return _DefaultFQDN;
                }
                return ServerSession.Session.RemotingManager.DomainName;
            }
            private set
            {
                _DefaultFQDN = value;
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Removes the channel from the dictionary under the lock and disposes it after the lock is
        /// released; an exception from Dispose is logged and the result is still true. Returns
        /// false when the OID is not loaded, which the update methods use to skip the reload.
        /// </summary>
        private bool _RemovePOP3Channel(OID channelOID)
        {
            POP3Channel channel;
            lock (_POP3Channels)
            {
                if (!_POP3Channels.TryGetValue(channelOID, out channel))
                {
                    return false;
                }
                _POP3Channels.Remove(channelOID);
            }
            try
            {
                channel.Dispose();
            }
            catch (Exception e)
            {
                TransportLoggerFactory.Logger.WriteError(null, e.ToString());
            }
            return true;
        }
        /// <summary>
        /// Works like _RemovePOP3Channel and also removes the channel's FQDN from the local domain
        /// set; that set's lock is taken while the outbound dictionary lock is held.
        /// </summary>
        private bool _RemoveSMTPOutboundChannel(OID channelOID)
        {
            SMTPOutboundChannel channel;
            lock (_SMTPOutboundChannels)
            {
                if (!_SMTPOutboundChannels.TryGetValue(channelOID, out channel))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(channel.FQDN))
                {
                    lock (_LocalDomainAddressesSet)
                    {
                        _LocalDomainAddressesSet.Remove(channel.FQDN);
                    }
                }
                _SMTPOutboundChannels.Remove(channelOID);
            }
            try
            {
                channel.Dispose();
            }
            catch (Exception e)
            {
                TransportLoggerFactory.Logger.WriteError(null, e.ToString());
            }
            return true;
        }
        /// <summary>
        /// Same pattern as _RemovePOP3Channel, applied to inbound channels.
        /// </summary>
        private bool _RemoveSMTPInboundChannel(OID channelOID)
        {
            SMTPInboundChannel channel;
            lock (_SMTPInboundChannels)
            {
                if (!_SMTPInboundChannels.TryGetValue(channelOID, out channel))
                {
                    return false;
                }
                _SMTPInboundChannels.Remove(channelOID);
            }
            try
            {
                channel.Dispose();
            }
            catch (Exception e)
            {
                TransportLoggerFactory.Logger.WriteError(null, e.ToString());
            }
            return true;
        }
        /// <summary>
        /// Checks both categories against the data store again, so an object in both categories
        /// updates both its domain entry and its channel.
        /// </summary>
        private void _UpdateOutboundChannels(OID channelOID)
        {
            if (_IsAdditionalDomain(channelOID))
            {
                _UpdateAdditionalDomain(channelOID);
            }
            if (_IsOutboundChannel(channelOID))
            {
                _UpdateSMTPOutboundChannel(channelOID);
            }
        }
        /// <summary>
        /// Reads the display name again only when the domain was already known; an unknown OID is
        /// left alone.
        /// </summary>
        private void _UpdateAdditionalDomain(OID channelOID)
        {
            if (!_RemoveAdditionalMailDomain(channelOID))
            {
                return;
            }
            _AppendAdditionalMailDomains(channelOID);
        }
        /// <summary>
        /// Rebuilds the channel from current data by disposing it and creating it again; nothing
        /// happens for an OID that is not loaded.
        /// </summary>
        private void _UpdateSMTPOutboundChannel(OID channelOID)
        {
            if (!_RemoveSMTPOutboundChannel(channelOID))
            {
                return;
            }
            _AppendSMTPOutboundChannels(channelOID);
        }
        /// <summary>
        /// Disposes and rebuilds a loaded inbound channel; nothing happens for an unknown OID.
        /// </summary>
        private void _UpdateSMTPInboundChannel(OID channelOID)
        {
            if (!_RemoveSMTPInboundChannel(channelOID))
            {
                return;
            }
            _AppendSMTPInboundChannels(channelOID);
        }
        /// <summary>
        /// Disposes and rebuilds a loaded POP3 channel; nothing happens for an unknown OID.
        /// </summary>
        private void _UpdatePOP3Channels(OID channelOID)
        {
            if (!_RemovePOP3Channel(channelOID))
            {
                return;
            }
            _AppendPOP3Channels(channelOID);
        }
        /// <summary>
        /// Only the root object reloads the settings; the channel lists are rebuilt only when that
        /// reload moves the server from disabled to enabled.
        /// </summary>
        private void _UpdateServer(OID objectOID)
        {
            if (!Schema.MailServer.Objects.MailServerRootOID.IsEquals(objectOID))
            {
                return;
            }

            _Reload(ReloadOptionEnum.Settings);
        }

        /// <summary>
        /// Looks up the stored lowercased name for the OID and removes it from the lookup set and
        /// the map; returns false for an unknown OID.
        /// </summary>
        private bool _RemoveAdditionalMailDomain(OID oid)
        {
            string domain;
            if (!_AdditionalMailDomains.TryGetValue(oid, out domain))
            {
                return false;
            }
            lock (_AdditionalDomainAddressesSet)
            {
                _AdditionalDomainAddressesSet.Remove(domain);
            }
            _AdditionalMailDomains.Remove(oid);
            return true;
        }

        /// <summary>
        /// Display names are taken in the order of oids, lowercased, and recorded both in the
        /// lookup set and in the OID map used for later removal. Two OIDs with the same name share
        /// one set entry, so removing either one drops that name.
        /// </summary>
        private void _AppendAdditionalMailDomains(params OID[] oids)
        {
            var domains = Session.ObjectDataManager.GetObjectDisplayNames(oids);
            for (int i = 0; i < domains.Length; i++)
            {
                var domain = domains[i].ToLower();
                lock (_AdditionalDomainAddressesSet)
                {
                    _AdditionalDomainAddressesSet.Add(domain);
                }
                _AdditionalMailDomains[oids[i]] = domain;
            }
        }
		
        /// <summary>
        /// Public entry point that calls Dispose(true).
        /// </summary>
        public void Dispose ()
        {
            Dispose (true);
        }
        /// <summary>
        /// Unsubscribes first, so no row events arrive while the channels are being stopped, and
        /// then unloads every channel and domain. Called with false, it does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            if (ServerSession != null)
            {
                ServerSession.EventsManager.RemoveSubscriber(this);
            }

            _UnloadChannelsAndDomains();
        }
        /// <summary>
        /// Stops the inbound SMTP and POP3 channels first, then the outbound channels, and then
        /// clears the additional domains; _Reload also calls it when the server is disabled.
        /// </summary>
        private void _UnloadChannelsAndDomains()
        {
            _UnloadSMTPInboundChannels();
            _UnloadPOP3Channels();
            _UnloadSMTPOutboundChannels();
            _UnloadAdditionalDomains();
        }
        /// <summary>
        /// Returns early when no domain is loaded; otherwise it empties both the lookup set and the
        /// OID map.
        /// </summary>
        private void _UnloadAdditionalDomains()
        {
            if (_AdditionalMailDomains == null || _AdditionalMailDomains.Count == 0)
            {
                return;
            }
            lock (_AdditionalDomainAddressesSet)
            {
                _AdditionalDomainAddressesSet.Clear();
            }
            _AdditionalMailDomains.Clear();
        }
        /// <summary>
        /// Set by _Reload from the root object's Enabled value; false until the first load.
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Each read tests the alternative folder by writing and deleting a test file; if that path
        /// is unset or cannot be written, the service's QueuePath is returned instead.
        /// </summary>
        public string FolderQueuePath
        {
            get
            {
                if (_IsFolderWriteEnabled(AlternativeQueueFolderPath))
                {
                    return AlternativeQueueFolderPath;
                }

                return _MailServerService.ServerSession.PathHelper.QueuePath;
            }
        }
        public string InboundClientsQueuePath
        {
            get
            {
                return _MailServerService.ServerSession.PathHelper.InboundClientsQueuePath;
            }
        }
        /// <summary>
        /// Returns true when a file can be created in path. A directory that does not exist is
        /// created first, and if it was created here and the test then fails, it is deleted again.
        /// The test file gets a new GUID name on each call and is removed in the finally block
        /// whether or not the write succeeded.
        /// </summary>
        private bool _IsFolderWriteEnabled(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            bool wasDirectoryCreated = false;
            var testFilePath = Path.Combine(path, Guid.NewGuid().ToString());
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                    wasDirectoryCreated = true;
                }
                using (File.Create(testFilePath)){}
            }
            catch
            {
                if (wasDirectoryCreated)
                {
                    Directory.Delete(path);
                }
                return false;
            }
            finally
            {
                if(File.Exists(testFilePath))
                {
                    File.Delete(testFilePath);
                }
            }
            return true;
        }
        /// <summary>
        /// Value from the last loaded outbound channel; it may be null.
        /// </summary>
        public string AlternativeQueueFolderPath { get { return _AlternativeQueueFolderPath; } }
        #endregion

        #region Nested types

        /// <summary>
        /// Flags passed to _Reload. Settings are read on every call whatever the bits say; only the
        /// three channel bits choose which channel sets are rebuilt, and the constructor passes all
        /// four.
        /// </summary>
        [Flags]
        private enum ReloadOptionEnum
        {
            Settings = 1 << 0,
            SMTPInboundChannels = 1 << 1,
            SMTPOutboundChannels = 1 << 2,
            POP3Channels = 1 << 3
        }
        #endregion
    }
}
