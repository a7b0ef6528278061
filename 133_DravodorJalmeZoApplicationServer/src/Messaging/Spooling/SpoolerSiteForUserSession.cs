/*
 * Submits one outgoing message on behalf of a single user session. SubmitMessage files the message
 * in the Outbox and updates its flags, then either runs the transport pass at once or marks the
 * message for asynchronous submission and notifies the spooler. SubmitMessageInternal loads the
 * message through an OutboundTransportSite and settles the From and send-on-behalf addresses,
 * checking the latter against the users the caller may act as. It then hands the message to one
 * transport provider per open recipient address type and queues recipient and sender properties in
 * an ObjectPropertiesHolder. Afterwards it creates non-delivery reports, moves the message out of
 * the Outbox into a Sent folder or drops it, and queues background work that links the message
 * into delegated users' Sent folders with read access. A per-instance flag keeps
 * _PrepareForSpoolerNDR from re-entering itself, and TransportSiteContext is created lazily under
 * a lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.InternetMail.Mail;
using Dravodor.JalmeZo.ThreadManagement;

using Dravodor.TemplateLibrary;

using OID = DS.OID;
using ReportingContext = Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting.Context;
using TransportLib = Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
#pragma warning disable 1591
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
    /// <summary>
    /// Helper for spooler subsystem, knows about one user session.
    /// </summary>
    internal class SpoolerSiteForUserSession
    {
        /// <summary>
        /// Keeps the collaborators for one session and caches the spooler's controller and the
        /// session's object data and transaction managers, so every later call works against the
        /// managers of the session passed here.
        /// </summary>
        public SpoolerSiteForUserSession
        (
             Spooler spooler
            ,ISession session
            ,IEffectiveSender effectiveSender
            ,IManager manager
            ,ISessionFactory adminSessionFactory
        )
        {
            _Spooler                    = spooler;
            _Session                    = session;
            _EffectiveSender            = effectiveSender;
            _Manager                    = manager;
            _AdminSessionFactory        = adminSessionFactory;

            // These three are read once; later methods use the cached references instead of going
            // back to the spooler or session.
            _Controller                 = _Spooler.Controller;
            _ObjectDataManager          = _Session.ObjectDataManager;
            _TransactionManager         = _Session.TransactionManager;
        }
        /// <summary>
        /// This function for sher by transport controler in case of message deveryied for it.
        /// </summary>
        /// <param name="inChainedTransportContext">Will be True if the message has traversed all the chained transports up to the spooler.</param>
        public void SubmitMessage(OID messageOID, bool inChainedTransportContext)
        {
            // The message is first listed in the Outbox contents. In chained context it is also
            // added to the active-messages hierarchy, so it sits in both lists; otherwise it is
            // moved from the contents list into that hierarchy, leaving only the hierarchy entry.
            OID outboxFolder = _Manager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
            _ObjectDataManager.AddChildren(
                new OID[] { outboxFolder }
                , new TPropertyTag[][]
                    {
                        new TPropertyTag[]
                        {
                            MessagesFolder.PR_CONTAINER_CONTENTS
                        }
                    }
                , new OID[][][]
                    {
                        new OID[][]
                        {
                            new OID[]
                            {
                                messageOID
                            }
                        }
                    });
            // In chained context both Outbox entries stay until _EndMessage removes the contents
            // entry and the hierarchy entry.
            if (inChainedTransportContext)
            {
                _ObjectDataManager.AddChild(
                    outboxFolder
                    , OutboundMessagesFolder.ActiveMessagesHierarchy
                    , messageOID);
            }
            else
            {
                // Outside chained context the contents entry is moved away here.
                // SubmitMessageInternal adds it back when it runs for this message, and
                // _EndMessage moves the hierarchy entry into the Sent folder.
                _ObjectDataManager.MoveChild(
                    outboxFolder
                    , MessagesFolder.PR_CONTAINER_CONTENTS
                    , outboxFolder
                    , OutboundMessagesFolder.ActiveMessagesHierarchy
                    , messageOID);
            }

            // Flags start at zero, so if the read returns null or a different type in the first
            // slot, the stored flags are overwritten with 0.
            MessageFlags messageFlags = 0;
            // Both tags are read in one call; slot 0 of the result belongs to PR_MESSAGE_FLAGS and
            // slot 1 to the report tag, and the checks below index the result that way.
            ObjectProperty[] mfoprops = _ObjectDataManager.GetProperties(
                messageOID
                , new TPropertyTag[] 
                    {
                        Message.PR_MESSAGE_FLAGS
                        , Report.Attributes.PR_REPORT_TAG.Tag
                    }
            );
            // The stored flags are reused only when slot 0 really carries the flags type; any
            // other type means the value read is not the flags.
            if (
                    mfoprops != null
                &&
                    mfoprops[0].PropertyTag.Type == Message.PR_MESSAGE_FLAGS.Type
            )
            {
                // The stored bits are kept and only MSGFLAG_UNSENT is cleared. For example, stored
                // flags made of UNSENT plus one other bit become just that other bit.
                messageFlags = messageFlags | (MessageFlags)mfoprops[0].Value.GetlVal();
                messageFlags &= ~MessageFlags.MSGFLAG_UNSENT;
            }
            ObjectPropertyList opl = new ObjectPropertyList();
            opl.Add(
                new ObjectProperty[]{
                    ObjectPropertyBuilder.Create((Int32)messageFlags, Message.PR_MESSAGE_FLAGS)
                }
            );

            // A report tag is written only when slot 1 has type 10 and this exact error value. In
            // every other case, including a message that already carries a tag, the report tag is
            // left as it is.
            if (
                    mfoprops != null
                &&
                    mfoprops[1].PropertyTag.Type == 10
                &&
                    mfoprops[1].Value.GetlErr() == unchecked((int)0x8004010F)
            )
            {
                // The new report tag is the message's own OID bytes.
                // _CalculateDelegatedUsersForReply later looks up every message that carries the
                // same tag value.
                opl.Add(new ObjectProperty[] {
                    ObjectPropertyBuilder.Create(messageOID.ToByteArray(), Report.Attributes.PR_REPORT_TAG.Tag)
                    });
            }

            // The flags, and the report tag when one was built, go to the store in a single
            // SetProperties call.
            _ObjectDataManager.SetProperties(
                  messageOID
                , opl.ToArray()
            );

            // Chained submissions run the full transport pass synchronously here. Otherwise the
            // message only gets the async-submit marker, and the spooler is notified with the
            // act-as user's OID; the transport pass is not run in this call.
            if (inChainedTransportContext)
            {
                SubmitMessageInternal(messageOID, true);
            }
            else
            {
                _ObjectDataManager.SetProperties(
                    messageOID,
                    new ObjectProperty[] { 
                            ObjectPropertyBuilder.Create(
                                true
                                , Schema.Object.Attributes.JalmeZoSpoolerAsyncSubmit.Tag
                            )
                        }
                );
                _Spooler.NotifyOutboundExists(_Session.AccessControlManager.RoleManager.ActAsUserOID);
            }
        }

        /// <summary>
        /// Runs the transport pass for one message inside a reporting context and finishes by
        /// calling _CheckRecipientsAndSendNDR and then _EndMessage, in that order, whatever the
        /// pass did. Delegated Sent folders are computed last, and only when no reported abort
        /// happened and the message is not deleted after submit.
        /// </summary>
        internal void SubmitMessageInternal(OID messageOID, bool inChainedTransportContext)
        {
            // These locals are set inside the transport block and read after it ends, when the
            // message is finished and the delegated-folder step is decided.
            bool deleteAfterSubmit = false;
            bool isNDRSended = false;
            OID? representingUserOID = null;

            // Every non-delivery report for this submission goes through this context, which is
            // disposed only after _EndMessage has run.
            using (ReportingContext spoolerReportingContext = _Controller.ReportingContextFactory.CreateContext(_Session))
            {

                OID outboxFolder = _Manager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);

                // Any failure of this add is swallowed, so submission goes on whether or not the
                // contents entry could be created.
                try
                {
                    _ObjectDataManager.AddChild(
                        outboxFolder
                        , MessagesFolder.PR_CONTAINER_CONTENTS
                        , messageOID);
                }
                catch
                { }

                // Declared outside the try so the catch handlers and _CheckRecipientsAndSendNDR
                // can use them; if a failure comes before the recipients are read,
                // messageRecipients stays null and no recipient-level reports are made.
                TransportLib.RecipientAddressDescription[] messageRecipients = null;
                OID? ipmSentSentMailOID = null;

                // The holder only collects property writes until SetProperties is called. That
                // happens at the end of the success path and, as a best-effort call, in the
                // messaging-error and general-error handlers, but not in the
                // AbortSubmitWithNDRException handler.
                using (ObjectPropertiesHolder objectPropertiesHolder = new ObjectPropertiesHolder(_Session))
                {
                    try
                    {
                        // The site is disposed when this block is left, before any catch handler
                        // runs, so everything needed afterwards is copied into locals inside the
                        // block.
                        using (OutboundTransportSite ots = new OutboundTransportSite(_Session, _Spooler.SessionFactory, messageOID))
                        {
                            // Changes to this object, such as From, SenderAddress,
                            // SentRepresentingAddress and each recipient's Responsibility and
                            // ReportText, are what the providers see and what is written back
                            // below.
                            ExtendedMailMessageInTransportContext mailMessageTransported = ots.MailMessage;

                            // With neither From nor Sender set, From becomes the acting user's
                            // first JALMEZO address. If the user has no such address, a fixed
                            // Administrator address is used instead. With only Sender set, Sender
                            // is copied to From.
                            if (mailMessageTransported.From == null && mailMessageTransported.Sender == null)
                            {
                                AddressDescription[] addressDescriptions = _Manager.AddressBook.GetAddressDescriptionForUser(
                                     _Session.AccessControlManager.RoleManager.ActingUserOID
                                    , "JALMEZO"
                                );
                                if (addressDescriptions != null && addressDescriptions.Length > 0)
                                {
                                    mailMessageTransported.From = new ExtendedMailAddress(
                                        addressDescriptions[0].Address
                                        , addressDescriptions[0].Type
                                        , addressDescriptions[0].Name);
                                }
                                else
                                {
                                    mailMessageTransported.From = new ExtendedMailAddress(
                                        "Administrator"
                                        , "JALMEZO"
                                    );
                                }
                            }
                            else if (mailMessageTransported.From == null)
                            {
                                mailMessageTransported.From = mailMessageTransported.Sender;
                            }
                            // The recipient objects are shared with the mail message, so
                            // Responsibility and ReportText set on them later are seen by the NDR
                            // steps and by the write-back loop alike.
                            messageRecipients = mailMessageTransported.Recipients;

                            OID[] messageRecipientsOIDs = new OID[messageRecipients.Length];

                            for (int x = 0; x < messageRecipients.Length; x++)
                            {
                                TransportLib.RecipientAddressDescription mr = mailMessageTransported.Recipients[x];
                                messageRecipientsOIDs[x] = mr.ObjectOID;
                                messageRecipients[x] = mr;
                            }

                            // Only a first, non-chained submission is checked for an empty
                            // recipient list; that case creates a message-level NDR and aborts
                            // through AbortSubmitWithNDRException, which marks the NDR as sent.
                            if (!inChainedTransportContext)
                            {
                                if (
                                            mailMessageTransported.Recipients == null
                                        ||
                                            mailMessageTransported.Recipients.Length == 0
                                )
                                {
                                    spoolerReportingContext.CreateNonDeliveryReport(messageOID, (AddressDescription2[])null);
                                    throw new AbortSubmitWithNDRException();
                                }
                                else
                                {
                                    // Submit time and the three display lists are queued only on
                                    // the non-chained path, so chained passes leave them as they
                                    // are.
                                    DateTime submitTime = ContinualTimeSource.GetTime();

                                    // Each recipient shows its name, or its address when the name
                                    // is empty, and a recipient with neither is skipped. For
                                    // example, To recipients "Ann" and one with only "b@x" give
                                    // PR_DISPLAY_TO "Ann; b@x".
                                    StringBuilder displayToSB = new StringBuilder();
                                    StringBuilder displayCcSB = new StringBuilder();
                                    StringBuilder displayBccSB = new StringBuilder();
                                    foreach (RecipientAddressDescription to in messageRecipients)
                                    {
                                        string displayNameTo;
                                        displayNameTo = ((AddressDescription)to).Name;
                                        if (string.IsNullOrEmpty(displayNameTo))
                                        {
                                            displayNameTo = ((AddressDescription)to).Address;
                                        }
                                        if (!string.IsNullOrEmpty(displayNameTo))
                                        {
                                            StringBuilder sb;
                                            // The switch matches the whole value, and the
                                            // default's continue moves to the next recipient. A
                                            // type that is not exactly To, CC or Bcc appears in
                                            // none of the lists.
                                            switch (to.RecipientType)
                                            {
                                            case RecipientType.To:
                                                sb = displayToSB;
                                                break;
                                            case RecipientType.CC:
                                                sb = displayCcSB;
                                                break;
                                            case RecipientType.Bcc:
                                                sb = displayBccSB;
                                                break;
                                            default:
                                                continue;
                                            }
                                            // The "; " separator goes only between entries, so a
                                            // single recipient gives no separator and no
                                            // recipients give an empty string.
                                            if (sb.Length > 0)
                                            {
                                                sb.Append("; ");
                                            }
                                            sb.Append(displayNameTo);
                                        }
                                    }
                                    objectPropertiesHolder.AddProperties(
                                            messageOID
                                            , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(submitTime, Message.PR_CLIENT_SUBMIT_TIME),
                                            ObjectPropertyBuilder.Create(displayToSB.ToString(), Message.PR_DISPLAY_TO),
                                            ObjectPropertyBuilder.Create(displayCcSB.ToString(), Message.PR_DISPLAY_CC),
                                            ObjectPropertyBuilder.Create(displayBccSB.ToString(), Message.PR_DISPLAY_BCC)
                                        }
                                    );
                                }
                            }

                            // Only recipients not yet marked responsible and having a type decide
                            // which transports are used. The dictionary ignores case, so "SMTP"
                            // and "smtp" give one address type.
                            TransportLib.RecipientAddressDescription[] adrs = ots.MailMessage.Recipients;

                            Dictionary<string, object> _addressTypes =
                                new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

                            foreach (RecipientAddressDescription r in adrs)
                            {
                                if (r.Responsibility == false && r.Type != null)
                                {
                                    _addressTypes[r.Type] = null;
                                }
                            }
                            // The provider loop reads addressTypes[i] together with
                            // transportProviders[i], so the two arrays are used index by index.
                            string[] addressTypes = Utilities.TemplateLibrary.Extensions.GetKeyArray(_addressTypes);

                            // With no open recipient that has a type, a message-level NDR is
                            // created and the pass aborts, in both chained and non-chained
                            // context.
                            if (addressTypes.Length == 0)
                            {
                                spoolerReportingContext.CreateNonDeliveryReport(messageOID, (AddressDescription2[])null);
                                throw new AbortSubmitWithNDRException();
                            }
                            TransportLib.IProvider[] transportProviders = _Controller.GetTransportProvidersForAddressTypes(addressTypes);
                            // These values are copied now because the finishing steps after the
                            // using block need them once the site is disposed.
                            representingUserOID = mailMessageTransported.SentRepresentingUserOID;
                            ipmSentSentMailOID = mailMessageTransported.IpmSentSentMailOID;
                            deleteAfterSubmit = mailMessageTransported.DeleteAfterSubmit;

                            // The flag records that a send-on-behalf address is present; the
                            // security check below uses it to reject an address that is set when
                            // no representing user is known.
                            bool addSentRepresentingAddress = false;
                            // For a sent-through account, the account's parent and address are
                            // looked up. If the current user is not that parent, sending is denied
                            // unless there is no representing address, or the current user is the
                            // representing user, or the representing address equals the account
                            // address, or the representing user is the account's parent. When
                            // allowed, the account address and its parent replace the representing
                            // address and user.
                            if (mailMessageTransported.SentThroughAccountOID.HasValue)
                            {
                                OID parentOfSentThroughAccountOID =
                                    _Session.ObjectDataManager.AccessControlManager.GetParent(
                                        mailMessageTransported.SentThroughAccountOID.Value);

                                mailMessageTransported.SentThroughAccountAddress =
                                    _Session.MessagingManager
                                        .GetAddressDescriptions(
                                            new OID[] { mailMessageTransported.SentThroughAccountOID.Value })[0]
                                                as AddressDescription2;

                                OID actAs = _Session.AccessControlManager.CurrentUserOID;
                                // Example: user A sends through an account whose parent is B, with
                                // no representing address. No denial is raised, and the message
                                // then represents B with the account's address.
                                if (!actAs.IsEquals(parentOfSentThroughAccountOID))
                                {
                                    if (
                                            mailMessageTransported.SentRepresentingAddress != null
                                        &&
                                            !(
                                                    representingUserOID.HasValue
                                                &&
                                                    actAs.IsEquals(representingUserOID.Value)
                                             )
                                        &&
                                            !AddressDescription.Equals(
                                                mailMessageTransported.SentThroughAccountAddress,
                                                mailMessageTransported.SentRepresentingAddress)
                                        &&
                                            !(
                                                    representingUserOID.HasValue
                                                &&
                                                    representingUserOID.Value.IsEquals(parentOfSentThroughAccountOID)
                                            )
                                    )
                                    {
                                        _ThrowSendOnBehalfDenied(mailMessageTransported.SentRepresentingAddress);
                                    }
                                    mailMessageTransported.SentRepresentingAddress = mailMessageTransported.SentThroughAccountAddress;
                                    representingUserOID = parentOfSentThroughAccountOID;
                                }
                            }
                            // A representing user always sets the flag. Without one, the flag is
                            // set only when the representing address has a non-empty address or
                            // type.
                            if (representingUserOID.HasValue)
                            {
                                addSentRepresentingAddress = true;
                            }
                            else
                            {
                                if (mailMessageTransported.SentRepresentingAddress != null)
                                    if (
                                            !string.IsNullOrEmpty(mailMessageTransported.SentRepresentingAddress.Address)
                                        ||
                                            !string.IsNullOrEmpty(mailMessageTransported.SentRepresentingAddress.Type)
                                    )
                                    {
                                        addSentRepresentingAddress = true;
                                    }
                            }

                            // The representing user must be among the users the current user can
                            // act as, or be the act-as or acting user; otherwise a messaging error
                            // aborts the pass.
                            if (representingUserOID.HasValue)
                            {
                                TraceSource.Instance.TraceInformation(string.Format(
                                    "SpoolerSiteForUserSession::SubmitMessage. representingUserOID found '{0}'."
                                    , representingUserOID.Value.ToStringRepresentation()));

                                //Security Check

                                var representingUsers = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                                // A null list from GetUsersCurrentUserCanActAs leaves only the
                                // act-as and acting users in the allowed set.
                                OID[] actAsOIDs = _Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();
                                if (actAsOIDs != null)
                                {
                                    representingUsers.FillDictionary(actAsOIDs);
                                }
                                representingUsers[_Session.AccessControlManager.RoleManager.ActAsUserOID] = null;
                                representingUsers[_Session.AccessControlManager.RoleManager.ActingUserOID] = null;

                                _Session.MessagingManager.FindUsersByAddress(mailMessageTransported.SentRepresentingAddress);
                                if (!representingUsers.ContainsKey(representingUserOID.Value))
                                {
                                    _ThrowSendOnBehalfDenied(mailMessageTransported.SentRepresentingAddress);
                                }
                            }
                            else
                            {
                                TraceSource.Instance.TraceInformation("SpoolerSiteForUserSession::SubmitMessage. representingUserOID not found.");
                                // With no representing user, any non-empty representing address is
                                // always denied.
                                if (addSentRepresentingAddress)
                                {
                                    _ThrowSendOnBehalfDenied(mailMessageTransported.SentRepresentingAddress);
                                }
                            }

                            // The provider submit time is queued only for non-chained submissions
                            // when the provider array has at least one entry, and a null entry
                            // still counts.
                            if (!inChainedTransportContext && transportProviders.Length > 0)
                            {
                                objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(
                                                    ContinualTimeSource.GetTime()
                                                    , OutboundMessage.PR_PROVIDER_SUBMIT_TIME
                                                )
                                        }
                                );
                            }

                            // senderChanged carries across providers. Once one provider needed a
                            // sender rewrite, every later provider goes through the sender lookup
                            // again, even when its address types match.
                            bool senderChanged = false;

                            for (int i = 0; i < transportProviders.Length; i++)
                            {
                                TransportLib.IProvider p = transportProviders[i];

                                // A missing provider aborts the whole non-chained pass with a
                                // messaging error naming the address type, and the handler turns
                                // that into spooler reports for open recipients. In chained
                                // context that address type is simply skipped.
                                if (p == null)
                                {
                                    if (!inChainedTransportContext)
                                    {
                                        throw new JalmeZoMessagingException(
                                            Resource.CanNotFindTransportationForDeliveryOfTheMessage
                                            , new object[] { addressTypes[i] }
                                        );
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }

                                // The message type is computed again for every provider, from the
                                // current state of the mail message.
                                MessageType mt = ExtendedMailMessage.GetMessageType(mailMessageTransported);
                                // For messages that are not read or non-read reports and not sent
                                // by the administrator, the transport-specific sender address is
                                // chosen for this address type. Reports keep their sender as it
                                // is.
                                if (
                                        mt != MessageType.ReadReport
                                     && mt != MessageType.NonReadReport
                                     && !_Session.AccessControlManager.RoleManager.ActingUserOID.IsEquals(
                                          Objects.AdministratorUserOID)
                                )
                                {

                                    // The acting user's addresses of this type are tried first.
                                    // Only a null result falls back to the representing user, or
                                    // to the act-as user when there is none; an empty array goes
                                    // straight to the failure branch.
                                    AddressDescription[] sadRPI = _Manager.AddressBook.GetAddressDescriptionForUser(
                                             _Session.AccessControlManager.RoleManager.ActingUserOID
                                            , addressTypes[i]
                                    );

                                    if (sadRPI == null)
                                    {
                                        sadRPI = _Manager.AddressBook.GetAddressDescriptionForUser(
                                                    representingUserOID.HasValue
                                                    && representingUserOID != null
                                                        ? representingUserOID.Value
                                                        : _Session.AccessControlManager.RoleManager.ActAsUserOID
                                                    , addressTypes[i]
                                                );
                                    }

                                    // With no sender address for this type, recipients whose type
                                    // matches exactly, case included, are marked responsible and
                                    // given a report text, and this provider is skipped.
                                    if (sadRPI == null || sadRPI.Length == 0)
                                    {
                                        foreach (RecipientAddressDescription recipient in messageRecipients)
                                        {
                                            if (recipient.Type != addressTypes[i])
                                                continue;
                                            recipient.Responsibility = true;
                                            recipient.ReportText = string.Format(
                                                Resource.FailedToGetSenderAddress
                                                , addressTypes[i]
                                            );
                                        }
                                        continue;
                                    }

                                    // The AddressDescription2 whose address equals the current
                                    // From address is preferred; otherwise the first entry is
                                    // used, and the as-cast gives null when that entry is not an
                                    // AddressDescription2.
                                    AddressDescription currentSenderAddress = null;

                                    foreach (AddressDescription ad in sadRPI)
                                    {
                                        if (
                                                ad is AddressDescription2
                                             && ad.Address == mailMessageTransported.From.Address
                                           )
                                        {
                                            currentSenderAddress = ad;
                                            break;
                                        }
                                    }

                                    if (currentSenderAddress == null && sadRPI.Length > 0)
                                    {
                                        mailMessageTransported.SenderAddress = sadRPI[0] as AddressDescription2;
                                    }
                                    else
                                    {
                                        mailMessageTransported.SenderAddress = currentSenderAddress as AddressDescription2;
                                    }
                                }

                                // When the representing address is missing or of another type
                                // (compared case-sensitively), the representing user's addresses
                                // of this type are looked up, and the first AddressDescription2
                                // among them is taken.
                                if (
                                        representingUserOID.HasValue

                                      )
                                {
                                    if (
                                            mailMessageTransported.SentRepresentingAddress == null
                                        ||
                                            mailMessageTransported.SentRepresentingAddress.Type != addressTypes[i]
                                    )
                                    {
                                        AddressDescription[] representingDescriptions = _Manager.AddressBook.GetAddressDescriptionForUser(
                                                representingUserOID.Value
                                                , addressTypes[i]
                                            );

                                        // If the representing user has no address of this type,
                                        // recipients of the type (compared ignoring case) get a
                                        // report text and the provider is skipped. Responsibility
                                        // is not set, so in non-chained context they still count
                                        // as open for the non-delivery check.
                                        if (
                                                representingDescriptions == null
                                            ||
                                                representingDescriptions.Length == 0
                                        )
                                        {
                                            foreach (RecipientAddressDescription recipient in ots.MailMessage.Recipients)
                                            {
                                                if (
                                                        string.Compare(
                                                             recipient.Type
                                                            , addressTypes[i]
                                                            , true
                                                        ) == 0
                                                )
                                                {
                                                    recipient.ReportText = _CreateReportMessage(
                                                        mailMessageTransported.SentRepresentingAddress
                                                        , addressTypes[i]);

                                                }
                                            }
                                            continue;
                                        }
                                        else
                                        {
                                            foreach (AddressDescription ad in representingDescriptions)
                                            {
                                                if (ad is AddressDescription2)
                                                {
                                                    mailMessageTransported.SentRepresentingAddress = ad as AddressDescription2;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a representing user the representing address is
                                    // cleared before each provider, so no provider receives one.
                                    mailMessageTransported.SentRepresentingAddress = null;
                                }

                                // The provider context is opened on the transport site and
                                // disposed once this provider's submission ends.
                                using (TransportLib.IContext pc = p.Logon(ots))
                                {
                                    // The original From is saved and restored in the finally, so
                                    // any rewrite is seen only by this provider, and the sender
                                    // write-back after the loop reads the original From.
                                    MailAddress senderChangeAddress = mailMessageTransported.From;

                                    bool needChange = false;
                                    // A rewrite is needed when From is not an ExtendedMailAddress,
                                    // or when its address type is not one this provider handles.
                                    if (mailMessageTransported.From is ExtendedMailAddress)
                                    {
                                        ExtendedMailAddress snma = mailMessageTransported.From as ExtendedMailAddress;

                                        if (
                                                !p.AddressTypes.Contains(snma.AddressType)
                                           )
                                        {
                                            needChange = true;
                                        }
                                    }
                                    else
                                    {
                                        needChange = true;
                                    }

                                    if (needChange || senderChanged)
                                    {
                                        AddressDescription description = null;
                                        AddressDescription[] addresses = null;
                                        // Within each provider address type, an exact address
                                        // match is taken, and a later type's match replaces an
                                        // earlier pick. The first-entry fallback applies only
                                        // while nothing has been found. Afterwards `addresses`
                                        // holds the list of the last type, which the receipt
                                        // checks below use.
                                        foreach (string addressType in p.AddressTypes)
                                        {
                                            addresses = _Manager.AddressBook.GetAddressDescriptionForUser(
                                                _Session.AccessControlManager.RoleManager.ActingUserOID
                                                , addressType
                                            );

                                            foreach (AddressDescription ad in addresses)
                                            {
                                                if (ad.Address == senderChangeAddress.Address)
                                                {
                                                    description = ad;
                                                    break;
                                                }
                                            }
                                            if (description == null && addresses.Length > 0)
                                            {
                                                description = addresses[0];
                                            }
                                        }
                                        if (description != null)
                                        {
                                            //Changing message sender;
                                            mailMessageTransported.From = new ExtendedMailAddress(
                                                description.Address
                                                , description.Type
                                                , description.Name);

                                            // Disposition and return-receipt addresses that are
                                            // not in that last list are pointed at the new From.
                                            // The finally does not restore them, so they stay
                                            // changed for later providers and the write-back.
                                            if (mailMessageTransported.DispositionNotificationTo != null &&
                                                addresses.Where(a => a.Address ==
                                                    mailMessageTransported.DispositionNotificationTo.Address).Count() == 0)
                                            {
                                                mailMessageTransported
                                                    .DispositionNotificationTo = mailMessageTransported.From;
                                            }

                                            if (mailMessageTransported.ReturnReceiptTo != null &&
                                                addresses.Where(a => a.Address ==
                                                    mailMessageTransported.ReturnReceiptTo.Address).Count() == 0)
                                            {
                                                mailMessageTransported
                                                    .ReturnReceiptTo = mailMessageTransported.From;
                                            }

                                            // The flag is set only when a rewrite actually
                                            // happened, so a failed lookup does not force lookups
                                            // for later providers.
                                            senderChanged = true;
                                        }
                                    }

                                    try
                                    {
                                        // Any failure from this provider is turned into spooler
                                        // reports for open recipients instead of stopping the
                                        // loop. Non-messaging exceptions count as critical and put
                                        // the full exception text into the reports; messaging
                                        // exceptions put only the message.
                                        try
                                        {
                                            pc.SubmitMessage(messageOID, 0);
                                            pc.EndOutboundMessage(messageOID);
                                        }
                                        catch (Exception ex)
                                        {
                                            _PrepareForSpoolerNDR(
                                                 messageRecipients
                                                 , !(ex is JalmeZoMessagingException)
                                                 , ex);
                                        }
                                    }
                                    finally
                                    {
                                        // Restoring From here also covers the exception path, so
                                        // the next provider starts from the original sender.
                                        if (senderChangeAddress != null)
                                        {
                                            mailMessageTransported.From = senderChangeAddress;
                                        }
                                    }
                                }
                            }


                            // For each recipient with a real object OID, responsibility is always
                            // queued, the report time only when it was set, and the report text
                            // only when it is non-empty.
                            foreach (RecipientAddressDescription r in ots.MailMessage.Recipients)
                            {
                                if (!r.ObjectOID.IsEmptyOrUnspecified())
                                {
                                    objectPropertiesHolder.AddProperties(
                                         r.ObjectOID
                                         , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(r.Responsibility, Recipient.PR_RESPONSIBILITY)
                                         });
                                    if (r.ReportTime != DateTime.MinValue)
                                    {
                                        objectPropertiesHolder.AddProperties(
                                            r.ObjectOID
                                            , new ObjectProperty[]{
                                                ObjectPropertyBuilder.Create(r.ReportTime, Recipient.PR_REPORT_TIME)
                                            });
                                    }
                                    if (!string.IsNullOrEmpty(r.ReportText))
                                    {
                                        objectPropertiesHolder.AddProperties(
                                            r.ObjectOID
                                            , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(r.ReportText, Recipient.PR_REPORT_TEXT)
                                        });
                                    }
                                }
                            }

                            // The sender fields are written from From. Without From, they come
                            // from the acting user's JALMEZO addresses, and the last one wins
                            // because each loop pass overwrites the same properties. A null lookup
                            // result aborts with an error, while an empty one writes nothing.
                            if (mailMessageTransported.From == null)
                            {
                                AddressDescription[] addressDescriptions = _Manager.AddressBook.GetAddressDescriptionForUser(
                                     _Session.AccessControlManager.RoleManager.ActingUserOID
                                    , "JALMEZO"
                                );
                                if (addressDescriptions == null)
                                {
                                    throw new JalmeZoMessagingException(
                                        Resource.SenderNotReturnAddress
                                    );
                                }
                                for (int x = 0; x < addressDescriptions.Length; x++)
                                {
                                    objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(addressDescriptions[x].Address , Message.PR_SENDER_EMAIL_ADDRESS)
                                        });

                                    objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(addressDescriptions[x].Type , Message.PR_SENDER_ADDRTYPE)
                                        });

                                    objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(addressDescriptions[x].Name , Message.PR_SENDER_NAME)
                                        });

                                    objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(
                                                       _Session.AccessControlManager.RoleManager.ActingUserOID
                                                       , Message.PR_SENDER_OID)
                                        });
                                }
                            }
                            else
                            {
                                objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(mailMessageTransported.From.Address , Message.PR_SENDER_EMAIL_ADDRESS)
                                        });

                                // A plain MailAddress has no address type, so PR_SENDER_ADDRTYPE
                                // is not queued and keeps its stored value.
                                if (mailMessageTransported.From is ExtendedMailAddress)
                                {
                                    objectPropertiesHolder.AddProperties(
                                                    messageOID
                                                    , new ObjectProperty[]{
                                                    ObjectPropertyBuilder.Create(
                                                            (mailMessageTransported.From as ExtendedMailAddress).AddressType
                                                            , Message.PR_SENDER_ADDRTYPE)
                                                });
                                }

                                objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(mailMessageTransported.From.DisplayName ,Message.PR_SENDER_NAME)
                                        });

                                objectPropertiesHolder.AddProperties(
                                        messageOID
                                        , new ObjectProperty[]{
                                            ObjectPropertyBuilder.Create(_Session.AccessControlManager.RoleManager.ActingUserOID, Message.PR_SENDER_OID)
                                        });
                            }

                            // On the success path every property queued during the pass is written
                            // in this single call.
                            objectPropertiesHolder.SetProperties();
                        }
                    }
                    catch (AbortSubmitWithNDRException)
                    {
                        // The report was created before the throw. This handler does not call
                        // SetProperties, so values queued earlier, such as the display lists, are
                        // not written.
                        isNDRSended = true;
                    }
                    catch (JalmeZoMessagingException jalmeZoMessagingException)
                    {
                        // Queued values are written as a best effort, and a failure is ignored so
                        // the spooler report still runs.
                        try
                        {
                            objectPropertiesHolder.SetProperties();
                        }
                        catch
                        { }
                        // Messaging errors are not critical: the recipient report texts get only
                        // the exception message, and marking the NDR as sent later skips the
                        // delegated-folder step.
                        _PrepareForSpoolerNDR(
                            messageRecipients
                            , false
                            , jalmeZoMessagingException);
                        isNDRSended = true;
                    }
                    catch (System.Exception ex)
                    {
                        // Unexpected errors are traced and produce a message-level NDR with the
                        // full exception text. isNDRSended stays false, so delegated folders are
                        // still handled unless the message is deleted after submit.
                        TraceSource.Instance.TraceError(
                            string.Format(
                                "SpoolerSiteForUserSession::SubmitMessage EXCEPTION. {0}"
                                , ex
                            )
                        );
                        try
                        {
                            objectPropertiesHolder.SetProperties();
                        }
                        catch
                        { }
                        spoolerReportingContext.CreateNonDeliveryReport(messageOID, ex.ToString());
                    }
                }

                // Runs after every outcome, aborts included. With null recipients it reports
                // nothing.
                _CheckRecipientsAndSendNDR(
                    inChainedTransportContext
                    , messageOID
                    , spoolerReportingContext
                    , messageRecipients);


                // Always runs. In chained context it replaces deleteAfterSubmit with the
                // report-category test, which the check below then uses.
                _EndMessage(
                    messageOID
                    , inChainedTransportContext
                    , outboxFolder
                    , ipmSentSentMailOID
                    , ref deleteAfterSubmit
                );
            }

            // Either flag ends the call before delegated Sent folders are touched.
            if (isNDRSended || deleteAfterSubmit)
            {
                return;
            }

            // Only queued here; this method returns before the background work finishes.
            _CalculateDelegatedFolders(messageOID, representingUserOID);
        }

        /// <summary>
        /// The display name is the name, then the address, then Resource.Unknown. The second
        /// placeholder of the denial text is filled with the unsupported address type text. For
        /// example, a name of "Ann" and type "X400" denies "Ann" with an unsupported "X400" reason.
        /// </summary>
        private string _CreateReportMessage(AddressDescription2 addressDescription2, string addresType)
        {
            string displayName = Resource.Unknown;
            if (!string.IsNullOrEmpty(addressDescription2.Name))
            {
                displayName = addressDescription2.Name;
            }
            else if (!string.IsNullOrEmpty(addressDescription2.Address))
            {
                displayName = addressDescription2.Address;
            }
            return string.Format(
                Resource.FromAddressDenied
                , displayName
                , string.Format(
                    Resource.AddressTypeNotSupported
                    , addresType
                    )
                );
        }

        #region Private Members

        /// <summary>
        /// The acting user and the solution culture are captured on the calling thread and applied
        /// to the worker thread. The work runs in a new internal administrative session, not the
        /// user's session, and any exception is only traced.
        /// </summary>
        void _CalculateDelegatedFolders(OID messageOID, OID? representingUserOID)
        {
            OID userOID = _Session.AccessControlManager.RoleManager.ActingUserOID;
            CultureInfo cult = _Session.LocalizationManager.SolutionCultureInfo;
            MonitoredThreadPool.QueueUserWorkItem(
                delegate(object a)
                {
                    Thread.CurrentThread.CurrentCulture = cult;
                    Thread.CurrentThread.CurrentUICulture = cult;
                    try
                    {
                        using (ISession session = _AdminSessionFactory.CreateInternalAdministrativeSession())
                        {
                            // The OID comparer makes each user appear once, whether found as a
                            // reply owner, as the representing user, or both.
                            var delegatedFoldersToAddThisMessage = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                            _CalculateDelegatedUsersForReply(
                                session,
                                messageOID,
                                userOID,
                                delegatedFoldersToAddThisMessage);

                            if (representingUserOID.HasValue)
                            {
                                delegatedFoldersToAddThisMessage[representingUserOID.Value] = null;
                            }

                            if (delegatedFoldersToAddThisMessage.Count > 0)
                            {
                                _AddToSentFolders(session, messageOID, delegatedFoldersToAddThisMessage.GetKeyArray());
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        TraceSource.Instance.TraceError(String.Format(
                            "SpoolerSiteForUserSession::SubmitMessage. _Controller.DefferedInvoker EXCEPTION. {0}", x));
                    }
                }
                , "_CalculateDelegatedFolders"
            );
        }

        /// <summary>
        /// Always removes the Outbox contents entry. Chained messages also leave the active
        /// hierarchy, and deleteAfterSubmit becomes whether the message is in the report category,
        /// with no move to a Sent folder. Other messages move from the active hierarchy to the
        /// given Sent folder, or to the user's special Sent folder, and are removed again from it
        /// when deleteAfterSubmit is true.
        /// </summary>
        void _EndMessage(
            OID messageOID,
            bool inChainedTransportContext,
            OID outboxFolder,
            OID? ipmSentSentMailOID,
            ref bool deleteAfterSubmit)
        {
            _ObjectDataManager.RemoveChild(outboxFolder,
                MessagesFolder.PR_CONTAINER_CONTENTS,
                messageOID);

            if (inChainedTransportContext)
            {
                _ObjectDataManager.RemoveChild(outboxFolder, OutboundMessagesFolder.ActiveMessagesHierarchy, messageOID);
                deleteAfterSubmit = _Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(
                    messageOID,
                    Report.Category.OID,
                    true);
                return;
            }

            OID sentFolder = ipmSentSentMailOID.HasValue
                ? ipmSentSentMailOID.Value
                : _Manager.GetSpecialMessagingFolder(SpecialMessagingFolder.SentMessages);

            _ObjectDataManager.MoveChild(
                outboxFolder
                , OutboundMessagesFolder.ActiveMessagesHierarchy
                , sentFolder
                , MessagesFolder.PR_CONTAINER_CONTENTS
                , messageOID);

            if (deleteAfterSubmit)
            {
                _ObjectDataManager.RemoveChild(sentFolder, MessagesFolder.PR_CONTAINER_CONTENTS, messageOID);
            }
        }

        /// <summary>
        /// A recipient qualifies when it has a report time, or when it is not responsible in
        /// non-chained context. Of those, only recipients with neither the To nor the CC bit go
        /// into the single report. For example, a To recipient with a report time is left out,
        /// while an open Bcc recipient in non-chained context is included.
        /// </summary>
        static void _CheckRecipientsAndSendNDR(
            bool inChainedTransportContext,
            OID messageOID,
            ReportingContext spoolerReportingContext,
            TransportLib.RecipientAddressDescription[] messageRecipients)
        {
            DateTime nullReportTime = default(DateTime);
            var ndrRecipients = new List<AddressDescription2>();
            if (messageRecipients != null)
            {
                for (int x = 0; x < messageRecipients.Length; x++)
                {
                    if (
                        messageRecipients[x].ReportTime != nullReportTime
                        ||
                        (
                            !messageRecipients[x].Responsibility
                            &&
                            !inChainedTransportContext
                        )
                       )
                    {
                        if (
                              (messageRecipients[x].RecipientType & RecipientType.To) == 0
                              &&
                              (messageRecipients[x].RecipientType & RecipientType.CC) == 0)
                        {
                            ndrRecipients.Add(messageRecipients[x]);
                        }
                    }
                }
            }
            if (ndrRecipients.Count > 0)
            {
                spoolerReportingContext.CreateNonDeliveryReport(messageOID, ndrRecipients.ToArray());
            }
        }

        /// <summary>
        /// Always throws. The name falls back the same way as in _CreateReportMessage, with an
        /// empty reason, and SubmitMessageInternal's messaging-error handler turns the exception
        /// into spooler reports for open recipients.
        /// </summary>
        static void _ThrowSendOnBehalfDenied(AddressDescription2 ad)
        {
            string displayName = Resource.Unknown;
            if (!string.IsNullOrEmpty(ad.Name))
            {
                displayName = ad.Name;
            }
            else if (!string.IsNullOrEmpty(ad.Address))
            {
                displayName = ad.Address;
            }
            throw new JalmeZoMessagingException(
                string.Format(
                    Resource.FromAddressDenied
                    , displayName
                    , string.Empty
                )
            );
        }

        /// <summary>
        /// An empty address gives null. Otherwise users are looked up by address alone; no match
        /// gives null, and several matches return the first after a warning naming the address and
        /// that OID.
        /// </summary>
        public OID? GetUserAddressDescriptions(ISession session, string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            AddressDescription ad = new AddressDescription()
            {
                Address = address
            };

            OID[] oids = session.MessagingManager.FindUsersByAddress(ad);

            if (oids == null || oids.Length == 0)
                return null;

            OID? originatorOID = oids[0];

            if (oids.Length != 1)
            {
                TraceSource.Instance.TraceWarning(
                    Resource.MultipleUserFound
                    , address
                    , Converters.OID.ToString(originatorOID.Value)
                );
            }

            return originatorOID;
        }

        /// <summary>
        /// For every user whose Sent folder can be found, the folder and a Read-allowed ACL are
        /// queued, so the folder list and the ACL lists grow together. Users without such a folder
        /// add nothing to them.
        /// </summary>
        static void _AddToSentFolders(ISession session, OID messageOID, OID[] usersToAddToSentFoldersOIDs)
        {
            var parentsToAddThisMessage = new List<OID>();
            var aclsToAddForThisMessage = new List<ACL>();
            var aclsFieldsToAdd = new List<ACL.Fields>();

            for (int idx = 0; idx < usersToAddToSentFoldersOIDs.Length; ++idx)
            {
                OID sentOID;

                if (session.MessagingManager.TryGetSpecialMessagingFolder(usersToAddToSentFoldersOIDs[idx],
                    SpecialMessagingFolder.SentMessages, out sentOID))
                {
                    parentsToAddThisMessage.Add(sentOID);

                    aclsToAddForThisMessage.Add(
                        new ACL()
                        {
                            Read = PermissionState.Allowed
                        });

                    aclsFieldsToAdd.Add(ACL.Fields.Read);
                }
            }

            // When no Sent folder was found, no ACLs are set and nothing is linked.
            if (parentsToAddThisMessage.Count == 0)
            {
                return;
            }

            var tables = parentsToAddThisMessage.ToArray();

            // The jagged arrays follow the shape of the single-folder call in SubmitMessage: for
            // each folder one container tag, and for that tag one list holding only this message.
            OID[][][] refArrayOfStrongReferences;
            refArrayOfStrongReferences = new OID[tables.Length][][];

            TPropertyTag[][] refArrayOfContainerPropTags;
            refArrayOfContainerPropTags = new TPropertyTag[tables.Length][];

            for (int idx = 0; idx < tables.Length; ++idx)
            {
                refArrayOfContainerPropTags[idx] = new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS };
                refArrayOfStrongReferences[idx] = new OID[][] { new OID[] { messageOID } };
            }

            // Read access is granted before the message is linked into the folders.
            session.ObjectDataManager.AccessControlManager.SetACLs(
                messageOID, usersToAddToSentFoldersOIDs, aclsToAddForThisMessage.ToArray(), aclsFieldsToAdd.ToArray());

            session.ObjectDataManager.AddChildren(
                tables
                , refArrayOfContainerPropTags
                , refArrayOfStrongReferences);
        }

        /// <summary>
        /// Adds to the dictionary the owners of messages that share this message's report tag,
        /// leaving out the user and keeping only those whose ActingActors link includes the user.
        /// For example, tag T is found on messages owned by the user and by B; the user is dropped,
        /// and B is added only when the user's parents through ActingActors include B.
        /// </summary>
        private static void _CalculateDelegatedUsersForReply(ISession session, OID messageOID, OID userOID,
            Dictionary<OID, object> usersToAddToSentFoldersOIDs)
        {
            var replyTagOfFindingMessage = session.ObjectDataManager.GetProperties(
                messageOID,
                new TPropertyTag[] { Report.Attributes.PR_REPORT_TAG.Tag });

            // A message without a readable report tag of the expected type has no replies to
            // match, so nothing is added.
            if (replyTagOfFindingMessage == null || replyTagOfFindingMessage.Length == 0
                || replyTagOfFindingMessage[0].PropertyTag.Type != Report.Attributes.PR_REPORT_TAG.Tag.Type)
            {
                return;
            }

            // The restriction keeps only objects whose report tag equals this message's value,
            // searched across all message containers.
            TableRestriction repliesRestriction = new TableRestrictionHelper(DS.relopEQ.ConstVal,
                   new IRestrictionHelper[]{
                                  new PropertyRestrictionHelper(Report.Attributes.PR_REPORT_TAG.Tag,
                                      replyTagOfFindingMessage[0].Value, DS.relopEQ.ConstVal)
                              }).GetTableRestriction();

            var foundReplies = session.ObjectDataManager.GetObjectsInContainers(
                new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, repliesRestriction, default(SortOrderSet));
            if (foundReplies == null || foundReplies.Length == 0)
            {
                return;
            }

            var repliesOwners = session.ObjectDataManager.GetProperties(
                    foundReplies, new TPropertyTag[] { ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID });

            var usersThatOwnTheReplies = new List<OID>();

            for (int idx = 0; idx < repliesOwners.Length; idx++)
            {
                // Rows that are null or do not carry the owner type are skipped, and owners equal
                // to the acting user are never added.
                if (repliesOwners[idx] != null
                    && repliesOwners[idx][0].PropertyTag.Type == ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID.Type)
                {
                    OID owner = repliesOwners[idx][0].Value.GetoidVal();
                    if (!Converters.OID.Equals(userOID, owner))
                    {
                        usersThatOwnTheReplies.Add(owner);
                    }
                }
            }

            if (usersThatOwnTheReplies.Count == 0)
            {
                return;
            }

            // These are the parents of the user reached through the ActingActors property, with
            // the restriction left at its default.
            OID[] actInThisPostOids = session.ObjectDataManager.GetParents(
                new OID[] { userOID }, new TPropertyTag[] { AccessControl.Roles.Schema.PropertyTags.ActingActors },
                default(TableRestriction), true, true);

            if (actInThisPostOids == null || actInThisPostOids.Length == 0)
            {
                return;
            }

            // Intersect with the OID comparer yields distinct owners found in both lists. It is
            // evaluated lazily, by Count and again by FillDictionary.
            var usersFoGettingThisReply = usersThatOwnTheReplies.Intersect(actInThisPostOids,
                            Converters.OID.EqualityComparer.Instance);

            if (usersFoGettingThisReply == null || usersFoGettingThisReply.Count() == 0)
            {
                return;
            }

            usersToAddToSentFoldersOIDs.FillDictionary(usersFoGettingThisReply);
        }

        /// <summary>
        /// Writes spooler reports for recipients not yet responsible, using the full exception text
        /// when the failure is critical and only the message otherwise. A nested call made while
        /// one is running returns at once, and errors while writing are traced with both exceptions
        /// instead of being thrown.
        /// </summary>
        private void _PrepareForSpoolerNDR(
            TransportLib.RecipientAddressDescription[] recipients
            , bool criticalException
            , System.Exception ex)
        {
            if (_InSendSpoolerNDR)
            {
                return;
            }
            _InSendSpoolerNDR = true;
            try
            {
                if (recipients == null || recipients.Length == 0)
                {
                    return;
                }
                // Both arrays stay index-aligned with the recipients; responsible recipients keep
                // the default OID and a null text in their slot.
                OID[] rcps = new OID[recipients.Length];
                string[] excstr = new string[recipients.Length];
                for (int i = 0; i < recipients.Length; i++)
                {
                    if (!recipients[i].Responsibility)
                    {
                        rcps[i] = recipients[i].ObjectOID;
                        recipients[i].ReportText = excstr[i] = criticalException ? ex.ToString() : ex.Message;
                    }
                }
                TransportSite.WriteDeliveryReportsAndResponsibilityInternal(_Session, rcps, excstr);
            }
            catch (Exception exi)
            {
                TraceSource.Instance.TraceError(
                    Resource.ErrorWhileSendingSpoolerReport
                    , _Session.AccessControlManager.RoleManager.ActAsUserOID.ToStringRepresentation()
                    , exi.ToString()
                    , ex.ToString()
                );
            }
            finally
            {
                // Reset in finally, so one failed report write does not block later calls on this
                // instance.
                _InSendSpoolerNDR = false;
            }
        }


        #endregion

        #region Classes

        /// <summary>
        /// Thrown only after a non-delivery report has already been created, so its handler only
        /// records that fact.
        /// </summary>
        class AbortSubmitWithNDRException : Exception
        {
            public AbortSubmitWithNDRException()
            {
            }
        }
        #endregion

        #region Transport Site Context

        /// <summary>
        /// Created on first access from the session and effective sender. The synchronized getter
        /// locks this instance, so concurrent first reads create a single context.
        /// </summary>
        public TransportSiteContext TransportSiteContext
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _TransportSiteContext
                    ?? (_TransportSiteContext = new TransportSiteContext(_Session, _EffectiveSender));
            }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Taken from the spooler when the instance is built; it supplies the reporting context
        /// factory and the transport providers.
        /// </summary>
        private readonly Controller _Controller;
        private readonly Spooler _Spooler;
        private readonly ISession _Session;
        private readonly IEffectiveSender _EffectiveSender;
        private readonly IManager _Manager;
        private readonly IObjectDataManager _ObjectDataManager;
        private readonly ITransactionManager _TransactionManager;
        /// <summary>
        /// Used only by the background delegated-folder work to open an internal administrative
        /// session.
        /// </summary>
        private readonly ISessionFactory _AdminSessionFactory;
        /// <summary>
        /// True only while _PrepareForSpoolerNDR is running on this instance; it turns nested calls
        /// into no-ops.
        /// </summary>
        private bool _InSendSpoolerNDR = false;

        /// <summary>
        /// Null until TransportSiteContext is first read, then reused for the lifetime of this
        /// instance.
        /// </summary>
        private TransportSiteContext _TransportSiteContext;
        #endregion
    }
}
#pragma warning restore 1591
