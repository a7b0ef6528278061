/*
 * Copies a parsed internet mail message into a destination store object as message properties,
 * recipient sub-objects and attachment sub-objects. Save is the single entry point and fixes the
 * order: it finds any TNEF attachment first, writes subject, headers and delivery time, then
 * either the original-message properties or the report properties, then attachments, then the body
 * from TNEF or from the views and body text, then embedded messages, and finally the class and
 * account values. Fields record the TNEF attachment, the recipients that TNEF created and whether
 * the current attachment should be hidden, so later steps depend on what earlier steps left there.
 * Embedded messages are saved by nested savers, one per message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.OrNames;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MapiClasses;
using ObjectProperty = DS.ObjectProperty;
using OID = DS.OID;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Object = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting {
    public class MailMessageSaver {
        #region static helpers

        /// <summary>
        /// Holds the compiled pattern that finds a charset inside an HTML meta tag. Group 2 is the
        /// charset name, 1 to 20 letters, digits or hyphens; for content="text/html; charset=utf-8"
        /// it captures utf-8.
        /// </summary>
        private static class HtmlBodyContentCharsetHelper {
            public static readonly Regex Regex = new Regex(@"<meta.*content.*=.*"".*(charset.*=([a-zA-Z0-9-]{1,20})).*"".*>",
                                                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        }

        #endregion

        /// <summary>
        /// Parsed message being read; never modified apart from stream positions.
        /// </summary>
        private readonly MailMessage _SourceMailMessage;
        /// <summary>
        /// Store object that receives every property, recipient and attachment written here.
        /// </summary>
        private readonly DS.IObject _DestinationMessageObject;
        private readonly IManager _MessagingManager;
        /// <summary>
        /// Stays unspecified unless the second constructor supplies it, and then
        /// _SaveTroughtAccountOID writes nothing.
        /// </summary>
        private readonly DS.OID _TroughtAccountOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private readonly ISession _ServerSession;
        /// <summary>
        /// When true, the attachment being written is also marked PR_ATTACH_HIDDEN.
        /// _SaveAttachments sets it before each _WriteAttachment call, so its value carries over
        /// from one call to the next.
        /// </summary>
        private bool _IsEncryptedAttach;
        /// <summary>
        /// Set by _DetectTnef and _SaveAttachments to a winmail.dat part of type
        /// application/ms-tnef; when non-null, Save reads the body from it instead of from the
        /// views.
        /// </summary>
        private Dravodor.InternetMail.Mail.Attachment _TnefAttachment;
        /// <summary>
        /// Recipients that the TNEF converter created. _SaveRecipients skips matching extended
        /// addresses so they are not written twice.
        /// </summary>
        private AddressAndType[] _CreatedRecipientFromTnef;


        public MailMessageSaver(MailMessage sourceMailMessage, DS.IObject destinationMessageObject, IManager messagingManager, ISession serverSession) {
            _ServerSession = serverSession;
            _SourceMailMessage = sourceMailMessage;
            _DestinationMessageObject = destinationMessageObject;
            _MessagingManager = messagingManager;
        }

        /// <summary>
        /// Same as the other constructor, but also keeps the account OID that
        /// _SaveTroughtAccountOID writes at the end of Save.
        /// </summary>
        public MailMessageSaver(MailMessage sourceMailMessage, DS.IObject destinationMessageObject, IManager messagingManager, ISession serverSession, DS.OID troughtAccountOID) {
            _ServerSession = serverSession;
            _SourceMailMessage = sourceMailMessage;
            _DestinationMessageObject = destinationMessageObject;
            _MessagingManager = messagingManager;
            _TroughtAccountOID = troughtAccountOID;
        }

        /// <summary>
        /// Writes the subject as is, plus a conversation topic with every "FW: " and "RE: " removed
        /// wherever it occurs. The match is case-sensitive, so "RE: FW: Plan" gives "Plan" while
        /// "Re: Plan" stays unchanged. An empty or null subject writes neither property.
        /// </summary>
        private void _SaveSubject() {
            string subject = _SourceMailMessage.Subject;
            if (string.IsNullOrEmpty(subject)) return;
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT));
            string conversationTopic = subject
                .Replace("FW: ", string.Empty)
                .Replace("RE: ", string.Empty);
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(conversationTopic, Message.PR_CONVERSATION_TOPIC));
        }

        /// <summary>
        /// Stores text as a binary property, using the bytes of the given encoding, so the stored
        /// bytes match the code page recorded in PR_INTERNET_CPID.
        /// </summary>
        private void _WriteLargeString(TPropertyTag tag, string data, Encoding encoding) {
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(encoding.GetBytes(data), tag));
        }

        /// <summary>
        /// Marks the RTF as not in sync, so the HTML body written here is the one to use.
        /// </summary>
        private void _SaveToHtmlBody(string body) {
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(false, Message.PR_RTF_IN_SYNC));

            // With a declared content type, the body is encoded with the message's BodyEncoding
            // and the declared type is recorded unchanged.
            if (_SourceMailMessage.BodyContentType != null) {
                _BodyContentTypeAndTransferEncoding(_SourceMailMessage.BodyContentType, _SourceMailMessage.BodyTransferEncoding);
                _WriteLargeString(Message.PR_HTML, body, _SourceMailMessage.BodyEncoding);
            }
            else {
                // With no declared content type, the charset is taken from a meta tag in the HTML
                // itself, with UTF-8 when there is none.
                Encoding htmlBodyEncoding = Encoding.UTF8;
                Match match = HtmlBodyContentCharsetHelper.Regex.Match(body);
                if (match.Success && match.Groups.Count >= 3) {
                    Group g = match.Groups[2];
                    if (g.Success) {
                        string encodingName = g.Value;
                        // Encoding.GetEncoding throws ArgumentException for an unknown name. A
                        // known name clears encodingName so the HTML is left as it is.
                        try {
                            htmlBodyEncoding = Encoding.GetEncoding(encodingName);
                            encodingName = null;
                        }
                        catch (ArgumentException) {
                            // For an unknown name such as charset=xyz-1, the body falls back to
                            // UTF-8 and encodingName becomes that encoding's BodyName, so the meta
                            // tag is rewritten to match.
                            htmlBodyEncoding = Encoding.UTF8;
                            encodingName = htmlBodyEncoding.BodyName;
                        }

                        if (encodingName != null) {
                            // Replaces only the captured charset text at its original index, so
                            // the rest of the tag and the body keep their positions.
                            body = body.Remove(g.Index, g.Length);
                            body = body.Insert(g.Index, encodingName);
                        }
                    }
                }

                // Builds a text/html content type whose charset is the encoding actually used, so
                // PR_INTERNET_CPID and the MIME tag agree with the stored bytes.
                ContentType newType = new ContentType("text/html") {
                    CharSet = htmlBodyEncoding.WebName
                };
                _BodyContentTypeAndTransferEncoding(newType, null);
                _WriteLargeString(Message.PR_HTML, body, htmlBodyEncoding);
            }
        }

        /// <summary>
        /// Stores the body from the alternate views by content type, and falls back to the Body
        /// text when no view was written.
        /// </summary>
        private void _SaveBody() {
            bool isBodySaved = false;

            // Each view is rewound and streamed into a property chosen by its type. rtf and
            // richtext go to PR_RTF_COMPRESSED, html to PR_HTML and plain to PR_BODY. Views of any
            // other type write no body.
            foreach (AlternateView av in _SourceMailMessage.AlternateViews) {
                switch (av.ContentType.Type) {
                    case "text/rtf":
                    case "text/richtext": {
                        using ( StreamExWrapper outputStream = new StreamExWrapper((Stream)_DestinationMessageObject.OpenProperty(Message.PR_RTF_COMPRESSED, IObject_package.PropertyAccessMode.Write))) {
                            av.ContentStream.Position = 0;
                            StreamCopy.Copy(av.ContentStream, outputStream);
                            outputStream.WriteDataComplete();
                            isBodySaved = true;
                        }
                        break;
                    }
                    case "text/html": {
                        using ( StreamExWrapper outputStream = new StreamExWrapper((Stream) _DestinationMessageObject.OpenProperty(Message.PR_HTML, IObject_package.PropertyAccessMode.Write))) {
                            av.ContentStream.Position = 0;
                            StreamCopy.Copy(av.ContentStream, outputStream);
                            outputStream.WriteDataComplete();
                            isBodySaved = true;
                        }
                        break;
                    }
                    case "text/plain": {
                        using ( StreamExWrapper outputStream = new StreamExWrapper((Stream) _DestinationMessageObject.OpenProperty(Message.PR_BODY, IObject_package.PropertyAccessMode.Write))) {
                            av.ContentStream.Position = 0;
                            StreamCopy.Copy(av.ContentStream, outputStream);
                            outputStream.WriteDataComplete();
                            isBodySaved = true;
                        }                        
                        break;
                    }
                }

                // The flag is never reset, so after the first written view every later view also
                // records its content type and transfer encoding, and the last view processed
                // wins.
                if (isBodySaved)
                    _BodyContentTypeAndTransferEncoding(av.ContentType, av.TransferEncoding);

                // Linked resources such as inline images become attachments for every view,
                // whether or not that view's body was written.
                foreach (LinkedResource linkedResorce in av.LinkedResources)
                    _WriteLinkedResorce2Attachment(linkedResorce);
            }

            // Runs only when no view produced a body. HTML text goes through charset detection;
            // plain text uses BodyEncoding, or UTF-8 when that is null.
            if (!isBodySaved && !string.IsNullOrEmpty(_SourceMailMessage.Body)) {
                if (_SourceMailMessage.IsBodyHtml) {
                    _SaveToHtmlBody(_SourceMailMessage.Body);
                }
                else {
                    if (!string.IsNullOrEmpty(_SourceMailMessage.Body)) {
                        Encoding encoding = _SourceMailMessage.BodyEncoding ?? Encoding.UTF8;
                        _WriteLargeString(Message.PR_BODY, _SourceMailMessage.Body, encoding);
                        _BodyContentTypeAndTransferEncoding(_SourceMailMessage.BodyContentType, _SourceMailMessage.BodyTransferEncoding, encoding);
                    }
                }
            }
        }

        /// <summary>
        /// Overload with no fallback encoding, for callers that always pass a content type.
        /// </summary>
        private void _BodyContentTypeAndTransferEncoding(IContentType contentType, TransferEncoding? transferEncoding) {
            _BodyContentTypeAndTransferEncoding(contentType, transferEncoding, null);
        }

        /// <summary>
        /// Writes PR_INTERNET_CPID from the content type's charset, or else from the fallback
        /// encoding. For charset utf-8 the stored value is code page 65001. Any failure, such as an
        /// unknown charset, is swallowed, so only the code page is lost.
        /// </summary>
        private void _BodyContentTypeAndTransferEncoding(IContentType contentType, TransferEncoding? transferEncoding, Encoding encoding) {
            if (contentType == null && encoding == null) return;
            try {
                if (contentType != null && !string.IsNullOrEmpty(contentType.CharSet)) {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(
                        Encoding.GetEncoding(contentType.CharSet).CodePage
                        , Message.PR_INTERNET_CPID));
                }
                else if (encoding != null) {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(
                        encoding.CodePage
                        , Message.PR_INTERNET_CPID));
                }
            }
            catch {
            }

            // The MIME tag and transfer encoding come only from a content type, so an
            // encoding-only call stops after the code page.
            if (contentType == null)
                return;

            // Stores the full content type string, including parameters such as charset, under
            // PR_ATTACH_MIME_TAG on the message object.
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(
                contentType.ToString()
                , Attachment.PR_ATTACH_MIME_TAG));

            if (transferEncoding != null) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(
                    TransferEncodingParser.ToString(transferEncoding.Value)
                    , Attachment.PR_ATTACH_CONTENT_ID));
            }
        }

        /// <summary>
        /// Turns a linked resource into a by-value attachment, keeping its content id and, when
        /// present, the original string of its content link as the content location.
        /// </summary>
        private void _WriteLinkedResorce2Attachment(LinkedResource lr) {
            _WriteAttachment(lr.ContentStream, lr.ContentType, lr.ContentId,
                lr.ContentLink != null ? lr.ContentLink.OriginalString : null, null, null, AttachMethod.ByValue
                );
        }

        private void _WriteRecipients(IEnumerable<MailAddress> mailAddresses, RecipientType recipientType, TPropertyTag displayStringTag ,Set<AddressAndType> existingAddresses) {
            StringBuilder displayString = new StringBuilder();
            foreach (MailAddress mailAddress in mailAddresses) {
                // Only ExtendedMailAddress values can be matched against existing addresses, by
                // address, address type and recipient type together; plain MailAddress values are
                // always written.
                if (existingAddresses != null && existingAddresses.Count > 0) {
                    ExtendedMailAddress ema = mailAddress as ExtendedMailAddress;
                    if (ema != null) {
                        AddressAndType eaat = new AddressAndType { Address = ema.Address, AddressType = ema.AddressType, RecipientType = ema.RecipientType};
                        if (existingAddresses.ContainsKey(eaat)) continue;
                    }
                }
                DS.IObject writingRecipient = CreateRecipient(_DestinationMessageObject, mailAddress, recipientType);
                // The recipient is saved and released here because CreateRecipient hands back an
                // object the caller owns.
                writingRecipient.SaveChanges();
                writingRecipient.RemoveRef();

                if (displayString.Length > 0) displayString.Append("; ");
                displayString.Append(!string.IsNullOrEmpty(mailAddress.DisplayName) ? mailAddress.DisplayName : mailAddress.Address);
            }

            // The display property is written only when at least one recipient was written, so a
            // fully skipped list leaves any earlier value in place.
            if (displayString.Length>0) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(displayString.ToString(), displayStringTag));
            }
        }

        /// <summary>
        /// Writes a name, address and address type triple to the three given tags. When the name is
        /// empty, the address is stored as the name too.
        /// </summary>
        private void _WriteAddress(AddressDescription addressDescription, TPropertyTag nameTag, TPropertyTag addressTag, TPropertyTag addressTypeTag) {
            if(addressDescription == null) throw new ArgumentNullException("addressDescription == null");

            if (!string.IsNullOrEmpty(addressDescription.Name)) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Name, nameTag));
            }
            else {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Address, nameTag));
            }
            
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Address, addressTag));
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addressDescription.Type, addressTypeTag));
        }

        /// <summary>
        /// Maps an address to its description. Extended addresses keep their own address type, and
        /// plain ones are given the type "SMTP".
        /// </summary>
        public static AddressDescription GetAddressDescription(MailAddress mailAddress) {
            ExtendedMailAddress extendedMailAddress = mailAddress as ExtendedMailAddress;
            if (extendedMailAddress != null) {
                return new AddressDescription(extendedMailAddress.Address, extendedMailAddress.AddressType,extendedMailAddress.DisplayName);
            }
            else
                return new AddressDescription(mailAddress.Address, "SMTP", mailAddress.DisplayName);
        }

        /// <summary>
        /// Rebuilds the recipient table from To, Cc and Bcc and writes the sender properties.
        /// Subclasses may override it.
        /// </summary>
        protected virtual void _SaveRecipients() {
            Set<AddressAndType> existingAddresses = new Set<AddressAndType>();
            // TNEF-created recipients are known here only if _SaveThef has already run, as it has
            // when a read report reaches this method.
            if (_CreatedRecipientFromTnef != null) {
                existingAddresses.AddRange(_CreatedRecipientFromTnef);
            }

            _ClearRecipientsTable();
            _WriteRecipients(_SourceMailMessage.To, RecipientType.To, Message.PR_DISPLAY_TO, existingAddresses);
            _WriteRecipients(_SourceMailMessage.CC, RecipientType.Cc, Message.PR_DISPLAY_CC, existingAddresses);
            _WriteRecipients(_SourceMailMessage.Bcc, RecipientType.Bcc, Message.PR_DISPLAY_BCC, existingAddresses);

            // From fills the sent-representing properties. Sender, when present, replaces the
            // description for the sender properties; otherwise From fills both sets, and with
            // neither nothing is written.
            AddressDescription addressDescription = null;
            if(_SourceMailMessage.From != null) {
                addressDescription = GetAddressDescription(_SourceMailMessage.From);
                if(addressDescription!=null)
                    _WriteAddress(addressDescription, Message.PR_SENT_REPRESENTING_NAME, Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Message.PR_SENT_REPRESENTING_ADDRTYPE);
            }
            if(_SourceMailMessage.Sender != null)
                addressDescription = GetAddressDescription(_SourceMailMessage.Sender);
            
            if(addressDescription!=null)
                _WriteAddress(addressDescription, Message.PR_SENDER_NAME, Message.PR_SENDER_EMAIL_ADDRESS, Message.PR_SENDER_ADDRTYPE);
        }

        /// <summary>
        /// Deletes the objects listed under PR_MESSAGE_RECIPIENTS so the lists written afterwards
        /// are not added to old entries. It returns early unless the property's discriminator is
        /// vt_void.
        /// </summary>
        private void _ClearRecipientsTable() {
            ObjectProperty messageRecipientsProperty = _DestinationMessageObject.GetPropertyNoThrow(Message.PR_MESSAGE_RECIPIENTS);
            if (messageRecipientsProperty.Value.Discriminator != PropertyDiscriminator.vt_void) return;
            // Clear PR_MESSAGE_RECIPIENTS if it is exist
            _DestinationMessageObject.DeleteObjects(messageRecipientsProperty.Value.GetMVoidVal(), Message.PR_MESSAGE_RECIPIENTS, null);
        }

        /// <summary>
        /// Maps a report type to its message class, and any other type, including an original
        /// message, to "IPM.Note".
        /// </summary>
        private string _MessageClassForMessageType(MessageType messType) {
            string messageClass = "IPM.Note";
            switch (messType) {
                case MessageType.DispositionNotificationPositive:
                    messageClass = "REPORT.IPM.Note.IPNRN";
                    break;
                case MessageType.DispositionNotificationNegative:
                    messageClass = "REPORT.IPM.Note.IPNNRN";
                    break;
                case MessageType.DeliveryReport:
                    messageClass = "REPORT.IPM.Note.DR";
                    break;
                case MessageType.NondeliveryReport:
                    messageClass = "REPORT.IPM.Note.NDR";
                    break;
            }
            return messageClass;
        }

        /// <summary>
        /// Writes a regular mail attachment as an attachment object. The finally block always
        /// releases the object, but SaveChanges runs only when every step before it succeeds.
        /// </summary>
        private void _WriteAttachment(Dravodor.InternetMail.Mail.Attachment attachment) {
            DS.IObject attachmentObject = _DestinationMessageObject.CreateObject(Message.PR_MESSAGE_ATTACHMENTS);
            try {
            attachmentObject.CategoryId = Attachment.CategoryOID;
            string attachmentName = attachment.Name;
            if (!string.IsNullOrEmpty(attachmentName))
                attachmentObject.SetProperties(new[] { 
                    ObjectPropertyBuilder.Create(attachmentName, PropertyTags.DisplayName), 
                    ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_FILENAME), 
                    ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_LONG_FILENAME)  
                });

            // Only the bare media type, such as image/png, is stored as the MIME tag here;
            // parameters are not kept.
            attachmentObject.SetProperty(ObjectPropertyBuilder.Create(attachment.ContentType.Type, Attachment.PR_ATTACH_MIME_TAG));
            ExtendedAttachment extAttach = attachment as ExtendedAttachment;
            string attContentId = string.Empty;
            if (extAttach != null) {
                attContentId = extAttach.AttachContentId;
            }

            if (!string.IsNullOrEmpty(attContentId)) {
                attachmentObject.SetProperty(ObjectPropertyBuilder.Create(attContentId, Attachment.PR_ATTACH_CONTENT_ID));
            }

            if( extAttach != null && extAttach.RenderingPosition!= null) {
                attachmentObject.SetProperty(ObjectPropertyBuilder.Create(extAttach.RenderingPosition.Value, Attachment.PR_RENDERING_POSITION));
            }

            // An inline disposition sets PR_ATTACH_FLAGS to 1. An integer "rpos" parameter is
            // written after the ExtendedAttachment position, so it overrides that position; for
            // example rpos=-1 stores -1.
            if (attachment.ContentDisposition != null) {
                if (attachment.ContentDisposition.Inline) {
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_FLAGS));
                }

                int rpos;
                if (attachment.ContentDisposition.Parameters.ContainsKey("rpos") && int.TryParse(Convert.ToString(attachment.ContentDisposition.Parameters["rpos"]), out rpos))
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(rpos, Attachment.PR_RENDERING_POSITION));
            }

            // Plain attachments are stored by value, and ExtendedAttachment supplies its own
            // method and hidden flag.
            AttachMethod attMethod = AttachMethod.ByValue;
            ExtendedAttachment eAtt = (attachment as ExtendedAttachment);
            if (eAtt != null) {
                attMethod = eAtt.AttachmentType;
                if (eAtt.Hidden) attachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Attachment.PR_ATTACH_HIDDEN));
            }

            attachmentObject.SetProperty(ObjectPropertyBuilder.Create((int)attMethod, Attachment.PR_ATTACH_METHOD));

            // The attachment content is rewound and copied from its start into PR_ATTACH_DATA_BIN.
            // Unlike the stream overload, this one does not restore the stream position.
            StreamEx dataStream = (StreamEx)attachmentObject.OpenProperty(Attachment.PR_ATTACH_DATA_BIN, IObject_package.PropertyAccessMode.Write);
            using (Stream outputStream = StreamAccessOptimizer.WrapStream(dataStream)) {
                attachment.ContentStream.Position = 0;
                StreamCopy.Copy(attachment.ContentStream, outputStream);
                dataStream.WriteDataComplete();
            }
            // Set by _SaveAttachments for wrapped signed or encrypted originals, so these are
            // hidden.
            if (_IsEncryptedAttach)
                attachmentObject.SetProperty(ObjectPropertyBuilder.Create(true, Attachment.PR_ATTACH_HIDDEN));

            attachmentObject.SaveChanges();
            } finally {
            attachmentObject.RemoveRef();
            }
        }

        /// <summary>
        /// Writes an attachment from raw parts, as used for linked resources. When there is no
        /// content type name, the name becomes contentId.subtype; with contentId "img1" and subtype
        /// png it is img1.png with extension .png.
        /// </summary>
        private void _WriteAttachment(Stream contentStream, IContentType contentType, string contentId, string contentLocation, int? renderingPosition, bool? inLine, AttachMethod attachMethod) {
            DS.IObject attachmentObject = _DestinationMessageObject.CreateObject(Message.PR_MESSAGE_ATTACHMENTS);
            try {
                attachmentObject.CategoryId = Attachment.CategoryOID;
                // Any image media type is stored as hidden, whatever its disposition.
                bool isImage = string.Compare(contentType.MediaType, "image", StringComparison.OrdinalIgnoreCase) == 0;
                string attachmentName = contentType.Name;
                if (string.IsNullOrEmpty(attachmentName)) {
                    // An empty id becomes "NoName". This also makes the content id below "NoName",
                    // so such attachments share that id.
                    if (string.IsNullOrEmpty(contentId)) contentId = "NoName";
                    attachmentName = string.Format("{0}.{1}", contentId, contentType.SubType);
                }

                attachmentObject.SetProperties(new[] { 
                                        ObjectPropertyBuilder.Create(attachmentName, PropertyTags.DisplayName), 
                                        ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_FILENAME), 
                                        ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_LONG_FILENAME), 
                                        ObjectPropertyBuilder.Create(isImage, Attachment.PR_ATTACH_HIDDEN),
                                        ObjectPropertyBuilder.Create(contentType.Type, Attachment.PR_ATTACH_MIME_TAG),
                                        ObjectPropertyBuilder.Create(Path.GetExtension(attachmentName), Attachment.PR_ATTACH_EXTENSION)
                                    });

                if (!string.IsNullOrEmpty(contentId)) {
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(contentId, Attachment.PR_ATTACH_CONTENT_ID));
                }

                if (!string.IsNullOrEmpty(contentLocation)) {
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(contentLocation, Attachment.PR_ATTACH_CONTENT_LOCATION));
                }

                if (renderingPosition != null) {
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(renderingPosition.Value, Attachment.PR_RENDERING_POSITION));
                }

                if (inLine != null && inLine.Value) {
                    attachmentObject.SetProperty(ObjectPropertyBuilder.Create(1, Attachment.PR_ATTACH_FLAGS));
                }

                attachmentObject.SetProperty(ObjectPropertyBuilder.Create((int)attachMethod, Attachment.PR_ATTACH_METHOD));

                using (StreamExWrapper outputStream = new StreamExWrapper(attachmentObject.OpenProperty(Attachment.PR_ATTACH_DATA_BIN, IObject_package.PropertyAccessMode.Write) as Stream)) {
                    // The caller's stream position is saved and restored around the copy, so the
                    // stream can be read again afterwards.
                    long sourceStreamPosition = contentStream.Position;
                    contentStream.Position = 0;
                    StreamCopy.Copy(contentStream, outputStream);

                    outputStream.Flush();
                    outputStream.WriteDataComplete();

                    contentStream.Position = sourceStreamPosition;
                }
                
                attachmentObject.SaveChanges();
            }
            finally {
                attachmentObject.RemoveRef();
            }
        }

        /// <summary>
        /// Writes the attachments, or only the wrapped original message when the message is signed
        /// or encrypted.
        /// </summary>
        private void _SaveAttachments() {
            bool isTranformToRtfNotAllowed = false;
            foreach (AlternateView av in _SourceMailMessage.AlternateViews) {
                // A text/richtext view means the body comes from that view, so a "Message.rtf"
                // attachment is left out below.
                if( av != null && av.ContentType != null && av.ContentType.Type!= null && string.Compare(av.ContentType.Type, "text/richtext", StringComparison.OrdinalIgnoreCase) == 0)
                    isTranformToRtfNotAllowed = true;
            }

            // For signed or encrypted mail, only the original message is stored, as a hidden
            // "original.eml" attachment; the regular attachment list is not written.
            if( _SourceMailMessage.CryptoInformation != null && (_SourceMailMessage.CryptoInformation.Signed || _SourceMailMessage.CryptoInformation.Crypted)) {
                Dravodor.InternetMail.Mail.Attachment attachment = new Dravodor.InternetMail.Mail.Attachment(_SourceMailMessage.CryptoInformation.OriginalMessage,"original.eml");
                _IsEncryptedAttach = true;
                _WriteAttachment(attachment);
            }
            else {
                foreach (Dravodor.InternetMail.Mail.Attachment attachment in _SourceMailMessage.Attachments) {
                    // The TNEF part is only recorded here; Save turns it into body and properties
                    // instead of storing it as an attachment.
                    if (string.CompareOrdinal(attachment.Name, "winmail.dat") == 0 &&
                        string.CompareOrdinal(attachment.ContentType.Type, "application/ms-tnef") == 0) {
                        _TnefAttachment = attachment;
                    }
                    else {
                        if (isTranformToRtfNotAllowed && string.CompareOrdinal(attachment.Name, "Message.rtf") == 0)
                            continue;

                        // Recomputed for each attachment. Names containing original.fpk or
                        // original.eml are hidden, and all others clear the flag.
                        _IsEncryptedAttach = !string.IsNullOrEmpty(attachment.Name) && (attachment.Name.Contains("original.fpk") || attachment.Name.Contains("original.eml"));

                        _WriteAttachment(attachment);
                    }
                }    
            }
        }
        
        /// <summary>
        /// Stores each nested message as an embedded attachment whose data object is a full message
        /// saved by a new MailMessageSaver. Nested messages of its own are handled the same way,
        /// one level down at a time.
        /// </summary>
        private void _SaveEmbeddedMessages() {
            foreach( MailMessage embMessage in _SourceMailMessage.Messages) {
                DS.IObject attachmentObject = _DestinationMessageObject.CreateObject(Message.PR_MESSAGE_ATTACHMENTS);
                attachmentObject.CategoryId = Attachment.CategoryOID;
                string attachmentName = embMessage.Subject;
                if (!string.IsNullOrEmpty(attachmentName))
                    attachmentObject.SetProperties(new[] { 
                    ObjectPropertyBuilder.Create(attachmentName, PropertyTags.DisplayName), 
                    ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_FILENAME), 
                    ObjectPropertyBuilder.Create(attachmentName, Attachment.PR_ATTACH_LONG_FILENAME)  
                });

                // Embedded method makes the data live in the child object under PR_ATTACH_DATA_OBJ
                // rather than in binary data.
                attachmentObject.SetProperty(ObjectPropertyBuilder.Create((int)AttachMethod.Embedded, Attachment.PR_ATTACH_METHOD));

                DS.IObject embeddedMessageObject = attachmentObject.CreateObject(Attachment.PR_ATTACH_DATA_OBJ);

                embeddedMessageObject.CategoryId = InboundMessage.CategoryOID;

                // Sets a class from the nested message's type; the nested Save later writes its
                // own class, from its header when it has one.
                string messageClass = _MessageClassForMessageType(ExtendedMailMessage.GetMessageType(embMessage));
                embeddedMessageObject.SetProperty(ObjectPropertyBuilder.Create(messageClass, Message.PR_MESSAGE_CLASS));
                
                // The nested saver gets no account OID, so the send account property is never set
                // on embedded messages.
                MailMessageSaver mailMessageSaver = new MailMessageSaver(embMessage,embeddedMessageObject, _MessagingManager, _ServerSession);
                mailMessageSaver.Save();

                // Child first, then parent, so the embedded message is stored before the
                // attachment that holds it is saved and released.
                embeddedMessageObject.SaveChanges();
                embeddedMessageObject.RemoveRef();

                attachmentObject.SaveChanges();
                attachmentObject.RemoveRef();
            }
        }

        /// <summary>
        /// Joins every header as "Name:Value" on its own line, with no space after the colon, and
        /// stores the text as UTF-8 bytes in PR_INTERNET_HEADERS.
        /// </summary>
        private void _SaveHeaders() {
            StringBuilder allHeadersText = new StringBuilder();
            foreach (string key in _SourceMailMessage.Headers.AllKeys) {
                allHeadersText.AppendFormat("{0}:{1}" + Environment.NewLine, key, _SourceMailMessage.Headers[key]);
            }

            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes(allHeadersText.ToString()), InboundMessage.PR_INTERNET_HEADERS));
        }

        /// <summary>
        /// Maps mail priority to importance: High and Highest give 0, Normal gives 1, Low and
        /// Lowest give 2, and any other value gives 1.
        /// </summary>
        private void _SavePriority() {
            int priority;
            switch (_SourceMailMessage.Priority) {
                case MailPriority.High:
                case MailPriority.Highest:
                    priority = 0;
                    break;
                case MailPriority.Normal:
                    priority = 1;
                    break;
                case MailPriority.Low:
                case MailPriority.Lowest:
                    priority = 2;
                    break;
                default:
                    priority = 1;
                    break;
            }
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(priority, Message.PR_IMPORTANCE));
        }

        /// <summary>
        /// Finds the first attachment named exactly winmail.dat with type application/ms-tnef,
        /// using ordinal case-sensitive comparison. It must run before the body step so Save can
        /// choose between TNEF and the views.
        /// </summary>
        private void _DetectTnef() {
            foreach (Dravodor.InternetMail.Mail.Attachment attachment in _SourceMailMessage.Attachments) {
                if (string.CompareOrdinal(attachment.Name, "winmail.dat") == 0 &&
                    string.CompareOrdinal(attachment.ContentType.Type, "application/ms-tnef") == 0) {
                    _TnefAttachment = attachment;
                    break;
                }
            }
        }

        /// <summary>
        /// Entry point that writes the whole message; the order of steps below is the one the other
        /// methods rely on.
        /// </summary>
        public void Save() {
            _DetectTnef();
            _SaveSubject();
            _SaveHeaders();
            _SaveDeliveryTime();

            // Reporting, MAPI, priority and recipient properties are written only for ordinary
            // messages. Reports write their recipients and senders inside
            // _SaveReportMessageProperties.
            if (MessageType == MessageType.OriginalMessage) {
                _SaveReportingProperties();
                _SaveMAPIProperties();
                _SavePriority();
                _SaveRecipients();
            }

            ExtendedMailMessageInTransportContext eMMessageTraspContext = _SourceMailMessage as ExtendedMailMessageInTransportContext;
            if (eMMessageTraspContext != null)
                if (eMMessageTraspContext.Recipients != null)
                    _SaveTransportedRecipients(eMMessageTraspContext);

            // Attachments are written before the body, and this pass can also record the TNEF
            // part.
            _SaveAttachments();
            if (_TnefAttachment != null)
                _SaveThef();
            else
                _SaveBody();

            // Reports get their category from _SaveReportMessageProperties instead of the inbound
            // message category.
            if (MessageType == MessageType.OriginalMessage)
                _DestinationMessageObject.CategoryId = InboundMessage.CategoryOID;
            else
                _SaveReportMessageProperties();

            _SaveEmbeddedMessages();
            // Both of these read the X-JalmeZo-MessageClass header, so a class given in the header
            // replaces the one set earlier by type.
            _SaveEncryptionOptions();

            _SaveMessageClass();

            _SaveTroughtAccountOID();
        }

        /// <summary>
        /// Copies the message date unchanged as the delivery time, even when it is
        /// DateTime.MinValue, unlike TryWriteTime.
        /// </summary>
        private void _SaveDeliveryTime() {
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_SourceMailMessage.Date, InboundMessage.PR_MESSAGE_DELIVERY_TIME));
        }

        /// <summary>
        /// Stores the transport recipients as two parallel arrays, where index i of the address
        /// array matches index i of the type array.
        /// </summary>
        private void _SaveTransportedRecipients(ExtendedMailMessageInTransportContext transportedMessage) {
            string[] addreses = transportedMessage.Recipients.Select(addr => addr.Address).ToArray();
            string[] types = transportedMessage.Recipients.Select(addr => addr.Type).ToArray();

            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(addreses, Message.TransportedAdresses));
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(types, Message.TransportedAdressTypes));
        }

        /// <summary>
        /// A lower-cased class containing "ipm.note.secure" marks the message as encrypted, and one
        /// containing "ipm.note.secure.sign" as also signed. "IPM.Note.SECURE.Sign" matches both
        /// and gets the digitally signed category; "IPM.Note.Secure" gets the encrypted category.
        /// </summary>
        private void _SaveEncryptionOptions() {
            bool isMessageEncrypted = false;
            bool isMessageSigned = false;

            string messageClass = MessageClass;
            if (!string.IsNullOrEmpty(messageClass)) {
                messageClass = messageClass.ToLower();
                isMessageEncrypted = messageClass.Contains("ipm.note.secure");
                isMessageSigned = messageClass.Contains("ipm.note.secure.sign");
            }

            if (isMessageEncrypted) {
                // The encryption property value 1 is set for both encrypted and signed messages;
                // only the category differs.
                List<ObjectProperty> objectProperties = new List<ObjectProperty>() {
                  ObjectPropertyBuilder.Create(1, AdditionalPropertyTags.EncryptionPropery.Tag)         
                };
                if (isMessageSigned) {
                    objectProperties.Add(ObjectPropertyBuilder.Create(InboundMessageDigitallySigned.Category.OID, AdditionalPropertyTags.ObjectCategory.Tag));
                }
                else {
                    objectProperties.Add(ObjectPropertyBuilder.Create(InboundMessageEncrypted.Category.OID, AdditionalPropertyTags.ObjectCategory.Tag));
                }

                _DestinationMessageObject.SetProperties(objectProperties.ToArray());
            }
        }

        /// <summary>
        /// The header class wins when present, and otherwise the class comes from the message type.
        /// </summary>
        private void _SaveMessageClass() {
            string messageClass = MessageClass;
            if (!string.IsNullOrEmpty(messageClass)) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(messageClass, Message.PR_MESSAGE_CLASS));
            }
            else
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_MessageClassForMessageType(this.MessageType), Message.PR_MESSAGE_CLASS));
        }

        /// <summary>
        /// Writes the account OID only when the constructor supplied one that is not unspecified.
        /// </summary>
        private void _SaveTroughtAccountOID() {
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(_TroughtAccountOID)) return;
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_TroughtAccountOID, OutboundMessage.SendAccountUidTag));
        }

        /// <summary>
        /// Works out the kind of message. A disposition notification wins over a delivery status.
        /// </summary>
        private MessageType MessageType {
            get {
                if (_SourceMailMessage.DispositionNotification != null)
                    return _SourceMailMessage.DispositionNotification.Disposition.DispositionType == DispositionTypeEnum.Positive ?
                         MessageType.DispositionNotificationPositive : MessageType.DispositionNotificationNegative;
                else if (_SourceMailMessage.DeliveryStatus != null) {
                    // One final recipient with any action other than Delivered makes the whole
                    // status a non-delivery report. With two recipients, one Delivered and one
                    // not, the result is NondeliveryReport. An empty recipient list gives
                    // DeliveryReport.
                    if (_SourceMailMessage.DeliveryStatus.FinalRecipients.Any(finalRecipient => finalRecipient.Action != ActionEnum.Delivered))
                        return MessageType.NondeliveryReport;
                    else
                        return MessageType.DeliveryReport;
                }

                return MessageType.OriginalMessage;
            }
        }

        /// <summary>
        /// Value of the X-JalmeZo-MessageClass header, or whatever Headers.Get returns when it is
        /// absent.
        /// </summary>
        private string MessageClass {
            get {
                return _SourceMailMessage.Headers.Get("X-JalmeZo-MessageClass");
            }
        }

        /// <summary>
        /// The id a report refers to: the notification's original message id, or the delivery
        /// status envelope id, and empty for ordinary messages.
        /// </summary>
        private string OriginalMessageId {
            get {
                if (_SourceMailMessage.DispositionNotification != null)
                    return _SourceMailMessage.DispositionNotification.OriginalMessageID;
                else if (_SourceMailMessage.DeliveryStatus != null)
                    return _SourceMailMessage.DeliveryStatus.OriginalEnvelopeID;
                return string.Empty;
            }
        }
        

        /// <summary>
        /// Writes report-specific properties and links the report to the message it answers. Save
        /// calls it only for report types.
        /// </summary>
        private void _SaveReportMessageProperties() {
            string originalMessageId = OriginalMessageId;

            OID reportClassOID;
            switch (MessageType) {
                case MessageType.DispositionNotificationNegative:
                    reportClassOID = UnreadReport.Category.OID;
                    break;
                case MessageType.DispositionNotificationPositive:
                    reportClassOID = ReadReport.Category.OID;
                    break;
                case MessageType.DeliveryReport:
                    reportClassOID = DeliveryReport.Category.OID;
                    break;
                case MessageType.NondeliveryReport:
                    reportClassOID = NondeliveryReport.Category.OID;
                    break;
               // Reached only for OriginalMessage, which Save never passes here.
               default:
                    throw new InvalidOperationException("ERR:{677ADBC3-DD81-460e-A5CA-3F0A5F7E0A56}");
            }

            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(reportClassOID, PropertyTags.ObjectCategoryOID));

            if (MessageType == MessageType.DeliveryReport || MessageType == MessageType.NondeliveryReport) {
                _SaveDeliveryReportProperties();
            }
            else {
                _SaveReadReportProperties();
            }

            // The report time is the message date converted to UTC, and is skipped when the date
            // is DateTime.MinValue.
            TryWriteTime(_DestinationMessageObject, _SourceMailMessage.Date, Report.Attributes.PR_REPORT_TIME.Tag);

            ObjectProperty reportTagProperty = _DestinationMessageObject.GetPropertyNoThrow(Report.Attributes.PR_REPORT_TAG.Tag);
            OID? origMessId = null;
            if (!string.IsNullOrEmpty(originalMessageId)) {

                // The id is first looked up as its ASCII bytes, which is also the form
                // _SaveReportingProperties stores as the report tag on sent messages.
                byte[] reportTag = Encoding.ASCII.GetBytes(originalMessageId);

                origMessId = MailMessageAdapter._FindGalviNorMessageByReportTag(_ServerSession, reportTag);
                // When the plain lookup finds nothing, the id is tried as base64. If it decodes,
                // its bytes and its lookup result replace the first attempt, even when that lookup
                // also fails.
                if (origMessId == null) {
                    byte[] reportTag1;
                    OID? origMessId1;
                    if (_ConvertFromBase64(originalMessageId,out reportTag1,out origMessId1)) {
                        reportTag = reportTag1;
                        origMessId = origMessId1;
                    }
                }

                // The report tag is rewritten only when the destination already holds a binary
                // value for it.
                if (reportTagProperty.Value.Discriminator == PropertyDiscriminator.vt_bin) {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(reportTag , Report.Attributes.PR_REPORT_TAG.Tag));
                }
            }

            // With the original found, its subject, display lists and submit time are copied;
            // otherwise the report's own subject stands in as the original subject.
            if (origMessId != null)
                _CopyReportPropertiesFromOriginalMessage((OID)origMessId);
            else {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(_SourceMailMessage.Subject, Report.Attributes.PR_ORIGINAL_SUBJECT.Tag));
            }
        }

        /// <summary>
        /// Decodes the id as base64 and looks up a message by those bytes. A FormatException,
        /// thrown when the id is not valid base64, gives false with null outputs; the attribute
        /// makes the debugger step over this method.
        /// </summary>
        [DebuggerNonUserCode]
        private bool _ConvertFromBase64(string originalMessageId, out byte[] reportTag, out OID? origMessId) {
            try {
                reportTag = Convert.FromBase64String(originalMessageId);
                origMessId = MailMessageAdapter._FindGalviNorMessageByReportTag(_ServerSession, reportTag);
                return true;
            }
            catch(FormatException) {
                reportTag = null;
                origMessId = null;
                return false;
            }
        }

        /// <summary>
        /// Read reports store their recipients and senders the same way as ordinary messages.
        /// </summary>
        private void _SaveReadReportProperties() {
            _SaveRecipients();

        }

        /// <summary>
        /// Writes delivery and non-delivery report data: received-representing values from To,
        /// senders from From or Sender, and one recipient object per final recipient.
        /// </summary>
        private void _SaveDeliveryReportProperties() {
            // Each To address overwrites the same received-representing properties, so with
            // several addresses the last one remains. A name is written only when the display name
            // is not empty.
            foreach( MailAddress mailAddress in _SourceMailMessage.To) {
                ExtendedMailAddress extAdress = mailAddress as ExtendedMailAddress;
                if( !string.IsNullOrEmpty(mailAddress.DisplayName) ) {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailAddress.DisplayName, Message.PR_RCVD_REPRESENTING_NAME));
                }
                if(extAdress != null) {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(extAdress.Address, Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(extAdress.AddressType, Message.PR_RCVD_REPRESENTING_ADDRTYPE));
                }
                else {
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailAddress.Address, Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
                    _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create("SMTP", Message.PR_RCVD_REPRESENTING_ADDRTYPE));
                }
            }

            // Same rule as _SaveRecipients: Sender replaces From for the sender properties when
            // present.
            AddressDescription ad = null;
            if (_SourceMailMessage.From != null) {
                ad = GetAddressDescription(_SourceMailMessage.From);
                if (ad != null)
                    _WriteAddress(ad, Message.PR_SENT_REPRESENTING_NAME, Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS, Message.PR_SENT_REPRESENTING_ADDRTYPE);
            }

            if (_SourceMailMessage.Sender != null) {
                ad = GetAddressDescription(_SourceMailMessage.Sender);
            }
            if (ad != null)
                _WriteAddress(ad, Message.PR_SENDER_NAME, Message.PR_SENDER_EMAIL_ADDRESS, Message.PR_SENDER_ADDRTYPE);

            if (_SourceMailMessage.DeliveryStatus != null) {
                foreach (FinalRecipient finalRecipient  in _SourceMailMessage.DeliveryStatus.FinalRecipients) {
                    // Every final recipient gets the same address type, taken from Sender when it
                    // is extended, else from From, else "SMTP".
                    string addressType = "SMTP";
                    if (_SourceMailMessage.Sender is ExtendedMailAddress) addressType = ((ExtendedMailAddress)_SourceMailMessage.Sender).AddressType;
                    else if (_SourceMailMessage.From is ExtendedMailAddress) addressType = ((ExtendedMailAddress)_SourceMailMessage.From).AddressType;


                    // Each final recipient becomes a To recipient carrying the report time, the
                    // diagnostic text and the numeric status as the NDR reason code.
                    DS.IObject rcptObject = CreateRecipient(_DestinationMessageObject, new ExtendedMailAddress(finalRecipient.Address, addressType), RecipientType.To);
                    try {
                        TryWriteTime(rcptObject, _SourceMailMessage.Date, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_REPORT_TIME);

                        if (!string.IsNullOrEmpty(finalRecipient.DiagnosticCode)) {
                            rcptObject.SetProperty(ObjectPropertyBuilder.Create(finalRecipient.DiagnosticCode, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_REPORT_TEXT));
                        }
                        rcptObject.SetProperty(ObjectPropertyBuilder.Create((int)finalRecipient.Status, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_NDR_REASON_CODE));
                        NondeliveryReportDiagnosticCode ndrdc = NondeliveryReportDiagnosticCode.OrNameUnrecognized;
                        // A delivery report stores delivery point 3 and keeps the
                        // OrNameUnrecognized diagnostic code. A non-delivery report stores
                        // delivery point 1 and MailAddressIncorrect. Other types cannot reach here
                        // because this method runs only for those two.
                        switch (MessageType) {
                            case MessageType.DeliveryReport:
                                rcptObject.SetProperty(ObjectPropertyBuilder.Create(3, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_DELIVERY_POINT));
                                break;
                            case MessageType.NondeliveryReport:
                                ndrdc = NondeliveryReportDiagnosticCode.MailAddressIncorrect;
                                rcptObject.SetProperty(ObjectPropertyBuilder.Create(1, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_DELIVERY_POINT));
                                break;
                            default :
                                throw new InvalidOperationException("ERR:{677ADBC3-DD81-460e-A5CA-3F0A5F7E0A56}");
                        }
                        rcptObject.SetProperty(ObjectPropertyBuilder.Create((int)ndrdc, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_NDR_DIAG_CODE));

                        rcptObject.SaveChanges();
                    }
                    finally {
                        rcptObject.RemoveRef();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the original message's subject, To, Cc and Bcc display lists and submit time into
        /// the report's original-value properties.
        /// </summary>
        private void _CopyReportPropertiesFromOriginalMessage(OID origMessageOid) {
            ObjectProperty[] mailProperties = _ServerSession.ObjectDataManager.GetProperties(origMessageOid, new TPropertyTag[] {
                Message.PR_SUBJECT, Message.PR_DISPLAY_TO, Message.PR_DISPLAY_CC, Message.PR_DISPLAY_BCC, Message.PR_CLIENT_SUBMIT_TIME,
            });

            if (mailProperties.Length < 2) return;

            // Results come back in request order, so index 0 to 4 match the requested tags. Only
            // the type part of each tag is compared, which tells a real value from one whose type
            // differs.
            if (mailProperties[0].PropertyTag.Type == Message.PR_SUBJECT.Type) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailProperties[0].Value.GetstrVal(), Report.Attributes.PR_ORIGINAL_SUBJECT.Tag));
            }
            if (mailProperties[1].PropertyTag.Type == Message.PR_DISPLAY_TO.Type) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailProperties[1].Value.GetstrVal(), Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag));
            }
            if (mailProperties[2].PropertyTag.Type == Message.PR_DISPLAY_CC.Type) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailProperties[2].Value.GetstrVal(), Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag));
            }
            if (mailProperties[3].PropertyTag.Type == Message.PR_DISPLAY_BCC.Type) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(mailProperties[3].Value.GetstrVal(), Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag));
            }
            if (mailProperties[4].PropertyTag.Type == Message.PR_CLIENT_SUBMIT_TIME.Type) {
                // The fetched property object itself is reused, with only its tag changed, so the
                // time value is stored unchanged.
                mailProperties[4].PropertyTag = Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag;
                _DestinationMessageObject.SetProperty(mailProperties[4]);
            }
        }


        /// <summary>
        /// Skips DateTime.MinValue, which stands for no date, and stores other times as UTC. Local
        /// and unspecified kinds are converted from local time by ToUniversalTime.
        /// </summary>
        public void TryWriteTime(DS.IObject writingObject, DateTime time, TPropertyTag tag) {
            if (time == DateTime.MinValue) return;
            writingObject.SetProperty(ObjectPropertyBuilder.Create(time.ToUniversalTime(), tag));
        }

        /// <summary>
        /// Rewinds the TNEF stream and lets the converter write body and properties straight into
        /// the destination.
        /// </summary>
        private void _SaveThef() {
            if (_TnefAttachment == null)
                return;

            _TnefAttachment.ContentStream.Position = 0;
            // The recipient table attribute and the report tag are excluded, so the TNEF data does
            // not replace the recipients and report tag written by this class.
            TnefToDataObject.MessageConverter tnefProcessor = new TnefToDataObject.MessageConverter(_MessagingManager, _TnefAttachment.ContentStream) {
                TnefAttributeTagsExcluded = new[]{
                    TnefAttributeTag.RecipientTable,
                },
                MAPITagsExcluded = new []{
                    Report.Attributes.PR_REPORT_TAG.Tag,
                }
            };
            tnefProcessor.SaveTo(_DestinationMessageObject);
            // Recipients the converter created are kept so that _SaveRecipients, when it runs
            // later, skips matching addresses.
            _CreatedRecipientFromTnef = tnefProcessor.CreatedRecipients;
        }
        
        /// <summary>
        /// Stores object type 5 and uses the destination object's own id bytes as the search key.
        /// </summary>
        private void _SaveMAPIProperties() {
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(5, Object.Attributes.PR_OBJECT_TYPE.Tag));

            byte[] id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToByteArray(_DestinationMessageObject.Id);
            _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(id, Object.Attributes.PR_SEARCH_KEY.Tag));
        }

        /// <summary>
        /// Records delivery and read receipt requests, and stores the message id's ASCII bytes as
        /// the report tag. Later reports are matched against these bytes in
        /// _SaveReportMessageProperties.
        /// </summary>
        private void _SaveReportingProperties() {
            if(_SourceMailMessage.ReturnReceiptTo!=null) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(true,Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED));                
            }
            if(_SourceMailMessage.DispositionNotificationTo!=null) {
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(true,Message.PR_READ_RECEIPT_REQUESTED));
            }
            string messageId = _SourceMailMessage.MessageId;
            if (!string.IsNullOrEmpty(messageId)) {
                byte[] reportTag = Encoding.ASCII.GetBytes(messageId);
                _DestinationMessageObject.SetProperty(ObjectPropertyBuilder.Create(reportTag,Report.Attributes.PR_REPORT_TAG.Tag));
            }
        }
        
        /// <summary>
        /// Creates a recipient object in the message's recipient table and fills it from the
        /// address description. The caller must SaveChanges and RemoveRef the object it gets back.
        /// </summary>
        public static DS.IObject CreateRecipient(DS.IObject destinationMessageObject, MailAddress mailAddress, RecipientType? recipientType) {
            AddressDescription ad = GetAddressDescription(mailAddress);
            DS.IObject recipientObject = destinationMessageObject.CreateObject(Message.PR_MESSAGE_RECIPIENTS);
            recipientObject.CategoryId = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.CategoryOID;
            recipientObject.SetProperty(ObjectPropertyBuilder.Create(ad.Address, Address.PR_EMAIL_ADDRESS));
            recipientObject.SetProperty(ObjectPropertyBuilder.Create(ad.Type, Address.PR_ADDR_TYPE));

            // The display name is trimmed and written only when something remains, so a blank name
            // leaves DisplayName unset.
            string displayName = ad.Name.Trim();
            if (!string.IsNullOrEmpty(displayName)) {
                recipientObject.SetProperty(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));
            }

            // A null recipient type leaves PR_RECIPIENT_TYPE unset.
            if (recipientType != null) {
                recipientObject.SetProperty(ObjectPropertyBuilder.Create((int)recipientType.Value, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TYPE));
            }

            recipientObject.SetProperty(ObjectPropertyBuilder.Create(6, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));
            recipientObject.SetProperty(ObjectPropertyBuilder.Create(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", ad.Type.ToUpperInvariant(), ad.Address)), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_SEARCH_KEY.Tag));
            return recipientObject;
        }

    }
}
