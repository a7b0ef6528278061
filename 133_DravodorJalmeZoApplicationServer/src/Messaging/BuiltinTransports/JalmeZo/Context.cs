/*
 * Delivers submitted messages locally inside the server instead of sending them anywhere.
 * Provider.Logon creates a Context for each transport site. SubmitMessage first applies the
 * transport option gate, then sets OutboundActive and stamps sender properties on the message. It
 * then handles every recipient whose address type is Provider.ADDRESS_TYPE: it resolves the
 * address to a user and copies the message into that user's Inbox, using a cloned administrative
 * session and a transaction. The copy gets the recipient as owner, with rights and inbound
 * properties set while acting as the recipient. A failure for one recipient goes into that
 * recipient's ReportText, and the remaining recipients are still processed.
 */
#region Using

using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Collections.Concurrent;

using Folders = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters;
using OVMProperties = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using XInterface = Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface;

#endregion
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo
{
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    internal class Context : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IContext
    {
        /// <summary>
        /// Site this context was created for; it supplies the submitting identities, the session,
        /// the outbound recipient list and the status bits.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.ISite _TransportSite;
        private ISession _AdministrativeSession;
        private ITransportOptions _TransportOptions;

        public Context(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.ISite transportSite, Provider provider, ITransportOptions transportOptions)
        {
            _TransportSite = transportSite;
            // Administrative session from the provider's supplier; it is used for user lookup and
            // attachment updates, and each delivery runs in a clone of it.
            _AdministrativeSession = provider.ProvidersSupplier.AdministrativeSession;
            _TransportOptions = transportOptions;
            // Only the outbound capability is announced, because PollInbound and
            // StartInboundMessageReception both throw.
            _TransportSite.AddTransportStatusBits(Transport.Status.OutboundEnabled);
        }

        public bool PollInbound()
        {
            // Every call throws, since this context receives nothing from outside and delivery
            // happens within SubmitMessage.
            throw new InvalidOperationException();
        }

        public void FlushQueues(QueueFlushOptions options)
        {
            // Only the UploadOutboundMessages flag has an effect; any other flags passed in are
            // ignored.
            if ((options & QueueFlushOptions.UploadOutboundMessages) != 0)
            {
                _TransportSite.AddTransportStatusBits(Transport.Status.OutboundFlush);
            }
        }

        public void TransportNotify(TransportNotificationFlags flags)
        {
            // Notifications are handled entirely by the site's default implementation.
            _TransportSite.DefaultTransportNotifyImplementation(flags);
        }

        // Writes sender information to the message being submitted
        private void _StampMessage(DS.OID messageOID)
        {
            // Stamping uses the site's own session rather than the administrative one, so the
            // reads and writes run with that session's rights.
            ISession session = _TransportSite.Session;
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = session.ObjectDataManager;
            IUserManagment userManagment = session.AccessControlManager.UserManagment;

            // When the user acts as another user, the sender address is the acting user's login;
            // otherwise it is the act-as user's login. Name and OID always come from
            // ActingUserIdentity.
            string actAsUserLogin = userManagment.GetUserLogin(_TransportSite.ActAsUserIdentity.Id);
            string senderLogin = _TransportSite.UserActsAsAnotherUser
                ? userManagment.GetUserLogin(_TransportSite.ActingUserIdentity.Id)
                : actAsUserLogin;

            // These five sender properties are written on every call, replacing whatever values
            // the message held for those tags.
            Utils.ObjectPropertyList properties = new Utils.ObjectPropertyList();
            properties.Add(new DS.ObjectProperty[]
            {
                Converters.ObjectPropertyBuilder.Create(Provider.ADDRESS_TYPE, Folders.Message.PR_SENDER_ADDRTYPE),
                Converters.ObjectPropertyBuilder.Create(_TransportSite.ActingUserIdentity.Name, Folders.Message.PR_SENDER_NAME),
                Converters.ObjectPropertyBuilder.Create(senderLogin, Folders.Message.PR_SENDER_EMAIL_ADDRESS),
                Converters.ObjectPropertyBuilder.Create(_TransportSite.ActingUserIdentity.Id, Folders.Message.PR_SENDER_OID),
                Converters.ObjectPropertyBuilder.Create(session.UTCTime, Folders.Message.PR_CLIENT_SUBMIT_TIME)
            });

            // The result holds one entry per requested tag in request order: index 0 is the name,
            // 1 the email address and 2 the address type.
            DS.ObjectProperty[] representing = objectDataManager.GetProperties(messageOID, new DS.TPropertyTag[]
            {
                Folders.Message.PR_SENT_REPRESENTING_NAME,
                Folders.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
                Folders.Message.PR_SENT_REPRESENTING_ADDRTYPE
            });

            // When the read returns null, no sent-representing values are added and only the five
            // sender properties are written.
            if (representing != null)
            {
                // An entry whose type differs from the requested tag's type is treated as unset
                // and filled from the acting user. A value that is already present is left
                // untouched, so a client-set representing sender survives.
                if (representing[0].PropertyTag.Type != Folders.Message.PR_SENT_REPRESENTING_NAME.Type)
                {
                    properties.Add(new DS.ObjectProperty[] { Converters.ObjectPropertyBuilder.Create(_TransportSite.ActingUserIdentity.Name, Folders.Message.PR_SENT_REPRESENTING_NAME) });
                }

                if (representing[1].PropertyTag.Type != Folders.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS.Type)
                {
                    properties.Add(new DS.ObjectProperty[] { Converters.ObjectPropertyBuilder.Create(senderLogin, Folders.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS) });
                }

                if (representing[2].PropertyTag.Type != Folders.Message.PR_SENT_REPRESENTING_ADDRTYPE.Type)
                {
                    properties.Add(new DS.ObjectProperty[] { Converters.ObjectPropertyBuilder.Create(Provider.ADDRESS_TYPE, Folders.Message.PR_SENT_REPRESENTING_ADDRTYPE) });
                }
            }

            // The five sender properties are always in the list, so this write happens on every
            // call.
            if (properties.Count > 0)
            {
                objectDataManager.SetProperties(messageOID, properties.ToArray());
            }
        }

        // Returns the category of an inbound message by its message class
        private static DS.OID _GetInboundCategoryOID(string messageClass)
        {
            // Each comparison is a whole-string, case-insensitive match. For example,
            // "ipm.note.secure" maps to the encrypted inbound category, while
            // "IPM.Note.Secure.Sign.X" or an empty class matches nothing and falls through to the
            // default.
            if (string.Compare("REPORT.IPM.Note.DR", messageClass, true) == 0)
                return Folders.DeliveryReport.Category.OID;
            if (string.Compare("REPORT.IPM.Note.NDR", messageClass, true) == 0)
                return Folders.NondeliveryReport.Category.OID;
            if (string.Compare("REPORT.IPM.Note.IPNRN", messageClass, true) == 0)
                return Folders.ReadReport.Category.OID;
            if (string.Compare("REPORT.IPM.Note.Secure.IPNRN", messageClass, true) == 0)
                return Folders.ReadReportEncrypted.Category.OID;
            if (string.Compare("REPORT.IPM.Note.Secure.Sign.IPNRN", messageClass, true) == 0)
                return Folders.ReadReportDigitallySigned.Category.OID;
            if (string.Compare("REPORT.IPM.Note.IPNNRN", messageClass, true) == 0)
                return Folders.UnreadReport.Category.OID;
            if (string.Compare("REPORT.IPM.Note.Secure.IPNNRN", messageClass, true) == 0)
                return Folders.UnreadReportEncrypted.Category.OID;
            if (string.Compare("REPORT.IPM.Note.Secure.Sign.IPNNRN", messageClass, true) == 0)
                return Folders.UnreadReportDigitallySigned.Category.OID;
            if (string.Compare("IPM.Note.Secure", messageClass, true) == 0)
                return Folders.InboundMessageEncrypted.Category.OID;
            if (string.Compare("IPM.Note.Secure.Sign", messageClass, true) == 0)
                return Folders.InboundMessageDigitallySigned.Category.OID;

            // Fallback for plain notes and for any class not listed above.
            return Folders.InboundMessage.CategoryOID;
        }

        public void SubmitMessage(DS.OID messageOID, SubmitOptions options)
        {
            // When the transport is disabled, only the built-in administrator user or a member of
            // the administrators group may still submit. Everyone else gets an exception naming
            // the user and the OID, raised before any status bit changes.
            if (!_TransportOptions.TransportEnabled)
            {
                DS.OID userOID = _TransportSite.ActAsUserIdentity.Id;
                string userName = _TransportSite.ActAsUserIdentity.Name;

                bool deny = true;

                if (DS.OIDExtensions.IsEquals(userOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
                {
                    deny = false;
                }
                else if (_TransportSite.Session.AccessControlManager.UserManagment.IsUserInGroup(userOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
                {
                    deny = false;
                }

                if (deny)
                {
                    throw new JalmeZoMessagingException(string.Format(Dravodor.JalmeZo.ApplicationServer.Messaging.Resource.JalmeZoTransportNotAllowed, userName, DS.OIDExtensions.ToStringRepresentation(userOID)));
                }
            }

            // The finally block at the end clears OutboundActive on every exit path, including
            // exceptions thrown from stamping or from the site cast.
            _TransportSite.EnsureNotSetAndAddTransportStatusBits(Transport.Status.OutboundActive);

            try
            {
                // Stamping is done once on the source message before the loop, so every inbox copy
                // carries the same sender properties.
                _StampMessage(messageOID);

                // The recipient list is only reachable through IOutboundSite, so a site without it
                // fails the whole submission after stamping.
                IOutboundSite outboundSite = _TransportSite as IOutboundSite;

                if (outboundSite == null)
                {
                    throw new InvalidOperationException("outboundSite == null");
                }

                for (int i = 0; i != outboundSite.MailMessage.Recipients.Length; i++)
                {
                    var recipient = outboundSite.MailMessage.Recipients[i];

                    // Recipients with other address types are skipped without taking
                    // responsibility, which leaves them to other transports.
                    if (string.Compare(((AddressDescription)recipient).Type, Provider.ADDRESS_TYPE, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    // Responsibility is claimed before delivery is attempted, so even a failed
                    // recipient is reported by this transport through ReportText.
                    recipient.Responsibility = true;

                    try
                    {
                        string address = ((AddressDescription)recipient).Address;

                        // An empty or null address is reported on the recipient and skipped
                        // without throwing.
                        if (string.IsNullOrEmpty(address))
                        {
                            recipient.ReportText = Resource.RecipientAddressIsEmpty;
                            continue;
                        }

                        // The lookup runs under the administrative session, so the submitter's own
                        // access rights do not limit which users can be found.
                        DS.OID recipientOID = _AdministrativeSession.AccessControlManager.UserManagment.FindUser(address);

                        if (Converter.OID.IsUnspecified(recipientOID))
                        {
                            recipient.ReportText = Resource.RecipientIsUnknown;
                            continue;
                        }

                        // Each recipient gets a fresh clone of the administrative session, which
                        // is disposed after the spooler notification.
                        using (ISession session = _AdministrativeSession.Clone())
                        {
                            DS.OID copyOID;

                            // The null check before Commit means a commit happens only when a
                            // transaction object comes back. If anything throws first, disposal
                            // ends the transaction without a commit.
                            using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
                            {
                                // The source message's attachments are marked read-only through
                                // the administrative session, and this repeats for every
                                // recipient. The list holds one single-property array per
                                // attachment, parallel to the attachments array.
                                DS.OID[] attachments = _AdministrativeSession.ObjectDataManager.GetChildren(messageOID, Folders.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag);

                                if (attachments != null && attachments.Length != 0)
                                {
                                    List<DS.ObjectProperty[]> attachmentProperties = new List<DS.ObjectProperty[]>();

                                    for (int j = 0; j < attachments.Length; j++)
                                    {
                                        attachmentProperties.Add(new DS.ObjectProperty[] { Converters.ObjectPropertyBuilder.Create(true, Folders.Attachment.PR_ATTACH_READONLY) });
                                    }

                                    _AdministrativeSession.ObjectDataManager.SetProperties(attachments, attachmentProperties.ToArray());
                                }

                                DS.OID inboxOID = session.MessagingManager.GetSpecialMessagingFolder(recipientOID, SpecialMessagingFolder.Inbox);
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = session.ObjectDataManager;

                                // The copy is placed in the recipient's Inbox contents container,
                                // with the listed tags passed to CopyObject alongside it.
                                copyOID = objectDataManager.CopyObject(messageOID, inboxOID, Folders.MessagesFolder.PR_CONTAINER_CONTENTS, new DS.TPropertyTag[]
                                {
                                    Folders.OutboundMessage.PR_PROVIDER_SUBMIT_TIME,
                                    Folders.OutboundMessage.PR_MESSAGE_DELIVERY_TIME,
                                    Folders.Message.PR_MESSAGE_FLAGS,
                                    Folders.OutboundMessage.PR_IPM_SENTMAIL_ENTRYID,
                                    Folders.OutboundMessage.PR_IPM_SENTMAIL_SEARCH_KEY,
                                    Folders.OutboundMessage.SendAccountUidTag,
                                    Folders.Message.PR_SENT_REPRESENTING_ENTRYID,
                                    Folders.Message.PR_DISPLAY_BCC
                                });

                                // Full rights are granted to the recipient on the copy, and the
                                // recipient is also made its owner.
                                ACL acl = new ACL
                                {
                                    ChangeOwner = PermissionState.Allowed,
                                    CreateChildren = PermissionState.Allowed,
                                    Delegate = PermissionState.Allowed,
                                    Delete = PermissionState.Allowed,
                                    DeleteChildren = PermissionState.Allowed,
                                    Modify = PermissionState.Allowed,
                                    ModifyAccessRights = PermissionState.Allowed,
                                    Read = PermissionState.Allowed
                                };

                                objectDataManager.AccessControlManager.SetOwner(copyOID, recipientOID);
                                objectDataManager.AccessControlManager.SetACL(copyOID, recipientOID, acl, ACL.Fields.All);

                                // From here until EndActAs in the finally block, the session acts
                                // as the recipient. This is why CurrentUserOID below resolves to
                                // the recipient and not the administrator.
                                session.AccessControlManager.RoleManager.BeginActAs(recipientOID);

                                try
                                {
                                    // Index 0 is the recipients table and index 1 the message
                                    // class, in the order requested.
                                    DS.ObjectProperty[] messageProperties = objectDataManager.GetProperties(copyOID, new DS.TPropertyTag[] { Folders.Message.PR_MESSAGE_RECIPIENTS, Folders.Message.PR_MESSAGE_CLASS });

                                    List<DS.ObjectProperty> newProperties = new List<DS.ObjectProperty>();
                                    // The copy is reset to flags 0, and its delivery time is set
                                    // to this session's UTC time at delivery.
                                    newProperties.Add(Converters.ObjectPropertyBuilder.Create(0, Folders.Message.PR_MESSAGE_FLAGS));
                                    newProperties.Add(Converters.ObjectPropertyBuilder.Create(session.UTCTime, Folders.InboundMessage.PR_MESSAGE_DELIVERY_TIME));

                                    string messageClass = string.Empty;

                                    // If the class is missing, messageClass stays empty and the
                                    // copy gets the default inbound category.
                                    if (messageProperties != null && messageProperties[1].PropertyTag.Type == Folders.Message.PR_MESSAGE_CLASS.Type)
                                    {
                                        messageClass = messageProperties[1].Value.GetstrVal();
                                    }

                                    newProperties.Add(Converters.ObjectPropertyBuilder.Create(_GetInboundCategoryOID(messageClass), OVMProperties.ObjectCategoryOID));

                                    // The first address of the recipient with the provider's
                                    // address type becomes the received-by values. If none is
                                    // found, those three properties are not written.
                                    AddressDescription[][] addresses = session.MessagingManager.GetUsersAddressDescriptions(new DS.OID[] { session.AccessControlManager.CurrentUserOID });

                                    if (addresses != null && addresses.Length != 0 && addresses[0] != null)
                                    {
                                        AddressDescription receivedBy = null;

                                        for (int j = 0; j < addresses[0].Length; j++)
                                        {
                                            if (addresses[0][j] != null && string.Compare(addresses[0][j].Type, Provider.ADDRESS_TYPE, true) == 0)
                                            {
                                                receivedBy = addresses[0][j];
                                                break;
                                            }
                                        }

                                        if (receivedBy != null)
                                        {
                                            newProperties.Add(Converters.ObjectPropertyBuilder.Create(receivedBy.Name, Folders.InboundMessage.PR_RECEIVED_BY_NAME));
                                            newProperties.Add(Converters.ObjectPropertyBuilder.Create(receivedBy.Address, Folders.InboundMessage.PR_RECEIVED_BY_EMAIL_ADDRESS));
                                            newProperties.Add(Converters.ObjectPropertyBuilder.Create(receivedBy.Type, Folders.InboundMessage.PR_RECEIVED_BY_ADDRTYPE));
                                        }
                                    }

                                    objectDataManager.SetProperties(copyOID, newProperties.ToArray());

                                    // Two fixed property tags are removed from every recipient row
                                    // of the copy. The rows are identified by the OIDs in
                                    // PR_MESSAGE_RECIPIENTS, with one tag array per row.
                                    if (messageProperties != null && messageProperties[0].PropertyTag.Type == Folders.Message.PR_MESSAGE_RECIPIENTS.Type)
                                    {
                                        DS.OID[] recipientOIDs = messageProperties[0].Value.GetMVoidVal();

                                        if (recipientOIDs.Length != 0)
                                        {
                                            DS.TPropertyTag[][] tagsToDelete = new DS.TPropertyTag[recipientOIDs.Length][];

                                            for (int j = 0; j < recipientOIDs.Length; j++)
                                            {
                                                tagsToDelete[j] = new DS.TPropertyTag[]
                                                {
                                                    Converter.PropertyTag.FromString("0xF0420102"),
                                                    Converter.PropertyTag.FromString("0x5FF70102")
                                                };
                                            }

                                            objectDataManager.DeleteProperties(recipientOIDs, tagsToDelete);
                                        }
                                    }

                                    // Site post-processing runs while still acting as the
                                    // recipient, and inside the transaction.
                                    _TransportSite.PostProcessInboundMessage(session, copyOID);
                                }
                                finally
                                {
                                    session.AccessControlManager.RoleManager.EndActAs();
                                }

                                if (transaction != null)
                                {
                                    transaction.Commit();
                                }
                            }

                            // The spooler is told about the new inbox message only after the
                            // transaction block has closed.
                            _TransportSite.SpoolerNotifyInboundMessageReceived(session, copyOID);
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        // Thread interruption is rethrown rather than recorded, so it stops the
                        // whole submission instead of becoming a recipient report.
                        throw;
                    }
                    catch (ThreadAbortException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is stored as the recipient's report text, and the loop
                        // continues with the next recipient.
                        recipient.ReportText = ex.Message;
                    }
                }
            }
            finally
            {
                // The bit is always cleared, even when delivery threw, so a later submission can
                // set it again.
                _TransportSite.RemoveTransportStatusBits(Transport.Status.OutboundActive);
            }
        }

        public EndMessageResult EndOutboundMessage(DS.OID messageId)
        {
            // Delivery has already finished inside SubmitMessage, so there is nothing left to
            // complete.
            return EndMessageResult.Done;
        }

        public void StartInboundMessageReception()
        {
            // Inbound reception is not supported by this context, so every call throws.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Cancelling does nothing, because messages are already delivered by the time
        /// SubmitMessage returns.
        /// </summary>
        public void CancelOutboundMessage(DS.OID messageId)
        {
        }
    }

    /// <summary>
    /// Describes the local transport to the messaging layer and creates one Context for each logon;
    /// it carries no per-logon state of its own.
    /// </summary>
    internal class Provider : Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IProvider
    {
        internal const string ADDRESS_TYPE = "JALMEZO";
        /// <summary>
        /// Holds the same single address type as ADDRESS_TYPE; AddressTypes returns this one static
        /// array on every read.
        /// </summary>
        private static readonly string[] _AddressTypes = new string[] { "JALMEZO" };
        private ITransportOptions _TransportOptions;
        public Provider(ProvidersSupplier providersSupplier, ITransportOptions transportOptions)
        {
            ProvidersSupplier = providersSupplier;
            // A null options object is rejected here. providersSupplier is not checked, but
            // Context's constructor reads AdministrativeSession from it.
            _TransportOptions = transportOptions ?? throw new ArgumentNullException("transportOptions");
        }

        internal ProvidersSupplier ProvidersSupplier { get; private set; }

        // Returns flags describing current provider.
        public ProviderRequirements Requirements
        {
            get
            {
                return ProviderRequirements.None;
            }
        }

        // Returns array of address types, supported by current provider
        public string[] AddressTypes
        {
            get
            {
                return _AddressTypes;
            }
        }

        // Prioritizes current outbound transport among all other outbound transports.
        public TransportPriority TransportPriority
        {
            get
            {
                return TransportPriority.Normal;
            }
        }

        // Logons to transport. Creates transport context, matching current provider
        public Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.IContext Logon(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.ISite transportSite)
        {           
            // Every logon gets a new Context, and all of them share this provider's options
            // instance and administrative session.
            return new Context(transportSite, this, _TransportOptions);
        }

        // Returns interface to address book provider.
        public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvidersSupplier AddressBookProvidersSupplier
        {
            get
            {
                // Refers to the address-book supplier singleton, a different class from the
                // transport ProvidersSupplier that owns this provider.
                return AddressBook.ProvidersSupplier.Instance;
            }
        }

        // Returns bitmask of supported future attributes of MAPI message.
        public ExtendedMailMessageFutures SupportedMessageTransferFutures
        {
            get
            {
                return ExtendedMailMessageFutures.None;
            }
        }

        /// <summary>
        /// No preparation is needed, because inbound messages arrive only through local
        /// SubmitMessage delivery.
        /// </summary>
        public void PrepareInboundReception(ISession session, DS.OID[] users)
        {
            
        }
    }
}
