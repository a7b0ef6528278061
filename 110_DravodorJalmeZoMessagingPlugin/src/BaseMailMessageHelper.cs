/*
 * Reads, rewrites and derives mail message data held as IObjectHolder properties: subject, body,
 * recipient strings, attachments, and the reply or forward drafts built from a source message.
 * Body reading goes DetectBodyType, then OpenBodyStream, then ConvertBodyToHtml, then
 * GetStringBody and GetSourceBody, and QuoteBody writes the result back as UTF-8 HTML.
 * CreateReplyMessage and CreateForwardMessage reopen the source through _UpdateSourceObject and
 * build a draft in the Drafts folder with CreateMessageBasedOnMessage. They then quote the body,
 * link the draft to the source and carry over reference IDs. All members are static, and the only
 * shared state is the read-only tag tables that decide which properties a copy skips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using System.Globalization;
using Dravodor.JalmeZo.Messaging.Plugin.Reports;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using System.Net.Mime;


namespace Dravodor.JalmeZo.Messaging.Plugin
{
    /// <summary>
    /// Доп. информация для сообщения 
    /// </summary>
    public class BaseMailMessageHelper
    {
        #region public static method

        /// <summary>
        /// QuoteBody deletes this string from the quoted source body, so it never appears inside a
        /// reply or forward.
        /// </summary>
        public static readonly string MessageSignatureId = "344E00E3EB0A43FAB9E64DA554F8347E";

        /// <summary>
        /// Tags left out when CopyAttaches or CopySelectedAttaches copies an attachment with
        /// PartialCopyTo: the object category, parent OID, creation and modification time, size and
        /// digital signatures stay off the new attachment object.
        /// </summary>
        public static readonly TPropertyTag[] _ExludeAttachTags = new TPropertyTag[]
                {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,
                    ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag
                };        

        /// <summary>
        /// A null, empty or whitespace-only subject is ignored, so a blank subject never wipes an
        /// existing one. Otherwise the same text goes into the subject, normalized subject and
        /// conversation topic properties, skipping any property the holder returns as null.
        /// </summary>
        public static void SetSubject(IObjectHolder message, string subject)
        {
            if (message == null || subject == null || string.IsNullOrEmpty(subject.Trim()))
                return;
            var PR_SUBJECT = message[Message.PR_SUBJECT];
            if (PR_SUBJECT != null)
                PR_SUBJECT.StringValue = subject;
            var PR_NORMALIZED_SUBJECT = message[Message.PR_NORMALIZED_SUBJECT];
            if (PR_NORMALIZED_SUBJECT != null)
                PR_NORMALIZED_SUBJECT.StringValue = subject;
            var PR_CONVERSATION_TOPIC = message[Message.PR_CONVERSATION_TOPIC];
            if (PR_CONVERSATION_TOPIC != null)
                PR_CONVERSATION_TOPIC.StringValue = subject;
        }

        /// <summary>
        /// Returns an empty string for a null holder or a missing subject, so callers never receive
        /// null from this method.
        /// </summary>
        public static string GetSubject(IObjectHolder message)
        {
            if (message == null)
                return string.Empty;
            // Unlike SetSubject, this does not check the returned property holder for null before
            // reading Exists.
            if (!message[Message.PR_SUBJECT].Exists)
                return string.Empty;
            return message[Message.PR_SUBJECT].StringValue;
        }

        /// <summary>
        /// Picks the body format by a fixed priority, and the first match wins. An RTF-in-sync flag
        /// set to true gives Rtf, then an HTML property gives Html, then compressed RTF gives Rtf,
        /// then a plain body gives PlainText, else None. For example, a message with both PR_HTML
        /// and PR_BODY but no in-sync flag is reported as Html.
        /// </summary>
        public static BodyType DetectBodyType(IObjectHolder messageHolder)
        {
            var PR_RTF_IN_SYNC = messageHolder[Message.PR_RTF_IN_SYNC];
            var PR_BODY = messageHolder[Message.PR_BODY];
            var PR_RTF_COMPRESSED = messageHolder[Message.PR_RTF_COMPRESSED];
            var PR_HTML = messageHolder[Message.PR_HTML];
            // The in-sync check comes before HTML, so a message holding HTML and an in-sync flag
            // of true is treated as RTF.
            if (PR_RTF_IN_SYNC.Exists && PR_RTF_IN_SYNC.BoolValue)
                return BodyType.Rtf; //Даное тело письма является Rft
            else if (PR_HTML.Exists) // Данное тело является Html
                return BodyType.Html;
            else if (PR_RTF_COMPRESSED.Exists) //Дочерний элемент является rft
                return BodyType.Rtf;
            else if (PR_BODY.Exists) //Дочерний элемент является текстом
                return BodyType.PlainText;
            return BodyType.None; // else - тип тела не определен.
        }

        /// <summary>
        /// Maps a body type to its property and opens it in the given access mode; the caller owns
        /// and must dispose the returned stream.
        /// </summary>
        public static Stream OpenBodyStream(IObjectHolder messageHolder, BodyType bodyType, 
                                                    BinaryStreamAccessMode binaryStreamAccessMode)
        {
            IObjectPropertyHolder child = null;
            switch (bodyType)
            {
                case BodyType.PlainText:
                    child = messageHolder[Message.PR_BODY];
                    break;
                case BodyType.Rtf:
                    child = messageHolder[Message.PR_RTF_COMPRESSED];
                    break;
                case BodyType.Html:
                    child = messageHolder[Message.PR_HTML];
                    break;
                case BodyType.None:
                    break;
                
                default:
                    break;
            }
            // Returns null for None, for an unknown type, or when the chosen property is absent.
            // For example, DetectBodyType can return Rtf from the in-sync flag alone, and then a
            // missing PR_RTF_COMPRESSED gives null here.
            if (child == null || !child.Exists)
                return null;
            return child.OpenStream(binaryStreamAccessMode, false);
        }

        /// <summary>
        /// Конвертирует тело письма в Html
        /// </summary>
        /// <param name="messageHolder"></param>
        /// <param name="htmlStream"></param>
        /// <param name="resultEncoding"></param>
        /// <param name="bodyType"></param>
        /// <returns>Кодировка полученного Html</returns>
        public static Encoding ConvertBodyToHtml(IObjectHolder messageHolder, Stream htmlStream, 
                                                                Encoding resultEncoding,out BodyType bodyType)
        {
            // bodyType is set before any early return, so callers such as GetStringBody can test
            // it even when no stream was opened.
            bodyType = DetectBodyType(messageHolder);
            using (var bodyStream = OpenBodyStream(messageHolder, bodyType, BinaryStreamAccessMode.Read))
            {
                if (bodyStream == null)
                    return null;
                
                // The source encoding defaults to Encoding.Default and is replaced by the code
                // page in PR_INTERNET_CPID when that property exists. QuoteBody writes 65001
                // there, so quoted drafts are read back as UTF-8.
                Encoding bodyEncoding = Encoding.Default;
                var PR_INTERNET_CPID = messageHolder[Message.PR_INTERNET_CPID];
                if (PR_INTERNET_CPID != null && PR_INTERNET_CPID.Exists)
                    bodyEncoding = Encoding.GetEncoding(PR_INTERNET_CPID.IntValue);

                TextConverter textConverter = null;
                switch (bodyType)
                {
                    case BodyType.PlainText:
                        textConverter = new TextToHtml()
                        {
                            InputEncoding = bodyEncoding,
                            OutputEncoding = resultEncoding,
                        };
                        break;
                    case BodyType.Rtf:
                        textConverter = new RtfToHtml();
                        break;
                    case BodyType.Html:
                        // Encoding does not overload the inequality operator, so this compares
                        // references. Two distinct Encoding instances for one code page still take
                        // the HtmlToHtml path; only the same instance leaves the converter null
                        // and copies the bytes as they are.
                        if (resultEncoding != bodyEncoding)
                        {
                            textConverter = new HtmlToHtml()
                            {
                                InputEncoding = bodyEncoding,
                                OutputEncoding = resultEncoding
                            };
                        }
                        break;
                    case BodyType.None:
                        break;

                    default:
                        break;
                }
                try
                {
                    // With no converter the body bytes are copied unchanged and the caller's
                    // resultEncoding is returned. If the copy throws, the empty catch below lets
                    // control reach the final else, which returns null.
                    if (textConverter == null)
                    {
                        StreamCopy.Copy(bodyStream, htmlStream);
                        return resultEncoding;
                    }
                    textConverter.Convert(bodyStream, htmlStream);
                }
                catch
                {
                }

                // A failing Convert call is swallowed, and the converter's output encoding is
                // still returned, so htmlStream may hold only the part written before the failure.
                if (textConverter is TextToHtml)
                    return ((TextToHtml)textConverter).OutputEncoding;
                else if (textConverter is RtfToHtml)
                {
                    var rftEncoding = ((RtfToHtml)textConverter).OutputEncoding;
                    // RTF output reported as code page 1252 is relabelled as 1251 when the current
                    // culture is Cyrillic by the check below. For example, under ru-RU a 1252
                    // result is returned as the 1251 encoding, and the bytes are not changed.
                    if (rftEncoding.CodePage == 1252 && _CheckIfCurrentCultureIsCyrilic())
                        rftEncoding = Encoding.GetEncoding(1251);
                    return rftEncoding;
                }
                else if (textConverter is HtmlToHtml)
                    return ((HtmlToHtml)textConverter).OutputEncoding;
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns true when the current culture name contains "ru", "uk" or "be" anywhere, by
        /// ordinal substring match. For example, "ru-RU" and "be-BY" give true and "en-US" gives
        /// false.
        /// </summary>
        private static bool _CheckIfCurrentCultureIsCyrilic()
        {
            var currentCultureName = CultureInfo.CurrentCulture.Name;
            if (currentCultureName.Contains("ru") ||
                currentCultureName.Contains("uk") ||
                currentCultureName.Contains("be"))
            {
                return true; 
            }
            return false;
        }

        /// <summary>
        /// Возвращает все тело в строковом представлении
        /// </summary>
        /// <param name="messageHolder"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string GetStringBody(IObjectHolder messageHolder, Encoding encoding)
        {
            // Converts the body into a temporary stream and decodes it as text. The encoding used
            // is the one the conversion reports, or the caller's encoding when the conversion
            // returns null.
            BodyType bodyType;
            var htmlStream = Dravodor.TemplateLibrary.TemporaryStorageService.CreateStream();
            Encoding currentEncoding = ConvertBodyToHtml(messageHolder, htmlStream, encoding, out bodyType);
            if (currentEncoding != null)
                encoding = currentEncoding;

            // None means no body property was found, so an empty string is returned without
            // reading the stream.
            if (bodyType == BodyType.None)
                return string.Empty;
            // The conversion leaves the stream positioned at its end, so it must be rewound before
            // reading.
            htmlStream.Position = 0;
            return new StreamReader(htmlStream, encoding).ReadToEnd();
        }

        /// <summary>
        /// Writes content as UTF-8 into the property for the requested format and deletes the other
        /// body properties, so DetectBodyType on this holder then finds only the body just written.
        /// </summary>
        public static void SetBody(IObjectHolder messageHolder, string content, BodyType bodyType)
        {
            var PR_RTF_IN_SYNC = messageHolder[Message.PR_RTF_IN_SYNC];
            var PR_BODY = messageHolder[Message.PR_BODY];
            var PR_RTF_COMPRESSED = messageHolder[Message.PR_RTF_COMPRESSED];
            var PR_HTML = messageHolder[Message.PR_HTML];
            Encoding encoding = Encoding.UTF8;
            // The content type starts as text/plain; the code below never changes that, whichever
            // body type is written.
            ContentType contentType = new ContentType("text/plain");

            switch (bodyType)
            {
                case BodyType.PlainText:
                case BodyType.Rtf:
                    // Both PlainText and Rtf write the content into PR_BODY. Rtf content therefore
                    // ends up as the plain body, and the compressed RTF property is deleted.
                    using (var stream = PR_BODY.OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                    {
                        using (var writer = new StreamWriter(stream, encoding))
                        {
                            writer.Write(content);
                        }
                        // Setting the length to the write position cuts off any tail left from a
                        // longer previous body in the same property.
                        stream.SetLength(stream.Position);
                    }
                    // Each delete is guarded against a null property holder, so a holder without
                    // one of these properties is left as it is.
                    if (PR_RTF_IN_SYNC != null)
                        PR_RTF_IN_SYNC.DeleteValue();
                    if (PR_RTF_COMPRESSED != null)
                        PR_RTF_COMPRESSED.DeleteValue();
                    if (PR_HTML != null)
                        PR_HTML.DeleteValue();
                    break;
                case BodyType.Html:
                    using (var stream = PR_HTML.OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                    {
                        using (var writer = new StreamWriter(stream, encoding))
                        {
                            writer.Write(content);
                        }
                        stream.SetLength(stream.Position);
                    }
                    if (PR_RTF_IN_SYNC != null)
                        PR_RTF_IN_SYNC.DeleteValue();
                    if (PR_RTF_COMPRESSED != null)
                        PR_RTF_COMPRESSED.DeleteValue();
                    if (PR_BODY != null)
                        PR_BODY.DeleteValue();
                    break;
            }
            // After either branch the MIME tag becomes "text/plain; charset=utf-8" and the
            // internet code page becomes 65001. Any other bodyType skips the switch but still sets
            // both values.
            contentType.CharSet = encoding.WebName;
            messageHolder[Attachment.PR_ATTACH_MIME_TAG].StringValue = contentType.ToString();
            messageHolder[Message.PR_INTERNET_CPID].IntValue = encoding.CodePage;
        }

        /// <summary>
        /// Converts addresses array to formated address description string
        /// </summary>
        /// <param name="addressDescriptions"></param>
        /// <returns></returns>
        public static string RecipientsToFormatedString(AddressDescription[] addressDescriptions)
        {
            // Each non-null entry is formatted through AddressDescription2.ToString() and followed
            // by "; ", and the trailing separator is kept. For example, two entries give "X; Y; ".
            // A null or empty array gives an empty string.
            if (addressDescriptions == null || addressDescriptions.Length == 0)
                return string.Empty;
            var result = new StringBuilder();
            foreach (var addressDescription in addressDescriptions)
            {
                if (addressDescription == null)
                    continue;
                var dsAddDescr = new AddressDescription2(addressDescription);

                result.Append(dsAddDescr.ToString());
                result.Append("; ");
            }
            return result.ToString();
        }

        /// <summary>
        /// Converts addresses array to address description string
        /// </summary>
        /// <param name="addressDescriptions"></param>
        /// <returns></returns>
        public static string RecipientsToString(AddressDescription[] addressDescriptions)
        {
            // Builds a plain ";"-joined list with no spaces and no trailing separator. Each entry
            // contributes its name if that is not blank, otherwise its address, and entries with
            // both blank or null are skipped.
            if (addressDescriptions == null || addressDescriptions.Length == 0)
                return string.Empty;
            StringBuilder result = new StringBuilder();
            foreach (var addressDescription in addressDescriptions)
            {
                if (addressDescription == null)
                    continue;
                // Example: [{Name "Ann"}, {Name " ", Address "b@x"}, null] gives "Ann;b@x".
                if (addressDescription.Name != null && !string.IsNullOrEmpty(addressDescription.Name.Trim()))
                {
                    if (result.Length > 0)
                        result.Append(";");
                    result.Append(addressDescription.Name);
                }
                else if (addressDescription.Address != null && !string.IsNullOrEmpty(addressDescription.Address.Trim()))
                {
                    if (result.Length > 0)
                        result.Append(";");
                    result.Append(addressDescription.Address);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Splits on both ';' and ',', trims each part and drops blank parts. For example, " a@x;
        /// ,b@y" gives ["a@x","b@y"]. A display name that contains a comma is therefore split into
        /// two entries.
        /// </summary>
        public static string[] ParsAddress(string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return new string[0];
            var result = new List<string>();
            foreach (var recipient in addresses.Split(new char[] { ';', ',' }))
            {
                var address = recipient.Trim();
                if (!string.IsNullOrWhiteSpace(address))
                    result.Add(address);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Creates reply or any outbound message based on source message
        /// </summary>
        /// <param name="session"></param>
        /// <param name="sourceMessage"></param>
        /// <param name="replyType"></param>
        /// <returns>Reply message</returns>
        public static IObjectHolder CreateReplyMessage(IJalmeZoSession session, IObjectHolder sourceMessage, ReplyType replyType)
        {
            // Only Reply and ReplyToAll are accepted; any other type, including Forward, throws
            // before anything is opened.
            if (replyType != ReplyType.Reply && replyType != ReplyType.ReplyToAll)
                throw new Exception(string.Format("Reply method {0} not supported", replyType.ToString()));

            // The parameter is replaced by a freshly opened holder, and the using disposes that
            // reopened holder rather than the caller's own.
            using (sourceMessage = _UpdateSourceObject(sourceMessage))
            {
                var draftsFolder = session.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
                if (draftsFolder.IsEmptyOrUnspecified())
                    throw new InvalidOperationException("Drafts folder not found!");

                IObjectHolder draftMessage = null;
                using (var parentFolder = session.OpenObject(draftsFolder))
                {
                    // copyAttaches is false, so CopyAttaches copies only attachments marked hidden
                    // under its filter. Bodies, attachments, headers, class and transported
                    // addresses are excluded from the property copy; QuoteBody then writes a new
                    // HTML body.
                    draftMessage = CreateMessageBasedOnMessage(parentFolder, sourceMessage, Resources.SubjectPrefixReply, false,
                        Message.PR_MESSAGE_ATTACHMENTS,
                        Message.PR_BODY,
                        Message.PR_HTML,
                        Message.PR_HAS_ATTACH,
                        Message.PR_RTF_COMPRESSED,
                        Message.PR_RTF_IN_SYNC,
                        InboundMessage.PR_INTERNET_HEADERS,
                        Message.PR_MESSAGE_CLASS,
                        Message.TransportedAdresses,
                        Message.TransportedAdressTypes);
                }

                // If the source category has no recipients attribute, the draft is returned after
                // the base copy only, with no recipients, quoted body, link or references.
                if (sourceMessage.Category[Message.PR_MESSAGE_RECIPIENTS] == null)
                    return draftMessage;
                // The order here is not significant between these four steps: each writes
                // different properties of the draft.
                RecipientHelper.CopyRecipientForReply(sourceMessage, draftMessage, replyType);
                QuoteBody(sourceMessage, draftMessage);
                _SetLinkToForwaredMessgae(draftMessage, sourceMessage.Id, replyType);
                _SetOriginalMessageReferences(draftMessage, sourceMessage);


                return draftMessage;
            }
        }

        /// <summary>
        /// Builds the draft's References from the source's References plus the source's report tag,
        /// and sets InReplyTo from that tag.
        /// </summary>
        private static void _SetOriginalMessageReferences(IObjectHolder resultMessage, IObjectHolder sourceMessage)
        {
            // The report tag is optional; when it is missing, References is only copied from the
            // source and InReplyTo is left unset.
            var PR_REPORT_TAG = sourceMessage[Report.Attributes.PR_REPORT_TAG.Tag];
            var hasReport = PR_REPORT_TAG.Exists;
            var reportTag = hasReport ? PR_REPORT_TAG.BinaryValue : null;

            var PR_REFERENCES = sourceMessage[Message.References];
            // Example: source References [A, B] with report tag C gives [A, B, C]. If
            // MessageIDHelper.ByteArrayCompare matches C against B, the result stays [A, B], so
            // the tag is not appended twice.
            if (PR_REFERENCES.Exists)
            {
                var referencesMessageIds = PR_REFERENCES.BinaryValues;
                bool findedReference = false;
                if (hasReport)
                {
                    foreach (var referenceMessageId in referencesMessageIds)
                    {
                        if (MessageIDHelper.ByteArrayCompare(reportTag, referenceMessageId))
                        {
                            findedReference = true;
                            break;
                        }
                    }
                }

                var references = new List<byte[]>();
                references.AddRange(referencesMessageIds);
                if (hasReport && !findedReference)
                    references.Add(reportTag);
                resultMessage[Message.References].BinaryValues = references.ToArray();
            }
            else if (hasReport)
            {
                // No References on the source but a report tag gives a one-element list holding
                // only that tag. With neither present, References is not written at all.
                resultMessage[Message.References].BinaryValues = new byte[][] { reportTag };
            }

            try
            {
                if (hasReport)
                {
                    // The tag bytes are read as ASCII text. Any exception here is swallowed, so a
                    // failure leaves InReplyTo unset without stopping the draft creation.
                    var inRepltToString = Encoding.ASCII.GetString(reportTag);
                    resultMessage[Message.InReplyTo].StringValue = inRepltToString;
                }
            }
            catch { }
        }

        /// <summary>
        /// Создает вновь исходящие сообщения на базе исходного
        /// </summary>
        /// <param name="sourceMessage"></param>
        /// <param name="exludeBody">исключает копирование тела письма</param>
        /// <returns></returns>
        public static IObjectHolder CreateForwardMessage(IObjectHolder sourceMessage, bool exludeBody)
        {
            // Same reopen-and-dispose pattern as CreateReplyMessage; the Drafts folder is looked
            // up through the reopened holder's session.
            using (sourceMessage = _UpdateSourceObject(sourceMessage))
            {
                var draftsFolder = sourceMessage.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
                if (draftsFolder.IsEmptyOrUnspecified())
                    throw new InvalidOperationException("Drafts folder not found!");
                using (var parentFolder = sourceMessage.Session.OpenObject(draftsFolder))
                {
                    // Headers, the attachment collection, transported addresses and the message
                    // class are always kept out of the property copy. Attachments are copied
                    // separately by CopyAttaches with copyAttaches true.
                    List<TPropertyTag> tags = new List<TPropertyTag>()
                                                {
                                                    InboundMessage.PR_INTERNET_HEADERS,
                                                    Message.PR_MESSAGE_ATTACHMENTS,
                                                    Message.TransportedAdresses,
                                                    Message.TransportedAdressTypes,
                                                    Message.PR_MESSAGE_CLASS
                                                };
                    // When the body is excluded, the RTF and HTML properties are also kept out,
                    // and QuoteBody is skipped further down.
                    if (exludeBody)
                    {
                        tags.Add(Message.PR_RTF_COMPRESSED);
                        tags.Add(Message.PR_HTML);
                    }
                    // Unlike a reply, a forward copies every attachment except the signature and
                    // original-message files that CopyAttaches filters out by name.
                    var draftMessage = CreateMessageBasedOnMessage(parentFolder, sourceMessage,
                        Resources.SubjectPrefixForward, true,
                        tags.ToArray());

                    // When the body is kept, the HTML copied by PartialCopyTo is overwritten by
                    // the quoted HTML.
                    if (!exludeBody)
                        QuoteBody(sourceMessage, draftMessage);
                    _SetLinkToForwaredMessgae(draftMessage, sourceMessage.Id, ReplyType.Forward);
                    _SetOriginalMessageReferences(draftMessage, sourceMessage);
                    return draftMessage;
                }
            }
        }

        /// <summary>
        /// Records the source message OID and the reply type as an integer on the draft, linking
        /// the outbound message to the one it answers or forwards.
        /// </summary>
        private static void _SetLinkToForwaredMessgae(IObjectHolder messageHolder, OID linkedMessageOID, ReplyType replyType)
        {
            messageHolder[OutboundMessage.LinkedMessageOID].OID = linkedMessageOID;
            messageHolder[OutboundMessage.ReplyType].IntValue = (int)replyType;
        }

        /// <summary>
        /// Выполняет цитирование исходного сообщения в исходящем (reply/)
        /// </summary>
        /// <param name="sourceHolder"></param>
        /// <param name="destinationHolder"></param>
        public static void QuoteBody(IObjectHolder sourceHolder, IObjectHolder destinationHolder)
        {
            // The quote is always written as UTF-8, and the same encoding supplies the code page
            // stored at the end.
            var encoding = Encoding.UTF8;

            // The source body arrives as the inner part of its HTML body element, or as a
            // report-built HTML body when the message body is empty.
            var sourceBody = GetSourceBody(sourceHolder, encoding);

            var PR_SENT_REPRESENTING_NAME = sourceHolder[Message.PR_SENT_REPRESENTING_NAME];
            var PR_SENDER_NAME = sourceHolder[Message.PR_SENDER_NAME];
            var PR_SENDER_EMAIL_ADDRESSS = sourceHolder[Message.PR_SENDER_EMAIL_ADDRESS];
            var PR_REPLY_TO_EMAIL_ADDRESS = sourceHolder[Message.PR_REPLY_TO_EMAIL_ADDRESS];
            var PR_DISPLAY_TO = sourceHolder[Message.PR_DISPLAY_TO];
            var PR_SUBJECT = sourceHolder[Message.PR_SUBJECT];
            var PR_CLIENT_SUBMIT_TIME = sourceHolder[Message.PR_CLIENT_SUBMIT_TIME];
            var PR_SENT_REPRESENTING_EMAIL_ADDRESS = sourceHolder[Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS];

            // Removes every occurrence of MessageSignatureId from the quoted text.
            if (!string.IsNullOrEmpty(sourceBody.Trim()))
                sourceBody = sourceBody.Replace(MessageSignatureId, string.Empty);

            var mailto = string.Empty;
            var user = Resources.Unknown;
            // The display name comes from the sent-representing name if present, otherwise from
            // the sender name, otherwise Resources.Unknown. The mailto address is taken from the
            // same source as the name.
            if (PR_SENT_REPRESENTING_NAME.Exists)
            {
                user = PR_SENT_REPRESENTING_NAME.StringValue;
                if (PR_SENT_REPRESENTING_EMAIL_ADDRESS.Exists)
                    mailto = PR_SENT_REPRESENTING_EMAIL_ADDRESS.StringValue;
            }
            else if (PR_SENDER_NAME.Exists)
            {
                user = PR_SENDER_NAME.StringValue;
                if (PR_SENDER_EMAIL_ADDRESSS.Exists)
                    mailto = PR_SENDER_EMAIL_ADDRESSS.StringValue;
            }

            // A reply-to address, when present, replaces the mailto address even if the name came
            // from Resources.Unknown.
            if (PR_REPLY_TO_EMAIL_ADDRESS.Exists)
                mailto = PR_REPLY_TO_EMAIL_ADDRESS.StringValue;

            // Names, addresses, recipients, subject and date are HTML-encoded, but sourceBody is
            // inserted as is because it is already HTML.
            var who = System.Net.WebUtility.HtmlEncode(user);
            if (!string.IsNullOrEmpty(mailto))
                who = string.Format("{0} [mailto:{1}]", System.Net.WebUtility.HtmlEncode(user), System.Net.WebUtility.HtmlEncode(mailto));

            // Fills the Resources.QuotedBody template with the sender text, display-to, subject,
            // submit time and body. The submit time is formatted by DateTime.ToString() in the
            // current culture.
            var quotedBody = string.Format(Resources.QuotedBody,
                                            who,
                                            System.Net.WebUtility.HtmlEncode(PR_DISPLAY_TO.Exists ? PR_DISPLAY_TO.StringValue : Resources.Unknown),
                                            System.Net.WebUtility.HtmlEncode(PR_SUBJECT.Exists ? PR_SUBJECT.StringValue : Resources.Unknown),
                                            System.Net.WebUtility.HtmlEncode(PR_CLIENT_SUBMIT_TIME.Exists ? PR_CLIENT_SUBMIT_TIME.DateValue.ToString() : Resources.Unknown),
                                            sourceBody);

            // The length is set to zero before writing, so no bytes of an earlier HTML body remain
            // after the new text.
            using (var stream = destinationHolder[Message.PR_HTML].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                //Сообщение пишется в кодировке UTF-8, поэтому ставится соходная кодировка сообщения
                stream.SetLength(0);
                StreamWriter sw = new StreamWriter(stream, encoding);
                sw.Write(quotedBody);
                sw.Flush();
                stream.Flush();
            }

            // Stores 65001 so that ConvertBodyToHtml decodes this HTML with the same UTF-8 code
            // page it was written in.
            destinationHolder[Message.PR_INTERNET_CPID].IntValue = encoding.CodePage;  // 65001 for UTF-8
        }

        /// <summary>
        /// Reopens the message by its OID. When the session's view site has a context form that is
        /// an IBrowserForm, it opens through that form manager's site; otherwise it opens through
        /// the session. The caller owns and disposes the result.
        /// </summary>
        protected static IObjectHolder _UpdateSourceObject(IObjectHolder sourceMessage)
        {
            var viewSite = sourceMessage.Session.ViewSite;
            if (viewSite == null)
                return sourceMessage.Session.OpenObject(sourceMessage.Id);

            var browserForm = viewSite.ContextForm as IBrowserForm;
            if (browserForm == null)
                return sourceMessage.Session.OpenObject(sourceMessage.Id);

            sourceMessage = browserForm.FormManager.FormManagerSite.OpenObject(sourceMessage.Session, sourceMessage.Id);
            return sourceMessage;
        }

        /// <summary>
        /// Gets source message body as string
        /// </summary>
        /// <param name="sourceHolder"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string GetSourceBody(IObjectHolder sourceHolder, Encoding encoding)
        {
            // Falls back to ReportHelper.BuildHtmlBodyForReport when the message body converts to
            // an empty string.
            var sourceBody = GetStringBody(sourceHolder, encoding);
            if (string.IsNullOrEmpty(sourceBody))
                sourceBody = ReportHelper.BuildHtmlBodyForReport(sourceHolder);
            try
            {
                // Keeps only the text between the first "<body" tag's closing ">" and the last
                // "</body". For example, "<html><body class=x>Hi</body></html>" gives "Hi". The
                // search is case-insensitive under the current culture.
                var bodyTagPos = sourceBody.IndexOf("<body", 0, StringComparison.CurrentCultureIgnoreCase);
                if (bodyTagPos != -1)
                {
                    var sourceBodyTail = sourceBody.Substring(bodyTagPos + "<body".Length);
                    bodyTagPos = sourceBodyTail.IndexOf(">");
                    if (bodyTagPos != -1)
                    {
                        sourceBodyTail = sourceBodyTail.Substring(bodyTagPos + 1);

                        // sourceBody is replaced only when the opening tag, its ">" and a closing
                        // tag are all found; otherwise the whole string is returned unchanged.
                        bodyTagPos = sourceBodyTail.LastIndexOf("</body", StringComparison.CurrentCultureIgnoreCase);
                        if (bodyTagPos != -1)
                        {
                            sourceBody = sourceBodyTail.Substring(0, bodyTagPos);
                        }
                    }
                }
            }
            catch
            {
            }
            return sourceBody;
        }

        /// <summary>
        /// Создает вновь исходящие сообщения на базе исходного
        /// </summary>
        /// <param name="parentFolder"></param>
        /// <param name="sourceMessage"></param>
        /// <param name="prefix"></param>
        /// <param name="copyAttaches"></param>
        /// <param name="aditionalExludeTags"></param>
        /// <returns></returns>
        public static IObjectHolder CreateMessageBasedOnMessage(IObjectHolder parentFolder, IObjectHolder sourceMessage,
                            string prefix, bool copyAttaches, params TPropertyTag[] aditionalExludeTags)
        {
            // mail subject
            string mailSubject = prefix;
            // The normalized subject is preferred, so a prefix already on the source subject is
            // not repeated. For example, prefix "P" and normalized subject "Q" give "PQ".
            IObjectPropertyHolder subject = sourceMessage[Message.PR_NORMALIZED_SUBJECT];
            if (subject == null || !subject.Exists)
                subject = sourceMessage[Message.PR_SUBJECT];

            if (subject != null && subject.Attribute != null && subject.Exists)
                mailSubject += subject.StringValue;

            // The draft always gets the first outbound message category returned; a missing
            // category throws before any object is created.
            var categories = parentFolder.Session.CategoriesManager.GetCategories(new[] { OutboundMessage.CategoryOID });
            if (categories == null || categories.Length == 0 || categories[0] == null)
                throw new InvalidOperationException("Outbound message category not found!");
            var messageCategory = categories[0];

            var containerAttribute = parentFolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS];
            // The draft is created inside the folder's container-contents attribute, so it appears
            // as a child of that folder.
            IObjectHolder resultMessage = CreateNewMessage(parentFolder, containerAttribute, messageCategory);

            //Копируем аттачи
            CopyAttaches(sourceMessage, resultMessage, copyAttaches);

            // The fixed exclusion list is merged with the caller's tags; a null params array adds
            // nothing.
            var exludeTags = new List<TPropertyTag>();
            exludeTags.AddRange(_ExludeReplyForwardMessageTags);
            if (aditionalExludeTags != null)
                exludeTags.AddRange(aditionalExludeTags);

            // Subject, prefix, sender and received-representing properties are excluded here and
            // set afterwards by this method. The source's five sent-representing values are then
            // copied by index onto the draft's five received-representing properties.
            sourceMessage.PartialCopyTo(resultMessage, exludeTags.ToArray());

            //prefix
            if (!string.IsNullOrEmpty(prefix))
            {
                // The prefix property is written only when the result holder has that attribute.
                var PR_SUBJECT_PREFIX = resultMessage[InboundMessage.PR_SUBJECT_PREFIX];
                if (PR_SUBJECT_PREFIX != null && PR_SUBJECT_PREFIX.Attribute != null)
                    PR_SUBJECT_PREFIX.StringValue = prefix;
            }

            //mailsubject
            if (!string.IsNullOrEmpty(mailSubject))
            {
                var PR_SUBJECT = resultMessage[Message.PR_SUBJECT];
                if (PR_SUBJECT != null && PR_SUBJECT.Attribute != null)
                    PR_SUBJECT.StringValue = mailSubject;
            }
            //Копируем Representing информацию
            CopyProperties(sourceMessage, resultMessage, _RepresentingTags, _RCVDTags);
            return resultMessage;
        }
        /// <summary>
        /// Копирование свойств полей объекта
        /// Поля должны соотв друг другу по индексу в массиве 
        /// при Null значения полей не копируются
        /// </summary>
        /// <param name="srcObject"></param>
        /// <param name="dstObject"></param>
        /// <param name="srcTags"></param>
        /// <param name="dstTags"></param>
        public static void CopyProperties(IObjectHolder srcObject, IObjectHolder dstObject, TPropertyTag[] srcTags, TPropertyTag[] dstTags)
        {

            // srcTags and dstTags are parallel: index i of one maps to index i of the other, so
            // dstTags must be at least as long as srcTags. A missing source value leaves the
            // destination property untouched rather than cleared.
            for (int i = 0; i < srcTags.Length; i++)
            {
                var srcProp = srcObject[srcTags[i]];
                var dstProp = dstObject[dstTags[i]];
                if (srcProp != null && srcProp.Exists)
                    dstProp.Value = srcProp.Value;
            }
        }
        /// <summary>
        /// Создает сообщение на основании переданной категории и контейнера
        /// </summary>
        /// <param name="parentFolder"></param>
        /// <param name="containerAttribute"></param>
        /// <param name="messageCategory"></param>
        /// <returns></returns>
        public static IObjectHolder CreateNewMessage(IObjectHolder parentFolder, IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder messageCategory)
        {
            // Creates an empty child object of the given category under containerAttribute of
            // parentFolder.
            return parentFolder.CreateObject(containerAttribute, messageCategory);
        }
        /// <summary>
        /// Copy to destination message all atached files (without Message body ```body```)
        /// </summary>
        /// <param name="sourceMessage"></param>
        /// <param name="destinationMessage"></param>
        /// <param name="copyNormalAttachments"></param>
        public static void CopyAttaches(IObjectHolder sourceMessage, IObjectHolder destinationMessage, bool copyNormalAttachments)	
        {
            //Копируем аттачи
            var PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS = sourceMessage[Message.PR_MESSAGE_ATTACHMENTS];
            // The source's attachment collection is opened as a child container and disposed when
            // copying ends.
            using (var attachments = PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS.OpenChildrenObjectsContainer())
            {
                // The three properties tested below are requested for fetch before querying, so
                // their values are read from the queried attachment objects.
                attachments.ReSetFetchedAttributes(
                            Attachment.PR_ATTACH_HIDDEN,
                            Attachment.PR_RENDERING_POSITION,
                            Attachment.PR_ATTACH_CONTENT_ID);

                var attaches = attachments.QueryObjects(0, false);
                for (int i = 0; i < attaches.Length; i++)
                {
                    var PR_ATTACH_HIDDEN = attaches[i][Attachment.PR_ATTACH_HIDDEN];
                    var PR_RENDERING_POSITION = attaches[i][Attachment.PR_RENDERING_POSITION];
                    var PR_ATTACH_CONTENT_ID = attaches[i][Attachment.PR_ATTACH_CONTENT_ID];
                    // With copyNormalAttachments true, every attachment passes this test.
                    // Otherwise an attachment passes only if the hidden flag exists, and either
                    // that flag is true or a rendering position exists. In addition, the position
                    // must be missing or not -1, or a content ID must exist. For example,
                    // hidden=true with no position passes; an attachment without a hidden property
                    // never passes.
                    if (copyNormalAttachments ||
                        //hидимые
                        ((PR_ATTACH_HIDDEN.Exists && (!PR_ATTACH_HIDDEN.Exists || PR_ATTACH_HIDDEN.BoolValue || PR_RENDERING_POSITION.Exists)) &&
                        //peндерится не в теле письма
                        (!PR_RENDERING_POSITION.Exists || PR_RENDERING_POSITION.IntValue != -1 || PR_ATTACH_CONTENT_ID.Exists))
                       )
                    {
                        // Attachments named like signatures or original-message files are skipped
                        // by case-insensitive name, even when copyNormalAttachments is true.
                        var attachName = attaches[i].DisplayName;
                        //Не копируем подписанное сообщение
                        //и открытый ключ
                        if (string.Compare(attachName, "smime.p7s", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "smime.p7m", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "fosspgpsignature.txt", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "original.eml", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "original.fpk", StringComparison.OrdinalIgnoreCase) == 0)
                            continue;
                        // Each copy is created under the source's attachment attribute with the
                        // same category, filled by PartialCopyTo without the tags in
                        // _ExludeAttachTags, and saved at once.
                        var newAttachment = destinationMessage.CreateObject(PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS.Attribute, attaches[i].Category);
                        attaches[i].PartialCopyTo(newAttachment, _ExludeAttachTags);
                        newAttachment.SaveChanges();
                    }
                }
            }
            
        }

        /// <summary>
        /// Works like CopyAttaches but first keeps only attachments whose OID is in
        /// selectedAttaches. selectedAttaches must not be null, because Enumerable.Contains throws
        /// on a null source.
        /// </summary>
        public static void CopySelectedAttaches(IObjectHolder sourceMessage, IObjectHolder destinationMessage, bool copyNormalAttachments, OID[] selectedAttaches)
        {
            //Копируем аттачи
            var PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS = sourceMessage[Message.PR_MESSAGE_ATTACHMENTS];
            using (var attachments = PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS.OpenChildrenObjectsContainer())
            {
                attachments.ReSetFetchedAttributes(
                            Attachment.PR_ATTACH_HIDDEN,
                            Attachment.PR_RENDERING_POSITION,
                            Attachment.PR_ATTACH_CONTENT_ID);

                var attaches = attachments.QueryObjects(0, false);
                for (int i = 0; i < attaches.Length; i++)
                {
                    OID oid = attaches[i].Id;
                    if (!selectedAttaches.Contains(oid))
                        continue;

                    var PR_ATTACH_HIDDEN = attaches[i][Attachment.PR_ATTACH_HIDDEN];
                    var PR_RENDERING_POSITION = attaches[i][Attachment.PR_RENDERING_POSITION];
                    var PR_ATTACH_CONTENT_ID = attaches[i][Attachment.PR_ATTACH_CONTENT_ID];
                    // The hidden and rendering test and the name filter below behave exactly as in
                    // CopyAttaches, so a selected attachment can still be skipped.
                    if (copyNormalAttachments ||
                        //hидимые
                        ((PR_ATTACH_HIDDEN.Exists && (!PR_ATTACH_HIDDEN.Exists || PR_ATTACH_HIDDEN.BoolValue || PR_RENDERING_POSITION.Exists)) &&
                        //peндерится не в теле письма
                        (!PR_RENDERING_POSITION.Exists || PR_RENDERING_POSITION.IntValue != -1 || PR_ATTACH_CONTENT_ID.Exists))
                       )
                    {
                        var attachName = attaches[i].DisplayName;
                        //Не копируем подписанное сообщение
                        //и открытый ключ
                        if (string.Compare(attachName, "smime.p7s", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "smime.p7m", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "fosspgpsignature.txt", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "original.eml", StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(attachName, "original.fpk", StringComparison.OrdinalIgnoreCase) == 0)
                            continue;
                        var newAttachment = destinationMessage.CreateObject(PR_SOURCE_MESSAGE_MESSAGE_ATTACHMENTS.Attribute, attaches[i].Category);
                        attaches[i].PartialCopyTo(newAttachment, _ExludeAttachTags);
                        newAttachment.SaveChanges();
                    }
                }
            }

        }

        /// <summary>
        /// Properties never carried from the source into a reply or forward draft: delivery and
        /// receipt data, sender and representing identity, flags, verbs, icon, subject fields,
        /// recipients, reply-to and system bookkeeping. CreateMessageBasedOnMessage sets the
        /// subject and received-representing values itself, and CreateReplyMessage copies
        /// recipients through RecipientHelper.
        /// </summary>
        private static readonly TPropertyTag[] _ExludeReplyForwardMessageTags = new[]
        {
            Message.PR_CLIENT_SUBMIT_TIME,
            InboundMessage.PR_MESSAGE_DELIVERY_TIME,
            InboundMessage.PR_MESSAGE_DOWNLOAD_TIME,
            Message.PR_MESSAGE_FLAGS,
            Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED,
            Message.PR_RCVD_REPRESENTING_ADDRTYPE,
            Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS,
            Message.PR_RCVD_REPRESENTING_NAME,
            InboundMessage.PR_RCVD_REPRESENTING_SEARCH_KEY,
            InboundMessage.PR_READ_RECEIPT_ENTRYID,
            InboundMessage.PR_READ_RECEIPT_ENTRYID_OID,
            Message.PR_READ_RECEIPT_REQUESTED,
            Message.PR_RECEIVED_BY_ADDRTYPE,
            Message.PR_RECEIVED_BY_EMAIL_ADDRESS,
            InboundMessage.PR_RECEIVED_BY_ENTRYID,
            InboundMessage.PR_RECEIVED_BY_ENTRYID_OID,
            Message.PR_RECEIVED_BY_NAME,
            InboundMessage.PR_RECEIVED_BY_SEARCH_KEY,
            InboundMessage.PR_REPLY_RECIPIENT_ENTRIES,
            InboundMessage.PR_REPLY_RECIPIENT_NAMES,
            InboundMessage.PR_REPORT_ENTRYID,
            InboundMessage.PR_REPORT_ENTRYID_OID,
            Message.PR_SENDER_ADDRTYPE,
            Message.PR_SENDER_EMAIL_ADDRESS,
            InboundMessage.PR_SENDER_ENTRYID,
            InboundMessage.PR_SENDER_ENTRYID_OID,
            Message.PR_SENDER_NAME,
            InboundMessage.PR_SENDER_SEARCH_KEY,
            Message.PR_SENT_REPRESENTING_ADDRTYPE,
            Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
            InboundMessage.PR_SENT_REPRESENTING_ENTRYID,
            InboundMessage.PR_SENT_REPRESENTING_ENTRYID_OID,
            Message.PR_SENT_REPRESENTING_NAME,
            Message.PR_MESSAGE_FLAGS,
            Message.PR_LAST_VERB_EXECUTION_TIME,
            Message.PR_LAST_VERB_EXECUTED,
            Message.PR_ICON_INDEX,
            InboundMessage.PR_SENT_REPRESENTING_SEARCH_KEY,
            Message.PR_SENTMAIL_ENTRYID,
            InboundMessage.PR_SENTMAIL_ENTRYID_OID,
            InboundMessage.PR_SUBJECT_PREFIX,
            Message.PR_NORMALIZED_SUBJECT,
            Message.PR_SUBJECT,
            Message.PR_MESSAGE_RECIPIENTS,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,

            #region REPLY
            Message.PR_REPLY_TO_NAME,
            Message.PR_REPLY_TO_EMAIL_ADDRESS,
            Message.PR_REPLY_TO_ADDRTYPE
            #endregion
        };

        /// <summary>
        /// Source side of the representing copy; it must keep the same length and order as
        /// _RCVDTags, since CopyProperties pairs them by index.
        /// </summary>
        private static readonly TPropertyTag[] _RepresentingTags = new TPropertyTag[]
                        {
                            Message.PR_SENT_REPRESENTING_ADDRTYPE,
                            Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
                            InboundMessage.PR_SENT_REPRESENTING_ENTRYID_OID,
                            Message.PR_SENT_REPRESENTING_NAME,
                            InboundMessage.PR_SENT_REPRESENTING_SEARCH_KEY
                        };

        /// <summary>
        /// Destination side of the representing copy: entry i receives the value of
        /// _RepresentingTags entry i, for example the sent-representing name becomes the
        /// received-representing name.
        /// </summary>
        private static readonly TPropertyTag[] _RCVDTags = new TPropertyTag[]
                        {
                            Message.PR_RCVD_REPRESENTING_ADDRTYPE,
                            Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS,
                            InboundMessage.PR_RCVD_REPRESENTING_OID,
                            Message.PR_RCVD_REPRESENTING_NAME,
                            InboundMessage.PR_RCVD_REPRESENTING_SEARCH_KEY
                        };

        public static bool DetectWasSubmittedAndSended(IObjectHolder objectHolder)
        {
            var PR_MESSAGE_FLAGS = objectHolder[Message.PR_MESSAGE_FLAGS];
            // True only when the flags property exists and the bit with value 8 is clear. For
            // example, flags 1 gives true, flags 9 gives false, and a missing property gives
            // false.
            return PR_MESSAGE_FLAGS != null && PR_MESSAGE_FLAGS.Exists && (PR_MESSAGE_FLAGS.IntValue & 8) == 0;
        }

        /// <summary>
        /// Получает из адреса получателя сообщения информацию для написания ответного письма
        /// </summary>
        /// <param name="sourceMessage"></param>
        /// <returns></returns>
        public static AddressDescription2 GetFromReplyInfo(IObjectHolder sourceMessage)
        {
            // The three received-by properties are requested for fetch again so the values read
            // below come from the holder.
            sourceMessage.ReSetFetchedAttributes(
                Message.PR_RECEIVED_BY_NAME,
                Message.PR_RECEIVED_BY_EMAIL_ADDRESS,
                Message.PR_RECEIVED_BY_ADDRTYPE);

            //Получаем адрес, кому было отправлено письмо
            var addressDescription = new AddressDescription2();
            var receivedByName = sourceMessage[Message.PR_RECEIVED_BY_NAME];
            if (receivedByName.Exists)
                addressDescription.Name = receivedByName.StringValue;
            var receivedByAddress = sourceMessage[Message.PR_RECEIVED_BY_EMAIL_ADDRESS];
            if (receivedByAddress.Exists)
                addressDescription.Address = receivedByAddress.StringValue;
            var receivedByAddrType = sourceMessage[Message.PR_RECEIVED_BY_ADDRTYPE];
            if (receivedByAddrType.Exists)
                addressDescription.Type = receivedByAddrType.StringValue;
            //Проверяем, может мной был получен данный адрес
            var currentUserAddressDescriptions = sourceMessage.Session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
            // The received-by address is compared with each of the current user's addresses by
            // case-sensitive string.Compare. The first match returns the filled description.
            foreach (var item in currentUserAddressDescriptions)
                if (string.Compare(item.Address, addressDescription.Address) == 0)
                    return addressDescription;
            // null means the message was not received at any of the current user's addresses, so
            // callers get no reply-from information.
            return null;
        }
        #endregion
    }
}
