/*
 * Converts a stored message object, reached through a loader site, into an
 * ExtendedMailMessageInTransportContext. Load first reads most of the properties it needs in one
 * batch into a per-instance cache. It then reads the message class to tell an ordinary message
 * from one of four report kinds. After that it fills headers, recipients, Sender and From, body
 * views, priority, receipt fields, optional TNEF data and attachments, in a fixed order in which
 * later steps read what earlier ones wrote. Embedded messages are loaded by a new loader over the
 * child object, and report messages get a delivery-status or disposition-notification part plus an
 * HTML body built by ReportHelper with this instance as its site.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
    using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Reports;


    using ApplicationServer.AccessControl.Schema;
    using ApplicationServer.Messaging.Schema;
    using ApplicationServer.ObjectDataManagment.Schema;

    using ApplicationServer.Utilities.Messaging.Contacts;

    using ApplicationServer.Converters;
    using ApplicationServer.Messaging;
    using ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef;
    using ApplicationServer.Messaging.Transport;
    using ApplicationServer.Messaging.TextFormatConversion;

    using ApplicationServer.IO;

    using InternetMail.Mail;
    using InternetMail.Mime;

    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

    using TemplateLibrary;
    using TemplateLibrary.IO;

    using DS;
    using Dravodor.JalmeZo;
    using StreamCopy = TemplateLibrary.StreamCopy;
    using OID = DS.OID;
    using Attachment = ApplicationServer.Messaging.Schema.Attachment;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// Creates <see cref="MailMessage"/> from mail-wrapped object
    /// </summary>
    public class MailMessageLoader : IReportHelperSite
    {
        /// <summary>
        /// Error code that a property read returns instead of a value too large to hand back
        /// inline. Every reader in this class reacts to it by opening the property as a read stream
        /// on the source object.
        /// </summary>
        private const int MAPI_E_TOO_BIG = unchecked((int)0x80040305);

        /// <summary>
        /// Message class of the source object, set by _LoadSourceMessageClass and left null when
        /// the property is absent. MessageType, IsMessage, the TNEF class checks and the IPM.NOTE
        /// checks in _LoadBody all read it.
        /// </summary>
        private string _SourceMessageClass;
        private readonly IMailMessageLoaderSite _MailMessageLoaderSite;
        /// <summary>
        /// Message being built. Load creates it before any _Load method runs, and every _Load
        /// method writes into it, so none of them can run before that point.
        /// </summary>
        private ExtendedMailMessageInTransportContext _DestinationMailMessage;
        /// <summary>
        /// Tags resolved from named properties in Load. While a name does not resolve, the tag
        /// keeps its default with Id 0, which makes _DetectUseTnef skip the matching check.
        /// </summary>
        private TPropertyTag _UseTnefTag;
        private TPropertyTag _PidLidVerbStreamTag;
        /// <summary>
        /// Set by _DetectUseTnef. When true, Load appends a TNEF attachment and _LoadAttachments
        /// skips the object-style attachment methods. It is never cleared, so it carries over if
        /// Load runs again on the same instance.
        /// </summary>
        private bool _UseTnef;

        /// <summary>
        /// Cache keyed with the library's PropertyTag comparer. It also keeps error results, so a
        /// property that is absent is requested only once.
        /// </summary>
        private readonly Dictionary<TPropertyTag, ObjectProperty> _CachedProperties =
            new Dictionary<TPropertyTag, ObjectProperty>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// The site supplies the source object and the session; nothing is read until Load runs.
        /// </summary>
        public MailMessageLoader(IMailMessageLoaderSite mailMessageLoaderSite)
        {
            _MailMessageLoaderSite = mailMessageLoaderSite;
        }

        /// <summary>
        /// Fetches many tags in one call and stores each result under the tag at the same index, so
        /// the values must come back in request order.
        /// </summary>
        private void CacheProperties(params TPropertyTag[] tags)
        {
            ObjectProperty[] propertyValues = _MailMessageLoaderSite.MailObject.GetProperties(tags);
            for (int i = 0; i < propertyValues.Length; ++i)
            {
                _CachedProperties[tags[i]] = propertyValues[i];
            }
        }

        /// <summary>
        /// Returns the cached result if there is one; otherwise reads with the no-throw call,
        /// caches whatever comes back (an error value included) and returns it. Callers tell a real
        /// value from an error by Value.Discriminator or PropertyTag.Type.
        /// </summary>
        public ObjectProperty GetProperty(TPropertyTag tag)
        {
            ObjectProperty result;

            if (_CachedProperties.TryGetValue(tag, out result))
            {
                return result;
            }
            result = _MailMessageLoaderSite.MailObject.GetPropertyNoThrow(tag);
            _CachedProperties[tag] = result;

            return result;
        }

        /// <summary>
        /// Copies the subject when it is a string, and the client submit time as Date, converting
        /// it from a FILETIME as UTC. A property that is absent or of another type leaves its field
        /// untouched.
        /// </summary>
        private void _LoadSubject()
        {
            ObjectProperty property = GetProperty(Message.PR_SUBJECT);

            if (property.Value.Discriminator == PropertyType.PT_STRING)
            {
                _DestinationMailMessage.Subject = property.Value.GetstrVal();
            }

            property = GetProperty(Message.PR_CLIENT_SUBMIT_TIME);

            if (property.Value.Discriminator == PropertyType.PT_SYSTIME)
            {
                _DestinationMailMessage.Date = DateTime.FromFileTimeUtc(property.Value.GettVal());
            }
        }

        /// <summary>
        /// Turns the stored HTML, compressed RTF and plain body into alternate views or into the
        /// Body string. Example: HTML present, RTF absent and body bytes present give an HTML view
        /// plus a plain view from the body, and Body stays unset. When RTF converts, the plain view
        /// comes from it and the body bytes go into Body instead.
        /// </summary>
        private void _LoadBody()
        {
            // Must run first, because it may set BodyEncoding from the code page, and that
            // encoding then becomes the preferred one for every text view below.
            _LoadBodyCodePage();

            // UTF-8 is the fallback. Writing it back to BodyEncoding keeps the message encoding
            // equal to the one used to decode the body.
            Encoding preferredEncoding = Encoding.UTF8;

            if (_DestinationMailMessage.BodyEncoding != null)
            {
                preferredEncoding = _DestinationMailMessage.BodyEncoding;
            }
            else
            {
                _DestinationMailMessage.BodyEncoding = preferredEncoding;
            }

            ObjectProperty property = GetProperty(Message.PR_RTF_IN_SYNC);
            bool rtfInSync = false;

            // The tag type is compared, not the discriminator, so an error result leaves rtfInSync
            // false and the HTML branch runs.
            if (property.PropertyTag.Type == Message.PR_RTF_IN_SYNC.Type)
            {
                rtfInSync = property.Value.GetbVal();
            }

            // These two flags drive the last step: whether any view exists yet, and whether plain
            // text has already come from RTF.
            bool htmlOrRtfAsAlternateView = false;
            bool htmlOrRtfAsPlainPresented = false;

            if (!rtfInSync)
            {
                ObjectProperty htmlProperty = GetProperty(Message.PR_HTML);

                // Small HTML arrives as bytes and is copied into temporary storage. HTML too big
                // for an inline read is opened as a stream instead.
                if (htmlProperty.Value.Discriminator == Message.PR_HTML.Type)
                {
                    _CreateAltenateView(MemoryOrFileTemporaryStorageService.CreateStream(
                        htmlProperty.Value.GetbinVal()),
                                        "text/html",
                                        _DestinationMailMessage.BodyEncoding);
                    htmlOrRtfAsAlternateView = true;
                }
                else if (htmlProperty.Value.Discriminator == PropertyType.PT_ERROR &&
                         htmlProperty.Value.GetlErr() == MAPI_E_TOO_BIG)
                {
                    Stream htmlStream =
                        _MailMessageLoaderSite.MailObject.OpenProperty(Message.PR_HTML, DS.IObject_package.PropertyAccessMode.eRead).WrapStream();
                    _CreateAltenateView(htmlStream, "text/html",
                                        _DestinationMailMessage.BodyEncoding);
                    htmlOrRtfAsAlternateView = true;
                }
            }

            // try convert perform RTF->TEXT
            ObjectProperty rtfProperty = GetProperty(Message.PR_RTF_COMPRESSED);

            // In-memory RTF path. Any exception in the conversion or in the checks below is
            // swallowed, so views added before the failure stay and later steps are skipped.
            if (rtfProperty.Value.Discriminator == Message.PR_RTF_COMPRESSED.Type)
            {
                byte[] rtfFormattedBytes = rtfProperty.Value.GetbinVal();

                try
                {
                    TemporaryStorageService rtfFormattedStream = MemoryOrFileTemporaryStorageService.CreateStream(
                        rtfFormattedBytes);

                    // The converter is disposed after use. Its output goes into a fresh temporary
                    // stream that is rewound before it becomes the plain-text view.
                    using (ITextFormatConverter converter =
                        _MailMessageLoaderSite.Session.MessagingManager.TextFormatConversionService.CreateTextFormatConverter
                        ("RTF", "Plain"))
                    {
                        TemporaryStorageService plainStream = MemoryOrFileTemporaryStorageService.CreateStream();

                        converter.Convert(rtfFormattedStream, plainStream);
                        plainStream.Position = 0;
                        _CreateAltenateView(
                            plainStream, "text/plain", preferredEncoding);
                        htmlOrRtfAsAlternateView = true;
                        htmlOrRtfAsPlainPresented = true;
                    }

                    // check whether it realy in rtf or not:
                    string test = Encoding.ASCII.GetString(rtfFormattedBytes, 0, Math.Min(rtfFormattedBytes.Length, 256));
                    // The first 256 bytes at most are read as ASCII. Unless both "rtf" and
                    // "fromtext" appear there, the RTF is also kept as a text/richtext view and,
                    // for classes containing IPM.NOTE in any letter case, as a Message.rtf
                    // attachment.
                    if (!test.Contains("rtf") || !test.Contains("fromtext"))
                    {
                        if (_SourceMessageClass.ToUpper().Contains("IPM.NOTE"))
                        {
                            // The converter has already read the source stream, so it is rewound
                            // and copied. The attachment gets its own copy, and the original
                            // stream goes to the richtext view.
                            rtfFormattedStream.Position = 0;
                            TemporaryStorageService rtfCopy = MemoryOrFileTemporaryStorageService.CreateStream();
                            StreamCopy.Copy(rtfFormattedStream, rtfCopy);
                            rtfCopy.Position = 0;
                            _CreateAttachment(rtfCopy, "Message.rtf");
                        }

                        rtfFormattedStream.Position = 0;
                        _CreateAltenateView(rtfFormattedStream, "text/richtext", preferredEncoding);
                    }
                }
                catch
                {
                    // do not care
                }
            }
            else if (rtfProperty.Value.Discriminator == PropertyType.PT_ERROR &&
                     rtfProperty.Value.GetlErr() == MAPI_E_TOO_BIG)
            {
                // RTF too big for an inline read is taken straight from the object stream, with
                // the same conversion and checks as the in-memory path.
                Stream rtfStream =
                    _MailMessageLoaderSite.MailObject.OpenProperty(Message.PR_RTF_COMPRESSED, DS.IObject_package.PropertyAccessMode.eRead).WrapStream();

                try
                {
                    using (ITextFormatConverter converter =
                        _MailMessageLoaderSite.Session.MessagingManager.TextFormatConversionService.CreateTextFormatConverter
                        ("RTF", "Plain"))
                    {
                        // As in the in-memory path, plainStream is rewound before it is handed to
                        // the view.
                        TemporaryStorageService plainStream = TemporaryStorageService.CreateStream();

                        converter.Convert(rtfStream, plainStream);
                        plainStream.Position = 0;
                        _CreateAltenateView(plainStream, "text/plain",
                                            preferredEncoding);
                        htmlOrRtfAsPlainPresented = true;
                        htmlOrRtfAsAlternateView = true;
                    }

                    // check whether it realy in rtf or not:
                    byte[] firstBytes = new byte[256];
                    // The stream is rewound and up to 256 bytes are read for the same text test; a
                    // shorter stream leaves the rest of the buffer zero.
                    rtfStream.Position = 0;
                    rtfStream.Read(firstBytes, 0, firstBytes.Length);
                    string test = Encoding.ASCII.GetString(firstBytes, 0, Math.Min(firstBytes.Length, 256));
                    if (!test.Contains("rtf") || !test.Contains("fromtext"))
                    {
                        if (_SourceMessageClass.ToUpper().Contains("IPM.NOTE"))
                        {
                            rtfStream.Position = 0;
                            TemporaryStorageService rtfCopy = MemoryOrFileTemporaryStorageService.CreateStream();
                            StreamCopy.Copy(rtfStream, rtfCopy);
                            rtfCopy.Position = 0;
                            _CreateAttachment(rtfCopy, "Message.rtf");
                        }

                        rtfStream.Position = 0;
                        _CreateAltenateView(rtfStream, "text/richtext", preferredEncoding);
                    }
                    else
                    {
                        // When the RTF is not kept as a view, nothing else holds this stream, so
                        // it is disposed here.
                        rtfStream.Dispose();
                    }
                }
                catch
                {
                    // do not care
                }
            }

            // PR_BODY is used only as bytes (PT_BINARY) or, when too big, as a stream; any other
            // result adds nothing.
            ObjectProperty bodyProperty = GetProperty(Message.PR_BODY);

            if (bodyProperty.Value.Discriminator == PropertyType.PT_BINARY)
            {
                // there is body data.
                byte[] bodyData = bodyProperty.Value.GetbinVal();

                // A view from HTML or RTF exists but none of them gave plain text, so the body
                // becomes the plain view, and the method returns without setting Body.
                if (htmlOrRtfAsAlternateView && !htmlOrRtfAsPlainPresented)
                {
                    TemporaryStorageService plainStream = MemoryOrFileTemporaryStorageService.CreateStream(
                        bodyData);
                    _CreateAltenateView(plainStream, "text/plain", preferredEncoding);
                    return;
                }

                // Otherwise the bytes are decoded with the preferred encoding into Body.
                _DestinationMailMessage.Body = preferredEncoding.GetStringWithoutPreamble(bodyData);
            }
            else if (bodyProperty.Value.Discriminator == PropertyType.PT_ERROR &&
                     bodyProperty.Value.GetlErr() == MAPI_E_TOO_BIG)
            {
                Stream streamBodyData =
                    _MailMessageLoaderSite.MailObject.OpenProperty(Message.PR_BODY, DS.IObject_package.PropertyAccessMode.eRead).WrapStream();
                // A body too big for an inline read always becomes a plain view, whatever views
                // already exist.
                _CreateAltenateView(streamBodyData, "text/plain", preferredEncoding);
            }
        }

        /// <summary>
        /// Adds the stream as a by-value attachment with the given file name; the callers do not
        /// use that stream again. The "cid" parameter is added only if the new attachment reports a
        /// content id.
        /// </summary>
        private void _CreateAttachment(Stream stream, string fileName)
        {
            var dravodorAttach = new ExtendedAttachment(stream, fileName)
            {
                AttachmentType = JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue
            };
            if (dravodorAttach.AttachContentId != null)
            {
                dravodorAttach.ContentDisposition.Parameters.Add("cid", dravodorAttach.AttachContentId);
            }
            _DestinationMailMessage.Attachments.Add(dravodorAttach);
        }

        /// <summary>
        /// Adds a view of the given MIME type whose charset is the encoding's web name, for example
        /// "utf-8" for UTF-8, or empty when encoding is null.
        /// </summary>
        private void _CreateAltenateView(Stream optimizedStream, string contentType, Encoding encoding)
        {
            var alternateView = new AlternateView(optimizedStream, new ContentType(contentType))
            {
                ContentType = {CharSet = encoding == null ? string.Empty : encoding.WebName}
            };
            _DestinationMailMessage.AlternateViews.Add(alternateView);
        }

        /// <summary>
        /// These static readers return the typed value only for the matching property type, and
        /// null for any other type or an error result.
        /// </summary>
        private static string _TryGetStringFromObjectProperty(ObjectProperty p)
        {
            if (p.Value.Discriminator == PropertyType.PT_STRING)
            {
                return p.Value.GetstrVal();
            }
            return null;
        }

        /// <summary>
        /// The tag-based readers go through the cache and turn any exception from the read into
        /// null or false, so callers never see a throw.
        /// </summary>
        private string _TryGetString(TPropertyTag tag)
        {
            try
            {
                return _TryGetStringFromObjectProperty(GetProperty(tag));
            }
            catch
            {
                return null;
            }
        }


        private static OID? _TryGetOidFromObjectProperty(ObjectProperty p)
        {
            if (p.Value.Discriminator == PropertyType.PT_OBJECT)
            {
                return p.Value.GetoidVal();
            }
            return null;
        }

        private OID? _TryGetOid(TPropertyTag tag)
        {
            try
            {
                return _TryGetOidFromObjectProperty(GetProperty(tag));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// True only for a boolean property whose value is true; an absent value, an error or any
        /// other type gives false.
        /// </summary>
        private static bool _TryGetBoolFromObjectProperty(ObjectProperty p)
        {
            return (p.Value.Discriminator == PropertyType.PT_BOOLEAN && p.Value.GetbVal());
        }

        private bool _TryGetBool(TPropertyTag tag)
        {
            try
            {
                return _TryGetBoolFromObjectProperty(GetProperty(tag));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// When the stored address or address type is missing, falls back to the user object
        /// referenced by actorOIDTag. The login becomes the address, with type "JALMEZO" and the
        /// display name, or empty if there is none. Returns null when neither source gives an
        /// address.
        /// </summary>
        private MailAddress _TryReadAddress(TPropertyTag nameTag, TPropertyTag addressTag, TPropertyTag addressTypeTag,
                                            TPropertyTag actorOIDTag)
        {
            // The stored address goes through the site's PreProccessMailAddress before it is
            // tested for emptiness.
            string address = _MailMessageLoaderSite.PreProccessMailAddress(_TryGetString(addressTag));
            string addressType = _TryGetString(addressTypeTag);
            string displayName = _TryGetString(nameTag);

            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(addressType))
            {
                // The fallback needs an object reference in the actor OID property; without one,
                // null is returned even when a display name exists.
                OID? userOID = _TryGetOid(actorOIDTag);

                if (!userOID.HasValue)
                {
                    return null;
                }

                ObjectProperty[] values =
                    _MailMessageLoaderSite.Session.ObjectDataManager.GetProperties(
                        userOID.Value,
                        new[]
                        {
                            ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName
                        });

                if (values[0].Value.Discriminator != PropertyType.PT_STRING)
                {
                    return null;
                }

                return new ExtendedMailAddress(
                    values[0].Value.GetstrVal(),
                    "JALMEZO",
                    (values[1].Value.Discriminator == PropertyType.PT_STRING) ? values[1].Value.GetstrVal() : string.Empty);
            }

            // With both address and type present, the stored display name is used as it is,
            // possibly null.
            return new ExtendedMailAddress(address, addressType, displayName);
        }

        /// <summary>
        /// Sorts recipient rows into Bcc, CC and To, and records each as a
        /// RecipientAddressDescription. Columns follow _LoadRecipients: address, address type,
        /// display name, recipient type, object OID. A row is skipped when RecipientFilter excludes
        /// it, when its address is empty after PreProccessMailAddress, or when its recipient type
        /// is not a long or not one of the four handled values.
        /// </summary>
        void _CollectAddresses(IEnumerable<ObjectProperty[]> rows)
        {
            List<RecipientAddressDescription> recipients = null;

            foreach (ObjectProperty[] props in rows)
            {
                // With a filter set, only rows whose OID appears in it pass; a null filter lets
                // every row through.
                if (RecipientFilter != null &&
                    Array.IndexOf(RecipientFilter, props[4].Value.GetoidVal()) == -1)
                {
                    continue;
                }

                string address = _MailMessageLoaderSite.PreProccessMailAddress(_TryGetStringFromObjectProperty(props[0]));

                if (string.IsNullOrEmpty(address))
                {
                    continue;
                }

                var mailAddress = new ExtendedMailAddress(
                        address,
                        _TryGetStringFromObjectProperty(props[1]),
                        _TryGetStringFromObjectProperty(props[2]));

                if (props[3].Value.Discriminator != PropertyType.PT_LONG)
                {
                    continue;
                }

                // objectOID stays Unspecified when the OID column is not an object reference.
                OID objectOID = ApplicationServer.Converters.OID.Unspecified;

                if (props[4].Value.Discriminator == PropertyType.PT_OBJECT)
                {
                    objectOID = props[4].Value.GetoidVal();
                }

                // To and Resource rows both go into To, and only Bcc and CC set RecipientType on
                // the address object. Resource rows stop after being added to To and never reach
                // Recipients.
                RecipientType type = (RecipientType)props[3].Value.GetlVal();
                switch (type)
                {
                    case RecipientType.Bcc:
                        mailAddress.RecipientType = RecipientType.Bcc;
                        _DestinationMailMessage.Bcc.Add(mailAddress);
                        break;
                    case RecipientType.CC:
                        mailAddress.RecipientType = RecipientType.CC;
                        _DestinationMailMessage.CC.Add(mailAddress);
                        break;
                    case RecipientType.To:
                    case RecipientType.Resource:
                        _DestinationMailMessage.To.Add(mailAddress);
                        break;
                    default:
                        continue;
                }

                if (type == RecipientType.Resource)
                {
                    // ignore it
                    continue;
                }


                // A display name that is empty after trimming single quotes is stored as empty;
                // otherwise the untrimmed name is kept. So "''" gives "", and "'Ann'" stays
                // "'Ann'".
                var recipient = new RecipientAddressDescription
                    {
                        Address = mailAddress.Address,
                        Type = mailAddress.AddressType,
                        Name = string.IsNullOrEmpty(mailAddress.DisplayName.Trim('\''))
                            ? string.Empty
                            : mailAddress.DisplayName,
                        ObjectOID = objectOID,
                        RecipientType = type
                    };

                // If _LoadTransportedAddresses did not fill Recipients, descriptions are gathered
                // and assigned once after the loop. If it did, nothing is added; each entry whose
                // address matches case-insensitively is replaced. Example: transported "a@x" and
                // then a CC row for "A@X" replace that entry with one of type CC that carries the
                // row's OID, while a row for "b@y" changes nothing there.
                if (_DestinationMailMessage.Recipients == null)
                {
                    if (recipients == null)
                    {
                        recipients = new List<RecipientAddressDescription>();
                    }
                    recipients.Add(recipient);
                }
                else
                {
                    for (int i = 0; i < _DestinationMailMessage.Recipients.Length; ++i)
                    {
                        if (string.Compare(_DestinationMailMessage.Recipients[i].Address, mailAddress.Address,
                                           StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            _DestinationMailMessage.Recipients[i] = recipient;
                        }
                    }
                }
            }

            if (recipients != null && _DestinationMailMessage.Recipients == null)
            {
                _DestinationMailMessage.Recipients = recipients.ToArray();
            }
        }

        /// <summary>
        /// Gets or set filter for recipients to load.
        /// </summary>
        public OID[] RecipientFilter { get; set; }

        /// <summary>
        /// Reads the recipient child objects named by the multi-valued object property and passes
        /// their rows to _CollectAddresses; the column order here fixes the props indexes used
        /// there. Without a recipient table nothing is added.
        /// </summary>
        private void _LoadRecipients()
        {
            TPropertyTag[] recipientRowColumnsBasic =
                {
                    Address.PR_EMAIL_ADDRESS,
                    Address.PR_ADDR_TYPE,
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    Recipient.PR_RECIPIENT_TYPE,
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID
                };

            ObjectProperty recipientTableProp = GetProperty(Message.PR_MESSAGE_RECIPIENTS);

            if (recipientTableProp.Value.Discriminator != PropertyType.PT_MV_OBJECT)
            {
                return;
            }

            ObjectProperty[][] recipientRows =
                _MailMessageLoaderSite.MailObject.GetChildObjectProperties(recipientTableProp.Value.GetMVoidVal(), recipientRowColumnsBasic);

            _CollectAddresses(recipientRows);
        }

        /// <summary>
        /// Delivery and non-delivery reports take their recipients from report fields; read reports
        /// and ordinary messages use the recipient table.
        /// </summary>
        private void _LoadRecipientsFromMessageProperties()
        {
            switch (MessageType)
            {
                case JalmeZo.Messaging.MailMessageAdapting.MessageType.DeliveryReport:
                case JalmeZo.Messaging.MailMessageAdapting.MessageType.NonDeliveryReport:
                    _LoadDeliveryReportRecipients();
                    break;
                default:
                    _LoadRecipients();
                    break;
            }
        }

        /// <summary>
        /// Sets Sender from the sender properties and From from the sent-representing properties,
        /// each inside its own try, so a failure affects only that field. From falls back to Sender
        /// when it is absent or carries no address, type or name. When From is a real address and
        /// Sender is absent, not an ExtendedMailAddress or not equal to it, the sent-representing
        /// details are loaded as well.
        /// </summary>
        private void _LoadFromAndSenderAddresses()
        {
            // load save representing
            try
            {
                _DestinationMailMessage.Sender = _TryReadAddress(
                    Message.PR_SENDER_NAME,
                    Message.PR_SENDER_EMAIL_ADDRESS,
                    Message.PR_SENDER_ADDRTYPE,
                    Message.PR_SENDER_OID);
            }
            catch
            {
                _DestinationMailMessage.Sender = null;
            }

            // load displayed from address.
            try
            {
                MailAddress from = _TryReadAddress(
                    Message.PR_SENT_REPRESENTING_NAME,
                    Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
                    Message.PR_SENT_REPRESENTING_ADDRTYPE,
                    Message.PR_SENT_REPRESENTING_OID);

                // in Exchange Server we can see something like:
                // SENDER_NAME = <display name>
                // SENDER_EMAIL = /o=<organization>/ou=<administrative group>/cn=RECIPIENTS/cn=<display name>
                // SENDER_TYPE = EX
                // SENT_REPRESENTING_NAME = <display name>
                // SENT_REPRESENTING_ADDRESS = <smtp address>
                // SENT_REPRESENTING_ADDRTYPE = SMTP

                // so, This mean that message is from that user through Exchange Server.

                if (from != null)
                {
                    _DestinationMailMessage.From = from;
                }
            }
            catch
            {
            }

            if (_DestinationMailMessage.From != null)
            {
                var from = _DestinationMailMessage.From as ExtendedMailAddress;

                if (from == null ||
                    (string.IsNullOrEmpty(from.Address)
                     && string.IsNullOrEmpty(from.AddressType)
                     && string.IsNullOrEmpty(from.DisplayName)))
                {
                    _DestinationMailMessage.From = _DestinationMailMessage.Sender;
                }
                else
                {
                    // Starts true when there is no Sender; the comparisons below can only turn it
                    // true, never back to false.
                    bool couldBeNotEqual = _DestinationMailMessage.From != null &&
                                           _DestinationMailMessage.Sender == null;
                    var senderDecoded = _DestinationMailMessage.Sender as ExtendedMailAddress;
                    var fromDecoded = _DestinationMailMessage.From as ExtendedMailAddress;

                    if (senderDecoded == null && fromDecoded == null)
                    {
                        if (_DestinationMailMessage.From != null && _DestinationMailMessage.Sender != null)
                        {
                            if (!string.IsNullOrEmpty(_DestinationMailMessage.From.Address) &&
                                !string.IsNullOrEmpty(_DestinationMailMessage.Sender.Address))
                            {
                                if (string.Compare(_DestinationMailMessage.Sender.Address,
                                                   _DestinationMailMessage.From.Address,
                                                   StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    couldBeNotEqual = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_DestinationMailMessage.From != null)
                        {
                            // Sender counts as different when it is not an ExtendedMailAddress or
                            // when ExtendedMailAddress.Equals reports a difference from From.
                            if (senderDecoded == null || !senderDecoded.Equals(fromDecoded))
                            {
                                couldBeNotEqual = true;
                            }
                        }
                    }
                    if (couldBeNotEqual)
                    {
                        // Passes the From address read above, which at this point is a non-null
                        // ExtendedMailAddress.
                        _LoadSentRepresentingProps(from);
                    }
                }
            }
            else if (_DestinationMailMessage.Sender != null)
            {
                // With no sent-representing address, Sender is shown as From too.
                _DestinationMailMessage.From = _DestinationMailMessage.Sender;
            }
        }

        /// <summary>
        /// Handles delivery and non-delivery reports. It creates DeliveryStatus with the envelope
        /// id from the report tag, turns each recipient row into a FinalRecipient, then adds the
        /// received-representing address to To and Recipients. Columns are reason code, report text
        /// and address, matching the indexes in _CollectFinalRecipients. DeliveryStatus is set even
        /// when there is no recipient table, and the method then returns before the To step.
        /// </summary>
        void _LoadDeliveryReportRecipients()
        {
            TPropertyTag[] recipientRowColumnsBasic =
                {
                    Recipient.PR_NDR_REASON_CODE,
                    Recipient.PR_REPORT_TEXT,
                    Address.PR_EMAIL_ADDRESS
                };

            _DestinationMailMessage.DeliveryStatus = new DeliveryStatus
                {
                    ReportingMTA = "BrimeTro",
                    OriginalEnvelopeID = _GetSourceObjectReportTag()
                };

            ObjectProperty recipientTableProp = GetProperty(Message.PR_MESSAGE_RECIPIENTS);

            if (recipientTableProp.Value.Discriminator != PropertyType.PT_MV_OBJECT)
            {
                return;
            }

            ObjectProperty[][] recipientRows =
                _MailMessageLoaderSite.MailObject.GetChildObjectProperties(recipientTableProp.Value.GetMVoidVal(), recipientRowColumnsBasic);

            _CollectFinalRecipients(recipientRows);

            ObjectProperty[] values =
                new[]
                {
                    GetProperty(Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS),
                    GetProperty(Message.PR_RCVD_REPRESENTING_NAME),
                    GetProperty(Message.PR_RCVD_REPRESENTING_ADDRTYPE)
                };

            string reciever = _TryGetStringFromObjectProperty(values[0]);

            if (!string.IsNullOrEmpty(reciever))
            {
                // add recipients in To
                var to = new ExtendedMailAddress(reciever, _TryGetStringFromObjectProperty(values[2]),
                                                 _TryGetStringFromObjectProperty(values[1]));
                _DestinationMailMessage.To.Add(to);
                var recipient = new RecipientAddressDescription
                    {
                        Address = to.Address,
                        Type = to.AddressType,
                        Name = string.IsNullOrEmpty(to.DisplayName.Trim('\''))
                            ? string.Empty
                            : to.DisplayName,
                        RecipientType = RecipientType.To
                    };

                // Same merge rule as _CollectAddresses: entries whose address matches
                // case-insensitively are replaced, and an existing array with no match stays
                // unchanged. With no array yet, this recipient becomes the only entry.
                if (_DestinationMailMessage.Recipients != null)
                {
                    for (int i = 0; i < _DestinationMailMessage.Recipients.Length; ++i)
                    {
                        if (string.Compare(_DestinationMailMessage.Recipients[i].Address, to.Address,
                                           StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            _DestinationMailMessage.Recipients[i] = recipient;
                        }
                    }
                }
                else
                {
                    _DestinationMailMessage.Recipients = new[] { recipient };
                }
            }
        }

        /// <summary>
        /// Delivery reports default to Delivered and RecipientDelivered, and non-delivery reports
        /// to Failed and RecipientFailed. Each row gives one FinalRecipient, in row order.
        /// </summary>
        void _CollectFinalRecipients(ObjectProperty[][] rows)
        {
            var defaultStatus = MessageType == JalmeZo.Messaging.MailMessageAdapting.MessageType.DeliveryReport
                                    ? StatusEnum.RecipientDelivered
                                    : StatusEnum.RecipientFailed;

            foreach (ObjectProperty[] props in rows)
            {
                var finalRecipient = new FinalRecipient
                    {
                        Action = MessageType == JalmeZo.Messaging.MailMessageAdapting.MessageType.DeliveryReport ? ActionEnum.Delivered : ActionEnum.Failed,
                        Status = defaultStatus
                    };

                if (props[2].Value.Discriminator == PropertyType.PT_STRING)
                {
                    finalRecipient.Address = props[2].Value.GetstrVal();
                }
                // The report text is stored as bytes and read back through StreamReader, which
                // decodes UTF-8 unless a byte-order mark selects another encoding.
                if (props[1].Value.Discriminator == PropertyType.PT_BINARY)
                {
                    using (var ms = new MemoryStream(props[1].Value.GetbinVal()))
                    using (var sr = new StreamReader(ms))
                    {
                        finalRecipient.DiagnosticCode = sr.ReadToEnd();
                    }
                }

                try
                {
                    // The reason code's integer is used unchanged as the StatusEnum value; any
                    // other property type keeps the default status.
                    if (props[0].Value.Discriminator == PropertyType.PT_LONG)
                    {
                        finalRecipient.Status = (StatusEnum)props[0].Value.GetlVal();
                    }
                    else
                    {
                        finalRecipient.Status = defaultStatus;
                    }
                }
                catch (InvalidCastException)
                {
                    finalRecipient.Status = defaultStatus;
                    //Could not cast value somehow from meta data to StatusEnum
                }

                _DestinationMailMessage.DeliveryStatus.FinalRecipients.Add(finalRecipient);
            }
        }

        /// <summary>
        /// Stores the sent-representing address and looks for the user behind it, in order: the
        /// sent-representing OID itself when it is a user; otherwise each non-empty address of that
        /// contact object; otherwise the address (or the display name when the address is empty)
        /// looked up as an address. The first user found becomes SentRepresentingUserOID, which is
        /// null when none is found.
        /// </summary>
        private void _LoadSentRepresentingProps(ExtendedMailAddress ema)
        {
            _DestinationMailMessage.SentRepresentingAddress = new AddressDescription2(ema.Address, ema.AddressType,
                                                                                      ema.DisplayName);

            OID? userOID;

            OID? fromOID = _TryGetOid(Message.PR_SENT_REPRESENTING_OID);

            if (fromOID.HasValue)
            {
                _DestinationMailMessage.SentRepresentingAddress.ObjectOID = fromOID.Value;
            }

            // at first - try to find object
            userOID = null;
            // match is the trimmed address, or the trimmed display name when the address is empty
            // or only whitespace.
            string match = ema.Address;

            if (!string.IsNullOrEmpty(match))
            {
                match = match.Trim();
            }

            if (string.IsNullOrEmpty(match) && !string.IsNullOrEmpty(ema.DisplayName))
            {
                match = ema.DisplayName;
            }

            if (!string.IsNullOrEmpty(match))
            {
                match = match.Trim();
            }

            if (fromOID.HasValue)
            {
                OID fromOIDNotNullable = fromOID.Value;
                // An OID in the user category is taken directly, without any address lookup.
                if (_MailMessageLoaderSite.Session.ObjectDataManager.CategoriesManager
                    .IsObjectBelongsToCategory(fromOIDNotNullable, ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID, true))
                {
                    userOID = fromOIDNotNullable;
                }
                else
                {
                    var helper =
                    new ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper(_MailMessageLoaderSite.Session);
                    helper.Load(new[] { fromOIDNotNullable });
                    // The callback stores each lookup result and returns true for as long as no
                    // user has been found.
                    helper.EnumerateNotEmptyAddresses(0, delegate (AddressDescription ad)
                    {
                        userOID = _GetUserAddressDescriptions(ad.Address);
                        return (userOID == null);
                    });
                }
            }

            // Reached only when no user has been found yet; a display name used as match goes to
            // the address lookup unchanged.
            if (!string.IsNullOrEmpty(match) && userOID == null)
            {
                userOID = _GetUserAddressDescriptions(match);
            }
            _DestinationMailMessage.SentRepresentingUserOID = userOID;
        }

        /// <summary>
        /// Looks up users by address and prefers one that the session may act for. That set holds
        /// the users the current user can act as, plus ActAsUserOID and ActingUserOID. The first
        /// contact in the set wins, otherwise the first contact returned. Example: contacts [U1,
        /// U2] with U2 in the set give U2, and with neither in it give U1. An empty address or no
        /// match gives null.
        /// </summary>
        public OID? _GetUserAddressDescriptions(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return null;
            }

            var addressDescription = new AddressDescription
            {
                Address = address
            };

            OID[] contacts =
                _MailMessageLoaderSite.Session.MessagingManager.FindUsersByAddress(addressDescription);
            if (contacts == null || contacts.Length == 0)
            {
                return null;
            }

            // Only the dictionary's keys matter; it serves as a set of allowed users, and the
            // values are always null.
            var fastCheck = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            OID[] usersCurrentUserCanActAs =
                _MailMessageLoaderSite.Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();
            if (usersCurrentUserCanActAs != null && usersCurrentUserCanActAs.Length != 0)
            {
                fastCheck.FillDictionary(usersCurrentUserCanActAs);
            }

            if (!fastCheck.ContainsKey(_MailMessageLoaderSite.Session.AccessControlManager.RoleManager
                .ActAsUserOID))
            {
                fastCheck.Add(
                    _MailMessageLoaderSite.Session.AccessControlManager.RoleManager.ActAsUserOID, null);
            }
            // ActingUserOID is added only when it is not already a key and differs from
            // ActAsUserOID, so Add never meets a duplicate key.
            if (!fastCheck.ContainsKey(_MailMessageLoaderSite.Session.AccessControlManager.RoleManager.ActingUserOID) &&
                !_MailMessageLoaderSite.Session.AccessControlManager.RoleManager.ActAsUserOID.IsEquals(
                    _MailMessageLoaderSite.Session.AccessControlManager.RoleManager.ActingUserOID))
            {
                fastCheck.Add(
                    _MailMessageLoaderSite.Session.AccessControlManager.RoleManager.ActingUserOID,
                    null);
            }

            OID? userOID;

            userOID = null;
            for (int i = 0; i < contacts.Length; ++i)
            {
                if (fastCheck.ContainsKey(contacts[i]))
                {
                    userOID = contacts[i];
                    break;
                }
            }

            if (!userOID.HasValue)
            {
                userOID = contacts[0];
            }
            return userOID;
        }

        /// <summary>
        /// Reads one row per attachment child object. Each row becomes an ExtendedAttachment, a
        /// linked resource of the HTML view, the signed original message, or a nested message
        /// loaded by another loader. props indexes follow attachmentsRowColumns: 0 OID, 1 long file
        /// name, 2 MIME tag, 3 method, 4 content id, 5 flags, 6 hidden, 7 rendering position, 8
        /// file name, 9 display name, 10 modification time.
        /// </summary>
        private void _LoadAttachments(ExtendedMailMessageFutures loadWithFutures)
        {
            ObjectProperty attachmentsTableProp = GetProperty(Message.PR_MESSAGE_ATTACHMENTS);

            var attachmentsRowColumns = new[]
                {
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                    Attachment.PR_ATTACH_LONG_FILENAME,
                    Attachment.PR_ATTACH_MIME_TAG,
                    Attachment.PR_ATTACH_METHOD,
                    Attachment.PR_ATTACH_CONTENT_ID,
                    Attachment.PR_ATTACH_FLAGS,
                    Attachment.PR_ATTACH_HIDDEN,
                    Attachment.PR_RENDERING_POSITION,
                    Attachment.PR_ATTACH_FILENAME,
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
                };

            // With no attachment table, or an empty one, the method returns before any child rows
            // are read.
            if (attachmentsTableProp.Value.Discriminator != PropertyType.PT_MV_OBJECT ||
                attachmentsTableProp.Value.GetMVoidVal().Length == 0)
            {
                return;
            }

            ObjectProperty[][] attachmentRows =
                _MailMessageLoaderSite.MailObject.GetChildObjectProperties(attachmentsTableProp.Value.GetMVoidVal(),
                                                           attachmentsRowColumns);

            foreach (ObjectProperty[] props in attachmentRows)
            {
                OID ownerObjectOID = props[0].Value.GetoidVal();

                // The name comes from the long file name, then the short file name, then the
                // display name; the first non-empty one wins.
                string dispayName = _TryGetStringFromObjectProperty(props[1]);
                if (string.IsNullOrEmpty(dispayName))
                {
                    dispayName = _TryGetStringFromObjectProperty(props[8]);
                }

                if (string.IsNullOrEmpty(dispayName))
                {
                    dispayName = _TryGetStringFromObjectProperty(props[9]);
                }

                // Rows without a numeric attach method are skipped entirely, before the object is
                // opened.
                if (props[3].Value.Discriminator != PropertyType.PT_LONG)
                {
                    continue;
                }

                var attachMethod = (AttachMethod)props[3].Value.GetlVal();

                // Removes every character that is invalid in a file name, so on Windows "a:b?.txt"
                // becomes "ab.txt". A null name gives an empty builder, so dispayName is never
                // null after this.
                var invalids = Path.GetInvalidFileNameChars();
                var res = new StringBuilder(dispayName);
                for (int i = 0; i < invalids.Length; ++i)
                {
                    res.Replace(invalids[i].ToString(CultureInfo.InvariantCulture), string.Empty);
                }
                dispayName = res.ToString();

                string contentType = _TryGetStringFromObjectProperty(props[2]);
                string attachCid = _TryGetStringFromObjectProperty(props[4]);

                // The attachment counts as inline only when the flags value is exactly 1; any
                // other value, such as 5, leaves it not inline.
                bool attachFlags = false;
                if (props[5].Value.Discriminator == PropertyType.PT_LONG)
                {
                    attachFlags = props[5].Value.GetlVal() == 1;
                }

                // Hidden requires the column to come back with the hidden tag's type, not as an
                // error, and with the value true.
                bool isHidden = (props[6].PropertyTag.Type == Attachment.PR_ATTACH_HIDDEN.Type &&
                                 props[6].Value.Discriminator != PropertyType.PT_ERROR &&
                                 props[6].Value.GetbVal());


                // MinValue means no time; only a different value is later copied to the
                // attachment.
                DateTime lastModifiedTime = DateTime.MinValue;

                if (props[10].PropertyTag.IsEquals( ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime))
                {
                    lastModifiedTime = DateTime.FromFileTime(props[10].Value.GettVal())
                                           .ToLocalTime();
                }

                // The finally below destroys this object for every row that reaches the try,
                // including rows left through continue.
                IObject attachmentObject =
                    _MailMessageLoaderSite.MailObject.OpenObject(Message.PR_MESSAGE_ATTACHMENTS, ownerObjectOID);

                // A name containing "original.eml" marks the message as signed, with that
                // attachment's data stream as the original message, and the method returns at
                // once.
                if (dispayName.Contains("original.eml"))
                {
                    _DestinationMailMessage.CryptoInformation = new CryptoInformation
                        {
                            Signed = true,
                            OriginalMessage =
                                attachmentObject.OpenProperty(Attachment.PR_ATTACH_DATA_BIN, DS.IObject_package.PropertyAccessMode.eRead).WrapStream()
                        };
                    return;
                }

                try
                {
                    switch (attachMethod)
                    {
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue:
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.EmbededMessageInAMessage:
                            {
                                // A bare "image" MIME tag, in any letter case, gets "/png"
                                // appended; an empty tag leaves only the name on the content type.
                                var pureTorsoContentType = new ContentType { Name = dispayName };
                                if (!string.IsNullOrEmpty(contentType))
                                {
                                    if (contentType.ToLower().Equals("image"))
                                    {
                                        contentType += "/png";
                                    }
                                    pureTorsoContentType.Type = contentType;
                                }


                                ExtendedAttachment dravodorAttach;

                                ObjectProperty dataProp = attachmentObject.GetPropertyNoThrow(Attachment.PR_ATTACH_DATA_BIN);

                                // The data is used inline as bytes, as a stream when too big, or
                                // as an empty stream for any other result, so a broken attachment
                                // still appears.
                                if (dataProp.Value.Discriminator == Attachment.PR_ATTACH_DATA_BIN.Type)
                                {
                                    dravodorAttach = new ExtendedAttachment(
                                        MemoryOrFileTemporaryStorageService.CreateStream(dataProp.Value.GetbinVal())
                                            .WrapStream(), pureTorsoContentType);
                                }
                                else if (dataProp.Value.Discriminator == PropertyType.PT_ERROR &&
                                    dataProp.Value.GetlErr() == MAPI_E_TOO_BIG)
                                {
                                    
                                        dravodorAttach = new ExtendedAttachment(
                                           attachmentObject.OpenProperty(Attachment.PR_ATTACH_DATA_BIN, DS.IObject_package.PropertyAccessMode.eRead).WrapStream(), pureTorsoContentType); // It can be very big attach file so we need to use filestream
                                }
                                else
                                {
                                    dravodorAttach = new ExtendedAttachment(MemoryOrFileTemporaryStorageService.CreateStream(new byte[0]).WrapStream(),
                                                                    pureTorsoContentType); // attach is maybe broken
                                }

                                if (lastModifiedTime != DateTime.MinValue)
                                {
                                    dravodorAttach.LastModificationTime = lastModifiedTime;
                                }


                                // The rendering position is kept both on the attachment and as an
                                // "rpos" disposition parameter.
                                if (props[7].PropertyTag.Type == Attachment.PR_RENDERING_POSITION.Type &&
                                    props[7].Value.Discriminator != PropertyType.PT_ERROR)
                                {
                                    dravodorAttach.RenderingPosition = props[7].Value.GetlVal();
                                    dravodorAttach.ContentDisposition.Parameters.Add("rpos",
                                                                                 dravodorAttach.RenderingPosition.ToString());
                                }

                                dravodorAttach.Hidden = isHidden;


                                // The attach method and content id are stored on the attachment,
                                // and the "cid" parameter is added only for a non-null id.
                                dravodorAttach.AttachmentType = attachMethod;
                                dravodorAttach.AttachContentId = attachCid;
                                if (dravodorAttach.AttachContentId != null)
                                {
                                    dravodorAttach.ContentDisposition.Parameters.Add("cid", dravodorAttach.AttachContentId);
                                }
                                dravodorAttach.ContentDisposition.Inline = attachFlags;

                                // An attachment with a content id moves into the HTML view when
                                // there is one. The view receives a copy, so the attachment itself
                                // is disposed and not added.
                                if (!string.IsNullOrEmpty(attachCid) && _AddLinkedToBodyAttach(dravodorAttach))
                                {
                                    dravodorAttach.Dispose();
                                    continue;
                                }
                                _DestinationMailMessage.Attachments.Add(dravodorAttach);
                            }

                            break;
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.EmbeddedMessage:
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.OLE:
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.StorageItem:
                        case JalmeZo.Messaging.MailMessageAdapting.AttachMethod.StreamedObjectInADocument:
                            // With TNEF on, these object attachments are not converted here.
                            // Attach methods not listed in any case add nothing.
                            if (_UseTnef)
                            {
                                continue;
                            }


                            // Uses the throwing GetProperty. Only an object reference can be
                            // opened; any other value skips the row.
                            ObjectProperty dataObjProp = attachmentObject.GetProperty(Attachment.PR_ATTACH_DATA_OBJ);

                            if (dataObjProp.Value.Discriminator != PropertyType.PT_OBJECT)
                            {
                                continue;
                            }

                            IObject workingObject = attachmentObject.OpenObject(Attachment.PR_ATTACH_DATA_OBJ,
                                                                                dataObjProp.Value.GetoidVal());

                            // The embedded object is loaded by a new loader with its own cache and
                            // the same futures, the result is added to Messages, and the opened
                            // object is destroyed afterwards.
                            var loader = new MailMessageLoader(
                                new DefaultMailMessageLoaderSite(workingObject,
                                                                    _MailMessageLoaderSite.Session));
                            _DestinationMailMessage.Messages.Add(loader.Load(loadWithFutures));

                            workingObject.Destroy();
                            break;
                    }
                }
                finally
                {
                    attachmentObject.Destroy();
                }
            }
        }

        /// <summary>
        /// Copies the attachment's content from position 0 into a new temporary stream and adds it,
        /// with the same content type and content id, as a linked resource of the first text/html
        /// view. Returns false when there are no views or none of them is HTML; the attachment is
        /// then untouched apart from its stream position.
        /// </summary>
        private bool _AddLinkedToBodyAttach(ExtendedAttachment attachment)
        {
            if (_DestinationMailMessage.AlternateViews == null)
            {
                return false;
            }
            foreach (AlternateView av in _DestinationMailMessage.AlternateViews)
            {
                if (string.Compare(av.ContentType.Type, "text/html", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A separate copy is needed because the caller disposes the attachment as soon
                    // as this returns true.
                    var tempStream = new StreamTemporary();
                    attachment.ContentStream.Position = 0;
                    ApplicationServer.Converters.StreamCopy.Perform(
                        attachment.ContentStream, tempStream,
                        32768);
                    tempStream.Position = 0;
                    Stream cloneStream = tempStream;
                    var res = new LinkedResource(cloneStream, attachment.ContentType);
                    res.ContentId = attachment.AttachContentId;

                    av.LinkedResources.Add(res);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps importance 0 to Low, 2 to High and any other number to Normal; without an
        /// importance property, Priority stays untouched. Sensitivity, when it is a number, is
        /// copied as decimal text into the FD_Sensitivity header. Each step has its own catch, so a
        /// failure in one does not stop the other.
        /// </summary>
        private void _LoadPriority()
        {
            try
            {
                ObjectProperty impProp = GetProperty(Message.PR_IMPORTANCE);


                if (impProp.Value.Discriminator == Message.PR_IMPORTANCE.Type)
                {
                    int importance = impProp.Value.GetlVal();
                    switch (importance)
                    {
                        case 0:
                            _DestinationMailMessage.Priority = MailPriority.Low;
                            break;
                        case 2:
                            _DestinationMailMessage.Priority = MailPriority.High;
                            break;
                        default:
                            _DestinationMailMessage.Priority = MailPriority.Normal;
                            break;
                    }
                }
            }
            catch
            {
            }
            try
            {
                ObjectProperty imSens = GetProperty(Message.PR_SENSITIVITY);

                if (imSens.Value.Discriminator == Message.PR_SENSITIVITY.Type)
                {
                    _DestinationMailMessage.Headers["FD_Sensitivity"] = imSens.Value.GetlVal().ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds and returns the whole message. The cache, _UseTnef and the resolved tags stay on
        /// the instance, so a second call reuses them. loadWithFutures decides whether embedded
        /// messages force TNEF, and it is passed on to nested loaders.
        /// </summary>
        public MailMessage Load(ExtendedMailMessageFutures loadWithFutures)
        {
            // Tags read in one batch before any _Load method runs; tags not listed here are still
            // read later, one at a time, through GetProperty.
            var cachedPropertyRequest = new List<TPropertyTag>(new[]
                {
                    Message.PR_SUBJECT,
                    Message.PR_MESSAGE_RECIPIENTS,
                    Message.PR_MESSAGE_ATTACHMENTS,
                    Message.PR_MESSAGE_CLASS,
                    Message.PR_INTERNET_CPID,

                    Attachment.PR_ATTACH_MIME_TAG,
                    Attachment.PR_ATTACH_CONTENT_ID,


                    Message.PR_SENDER_NAME,
                    Message.PR_SENDER_EMAIL_ADDRESS,
                    Message.PR_SENDER_ADDRTYPE,
                    Message.PR_SENDER_OID,

                    Message.PR_SENT_REPRESENTING_NAME,
                    Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
                    Message.PR_SENT_REPRESENTING_ADDRTYPE,

                    Message.PR_IMPORTANCE,
                    Message.PR_READ_RECEIPT_REQUESTED,
                    Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED,
                    Message.PR_RTF_IN_SYNC,
                    Report.Attributes.PR_REPORT_TAG.Tag,

                    Message.PR_HTML,
                    Message.PR_RTF_COMPRESSED,
                    Message.PR_BODY,
                    Message.PR_SENT_REPRESENTING_OID,

                    OutboundMessage.PR_DELETE_AFTER_SUBMIT,
                    OutboundMessage.PR_IPM_SENTMAIL_OID,
                    OutboundMessage.SendAccountUidTag,
                    Message.PR_CLIENT_SUBMIT_TIME,
                    Message.TransportedAdresses,
                    Message.TransportedAdressTypes,
                    InboundMessage.PR_INTERNET_HEADERS,
                    Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag,
                    Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag,
                    Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag,
                    Report.Attributes.PR_ORIGINAL_SUBJECT.Tag,
                    Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag,
                    Report.Attributes.PR_REPORT_TIME.Tag,
                    PropertyTag.FromString("0xA0000102"),
                    Message.InReplyTo,
                    Message.References,

                    Message.PR_SENSITIVITY
                });


            // Resolves the two named properties to ids. An id of 0 means the name is unknown, and
            // that tag is then neither cached nor checked.
            TPropertyTag[] tags =
                _MailMessageLoaderSite.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
                    GetIDsFromNamesFlags.MAPI_NONE,
                    new[]
                        {
                            Message.NamedProperties.UseTnef.MAPIName,
                            Message.NamedProperties.PidLidVerbStream.MAPIName
                        });

            if (tags != null && tags.Length != 0)
            {
                if (tags[0].Id != 0)
                {
                    _UseTnefTag = new TPropertyTag(Message.NamedProperties.UseTnef.Type, tags[0].Id);
                    cachedPropertyRequest.Add(_UseTnefTag);
                }

                if (tags[1].Id != 0)
                {
                    _PidLidVerbStreamTag = new TPropertyTag(Message.NamedProperties.PidLidVerbStream.Type,
                                                                   tags[1].Id);
                    cachedPropertyRequest.Add(_PidLidVerbStreamTag);
                }
            }

            // Fills the cache with a single GetProperties call.
            CacheProperties(cachedPropertyRequest.ToArray());

            _DestinationMailMessage = new ExtendedMailMessageInTransportContext();

            // Must come before every step below that reads MessageType, IsMessage or the message
            // class.
            _LoadSourceMessageClass();

            _LoadHeaders();
            // Transported addresses fill Recipients before the recipient rows are read, so those
            // rows then only update matching entries.
            _LoadTransportedAddresses();
            _LoadRecipientsFromMessageProperties();
            // From and Sender must be set before _LoadReportingProperties and _SetReport, which
            // read them.
            _LoadFromAndSenderAddresses();

            if (IsMessage)
            {
                // TNEF is decided before attachments, since _LoadAttachments skips object
                // attachments while it is on. Headers ran earlier, so receipt addresses from
                // headers take precedence over the flags read in _LoadReportingProperties.
                _DetectUseTnef(loadWithFutures);
                _LoadSubject();
                _LoadBody();
                _LoadPriority();
                _LoadReportingProperties();
                _LoadOriginalMessageReferences();

                if (_UseTnef)
                {
                    _LoadTnef();
                }
            }
            else
            {
                // Reports get only the subject and code page here; their body is built at the end
                // by _CreateReportBodyIfReport.
                _LoadSubject();
                _LoadBodyCodePage();
                _SetReport();
            }

            // Runs after the body so that linked resources can find the HTML view.
            _LoadAttachments(loadWithFutures);

            if (!string.IsNullOrEmpty(_SourceMessageClass))
            {
                // Keeps the source message class as a header on the result.
                _DestinationMailMessage.Headers["X-JalmeZo-MessageClass"] = _SourceMessageClass;
            }

            _LoadTransportedProps();
            _CreateReportBodyIfReport();

            return _DestinationMailMessage;
        }

        /// <summary>
        /// Each non-empty binary in References is read as ASCII and appended in order, and
        /// In-Reply-To is copied when it is a string. Failures are swallowed at every level.
        /// </summary>
        private void _LoadOriginalMessageReferences()
        {
            try
            {
                ObjectProperty r = GetProperty(Message.References);

                if (r.Value.Discriminator == PropertyType.PT_MV_BINARY)
                {
                    byte[][] refs = r.Value.GetMVbinVal();

                    foreach (byte[] rf in refs)
                    {
                        if (rf != null && rf.Length != 0)
                        {
                            try
                            {
                                string msgId = Encoding.ASCII.GetString(rf);
                                _DestinationMailMessage.References.Add(msgId);
                                
                            }
                            catch
                            {
                                // something wrong in this message id. never mind.
                            }
                        }
                    }
                }
            }
            catch
            {
                // do not care.
            }

            try
            {
                ObjectProperty inReply = GetProperty(Message.InReplyTo);

                if (inReply.Value.Discriminator == PropertyType.PT_STRING)
                {
                    _DestinationMailMessage.InReplyTo = inReply.Value.GetstrVal();
                }
            }
            catch
            {
                // do not care
            }
        }

        /// <summary>
        /// Every report type gets an HTML body. Read and non-read reports reuse a binary PR_HTML as
        /// UTF-8 text when present; all other cases, and those without PR_HTML, build the body
        /// through ReportHelper with this instance as its site.
        /// </summary>
        private void _CreateReportBodyIfReport()
        {
            JalmeZo.Messaging.MailMessageAdapting.MessageType type = MessageType;

            if (type == JalmeZo.Messaging.MailMessageAdapting.MessageType.Message)
            {
                return;
            }
            // hey, we have to format report body
            _DestinationMailMessage.IsBodyHtml = true;

            ObjectProperty prop = GetProperty(Message.PR_HTML);

            bool isN = type == JalmeZo.Messaging.MailMessageAdapting.MessageType.ReadReport ||
                       type == JalmeZo.Messaging.MailMessageAdapting.MessageType.NonReadReport;


            if (prop.Value.Discriminator == PropertyType.PT_BINARY && isN)
            {
                // already formatted body
                _DestinationMailMessage.Body = Encoding.UTF8.GetString(prop.Value.GetbinVal());
            }
            else
            {
                _DestinationMailMessage.Body = ReportHelper.BuildHtmlBodyForReport(this);
            }
        }

        #region Read headers

        /// <summary>
        /// Returns the property's bytes as a memory stream, the object stream when the value is too
        /// big, or null for anything else.
        /// </summary>
        private Stream _GetHeadersStream(TPropertyTag attributeTag)
        {
            Stream headersStream = null;
            ObjectProperty headersProp = GetProperty(attributeTag);


            if (headersProp.Value.Discriminator == PropertyType.PT_BINARY)
            {
                headersStream = new MemoryStream(headersProp.Value.GetbinVal());
            }
            else if (headersProp.Value.Discriminator == PropertyType.PT_ERROR &&
                     headersProp.Value.GetlErr() == MAPI_E_TOO_BIG)
            {
                headersStream = _MailMessageLoaderSite.MailObject.OpenProperty(attributeTag, DS.IObject_package.PropertyAccessMode.eRead).WrapStream();
            }
            return headersStream;
        }

        /// <summary>
        /// The report headers property is kept whole, as ASCII text, in one header. The internet
        /// headers are parsed and copied by name, except Content-Type and
        /// Content-Transfer-Encoding. For ordinary messages the two receipt headers are also turned
        /// into addresses. The headers stream is disposed even when parsing throws, and the
        /// exception still leaves Load.
        /// </summary>
        private void _LoadHeaders()
        {
            // Tag parsed from its string form, the same one Load adds to the cache batch.
            Stream reportsStream = _GetHeadersStream(PropertyTag.FromString("0xA0000102"));

            if (reportsStream != null)
            {
                var sr = new StreamReader(reportsStream, Encoding.ASCII);
                var txt = sr.ReadToEnd();

                _DestinationMailMessage.Headers["JalmeZo-Fpk-Report-Headers"] = txt;
            }

            Stream headersStream = _GetHeadersStream(InboundMessage.PR_INTERNET_HEADERS);

            if (headersStream == null)
            {
                return;
            }

            try
            {
                var mailReader = new MailReader(headersStream);

                var hc = new InternetMail.Mime.HeaderCollection();
                mailReader.ReadHeaders(hc, false);

                foreach (string headerName in hc.AllKeys)
                {
                    if (string.Compare(headerName, "Content-Type", StringComparison.OrdinalIgnoreCase) != 0 &&
                        string.Compare(headerName, "Content-Transfer-Encoding", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        _DestinationMailMessage.Headers[headerName] = hc[headerName];
                        // MessageType is already known here because _LoadSourceMessageClass runs
                        // before _LoadHeaders.
                        if (MessageType == JalmeZo.Messaging.MailMessageAdapting.MessageType.Message)
                        {
                            if (string.Compare(headerName, "Disposition-Notification-To", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _DestinationMailMessage.DispositionNotificationTo =
                                    new MailAddress(hc[headerName]);
                            }

                            if (string.Compare(headerName, "Return-Receipt-To", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _DestinationMailMessage.ReturnReceiptTo = new MailAddress(hc[headerName]);
                            }
                        }
                    }
                }
            }
            finally
            {
                headersStream.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Pairs two parallel multi-valued strings into Recipients, each with no name and an empty
        /// OID; for example, ["a@x","b@y"] with ["SMTP","SMTP"] gives two entries. If either
        /// property is absent nothing changes, and unequal counts throw an ArgumentException out of
        /// Load.
        /// </summary>
        private void _LoadTransportedAddresses()
        {
            string[] addressTypes;
            ObjectProperty addrTypesProp = GetProperty(Message.TransportedAdressTypes);


            if (addrTypesProp.Value.Discriminator == PropertyType.PT_MV_STRING)
            {
                addressTypes = addrTypesProp.Value.GetMVstrVal();
            }
            else
            {
                return;
            }

            string[] addresses;
            ObjectProperty addressesProp = GetProperty(Message.TransportedAdresses);


            if (addressesProp.Value.Discriminator == PropertyType.PT_MV_STRING)
            {
                addresses = addressesProp.Value.GetMVstrVal();
            }
            else
            {
                return;
            }

            if (addresses.Length != addressTypes.Length)
            {
                throw new ArgumentException(
                    string.Format(
                        "Count of address from property '{0}' myst be equal to count of address types from property '{1}'",
                        Message.TransportedAdresses.ToStringRepresentation(),
                        Message.TransportedAdressTypes.ToStringRepresentation()));
            }

            var result = new List<RecipientAddressDescription>();

            for (int i = 0; i < addresses.Length; ++i)
            {
                result.Add(new RecipientAddressDescription(addresses[i], addressTypes[i], null, ApplicationServer.Converters.OID.Empty));
            }

            _DestinationMailMessage.Recipients = result.ToArray();
        }

        /// <summary>
        /// Only classes that start with "REPORT." can be reports; the ending then picks the kind,
        /// ignoring case. "REPORT.IPM.Note.NDR" gives NonDeliveryReport and "REPORT.IPM.Note.IPNRN"
        /// gives ReadReport. Any other class, or none, is an ordinary message. The value is
        /// recomputed on every read.
        /// </summary>
        private JalmeZo.Messaging.MailMessageAdapting.MessageType MessageType
        {
            get
            {
                if (!string.IsNullOrEmpty(_SourceMessageClass) &&
                    _SourceMessageClass.StartsWith("REPORT.", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (_SourceMessageClass.EndsWith(".IPNRN", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return JalmeZo.Messaging.MailMessageAdapting.MessageType.ReadReport;
                    }
                    if (_SourceMessageClass.EndsWith(".DR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return JalmeZo.Messaging.MailMessageAdapting.MessageType.DeliveryReport;
                    }
                    if (_SourceMessageClass.EndsWith(".NDR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return JalmeZo.Messaging.MailMessageAdapting.MessageType.NonDeliveryReport;
                    }
                    if (_SourceMessageClass.EndsWith(".IPNNRN", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return JalmeZo.Messaging.MailMessageAdapting.MessageType.NonReadReport;
                    }
                }
                return JalmeZo.Messaging.MailMessageAdapting.MessageType.Message;
            }
        }

        /// <summary>
        /// Read reports become Displayed dispositions and non-read reports Deleted ones, both
        /// automatic. The final recipient is From's address or "unknown", and the original message
        /// id comes from the report tag. Delivery reports get nothing here; their DeliveryStatus is
        /// set in _LoadDeliveryReportRecipients.
        /// </summary>
        private void _SetReport()
        {
            JalmeZo.Messaging.MailMessageAdapting.MessageType type = MessageType;

            if (type == JalmeZo.Messaging.MailMessageAdapting.MessageType.NonReadReport || type == JalmeZo.Messaging.MailMessageAdapting.MessageType.ReadReport)
            {
                var disposition = new Disposition
                    {
                        ActionMode = ActionModeEnum.Automatic,
                        SendingMode = ActionModeEnum.Automatic,
                        DispositionType = type == JalmeZo.Messaging.MailMessageAdapting.MessageType.ReadReport ? DispositionTypeEnum.Displayed : DispositionTypeEnum.Deleted,
                    };

                _DestinationMailMessage.DispositionNotification = new DispositionNotification
                    {
                        FinalRecipient = (_DestinationMailMessage.From == null) ? "unknown" : _DestinationMailMessage.From.Address,
                        OriginalMessageID = _GetSourceObjectReportTag(),
                        ReportingUA = "BrimeTro",
                        Disposition = disposition
                    };
            }
        }

        /// <summary>
        /// These transport fields are null or false when their property is absent or cannot be
        /// read.
        /// </summary>
        private void _LoadTransportedProps()
        {
            _DestinationMailMessage.IpmSentSentMailOID = _TryGetOid(OutboundMessage.PR_IPM_SENTMAIL_OID);
            _DestinationMailMessage.DeleteAfterSubmit = _TryGetBool(OutboundMessage.PR_DELETE_AFTER_SUBMIT);
            _DestinationMailMessage.SentThroughAccountOID = _TryGetOid(OutboundMessage.SendAccountUidTag);
        }

        private bool IsMessage
        {
            get { return MessageType == JalmeZo.Messaging.MailMessageAdapting.MessageType.Message; }
        }

        private void _LoadSourceMessageClass()
        {
            // if message class is matching to "REPORT.*" then this is report.
            ObjectProperty impProp = GetProperty(Message.PR_MESSAGE_CLASS);

            // The tag type is compared, so an error result leaves _SourceMessageClass null.
            if (impProp.PropertyTag.Type == Message.PR_MESSAGE_CLASS.Type)
            {
                _SourceMessageClass = impProp.Value.GetstrVal();
            }
        }

        /// <summary>
        /// Turns TNEF on for the first of these that holds: the UseTnef flag is true; an attachment
        /// is an embedded message and LoadEmbeddedsAsEml is not requested; the class starts with
        /// one of the listed IPM prefixes; or the verb stream property is present. If UseTnef did
        /// not resolve to an id, the method returns at once and none of the checks run.
        /// </summary>
        private void _DetectUseTnef(ExtendedMailMessageFutures loadWithFutures)
        {
            if (_UseTnefTag.Id == 0)
            {
                return;
            }

            ObjectProperty useTnefProp = GetProperty(_UseTnefTag);

            // GetbVal is called only after the tag type has matched.
            if (useTnefProp.PropertyTag.Type == Message.NamedProperties.UseTnef.Type &&
                useTnefProp.Value.GetbVal())
            {
                _UseTnef = true;
            }

            // if we have any embedded message attachment, then we have to use TNEF
            if (!_UseTnef)
            {
                ObjectProperty attachMethodsProp = GetProperty(Message.PR_MESSAGE_ATTACHMENTS);

                var attachMethodColumns = new[] { Attachment.PR_ATTACH_METHOD };


                if (attachMethodsProp.Value.Discriminator == PropertyType.PT_MV_OBJECT)
                {
                    ObjectProperty[][] attachmentRows =
                        _MailMessageLoaderSite.MailObject.GetChildObjectProperties(attachMethodsProp.Value.GetMVoidVal(),
                                                                   attachMethodColumns);

                    foreach (ObjectProperty[] props in attachmentRows)
                    {
                        if (props != null && props[0].PropertyTag.Type == Attachment.PR_ATTACH_METHOD.Type)
                        {
                            switch (props[0].Value.GetlVal())
                            {
                                case (int)AttachMethod.EmbeddedMessage:
                                    // Example: with LoadEmbeddedsAsEml set, embedded messages do
                                    // not force TNEF, and _LoadAttachments loads them as nested
                                    // messages instead.
                                    if ((loadWithFutures & ExtendedMailMessageFutures.LoadEmbeddedsAsEml) == 0)
                                    {
                                        _UseTnef = true;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            // if original message class is one of calendar class, then we have to use TNEF
            if (!_UseTnef && !string.IsNullOrEmpty(_SourceMessageClass))
            {
                if (_SourceMessageClass.StartsWith("IPM.Appointment", StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Schedule", StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Task", StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Document",
                                                   StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.StickyNote",
                                                   StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Activity",
                                                   StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Post", StringComparison.InvariantCultureIgnoreCase) ||
                    _SourceMessageClass.StartsWith("IPM.Sharing",
                                                   StringComparison.InvariantCultureIgnoreCase))
                {
                    _UseTnef = true;
                }
            }

            if (!_UseTnef && _PidLidVerbStreamTag.Id != 0)
            {
                ObjectProperty pidLidVerbStreamProp = GetProperty(_PidLidVerbStreamTag);

                // The property counts as present when the read returns the requested tag rather
                // than an error.
                _UseTnef = pidLidVerbStreamProp.PropertyTag.IsEquals(_PidLidVerbStreamTag);
            }
        }

        /// <summary>
        /// Writes the source object's properties as TNEF to a new temporary file, leaving out the
        /// three body properties that _LoadBody already turned into views. That file is then
        /// attached as winmail.dat with type application/ms-tnef. It is opened with DeleteOnClose,
        /// so the file is removed when the attachment's stream is closed.
        /// </summary>
        private void _LoadTnef()
        {
            string temporaryFile = Path.GetTempFileName();

            using (Stream stream = File.Open(temporaryFile, FileMode.Create))
            {
                var converter = new MessageConverter(_MailMessageLoaderSite.Session.MessagingManager,
                                                                   _MailMessageLoaderSite.MailObject, false);

                converter.AddExcludedTags(new[] { Message.PR_RTF_COMPRESSED, Message.PR_HTML, Message.PR_BODY });
                converter.SaveTo(stream);
            }

            // after TNEF properties wrote to file, we have to create the attach:
            var winmailAttach = new InternetMail.Mail.Attachment(
                new FileStream(temporaryFile, FileMode.Open, FileAccess.Read, FileShare.Read, 131072,
                               FileOptions.DeleteOnClose), "winmail.dat", "application/ms-tnef");

            _DestinationMailMessage.Attachments.Add(winmailAttach);
        }

        /// <summary>
        /// The value under the content-id tag is parsed as the body transfer encoding, and the
        /// value under the MIME tag as the body content type; bad values are ignored. Only when no
        /// content type could be set does the internet code page choose BodyEncoding; for example,
        /// 65001 gives UTF-8.
        /// </summary>
        private void _LoadBodyCodePage()
        {
            ObjectProperty typeProp = GetProperty(Attachment.PR_ATTACH_MIME_TAG);
            ObjectProperty encodingProp = GetProperty(Attachment.PR_ATTACH_CONTENT_ID);

            if (encodingProp.Value.Discriminator == PropertyType.PT_STRING)
            {
                try
                {
                    _DestinationMailMessage.BodyTransferEncoding =
                        TransferEncodingParser.FromString(encodingProp.Value.GetstrVal());
                }
                catch
                {
                }
            }

            bool typeSet = false;

            if (typeProp.Value.Discriminator == PropertyType.PT_STRING)
            {
                try
                {
                    _DestinationMailMessage.BodyContentType = new ContentType(typeProp.Value.GetstrVal());
                    typeSet = true;
                }
                catch
                {
                    // bad content-type, do nothing.
                }
            }

            if (!typeSet)
            {
                // load encoding
                ObjectProperty p = GetProperty(Message.PR_INTERNET_CPID);

                if (p.PropertyTag.Type == Message.PR_INTERNET_CPID.Type)
                {
                    _DestinationMailMessage.BodyEncoding = Encoding.GetEncoding(p.Value.GetlVal());
                }
            }
        }

        /// <summary>
        /// Fills only the receipt addresses that headers did not set. A requested read receipt goes
        /// to From's address, else Sender's, else "unknown", and a requested delivery report sets
        /// ReturnReceiptTo the same way. MessageId always comes from the report tag and is empty
        /// when the tag is absent.
        /// </summary>
        private void _LoadReportingProperties()
        {
            if (_DestinationMailMessage.DispositionNotificationTo == null)
            {
                ObjectProperty impProp = GetProperty(Message.PR_READ_RECEIPT_REQUESTED);

                if (impProp.Value.Discriminator == PropertyType.PT_BOOLEAN && impProp.Value.GetbVal())
                {
                    if (_DestinationMailMessage.From != null)
                    {
                        _DestinationMailMessage.DispositionNotificationTo =
                            new MailAddress(_DestinationMailMessage.From.Address);
                    }
                    else if (_DestinationMailMessage.Sender != null)
                    {
                        _DestinationMailMessage.DispositionNotificationTo =
                            new MailAddress(_DestinationMailMessage.Sender.Address);
                    }
                    else
                    {
                        _DestinationMailMessage.DispositionNotificationTo = new MailAddress("unknown");
                    }
                }
            }

            if (_DestinationMailMessage.ReturnReceiptTo == null)
            {
                ObjectProperty impProp = GetProperty(Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED);

                if (impProp.Value.Discriminator == PropertyType.PT_BOOLEAN && impProp.Value.GetbVal())
                {
                    if (_DestinationMailMessage.From != null)
                    {
                        _DestinationMailMessage.ReturnReceiptTo = new MailAddress(_DestinationMailMessage.From.Address);
                    }
                    else if (_DestinationMailMessage.Sender != null)
                    {
                        _DestinationMailMessage.ReturnReceiptTo = new MailAddress(_DestinationMailMessage.Sender.Address);
                    }
                    else
                    {
                        _DestinationMailMessage.ReturnReceiptTo = new MailAddress("unknown");
                    }
                }
            }
            _DestinationMailMessage.MessageId = _GetSourceObjectReportTag();
        }

        /// <summary>
        /// The report tag's bytes are decoded by MessageIDHelper; a non-binary value gives an empty
        /// string.
        /// </summary>
        private string _GetSourceObjectReportTag()
        {
            ObjectProperty subjectProp = GetProperty(Report.Attributes.PR_REPORT_TAG.Tag);

            if (subjectProp.Value.Discriminator != PropertyType.PT_BINARY)
            {
                return string.Empty;
            }
            return MessageIDHelper.DecodeMessageIDFromBytes(subjectProp.Value.GetbinVal());
        }


        #region Implementation of IReportHelperSite

        /// <summary>
        /// Gives the report helper the same message kind that drives loading here.
        /// </summary>
        JalmeZo.Messaging.MailMessageAdapting.MessageType IReportHelperSite.MessageType
        {
            get { return MessageType; }
        }

        public ISession Session
        {
            get { return _MailMessageLoaderSite.Session; }
        }

        #endregion
    }
}
