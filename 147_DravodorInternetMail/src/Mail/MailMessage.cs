/*
 * Converts between an e-mail message's parts (body text, alternate views, linked resources,
 * attachments, nested messages and report sections) and a MIME tree held by an inner Message
 * object, which also keeps the headers and addresses. Receive reads a stream into the inner
 * message, then GetContent walks the MIME tree by multipart subtype: the first usable text part
 * becomes the body, other parts go to views, linked resources, attachments or nested MailMessage
 * instances, and per-part exceptions are collected in ErrorsList rather than thrown. Send goes the
 * other way: it rewrites non-ASCII addresses, then SetContent builds a fresh MIME tree from these
 * parts and hands it to the inner message. A received signed or encrypted message is instead
 * replayed from the raw bytes captured during Receive. The report factories build a new
 * MailMessage carrying a DeliveryStatus built from send results, and Dispose releases the inner
 * message, the captured raw copy and every collection.
 */
namespace Dravodor.InternetMail.Mail
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Text;

    using Dravodor.TemplateLibrary;
    using Dravodor.TemplateLibrary.IO;
    using Dravodor.InternetMail.CryptoProviders;
    using Dravodor.InternetMail.Mime;
    using Dravodor.InternetMail.SMTP.Client;

    /// <devdoc>
    ///    <para>
    ///         Lets you create
    ///         mail messages
    ///         that can be sent using an SMTP client.
    ///    </para>
    /// </devdoc>
    [Serializable]
    public class MailMessage : IMailMessage, IDisposable
    {
        /// <summary>
        /// Backing store for Attachments, created on first access and released in Dispose.
        /// </summary>
        private AttachmentCollection _Attachments;
        private string _Body;
        /// <summary>
        /// View built from _Body each time SetContent runs; the previous one is disposed first, and
        /// Dispose releases the last one.
        /// </summary>
        private AlternateView _BodyView;
        /// <summary>
        /// Makes Dispose run its cleanup once and makes the collection getters throw
        /// ObjectDisposedException afterwards.
        /// </summary>
        private bool _Disposed = false;
        private bool _IsBodyHtml;
        /// <summary>
        /// Inner message that holds headers, addresses, subject and the MIME content; most
        /// properties below simply forward to it, and Dispose sets it to null.
        /// </summary>
        private Message _Message;
        private AlternateViewCollection _Views;

        /// <summary>
        /// Created on demand by ErrorsList; holds exceptions from parts that could not be parsed,
        /// so one bad part does not abort the whole message.
        /// </summary>
        private List<Exception> _ErrorsList;
        /// <summary>
        /// Part this message was parsed from when it is nested in another message;
        /// PrepareForSending creates it when missing and refills its stream before the message is
        /// sent as a nested part.
        /// </summary>
        private MimePart _MimePart;
        private MessageCollection _Messages;

        /// <summary>
        /// Holds what the BodyContentType setter stores from value.Clone(); when set, it drives
        /// both BodyEncoding and the body view's content type.
        /// </summary>
        private IContentType _BodyContentType;

        /// <summary>
        /// Backing for BodyEncoding; its getter overwrites this from BodyContentType's charset
        /// whenever a content type is present.
        /// </summary>
        private Encoding _BodyEncoding;

        internal MailMessage(MimePart mimePart)
            : this()
        {
            // Stored before parsing so that MimePart returns the source part, and so
            // PrepareForSending reuses it instead of creating a new message/rfc822 part.
            _MimePart = mimePart;
            Receive(new MailReader(mimePart.Stream));
        }

        /// <devdoc>
        /// <para>
        /// Creates an instance of the <see cref='MailMessage'/> class.
        /// </para>
        /// </devdoc>
        public MailMessage()
        {
            // The body starts empty rather than null; Receive later resets it to null so that body
            // detection can run.
            _Body = string.Empty;
            _Message = new Message();
        }

        /// <devdoc>
        /// <para>
        /// Creates an instance of the MailMessage class using
        /// the from and to address parameters given.
        /// </para>
        /// </devdoc>
        public MailMessage(MailAddress from, MailAddress to)
        {
            _Body = String.Empty;

            if (from == null)
            {
                throw new ArgumentNullException("from");
            }
            if (to == null)
            {
                throw new ArgumentNullException("to");
            }

            // Both addresses are checked for null before the inner message is created, so no
            // Message exists for a call that throws.
            _Message = new Message(from, to);
        }

        public void ParseHeaders()
        {
            // Header parsing is done entirely by the inner message.
            _Message.ParseHeaders();
        }

        /// <devdoc>
        /// <para>
        /// Creates an instance of the MailMessage class using
        /// the from and to address parameters given.
        /// </para>
        /// </devdoc>
        public MailMessage(string from, string to)
        {
            _Body = String.Empty;

            if (from == null)
            {
                throw new ArgumentNullException("from");
            }
            if (to == null)
            {
                throw new ArgumentNullException("to");
            }
            // Unlike the MailAddress overload, empty strings are rejected too, with the parameter
            // name passed as the exception message.
            if (from == String.Empty)
            {
                throw new ArgumentException("from");
            }
            if (to == String.Empty)
            {
                throw new ArgumentException("to");
            }
            _Message = new Message(from, to);
        }

        /// <devdoc>
        /// <para>
        /// Creates an instance of the <see cref='MailMessage'/> class.
        /// </para>
        /// </devdoc>
        public MailMessage(string from, string to, string subject, string body) : this(from, to)
        {
            // Both values go through the property setters, so the Body setter picks ASCII or UTF-8
            // as BodyEncoding from the text given.
            Subject = subject;
            Body = body;
        }

        /// <summary>
        /// Builds the content tree before starting the asynchronous send; unlike Send, it neither
        /// rewrites addresses nor replays captured crypto bytes. EndSend must be called with the
        /// returned result.
        /// </summary>
        internal IAsyncResult BeginSend(BaseWriter writer, bool sendEnvelope, AsyncCallback callback, object state)
        {
            SetContent();
            return _Message.BeginSend(writer, sendEnvelope, callback, state);
        }

        /// <devdoc>
        /// <para>Releases the resources used by the message </para>
        /// </devdoc>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A call with disposing false does nothing, and a second call does nothing because
            // _Disposed is already set.
            if (disposing && !_Disposed)
            {
                if (_Message != null)
                {
                    _Message.Dispose();
                    _Message = null;
                }

                // OriginalMessage is the raw copy made in Receive for signed or encrypted mail; it
                // is disposed here together with the inner message.
                if (CryptoInformation != null)
                {
                    if (CryptoInformation.OriginalMessage != null)
                    {
                        CryptoInformation.OriginalMessage.Dispose();
                        CryptoInformation.OriginalMessage = null;
                    }

                    CryptoInformation = null;
                }

                // The flag is set before the collections are released; from here on their public
                // getters would throw, so the cleanup below uses the backing fields directly.
                _Disposed = true;

                if (_Views != null)
                {
                    _Views.Dispose();
                }

                if (_Attachments != null)
                {
                    _Attachments.Dispose();
                }

                if (_BodyView != null)
                {
                    _BodyView.Dispose();
                }
            }
        }

        internal void EndSend(IAsyncResult asyncResult)
        {
            // Completes the send started by BeginSend on the same inner message.
            _Message.EndSend(asyncResult);
        }

        /// <summary>
        /// Writes the message to the writer; sendEnvelope is passed straight to the inner message
        /// and is ignored on the crypto replay path.
        /// </summary>
        public void Send(BaseWriter writer, bool sendEnvelope)
        {
            // Addresses are rewritten before either path runs, so even a replayed message has its
            // inner address objects updated, although the raw bytes written are unchanged.
            _FixAddresses();
            if (CryptoInformation != null)
            {
                // The captured stream is left at its end after the copy in Receive or after an
                // earlier send, so it is rewound before each replay.
                if (CryptoInformation.OriginalMessage.Position != 0)
                {
                    CryptoInformation.OriginalMessage.Position = 0;
                }

                // Writing the received bytes unchanged keeps signatures and encrypted content
                // intact; the early return skips SetContent, so the parsed parts are not used for
                // output.
                StreamCopy.Copy(CryptoInformation.OriginalMessage, writer.OriginalStream);
                return;
            }

            // The MIME tree is rebuilt on every send, so changes to body, views or attachments
            // since the last send are picked up.
            SetContent();
            _Message.Send(writer, sendEnvelope);
        }

        /// <summary>
        /// Replaces non-ASCII addresses in To, CC, Bcc, Sender and From with converted ones;
        /// ASCII-only addresses keep their original objects.
        /// </summary>
        private void _FixAddresses()
        {
            _WriteNewAddressesToMailMessage(To);
            _WriteNewAddressesToMailMessage(CC);
            _WriteNewAddressesToMailMessage(Bcc);
            // The out flag is true when the address was left as is, so Sender and From are
            // replaced only when a conversion actually produced a new object.
            bool isEnglish = false;
            if (Sender != null)
            {
                MailAddress newSender = _WriteNewAddressToMailMessage(Sender, out isEnglish);
                if (!isEnglish)
                {
                    Sender = newSender;
                }
            }
            if (From != null)
            {
                MailAddress newFrom = _WriteNewAddressToMailMessage(From, out isEnglish);
                if (!isEnglish)
                {
                    From = newFrom;
                }
            }
        }

        /// <summary>
        /// Converts every address into a side list and swaps the whole collection only when at
        /// least one address changed; null or empty collections are left alone.
        /// </summary>
        private void _WriteNewAddressesToMailMessage(MailAddressCollection mailAddressCollection)
        {
            if (mailAddressCollection == null || mailAddressCollection.Count == 0)
                return;

            // Stays true only while every address seen so far was unchanged; for addresses ASCII,
            // non-ASCII, ASCII the flag goes true, false and then stays false.
            bool isEnglish = true;
            List<MailAddress> localToAddressesList = new List<MailAddress>();
            // get all the addresses from the _Message collection
            foreach (MailAddress mailAddress in mailAddressCollection)
            {
                bool localIsEnglish = false;
                localToAddressesList.Add(_WriteNewAddressToMailMessage(mailAddress, out localIsEnglish));
                if (isEnglish)
                {
                    isEnglish = localIsEnglish;
                }
            }
            // at least one of the addresses was not in English and has been converted -
            // copy all the converted addresses into the mailAddressCollection
            if (!isEnglish)
            {
                // Clearing and re-adding keeps the original order; unchanged addresses are
                // re-added as the same objects.
                mailAddressCollection.Clear();
                foreach (MailAddress localMailAddress in localToAddressesList)
                {
                    mailAddressCollection.Add(localMailAddress);
                }
            }
        }

        /// <summary>
        /// Returns the same object with isASCII true for a null address, a null Address or an
        /// all-ASCII address; otherwise isASCII is false and a new MailAddress is returned.
        /// </summary>
        private MailAddress _WriteNewAddressToMailMessage(MailAddress mailAddress, out bool isASCII)
        {
            isASCII = true;
            if (mailAddress == null || mailAddress.Address == null)
                return mailAddress;

            // An address whose characters are all ASCII is returned as is, with or without an '@'.
            if (CodingHelper.IsAscii(mailAddress.Address) && mailAddress.Address.Contains("@"))
            {
                return mailAddress;
            }
            if (CodingHelper.IsAscii(mailAddress.Address))
            {
                return mailAddress;
            }
            isASCII = false;
            // Only the address text goes through TransliterateFromRussianToEnglish; the display
            // name is passed on unchanged.
            return new MailAddress(Address.SMTPAddressNormalizer.TransliterateFromRussianToEnglish(mailAddress.Address), mailAddress.DisplayName);
        }

        /// <summary>
        /// Forwarded to the inner message; a non-null factory changes how Receive reads the stream
        /// and lets multipart/signed content be parsed into parts.
        /// </summary>
        public ICryptoProviderFactory CryptoProviderFactory
        {
            get { return _Message.CryptoProviderFactory; }

            set { _Message.CryptoProviderFactory = value; }
        }

        public IDecryptionProvider DecryptionProvider
        {
            get { return _Message.DecryptionProvider; }

            set { _Message.DecryptionProvider = value; }
        }

        public IEncryptionProvider EncryptionProvider
        {
            get { return _Message.EncryptionProvider; }

            set { _Message.EncryptionProvider = value; }
        }

        /// <summary>
        /// Parses a message from the reader into this instance, replacing the body state; for
        /// signed or encrypted content it also keeps a raw copy of the whole stream for later
        /// replay by Send.
        /// </summary>
        public void Receive(BaseReader reader)
        {
            // With a crypto provider factory, the signed part's bytes are kept as they came for its decryption provider.
            var encryptedReader = CryptoProviderFactory == null ? null : new MailReaderEncrypted(reader);
            // The wrapping reader is used only when a factory exists; otherwise the caller's
            // reader is passed on directly.
            _Message.Receive(encryptedReader ?? reader);
            // Content is flattened into body, views and attachments before the crypto check, so
            // the header-setting parse of signed or encrypted parts has already run.
            GetContent();

            // CryptoInformation is created only for encrypted or signed content; when it is set,
            // Send writes the raw copy instead of rebuilding the MIME tree.
            if (_Message.Content.IsEncrypted || _Message.Content.IsSigned)
            {
                CryptoInformation = new CryptoInformation
                {
                    Crypted = _Message.Content.IsEncrypted,
                    Signed = _Message.Content.IsSigned,
                };
            }

            if (CryptoInformation != null)
            {
                // The current position is saved and restored around the copy, so the reader is
                // left where parsing ended.
                var currentPosition = reader.OriginalStream.Position;
                if (currentPosition != 0)
                {
                    reader.OriginalStream.Position = 0;
                }

                // The whole original stream, from its start, is copied into a stream the reader
                // creates; this copy is what Send replays and Dispose releases.
                CryptoInformation.OriginalMessage = reader.CreateContentStream();
                StreamCopy.Copy(reader.OriginalStream, CryptoInformation.OriginalMessage);
                reader.OriginalStream.Position = currentPosition;
                if (encryptedReader != null)
                {
                    // The decryption provider receives the parsed content together with the bytes
                    // the wrapping reader kept during parsing.
                    DecryptionProvider = CryptoProviderFactory.CreateDecryptionProvider(_Message.Content, encryptedReader.EncryptedStream);
                }
            }

            // Only a MailReader exposes reader-level errors; other BaseReader types add nothing
            // here.
            var mailReader = reader as MailReader;

            if (mailReader != null)
            {
                // Reader errors are appended after any that GetContent recorded while parsing
                // parts.
                ErrorsList.AddRange(mailReader.ErrorsList.ToArray());
            }
        }

        /// <summary>
        /// Never returns null; the list is created on first access and shared by all parsing steps.
        /// </summary>
        public List<Exception> ErrorsList
        {
            get
            {
                if (_ErrorsList == null)
                {
                    _ErrorsList = new List<Exception>();
                }

                return _ErrorsList;
            }
        }

        /// <summary>
        ///     Method to extract the _Content variables from possibly a multi-part MIME that may have nesting.
        /// </summary>
        private void GetContent()
        {
            // A null _Body means no body part has been chosen yet; _TryParseBody takes a part only
            // while it is null, so the first usable text part wins.
            _IsBodyHtml = false;
            // Goes through the property setter; with a null value the content type's charset is
            // left untouched.
            BodyEncoding = null;
            _Body = null;

            // Single-part content is handled here; anything else is cast to a multipart, and a
            // null result makes _ParseMultiPartMime return without doing anything.
            var standartMime = _Message.Content as MimePart;
            if (standartMime == null)
            {
                _ParseMultiPartMime(_Message.Content as MimeMultiPart);
                return;
            }

            // An S/MIME enveloped single part is not decoded; only the message-class header is
            // set, and the body stays null.
            if (string.Compare(standartMime.ContentType.SubType, "pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(standartMime.ContentType.SubType, "x-pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMimeEncrypted(standartMime);
                return;
            }

            // Any other single part is tried as the body; a non-text single part becomes neither
            // body nor attachment.
            _TryParseBody(standartMime, false);
        }

        /// <summary>
        /// Dispatches on the multipart subtype, case-insensitively; unknown subtypes are handled
        /// like mixed.
        /// </summary>
        private void _ParseMultiPartMime(MimeMultiPart multiPartMime)
        {
            if (multiPartMime == null)
            {
                return;
            }

            var contentType = multiPartMime.ContentType;

            if (string.Compare(contentType.SubType, "mixed", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMultiPartMixed(multiPartMime);
                return;
            }

            if (string.Compare(contentType.SubType, "alternative", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMultiPartAlternative(multiPartMime);
                return;
            }

            if (string.Compare(contentType.SubType, "related", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMultiPartRelated(multiPartMime);
                return;
            }

            if (string.Compare(contentType.SubType, "report", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMultiPartReport(multiPartMime);
                return;
            }

            if (string.Compare(contentType.SubType, "signed", StringComparison.OrdinalIgnoreCase) == 0)
            {
                _ParseMultiPartSigned(multiPartMime);
                return;
            }

            _ParseMultiPartMixed(multiPartMime);
        }

        private void _ParseMultiPartSigned(MimeMultiPart multiPartMime)
        {
            // Marks the message class before deciding whether to parse the children.
            Headers.Set("X-JalmeZo-MessageClass", "IPM.Note.Secure.Sign");
            // Without a crypto provider factory the signed children are not parsed, so body and
            // attachments stay empty and the raw copy made in Receive is the only content.
            if (CryptoProviderFactory != null)
            {
                _ParseMultiPartMixed(multiPartMime);
            }
        }

        private void _ParseMimeEncrypted(MimePart mime)
        {
            // Only the message-class header is set; the encrypted part itself is not parsed here.
            Headers.Set("X-JalmeZo-MessageClass", "IPM.Note.Secure");
        }

        /// <summary>
        /// Set by Receive for signed or encrypted content and cleared by Dispose; while non-null,
        /// Send replays OriginalMessage.
        /// </summary>
        public CryptoInformation CryptoInformation { get; set; }

        /// <summary>
        /// For multipart/report, the first text part becomes the body, delivery-status and
        /// disposition-notification parts fill the matching properties (a later one replaces an
        /// earlier one), other parts become attachments or nested messages, and nested multiparts
        /// are dispatched again.
        /// </summary>
        private void _ParseMultiPartReport(MimeMultiPart multiPartMime)
        {
            foreach (MimeBasePart basePart in multiPartMime.Parts)
            {
                var part = basePart as MimePart;

                if (part != null)
                {
                    if (!_TryParseBody(part, false))
                    {
                        try
                        {
                            if (string.Compare(basePart.ContentType.SubType, "delivery-status", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                DeliveryStatus = new DeliveryStatus(part);
                                continue;
                            }

                            if (string.Compare(basePart.ContentType.SubType, "disposition-notification", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                DispositionNotification = new DispositionNotification(part);
                                continue;
                            }

                            _ParseMimePart(part);
                        }
                        catch (Exception ex)
                        {
                            // A report section that fails to parse is recorded and skipped; the
                            // remaining parts are still processed.
                            ErrorsList.Add(ex);
                        }
                    }
                }
                else
                {
                    _ParseMultiPartMime(basePart as MimeMultiPart);
                }
            }
        }

        /// <summary>
        /// For multipart/related, HTML parts are never taken as the body, so the first non-body
        /// part becomes the root view and later non-body parts become its linked resources; for
        /// text/html, image/png, image/gif the HTML becomes a view with two linked resources.
        /// </summary>
        private void _ParseMultiPartRelated(MimeMultiPart multiPartMime)
        {
            AlternateView alternateView = null;
            foreach (MimeBasePart basePart in multiPartMime.Parts)
            {
                var part = basePart as MimePart;

                if (part != null)
                {
                    if (!_TryParseBody(part, true))
                    {
                        if (alternateView != null)
                        {
                            try
                            {
                                // Linking failures are recorded and the part is skipped without
                                // ending the loop.
                                alternateView.LinkedResources.Add(new LinkedResource(part));
                                continue;
                            }
                            catch (Exception ex)
                            {
                                ErrorsList.Add(ex);
                                continue;
                            }
                        }

                        // With no view yet, the single-part path of _ParseMultiPartAlternative
                        // turns this part into the root view and adds it to AlternateViews.
                        alternateView = _ParseMultiPartAlternative(part);
                    }
                }
                else
                {
                    var multiPart = basePart as MimeMultiPart;
                    if (multiPart != null)
                    {
                        // Only a first nested alternative can supply the view; later multiparts go
                        // through the general subtype dispatch.
                        if (alternateView == null && string.Compare(multiPart.ContentType.SubType, "alternative", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            alternateView = _ParseMultiPartAlternative(multiPart);
                        }
                        else
                        {
                            _ParseMultiPartMime(multiPart);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts either a single part, which becomes a view, or a multipart, whose first non-body
        /// part becomes a view and later non-body parts its linked resources; returns that view or
        /// null.
        /// </summary>
        private AlternateView _ParseMultiPartAlternative(MimeBasePart mimeBasePart)
        {
            AlternateView alternateView = null;

            if (mimeBasePart is MimePart)
            {
                try
                {
                    alternateView = new AlternateView((MimePart)mimeBasePart);
                    AlternateViews.Add(alternateView);
                }
                catch (Exception ex)
                {
                    ErrorsList.Add(ex);
                }

                // Null is returned when building the view threw; the exception is already in
                // ErrorsList.
                return alternateView;
            }

            foreach (MimeBasePart basePart in ((MimeMultiPart)mimeBasePart).Parts)
            {
                var part = basePart as MimePart;

                if (part != null)
                {
                    try
                    {
                        // For text/plain followed by text/html, the plain part becomes _Body and
                        // the HTML part becomes AlternateViews[0].
                        if (!_TryParseBody(part, true))
                        {
                            if (alternateView == null)
                            {
                                alternateView = new AlternateView(part);
                                AlternateViews.Add(alternateView);
                            }
                            else
                            {
                                alternateView.LinkedResources.Add(new LinkedResource(part));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorsList.Add(ex);
                    }
                }
                else
                {
                    // Nested multiparts are dispatched by subtype and are not attached to the view
                    // being built.
                    _ParseMultiPartMime(basePart as MimeMultiPart);
                }
            }

            return alternateView;
        }

        /// <summary>
        /// For multipart/mixed, the first text part not marked as an attachment becomes the body,
        /// HTML included; every other single part goes through _ParseMimePart.
        /// </summary>
        private void _ParseMultiPartMixed(MimeMultiPart multiPartMime)
        {
            foreach (MimeBasePart basePart in multiPartMime.Parts)
            {
                var part = basePart as MimePart;

                if (part != null)
                {
                    if (!_TryParseBody(part, false))
                    {
                        _ParseMimePart(part);
                    }
                }
                else
                {
                    _ParseMultiPartMime(basePart as MimeMultiPart);
                }
            }
        }

        private void _ParseMimePart(MimePart part)
        {
            try
            {
                if (string.Compare(part.ContentType.MediaType, "message", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The nested message's constructor parses the part right away, so nesting is
                    // handled recursively.
                    Messages.Add(new MailMessage(part));
                }
                else
                {
                    Attachment attachment = null;
                    if (string.Compare(part.ContentType.MediaType, "text", StringComparison.OrdinalIgnoreCase) == 0
                        && string.Compare(part.ContentType.SubType, "plain", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Without a name parameter the attachment gets a made-up name from the
                        // hash of the current time, for example plaintext_12345.txt; a negative
                        // hash gives a name such as plaintext_-42.txt.
                        var name = part.ContentType.Name ?? "plaintext_" + DateTime.Now.GetHashCode() + ".txt";
                        var encoding = BodyEncoding;

                        // A charset on the part takes precedence over the body encoding chosen so
                        // far.
                        if (part.ContentType != null && !string.IsNullOrEmpty(part.ContentType.CharSet))
                            encoding = Encoding.GetEncoding(part.ContentType.CharSet);

                        // Disposing the reader also closes the part stream, so the whole text is
                        // read into the string attachment inside the block.
                        using (StreamReader reader = new StreamReader(part.Stream, encoding, false))
                        {
                            attachment = Attachment.CreateAttachmentFromString(reader.ReadToEnd(), name);
                        }
                    }
                    else
                    {
                        attachment = new Attachment(part);
                    }

                    Attachments.Add(attachment);
                }
            }
            catch (Exception ex)
            {
                // The failing part is dropped and its siblings are still parsed.
                ErrorsList.Add(ex);
            }
        }

        /// <summary>
        /// Takes the part as the body and returns true only when no body is chosen yet, the part is
        /// a text media type, it is not marked as an attachment, and it is not HTML while
        /// skipHtmlBody is set; any false result leaves the part to the caller.
        /// </summary>
        private bool _TryParseBody(MimePart mimePart, bool skipHtmlBody)
        {
            if (mimePart == null)
            {
                return false;
            }

            // The first accepted part wins; later text parts become views or attachments.
            if (_Body != null) // don't overwrite _Body
            {
                return false;
            }

            if (mimePart.ContentType.MediaType.ToLower() != "text")
            {
                return false;
            }


            // A text part explicitly marked as an attachment stays an attachment even when no body
            // has been found yet.
            if (mimePart.ContentDisposition != null && !string.IsNullOrEmpty(mimePart.ContentDisposition.DispositionType) && mimePart.ContentDisposition.DispositionType.ToLower() == "attachment")
            {
                return false;
            }

            var isBodyHtml = string.Compare(mimePart.ContentType.SubType, "html", StringComparison.OrdinalIgnoreCase) == 0;

            // Related and alternative parsing pass true so HTML is kept for alternate views
            // instead of the plain body.
            if (isBodyHtml && skipHtmlBody)
            {
                return false;
            }

            _IsBodyHtml = isBodyHtml;

            // Transfer encoding and content type are recorded so that _CreateBodyView can rebuild
            // the body part in the same form when the message is sent again.
            BodyTransferEncoding = mimePart.TransferEncoding;
            BodyContentType = mimePart.ContentType;

            // Since BodyContentType was just set, the BodyEncoding setter also writes this
            // encoding's WebName back into the stored content type's charset.
            BodyEncoding = EncodingHelper.GetEncodingOrDefault(mimePart.ContentType.CharSet);

            // Seekable streams are rewound in case the part was read before; non-seekable ones are
            // read from their current position.
            if (mimePart.Stream.CanSeek)
            {
                mimePart.Stream.Position = 0;
            }

            StreamReader sr = new StreamReader(mimePart.Stream, BodyEncoding, false);
            _Body = sr.ReadToEnd();

            return true;
        }

        /// <summary>
        /// Rebuilds the inner message's content from the current parts; a valid DeliveryStatus is
        /// checked first, so when both report kinds are valid only the delivery status is written.
        /// </summary>
        private void SetContent()
        {
            // The view from a previous SetContent is disposed first, since _CreateContentPart
            // builds a new one.
            if (_BodyView != null)
            {
                _BodyView.Dispose();
                _BodyView = null;
            }

            // Built first because the report wrappers place it as the first child, ahead of the
            // report section.
            var contentPart = _CreateContentPart();

            if (DeliveryStatus != null && DeliveryStatus.IsValid)
            {
                var multipartMime = new MimeMultiPart(MimeMultiPartType.Report);
                multipartMime.Parts.Add(contentPart);

                DeliveryStatus.PrepareForSending();
                multipartMime.Parts.Add(DeliveryStatus.MimePart);

                _Message.Content = multipartMime;
            }
            else if (DispositionNotification != null && DispositionNotification.IsValid)
            {
                var multipartMime = new MimeMultiPart(MimeMultiPartType.Report);
                multipartMime.Parts.Add(contentPart);

                DispositionNotification.PrepareForSending();
                multipartMime.Parts.Add(DispositionNotification.MimePart);

                _Message.Content = multipartMime;
            }
            else
            {
                _Message.Content = contentPart;
            }
        }

        /// <summary>
        /// Chooses the MIME shape: a lone pkcs7-mime attachment; a bare body part; multipart/mixed;
        /// multipart/alternative (each view wrapped in multipart/related when it has linked
        /// resources); alternative inside mixed; and a mixed part wrapped in multipart/signed when
        /// a pkcs7-signature attachment exists.
        /// </summary>
        private MimeBasePart _CreateContentPart()
        {

            // Exactly one attachment of subtype pkcs7-mime is sent as the whole content in base64,
            // with nothing else around it.
            if (Attachments.Count == 1 && string.Compare(Attachments[0].ContentType.SubType, "pkcs7-mime", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return new MimePart(Attachments[0].ContentStream)
                {
                    ContentDisposition = Attachments[0].ContentDisposition,
                    ContentType = Attachments[0].ContentType,
                    TransferEncoding = TransferEncoding.Base64,
                };
            }

            // With only a body, the body part itself is the content; when the body is also empty
            // it falls through and an empty multipart/alternative is returned at the end.
            if (AlternateViews.Count == 0 && Attachments.Count == 0 && Messages.Count == 0)
            {
                _BodyView = _CreateBodyView();
                if (_BodyView != null)
                {
                    return _BodyView.MimePart;
                }
            }

            Attachment signedAttachment = null;
            MimeMultiPart resultPart = null;

            // Only the first pkcs7-signature attachment becomes the signature; because such an
            // attachment makes Attachments non-empty, a signed wrapper always ends up in one of
            // the mixed branches below.
            foreach (var attach in Attachments)
            {
                if (string.Compare(attach.ContentType.SubType, "pkcs7-signature", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    resultPart = new MimeMultiPart(MimeMultiPartType.Signed);
                    signedAttachment = attach;
                    resultPart.ContentType.Parameters.Add("protocol", "application/pkcs7-signature");
                    // The protocol and micalg parameters are fixed values and are not derived from
                    // the signature attachment.
                    resultPart.ContentType.Parameters.Add("micalg", "sha1");
                    break;
                }
            }

            if (AlternateViews.Count == 0)
            {
                if (Attachments.Count > 0 || Messages.Count > 0)
                {
                    // Body first, then attachments and nested messages; signature attachments are
                    // left out here and added after the mixed part inside the signed wrapper.
                    var mixedPart = new MimeMultiPart(MimeMultiPartType.Mixed);
                    _BodyView = _CreateBodyView();
                    if (_BodyView != null)
                    {
                        mixedPart.Parts.Add(_BodyView.MimePart);
                    }

                    _CreateAttachmentContent(mixedPart);
                    if (resultPart != null)
                    {
                        resultPart.Parts.Add(mixedPart);
                        _CreateSignatureAttachmentContent(resultPart, signedAttachment);
                        return resultPart;
                    }

                    return mixedPart;
                }
            }

            MimeMultiPart alternativePart = new MimeMultiPart(MimeMultiPartType.Alternative);

            // The body part, when present, is added before any alternate view.
            _BodyView = _CreateBodyView();
            if (_BodyView != null)
            {
                alternativePart.Parts.Add(_BodyView.MimePart);
            }

            foreach (var view in AlternateViews)
            {
                if (view != null)
                {
                    // Each view is prepared before its MimePart or ContentLocation is read.
                    view.PrepareForSending();
                    if (view.LinkedResources.Count > 0)
                    {
                        MimeMultiPart relatedPart = new MimeMultiPart(MimeMultiPartType.Related);
                        // The related wrapper takes its type parameter from the view's content
                        // type and its content location from the view's part.
                        relatedPart.ContentType.Parameters["type"] = view.ContentType.Type;
                        relatedPart.ContentLocation = view.MimePart.ContentLocation;

                        relatedPart.Parts.Add(view.MimePart);
                        foreach (var lr in view.LinkedResources)
                        {
                            lr.PrepareForSending();
                            relatedPart.Parts.Add(lr.MimePart);
                        }

                        alternativePart.Parts.Add(relatedPart);
                    }
                    else
                    {
                        alternativePart.Parts.Add(view.MimePart);
                    }
                }
            }

            // With attachments or messages present, the alternative part becomes the first child
            // of a mixed part, which may again be wrapped in multipart/signed.
            if (Attachments.Count > 0 || Messages.Count > 0)
            {
                MimeMultiPart mixedPart = new MimeMultiPart(MimeMultiPartType.Mixed);
                mixedPart.Parts.Add(alternativePart);
                _CreateAttachmentContent(mixedPart);
                if (resultPart != null)
                {
                    resultPart.Parts.Add(mixedPart);
                    _CreateSignatureAttachmentContent(resultPart, signedAttachment);
                    return resultPart;
                }

                return mixedPart;
            }

            // With no body and a single view, that view (or its related wrapper) is returned
            // without the alternative layer; one HTML view with no body and no attachments is sent
            // as the HTML part alone.
            if (alternativePart.Parts.Count == 1 && String.IsNullOrEmpty(_Body))
            {
                return alternativePart.Parts[0];
            }

            return alternativePart;
        }

        /// <summary>
        /// Returns null for an empty body; otherwise uses the stored content type when there is
        /// one, and else BodyEncoding with text/html when IsBodyHtml is set, or a null media type
        /// when it is not.
        /// </summary>
        private AlternateView _CreateBodyView()
        {
            if (String.IsNullOrEmpty(_Body))
            {
                return null;
            }

            if (BodyContentType == null)
            {
                return AlternateView.CreateAlternateViewFromString(_Body, BodyEncoding, _IsBodyHtml ? "text/html" : null, BodyTransferEncoding);
            }

            return AlternateView.CreateAlternateViewFromString(_Body, BodyContentType, BodyTransferEncoding);
        }

        /// <summary>
        /// Appends the signature attachment after the signed content; a null attachment adds
        /// nothing.
        /// </summary>
        private void _CreateSignatureAttachmentContent(MimeMultiPart part, Attachment attach)
        {
            if (attach == null)
            {
                return;
            }

            attach.PrepareForSending();
            part.Parts.Add(attach.MimePart);
        }

        /// <summary>
        /// Adds every attachment except pkcs7-signature ones, then every nested message, preparing
        /// each one before its MimePart is read.
        /// </summary>
        private void _CreateAttachmentContent(MimeMultiPart part)
        {
            foreach (var attach in Attachments)
            {
                if (string.Compare(attach.ContentType.SubType, "pkcs7-signature", StringComparison.OrdinalIgnoreCase) != 0 && attach != null)
                {
                    attach.PrepareForSending();
                    part.Parts.Add(attach.MimePart);
                }
            }

            foreach (var message in Messages)
            {
                if (message != null)
                {
                    // Serializes the nested message into its own part's stream before the part is
                    // added.
                    message.PrepareForSending();
                    part.Parts.Add(message.MimePart);
                }
            }
        }

        /// <summary>
        /// The part this message was parsed from, or the one PrepareForSending filled; null for a
        /// top-level message that was never nested or sent as a nested part.
        /// </summary>
        internal MimeBasePart MimePart
        {
            get { return _MimePart; }
        }

        /// <summary>
        /// Serializes this message into a message/rfc822 part so a parent can add it as a child;
        /// because it calls Send, address rewriting and crypto replay apply here too.
        /// </summary>
        private void PrepareForSending()
        {
            if (_MimePart == null)
            {
                _MimePart = new MimePart
                {
                    ContentType = new ContentType("message/rfc822")
                };
            }

            // The part gets a fresh stream with quoted-printable transfer encoding before the
            // message is written into it.
            _MimePart.SetContent(MemoryOrFileTemporaryStorageService.CreateStream(), TransferEncoding.QuotedPrintable);
            Send(new MailWriter(_MimePart.Stream), false);
            // The stream is reset after writing so the parent's writer can read it.
            _MimePart.ResetStream();
        }

        // Body              gets or sets the body of the message
        // Encoding          gets or sets the encoding used for the message body.        
        // Headers           gets all the headers associated with this _Message.
        // IsBodyHtml        gets or sets a value that indicates if the message body is in Html.

        /// <devdoc>
        /// <para>Gets the alternate views associated with this message. </para>
        /// </devdoc>
        public AlternateViewCollection AlternateViews
        {
            // Throws ObjectDisposedException after Dispose; otherwise creates the collection on
            // first access.
            get
            {
                if (_Disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                if (_Views == null)
                {
                    _Views = new AlternateViewCollection();
                }

                return _Views;
            }
        }

        /// <devdoc>
        /// <para>Gets the attachments for this message. </para>
        /// </devdoc>
        public AttachmentCollection Attachments
        {
            // Same disposal check and on-demand creation as AlternateViews.
            get
            {
                if (_Disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                if (_Attachments == null)
                {
                    _Attachments = new AttachmentCollection();
                }

                return _Attachments;
            }
        }

        public MessageCollection Messages
        {
            get
            {
                if (_Disposed)
                {
                    throw new ObjectDisposedException(GetType().FullName);
                }

                if (_Messages == null)
                {
                    _Messages = new MessageCollection();
                }

                return _Messages;
            }
        }

        // Gets the  address blind carbon-copy (BCC) recipients for   this
        // email _Message.
        public MailAddressCollection Bcc
        {
            get
            {
                return _Message.Bcc;
            }
        }

        /// <summary>
        /// The getter never returns null; a message without a body part reads as an empty string.
        /// </summary>
        public string Body
        {
            get
            {
                return _Body ?? string.Empty;
            }

            set
            {
                _Body = value;

                // An encoding is chosen only when none is set yet: "Hello" gives ASCII, and text
                // with any non-ASCII character gives UTF-8; once chosen, it stays for later
                // assignments.
                if (BodyEncoding == null && _Body != null)
                {
                    if (MimeBasePart.IsAscii(_Body, true, true))
                    {
                        BodyEncoding = Encoding.ASCII;
                    }
                    else
                    {
                        BodyEncoding = Encoding.GetEncoding(@"utf-8");
                    }
                }
            }
        }

        /// <summary>
        /// Nullable; when unset, null is passed to the body view's creation.
        /// </summary>
        public TransferEncoding? BodyTransferEncoding { get; set; }

        public IContentType BodyContentType
        {
            get
            {
                return _BodyContentType;
            }

            // Rejects any media type other than text (case-insensitive); a null value clears the
            // content type but leaves _BodyEncoding as it was.
            set
            {
                if (value != null && string.Compare(value.MediaType, "text", true) != 0)
                {
                    throw new ArgumentException("Content type should be a 'text' media type.");
                }

                _BodyContentType = value != null ? value.Clone() : null;
                if (_BodyContentType != null)
                {
                    // A failed charset lookup is swallowed, so the previous encoding stays in
                    // place.
                    try
                    {
                        _BodyEncoding = EncodingHelper.GetEncodingOrDefault(_BodyContentType.CharSet);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public Encoding BodyEncoding
        {
            // While a content type is set, its charset decides the encoding, so a value stored
            // through the setter is replaced on the next read.
            get
            {
                if (BodyContentType != null)
                {
                    _BodyEncoding = EncodingHelper.GetEncodingOrDefault(BodyContentType.CharSet);
                }

                return _BodyEncoding;
            }

            set
            {
                // Setting null while a content type exists has no visible effect, because the
                // getter recomputes the encoding from the charset.
                _BodyEncoding = value;

                if (BodyContentType != null && value != null)
                {
                    // A non-null encoding writes its WebName into the content type's charset,
                    // keeping the two in step.
                    BodyContentType.CharSet = value.WebName;
                }
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets the CC recipientss for this email message.
        /// </para>
        /// </devdoc>
        public MailAddressCollection CC
        {
            get
            {
                return _Message.CC;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets
        /// or sets the from address for
        /// this email message      
        /// .
        /// </para>
        /// </devdoc>
        public MailAddress From
        {
            get
            {
                return _Message.From;
            }
            set
            {
                // From cannot be cleared; null throws, and the value is stored on the inner
                // message.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _Message.From = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets the
        /// headers that are associated with this mail  _Message.
        /// </para>
        /// </devdoc>
        public NameValueCollection Headers
        {
            get
            {
                // The live header collection of the inner message; the signed and encrypted
                // parsing paths write the message-class header into it.
                return _Message.Headers;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets the encoding used to encode the user defined custom headers for
        /// this mail    _Message.
        /// </para>
        /// </devdoc>
        public Encoding HeadersEncoding
        {
            get
            {
                return _Message.HeadersEncoding;
            }
            set
            {
                _Message.HeadersEncoding = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets and sets a value indicating whether the message body is in Html     format.
        /// </para>
        /// </devdoc>
        public bool IsBodyHtml
        {
            get
            {
                // Used only when no BodyContentType is set; otherwise the content type decides how
                // the body part is labelled.
                return _IsBodyHtml;
            }
            set
            {
                _IsBodyHtml = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets
        /// or sets the priority of this
        /// email message.
        /// </para>
        /// </devdoc>
        public MailPriority Priority
        {
            get
            {
                return _Message.Priority;
            }
            set
            {
                _Message.Priority = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets or sets the reply-to address for this email message.
        /// </para>
        /// </devdoc>
        [Obsolete("ReplyTo is obsoleted for this type.  Please use ReplyToList instead which can accept multiple addresses. http://go.microsoft.com/fwlink/?linkid=14202")]
        public MailAddress ReplyTo
        {
            get
            {
                // Forwards to the inner message's single reply-to address; ReplyToList exposes the
                // collection form.
                return _Message.ReplyTo;
            }
            set
            {
                _Message.ReplyTo = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets a
        /// collection of <see cref='MailAddress'/>        
        /// .
        /// </para>
        /// </devdoc>
        public MailAddressCollection ReplyToList
        {
            get
            {
                return _Message.ReplyToList;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets
        /// or sets the sender's address for this email message.
        /// </para>
        /// </devdoc>
        public MailAddress Sender
        {
            get
            {
                return _Message.Sender;
            }
            set
            {
                _Message.Sender = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets or sets
        /// the subject of this email message.
        /// </para>
        /// </devdoc>
        public string Subject
        {
            get
            {
                // Never returns null; a missing subject reads as an empty string.
                return _Message.Subject ?? string.Empty;
            }
            set
            {
                _Message.Subject = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return _Message.Date;
            }
            set
            {
                _Message.Date = value;
            }
        }

        public string InReplyTo
        {
            get
            {
                return _Message.InReplyTo;
            }
            set
            {
                _Message.InReplyTo = value;
            }
        }

        public MailReferenceCollection References
        {
            get
            {
                return _Message.References;
            }
        }

        public string MessageId
        {
            get
            {
                // Also used as the OriginalEnvelopeID of delivery status reports built from this
                // message.
                return _Message.MessageId;
            }
            set
            {
                _Message.MessageId = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets the encoding used to encode the _Message subject.
        /// The
        /// Encoding to use to encode the email subject. Null is returned if there is no encoding.
        /// </para>
        /// </devdoc>
        public Encoding SubjectEncoding
        {
            get
            {
                return _Message.SubjectEncoding;
            }
            set
            {
                _Message.SubjectEncoding = value;
            }
        }

        /// <devdoc>
        /// <para>
        /// Gets the to recipients for this email message.
        /// </para>
        /// </devdoc>
        public MailAddressCollection To
        {
            get
            {
                return _Message.To;
            }
        }

        public MailAddress DispositionNotificationTo
        {
            get
            {
                return _Message.DispositionNotificationTo;
            }
            set
            {
                _Message.DispositionNotificationTo = value;
            }
        }

        /// <summary>
        /// Used as the report recipient when the report factories are given no recipient address.
        /// </summary>
        public MailAddress ReturnReceiptTo
        {
            get
            {
                return _Message.ReturnReceiptTo;
            }
            set
            {
                _Message.ReturnReceiptTo = value;
            }
        }

        /// <summary>
        /// Filled when a report is parsed; when set and valid, SetContent sends the content inside
        /// a multipart/report with this section, unless a valid DeliveryStatus takes precedence.
        /// </summary>
        public DispositionNotification DispositionNotification { get; set; }

        /// <summary>
        /// Filled when a report is parsed or by the report factories; when valid, SetContent wraps
        /// the content in a multipart/report with this section.
        /// </summary>
        public DeliveryStatus DeliveryStatus { get; set; }

        /// <summary>
        /// Writes the message without an envelope; address rewriting and crypto replay apply just
        /// as in Send.
        /// </summary>
        public void SaveTo(Stream stream)
        {
            Send(new MailWriter(stream), false);
        }

        public void FromStream(Stream stream)
        {
            // Parses the stream into this instance, replacing the current body state.
            Receive(new MailReader(stream));
        }

        /// <summary>
        /// Returns null when there are no send results; otherwise the report gets a formatted
        /// subject and carries this message as a nested part unless some result reported a size
        /// limit.
        /// </summary>
        public MailMessage CreateNonDeliveryReport(
            string reportRecipientAddress,
            string fromAddress,
            SendResult[] sendResults,
            string reportingMTA)
        {
            var needToAttachMessage = true;
            var reportMessage = _CreateReportInternal(reportRecipientAddress, fromAddress, sendResults, reportingMTA, out needToAttachMessage);
            if (reportMessage == null)
            {
                return null;
            }

            reportMessage.Subject = string.Format(Resource.SubjectNotDeliveryReport, Subject);

            if (needToAttachMessage)
            {
                // This message itself is added to the report's Messages, so sending the report
                // runs PrepareForSending on it.
                reportMessage.Messages.Add(this);
            }

            return reportMessage;
        }

        /// <summary>
        /// Same flow as the string overload; only the type of the recipient argument differs.
        /// </summary>
        public MailMessage CreateNonDeliveryReport(
            MailAddress reportRecipientAddress,
            string fromAddress,
            SendResult[] sendResults,
            string reportingMTA)
        {
            var needToAttachMessage = true;
            var reportMessage = _CreateReportInternal(reportRecipientAddress, fromAddress, sendResults, reportingMTA, out needToAttachMessage);
            if (reportMessage == null)
            {
                return null;
            }

            reportMessage.Subject = string.Format(Resource.SubjectNotDeliveryReport, Subject);

            if (needToAttachMessage)
            {
                reportMessage.Messages.Add(this);
            }

            return reportMessage;
        }

        /// <summary>
        /// Builds a report message with From set, To from the given address or else
        /// ReturnReceiptTo, and a DeliveryStatus with one final recipient per send result; if
        /// neither address exists, To stays empty.
        /// </summary>
        private MailMessage _CreateReportInternal(
            string reportRecipientAddress,
            string fromAddress,
            SendResult[] sendResults,
            string reportingMTA,
            out bool needToAttachMessage)
        {
            // The flag is set before the early return, so callers see true even when no report is
            // built.
            needToAttachMessage = true;
            if (sendResults == null || sendResults.Length == 0)
            {
                return null;
            }

            var reportMessage = new MailMessage
            {
                From = new MailAddress(fromAddress),
            };

            if (!string.IsNullOrEmpty(reportRecipientAddress))
            {
                reportMessage.To.Add(reportRecipientAddress);
            }
            else if (ReturnReceiptTo != null && !string.IsNullOrEmpty(ReturnReceiptTo.Address))
            {
                reportMessage.To.Add(ReturnReceiptTo);
            }

            var deliveryStatus = new DeliveryStatus
            {
                ReportingMTA = reportingMTA,
                OriginalEnvelopeID = MessageId,
            };

            foreach (var result in sendResults)
            {
                var recipient = new FinalRecipient
                {
                    Address = result.To,
                    Action = result.StatusCode == StatusEnum.TransientFailure ? ActionEnum.Delayed : ActionEnum.Failed,
                    Status = result.StatusCode,
                    DiagnosticCode = result.Message,
                };

                // The check ignores case: a result whose message reads "Message exceeds allowed
                // size limit" clears the flag, and once cleared it stays false for the remaining
                // results.
                if (needToAttachMessage && result.Message.ToLower().Contains("message exceeds allowed size"))
                {
                    needToAttachMessage = false;
                }

                deliveryStatus.FinalRecipients.Add(recipient);
            }

            reportMessage.DeliveryStatus = deliveryStatus;
            return reportMessage;
        }

        /// <summary>
        /// Mirrors the string overload; here a null recipient, rather than an empty string, is what
        /// triggers the ReturnReceiptTo fallback.
        /// </summary>
        private MailMessage _CreateReportInternal(
            MailAddress reportRecipientAddress,
            string fromAddress,
            SendResult[] sendResults,
            string reportingMTA,
            out bool needToAttachMessage)
        {
            needToAttachMessage = true;
            if (sendResults == null || sendResults.Length == 0)
            {
                return null;
            }

            var reportMessage = new MailMessage
            {
                From = new MailAddress(fromAddress),
            };

            if (reportRecipientAddress != null)
            {
                reportMessage.To.Add(reportRecipientAddress);
            }
            else if (ReturnReceiptTo != null && !string.IsNullOrEmpty(ReturnReceiptTo.Address))
            {
                reportMessage.To.Add(ReturnReceiptTo);
            }

            var deliveryStatus = new DeliveryStatus
            {
                ReportingMTA = reportingMTA,
                OriginalEnvelopeID = MessageId,
            };

            foreach (var result in sendResults)
            {
                var recipient = new FinalRecipient
                {
                    Address = result.To,
                    Action = result.StatusCode == StatusEnum.TransientFailure ? ActionEnum.Delayed : ActionEnum.Failed,
                    Status = result.StatusCode,
                    DiagnosticCode = result.Message,
                };

                if (needToAttachMessage && result.Message.ToLower().Contains("message exceeds allowed size"))
                {
                    needToAttachMessage = false;
                }

                deliveryStatus.FinalRecipients.Add(recipient);
            }

            reportMessage.DeliveryStatus = deliveryStatus;
            return reportMessage;
        }

        /// <summary>
        /// Discards the attach flag; used by CreateDeliveryReport, which never attaches the
        /// original message.
        /// </summary>
        private MailMessage _CreateReportInternal(string reportRecipientAddress, string fromAddress, SendResult[] sendResults, string reportingMTA)
        {
            bool needToAttachMesssage;
            return this._CreateReportInternal(reportRecipientAddress, fromAddress, sendResults, reportingMTA, out needToAttachMesssage);
        }

        /// <summary>
        /// Builds the same report as the non-delivery path but with the delivery-report subject and
        /// without this message attached; returns null when there are no send results.
        /// </summary>
        public MailMessage CreateDeliveryReport(
            string reportRecipientAddress,
            string fromAddress,
            SendResult[] sendResults,
            string reportingMTA)
        {
            var reportMessage = _CreateReportInternal(reportRecipientAddress, fromAddress, sendResults, reportingMTA);
            if (reportMessage == null)
            {
                return null;
            }

            reportMessage.Subject = string.Format(Resource.SubjectDeliveryReport, Subject);
            return reportMessage;
        }
    }
}
