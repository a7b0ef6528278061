/*
 * Prepares an outbound message and sends it either through an external SMTP account or through the
 * mail server service, and builds delivery and non-delivery reports. SubmitMessage is the entry
 * point. It may copy SenderAddress into Sender and qualifies a bare Message-ID with the server's
 * default FQDN. It then rewrites login-only or non-ASCII addresses, marks the stored attachments
 * read-only and picks the SMTP recipients not yet handled. If _GetMailExternalAccount finds an
 * account, the message is serialized and sent over SMTP here, and failures produce a non-delivery
 * report; otherwise the mail server service sends it. Reports are stored as new Outbox messages
 * and submitted, and all shared state is the ServerSession given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.InternetMail;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Address;
using Dravodor.TemplateLibrary;
using UserAddresses = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses.UserAddresses;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.OutboundMessagesController
{
    /// <summary>
    /// Every member that does work reads _ServerSession, which Dispose sets to null, so calls made
    /// after Dispose would reach a null session.
    /// </summary>
    internal class OutboundMessagesController : IDisposable
    {
        /// <summary>
        /// Reporting MTA name passed to every CreateNonDeliveryReport and CreateDeliveryReport call
        /// below.
        /// </summary>
        private const string _ReportingMTA = "JalmeZo Mail";
        /// <summary>
        /// Supplies object data access, the messaging manager, user address lookups and the mail
        /// server service; set by the constructor and cleared by Dispose.
        /// </summary>
        ServerSession _ServerSession;

        public OutboundMessagesController(ServerSession serverSession)
        {
            _ServerSession = serverSession;
        }


        /// <summary>
        /// Sends the message through the account's own SMTP server, reports any failed recipients,
        /// and returns the SendResult array unchanged whether or not a report was sent.
        /// </summary>
        private SendResult[] _SubmitMessageByExternalAccount(ExternalMailServerAccountSettings externalAccount,
            ExtendedMailMessageInTransportContext mailMessage,
            string[] recipients)
        {
            // The message is serialized into a temporary stream that the SMTP sender reads; the
            // stream lives until the reports below are built.
            using (var stream = new TemporaryStorageService())
            {
                // Saving happens under a lock on the message object, so it is serialized against
                // any other code that locks the same instance.
                lock (mailMessage)
                    mailMessage.SaveTo(stream);
                
                // Rewinds after writing; without this the sender would start reading at the end of
                // the stream and find no data.
                stream.Position = 0;
                SMTPSenderContext senderContext = new SMTPSenderContext(new SmtpSenderSite(externalAccount));

                // Connects to the account's SMTP host and port, wrapping in SSL only when the
                // channel type is Ssl; every other channel type connects unwrapped.
                SMTPSenderInformation sender = new SMTPSenderInformation()
                {
                    Host = externalAccount.SMTP.Address,
                    Port = externalAccount.SMTP.Port,
                    TcpConnectionWrapper = (externalAccount.SMTP.ChannelType == ChannelType.Ssl ? TcpConnectionWrapper.Ssl : TcpConnectionWrapper.None),
                };

                SendResult[] result = senderContext.Send(recipients, externalAccount.MailAddress, stream, sender);

                // Any status other than SENT counts as a failure; the query is deferred, so Count
                // and each ToArray run the filter again over the results.
                var failedResults = result.Where(r => r.StatusCode != StatusEnum.SENT);

                if (failedResults.Count() > 0)
                {
                    string sender1 = string.Empty;
                    bool hasInternalSenderUser = false;

                    // A user linked to the account receives the report at an internal address
                    // built from their login and display name.
                    if (!string.IsNullOrEmpty(externalAccount.UserID))
                    {
                        try
                        {
                            // If parsing the UserID or reading the properties throws, the empty
                            // catch swallows it and hasInternalSenderUser stays false, so the
                            // header-based fallback below runs.
                            var userOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(externalAccount.UserID);
                            var properties = _ServerSession.Session.ObjectDataManager.GetProperties(userOID, new DS.TPropertyTag[]
                            {
                                JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                                JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName
                            });

                            // Requires exactly two properties with the login as ptString8; the
                            // display name is used only when it is also ptString8, otherwise it is
                            // empty.
                            if (properties != null && properties.Length == 2 && properties[0].Value.Discriminator == DS.ptString8.ConstVal)
                            {
                                ExtendedMailAddress jalmezoAdrress = new ExtendedMailAddress(properties[0].Value.GetstrVal(), "JALMEZO", 
                                    properties[1].Value.Discriminator == DS.ptString8.ConstVal ? properties[1].Value.GetstrVal() : string.Empty);
                                SendNonDeliveryReport(jalmezoAdrress, string.Empty,
                                   failedResults.ToArray<SendResult>(), mailMessage);
                                hasInternalSenderUser = true;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Fallback order is SenderAddress, then Sender, then From; if all three are
                    // null, sender1 stays empty and the report is still built with that empty
                    // recipient.
                    if (!hasInternalSenderUser)
                    {
                        if (mailMessage.SenderAddress != null)
                            sender1 = mailMessage.SenderAddress.Address;
                        else if (mailMessage.Sender != null)
                            sender1 = mailMessage.Sender.Address;
                        else if (mailMessage.From != null) sender1 = mailMessage.From.Address;

                        SendNonDeliveryReport(sender1, string.Empty,
                            failedResults.ToArray<SendResult>(), mailMessage);
                    }
                }
                
                return result;
            }
        }

        public void SubmitMessage(DS.OID messageId, IOutboundSite outboundSite)
        {
            ExtendedMailMessageInTransportContext mm = outboundSite.MailMessage;
            // For delegated sending, Sender takes the address and name of SenderAddress; this runs
            // before _FixAddresses, so the new Sender is rewritten too.
            if (mm.SenderAddress != null && _ServerSession.AllowDelegatedSendingMessages)
            {
                mm.Sender = new MailAddress(mm.SenderAddress.Address, mm.SenderAddress.Name);
            }

			// A Message-ID with no '@' gets wrapped; for example "abc" with DefaultFQDN "srv"
			// becomes "<abc@srv>".
			if (mm.MessageId != null && !mm.MessageId.Contains("@"))
			{
				string newId = string.Format("<{0}@{1}>", mm.MessageId, _ServerSession.MailServerService.DefaultFQDN);
				mm.MessageId = newId;
				// Writes the new ID back to the stored message object under PR_REPORT_TAG, so the
				// stored copy holds the same value as the header.
				_ServerSession.Session.ObjectDataManager.SetProperties(messageId, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(newId, JalmeZo.ApplicationServer.Messaging.Schema.Report.Attributes.PR_REPORT_TAG.Tag)});
			}

            // Address rewriting must come before recipient selection, because _WriteNewRecipients
            // replaces entries of the Recipients array in place.
            _FixAddresses(mm);
            _SetReadonlyAllAttachments(messageId, mm);

            // Only SMTP-type recipients not yet marked Responsibility are selected; with none, the
            // method returns and nothing is sent.
            var recipients = _GetSMTPRecipients(mm);
            if (recipients == null || recipients.Length == 0)
                return;
            var mailExternalAccount = _GetMailExternalAccount(outboundSite);
            var recipientsStrings = recipients.Select<RecipientAddressDescription, string>(recipent => recipent.Address).ToArray<string>();
            if (mailExternalAccount != null)
            {
                // After an external send, every selected recipient is marked responsible whatever
                // its SMTP result, so _GetSMTPRecipients excludes them from then on.
                _SubmitMessageByExternalAccount(mailExternalAccount, mm, recipientsStrings);
                foreach (var recipent in recipients)
                    recipent.Responsibility = true;
            }
            else
            {
                // Without an external account, the server service gets the full recipient
                // descriptions rather than the address strings.
                _ServerSession.MailServerService.SendMessage(mm, recipients);
            }
        }

        /// <summary>
        /// Marks each stored attachment read-only; the in-memory Attachments count only gates the
        /// work, and the ids come from the stored AttachedFiles children of messageId.
        /// </summary>
        private void _SetReadonlyAllAttachments(DS.OID messageId, ExtendedMailMessageInTransportContext mailMessage)
        {
            if (mailMessage == null || mailMessage.Attachments == null || mailMessage.Attachments.Count == 0)
                return;

            DS.OID[] attachmentIds = _ServerSession.Session.ObjectDataManager.GetChildren(messageId, JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag);
            if (attachmentIds != null && attachmentIds.Length != 0)
            {
                // One property array per attachment id, built index for index with attachmentIds;
                // each holds only PR_ATTACH_READONLY set to true.
                List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();
                for (int i = 0; i < attachmentIds.Length; i++)
                {
                    var oneProperty = new List<DS.ObjectProperty>();
                    oneProperty.Add(ObjectPropertyBuilder.Create(true, JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_READONLY));
                    properties.Add(oneProperty.ToArray());
                }
                _ServerSession.Session.ObjectDataManager.SetProperties(attachmentIds, properties.ToArray());
            }
        }

        /// <summary>
        /// Keeps an address as-is when it is ASCII and contains '@'; any other address is resolved
        /// as a login to an internal account address or, failing that, transliterated.
        /// </summary>
        private void _FixAddresses(ExtendedMailMessageInTransportContext mailMessage)
        {
            if (mailMessage == null) return;

            _WriteNewAddressesToMailMessage(mailMessage.To);
            _WriteNewAddressesToMailMessage(mailMessage.CC);
            _WriteNewAddressesToMailMessage(mailMessage.Bcc);

            // One isAscii flag serves every field below; each helper overwrites it through its out
            // parameter before it is tested.
            bool isAscii = false;
            MailAddress newMailAddress = null;

            if (mailMessage.Sender != null)
            {
                newMailAddress = _WriteNewAddressToMailMessage(mailMessage.Sender, out isAscii);
                // Replaces the field only when the helper reports a change; when isAscii is true
                // the helper hands back the same instance.
                if (!isAscii)
                {
                    mailMessage.Sender = newMailAddress;
                }
            }

            if (mailMessage.From != null)
            {
                newMailAddress = _WriteNewAddressToMailMessage(mailMessage.From, out isAscii);
                if (!isAscii)
                {
                    mailMessage.From = newMailAddress;
                }
            }

            AddressDescription2 newAddressDescription = null;

            if (mailMessage.SentRepresentingAddress != null)
            {
                newAddressDescription = _WriteNewAddressesToMailMessage(mailMessage.SentRepresentingAddress, out isAscii);
                if (!isAscii)
                    mailMessage.SentRepresentingAddress = newAddressDescription;
            }

            if (mailMessage.SenderAddress != null)
            {
                newAddressDescription = _WriteNewAddressesToMailMessage(mailMessage.SenderAddress, out isAscii);
                if (!isAscii)
                    mailMessage.SenderAddress = newAddressDescription;
            }
            _WriteNewRecipients(mailMessage.Recipients);
        }
        /// <summary>
        /// Replaces entries in the given array in place, so the message sees the new recipients
        /// without being reassigned; for example, a bare login becomes the user's internal account
        /// address.
        /// </summary>
        void _WriteNewRecipients(RecipientAddressDescription[] recipients)
        {
            if (recipients == null)
                return;
            bool isAllAscii = true;
            List<RecipientAddressDescription> newRecipients = new List<RecipientAddressDescription>();
            foreach (RecipientAddressDescription recipient in recipients)
            {
                // A recipient is rewritten when its address is non-ASCII or lacks '@'; the same
                // ASCII-and-'@' test is used for the header addresses.
                if (!CodingHelper.IsAscii(recipient.Address) || !recipient.Address.Contains<char>('@'))
                {
                    isAllAscii = false;
                    RecipientAddressDescription newRecipient = null;
                    // The internal lookup runs only for addresses without '@'; a non-ASCII address
                    // that has '@' goes straight to transliteration.
                    if (!recipient.Address.Contains<char>('@'))
                    {
                        var internalAddress = _GetInternalUserAddress(recipient.Address);
                        if (internalAddress != null)
                            newRecipient = new RecipientAddressDescription(internalAddress.Address, recipient.Type, recipient.Name, recipient.ObjectOID);
                    }
                    if (newRecipient == null)
                        newRecipient = new RecipientAddressDescription(SMTPAddressNormalizer.TransliterateFromRussianToEnglish(recipient.Address),
                            recipient.Type, recipient.Name, recipient.ObjectOID);
                    // Copies the delivery state fields, so the report text, time and
                    // responsibility flag survive the replacement.
                    newRecipient.RecipientType = recipient.RecipientType;
                    newRecipient.ReportText = recipient.ReportText;
                    newRecipient.ReportTime  = recipient.ReportTime;
                    newRecipient.Responsibility = recipient.Responsibility;
                    newRecipients.Add(newRecipient);
                }
                else
                    newRecipients.Add(recipient);
            }
            // newRecipients holds one entry per original recipient, so CopyTo fills the array
            // exactly; it is skipped when nothing changed.
            if (!isAllAscii)
                newRecipients.CopyTo(recipients);
        }

        private AddressDescription2 _WriteNewAddressesToMailMessage(AddressDescription2 addressDescription, out bool isAscii)
        {
            isAscii = true;
            // A null description or a null address is returned unchanged with isAscii left true.
            if (addressDescription == null || addressDescription.Address == null) return addressDescription;
            if (CodingHelper.IsAscii(addressDescription.Address) && addressDescription.Address.Contains<char>('@')) return addressDescription;

            isAscii = false;
            var oid = _ServerSession.UsersAddresses.GetUserOidByLogin(addressDescription.Address);
            if (oid != null)
            {
                // A login match returns the internal account; without one the address is
                // transliterated below.
                var internalAccount = _ServerSession.UsersAddresses.GetHighestPriorityInternalMailAccount(oid.Value);
                if (internalAccount != null)
                    return internalAccount;
            }
            // The transliterated copy keeps the original Type, Name and ObjectOID.
            return new AddressDescription2(SMTPAddressNormalizer.TransliterateFromRussianToEnglish(addressDescription.Address),
                addressDescription.Type, addressDescription.Name, addressDescription.ObjectOID);
        }

        /// <summary>
        /// Rebuilds the collection only when at least one address changed, keeping the original
        /// order; once any address reports false, isAscii stays false.
        /// </summary>
        private void _WriteNewAddressesToMailMessage(MailAddressCollection mailAddressCollection)
        {
            if (mailAddressCollection == null || mailAddressCollection.Count == 0) return;
            bool isAscii = true;
            List<MailAddress> mailAddresses = new List<MailAddress>();
            foreach (MailAddress mailAddress in mailAddressCollection)
            {
                var isAddressAscii = false;
                mailAddresses.Add(_WriteNewAddressToMailMessage(mailAddress, out isAddressAscii));
                if (isAscii)
                    isAscii = isAddressAscii;
            }
            if (!isAscii)
            {
                mailAddressCollection.Clear();
                foreach (var item in mailAddresses)
                    mailAddressCollection.Add(item);
            }
        }

        /// <summary>
        /// On a login match the internal account's name becomes the display name; on
        /// transliteration the original display name is kept.
        /// </summary>
        private MailAddress _WriteNewAddressToMailMessage(MailAddress mailAddress, out bool isASCII)
        {
            isASCII = true;
            if (mailAddress == null || mailAddress.Address == null) return mailAddress;
            if (CodingHelper.IsAscii(mailAddress.Address) && mailAddress.Address.Contains<char>('@')) return mailAddress;

            isASCII = false;
            MailAddress newAddress = _GetInternalUserAddress(mailAddress.Address);
            if (newAddress != null)
                return newAddress;
            return new MailAddress(SMTPAddressNormalizer.TransliterateFromRussianToEnglish(mailAddress.Address),
                mailAddress.DisplayName);
        }

        /// <summary>
        /// Maps a login to the user's highest-priority internal account; returns null when the
        /// login is unknown or the user has no internal account.
        /// </summary>
        MailAddress _GetInternalUserAddress(string userLogin)
        {
            UserAddresses userAddresses = _ServerSession.UsersAddresses.GetUserAddressesByLogin(userLogin);
            if (userAddresses != null)
            {
                var internalAccount = _ServerSession.UsersAddresses.GetHighestPriorityInternalMailAccount(userAddresses.UserOID);
                if (internalAccount != null)
                    return new MailAddress(internalAccount.Address, internalAccount.Name);
            }
            return null;
        }

        /// <summary>
        /// Chooses the account in this order: the message's explicit SentThroughAccountOID, then
        /// the acting user's addresses; a null result means the mail server service sends the
        /// message.
        /// </summary>
        ExternalMailServerAccountSettings _GetMailExternalAccount(IOutboundSite outboundSite)
        {
            ExtendedMailMessageInTransportContext mm = outboundSite.MailMessage;
            if (mm != null)
            {
                // An explicit account OID decides alone: its lookup result is returned even when
                // that result is null.
                if (mm.SentThroughAccountOID != null)
                {
                    return _ServerSession.UsersAddresses.GetExternalMailAccount(mm.SentThroughAccountOID.Value);
                }
            }

            DS.OID userOid = outboundSite.ActAsUserIdentity.Id;
            UserAddresses userAddresses = _ServerSession.UsersAddresses.GetUserAddressesByOID(userOid);

            if (userAddresses == null)
            {
                return null;
            }
            if (userAddresses.InternalAccounts == null ||
                userAddresses.InternalAccounts.Length == 0)
            {
                // A user with no internal accounts uses their top external account; with none,
                // null is returned.
                var externalAccount = _ServerSession.UsersAddresses.GetHighestPriorityExternalMailAccount(userOid);
                return externalAccount != null ? externalAccount.AccountSettings : null;
            }
            if (mm.From == null)
            {
                return null;
            }
            // Picks the first external account whose MailAddress equals the From address under
            // string ==, which is ordinal and case-sensitive.
            return _ServerSession.UsersAddresses.ExternalMailAccounts.Where<ExternalMailServerAccountSettings>((ExternalMailServerAccountSettings a) => (a.MailAddress == mm.From.Address)).FirstOrDefault<ExternalMailServerAccountSettings>();
        }

        /// <summary>
        /// Type matches "SMTP" in any letter case; a null Recipients array returns null, which
        /// SubmitMessage treats the same as an empty result.
        /// </summary>
        RecipientAddressDescription[] _GetSMTPRecipients(ExtendedMailMessageInTransportContext mailMessage)
        {
            if (mailMessage.Recipients == null)
                return null;
            return mailMessage.Recipients.Where<RecipientAddressDescription>(itemRecipient => !itemRecipient.Responsibility &&
                String.Compare(itemRecipient.Type, "SMTP", StringComparison.OrdinalIgnoreCase) == 0).ToArray<RecipientAddressDescription>();
        }
        /// <summary>
        /// Splits results by SENT status; successes go to SendDeliveryReport, which itself returns
        /// early unless a return receipt was requested.
        /// </summary>
        internal void SendReport(string reportRecipient, SendResult[] sendResults, MailMessage originalMailMessage, DS.OID? userOID)
        {
            List<SendResult> deliveryResults = new List<SendResult>();
            List<SendResult> nonDeliveryResults = new List<SendResult>();
            foreach (var res in sendResults)
            {
                if (res.StatusCode == StatusEnum.SENT)
                    deliveryResults.Add(res);
                else nonDeliveryResults.Add(res);
            }
            if (deliveryResults.Count != 0)
                SendDeliveryReport(reportRecipient, string.Empty, deliveryResults.ToArray(), originalMailMessage);
            if (nonDeliveryResults.Count != 0)
            {
                // Failures produce a non-delivery report only for ApplicationGenerated messages;
                // for every other type each failure is written to the transport error log.
                if (ExtendedMailMessage.GetMessageType(originalMailMessage) == MessageType.ApplicationGenerated)
                    SendNonDeliveryReport(reportRecipient, string.Empty, nonDeliveryResults.ToArray(), originalMailMessage);
                else
                {
                    foreach (var res in nonDeliveryResults)
                    {
                        // A new builder is used per failure, so each log entry holds only that
                        // failure.
                        StringBuilder stb = new StringBuilder();
                        // Each field goes on its own CRLF-terminated line.
                        stb.AppendFormat("To: {0}\r\n", res.To);
                        stb.AppendFormat("StatusCode: {0}\r\n", res.StatusCode);
                        stb.AppendFormat("Status: {0}\r\n", res.Status);
                        stb.AppendFormat("Message: {0}\r\n", res.Message);
                        TransportLoggerFactory.Logger.WriteError(null, stb.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// An empty or null fromAddress falls back to the server's e-mail address as the report
        /// sender.
        /// </summary>
        internal void SendNonDeliveryReport(string reportRecipient, string fromAddress,
            SendResult[] sendResults, MailMessage originalMailMessage)
        {
            using (MailMessage nonDeliveryReportMessage = originalMailMessage.CreateNonDeliveryReport(
                reportRecipient, (!string.IsNullOrEmpty(fromAddress)) ? fromAddress : _ServerSession.MailServerService.ServerEMailAddress,
                sendResults, _ReportingMTA))
            {
                _InternalSubmitForReport(nonDeliveryReportMessage);
            }
        }

        /// <summary>
        /// Same as the string overload, but takes a MailAddress recipient, so the report can carry
        /// a display name.
        /// </summary>
        internal void SendNonDeliveryReport(MailAddress reportRecipient, string fromAddress,
            SendResult[] sendResults, MailMessage originalMailMessage)
        {
            using (MailMessage nonDeliveryReportMessage = originalMailMessage.CreateNonDeliveryReport(
                reportRecipient, (!string.IsNullOrEmpty(fromAddress)) ? fromAddress : _ServerSession.MailServerService.ServerEMailAddress, 
                sendResults, _ReportingMTA))
            {
                _InternalSubmitForReport(nonDeliveryReportMessage);
            }
        }

        internal void SendDeliveryReport(string reportRecipientAddress, string addressFrom, 
            SendResult[] sendResults, MailMessage originalMailMessage)
        {
            // Returns without sending when the original message did not ask for a return receipt.
            if (originalMailMessage.ReturnReceiptTo == null)
                return;
            using (MailMessage deliveryReportMessage = originalMailMessage.CreateDeliveryReport(
                reportRecipientAddress, (!string.IsNullOrEmpty(addressFrom)) ? addressFrom : _ServerSession.MailServerService.ServerEMailAddress, 
                sendResults, _ReportingMTA))
            {
                _InternalSubmitForReport(deliveryReportMessage);
            }
        }

        /// <summary>
        /// Stores the report as a new Outbox message and submits it; the finally blocks destroy the
        /// message handle and then the folder handle, even when saving or submitting throws.
        /// </summary>
        private void _InternalSubmitForReport(MailMessage report)
        {
            if (report == null) return;
            // The Outbox id comes from the session's messaging manager, but the folder is opened
            // through InternalUserSession.
            DS.OID outbox = _ServerSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
            DS.IObject folder = _ServerSession.InternalUserSession.OpenLoneObject(outbox);
            try
            {
                DS.IObject newMessage = folder.CreateObject(JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS);
                try
                {
                    new MailMessageSaver(report, newMessage, _ServerSession.Session.MessagingManager, _ServerSession.Session).Save();
                    // The delete-after-submit flag is set before SaveChanges, so it is stored with
                    // the message that gets submitted.
                    newMessage.SetProperty(ObjectPropertyBuilder.Create(true,
                        JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.PR_DELETE_AFTER_SUBMIT));
                    newMessage.SaveChanges();
                    // Submission goes by the stored Id, so it must follow SaveChanges.
                    _ServerSession.Session.MessagingManager.SubmitMessage(newMessage.Id);
                }
                finally
                {
                    newMessage.Destroy();
                }
            }
            finally
            {
                folder.Destroy();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Only drops the session reference; the session object itself is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _ServerSession = null;
        }

        #endregion
    }
}
