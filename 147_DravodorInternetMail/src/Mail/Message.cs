using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Dravodor.InternetMail.CryptoProviders;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The message behind MailMessage: its header fields as properties and its MIME content.
    /// </summary>
    [Serializable]
    internal class Message : IDisposable
    {
        private static readonly Regex _DateExpression = new Regex(
            @"(\d{1,2})\s+([A-Za-z]{3})[a-z]*\s+(\d{2,4})\s+(\d{1,2}):(\d{2})(?::(\d{2}))?\s*([+-]\d{4}|[A-Za-z]+)?",
            RegexOptions.Compiled);

        private static readonly string[] _Months = { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };

        private readonly HeaderCollection _Headers = new HeaderCollection();
        private readonly MailAddressCollection _To = new MailAddressCollection();
        private readonly MailAddressCollection _CC = new MailAddressCollection();
        private readonly MailAddressCollection _Bcc = new MailAddressCollection();
        private readonly MailAddressCollection _ReplyToList = new MailAddressCollection();
        private readonly MailReferenceCollection _References = new MailReferenceCollection();
        private Action<BaseWriter, bool> _SendDelegate;

        internal Message()
        {
        }

        internal Message(MailAddress from, MailAddress to)
        {
            From = from;
            _To.Add(to);
        }

        internal Message(string from, string to)
            : this(new MailAddress(from), new MailAddress(to))
        {
        }

        internal HeaderCollection Headers
        {
            get { return _Headers; }
        }

        internal MimeBasePart Content { get; set; }

        internal Encoding HeadersEncoding { get; set; }

        internal Encoding SubjectEncoding { get; set; }

        internal MailAddress From { get; set; }

        internal MailAddress Sender { get; set; }

        internal MailAddress ReplyTo
        {
            get { return _ReplyToList.Count == 0 ? null : _ReplyToList[0]; }
            set
            {
                _ReplyToList.Clear();
                if (value != null)
                {
                    _ReplyToList.Add(value);
                }
            }
        }

        internal MailAddressCollection ReplyToList
        {
            get { return _ReplyToList; }
        }

        internal MailAddressCollection To
        {
            get { return _To; }
        }

        internal MailAddressCollection CC
        {
            get { return _CC; }
        }

        internal MailAddressCollection Bcc
        {
            get { return _Bcc; }
        }

        internal MailAddress DispositionNotificationTo { get; set; }

        internal MailAddress ReturnReceiptTo { get; set; }

        internal string Subject { get; set; }

        /// <summary>DateTime.MinValue until set; a message written without a date gets the current time, and keeps it.</summary>
        internal DateTime Date { get; set; }

        internal string MessageId { get; set; }

        internal string InReplyTo { get; set; }

        internal MailReferenceCollection References
        {
            get { return _References; }
        }

        internal MailPriority Priority { get; set; }

        internal ICryptoProviderFactory CryptoProviderFactory { get; set; }

        internal IDecryptionProvider DecryptionProvider { get; set; }

        internal IEncryptionProvider EncryptionProvider { get; set; }

        /// <summary>
        /// Reads the header block (kept undecoded in Headers), takes the known fields from it and
        /// reads the content described by its Content-* fields.
        /// </summary>
        internal void Receive(BaseReader reader)
        {
            _Headers.Clear();
            reader.ReadHeaders(_Headers, false);
            ParseHeaders();
            // The content keeps all the fields: a decryption provider takes the sender and the other fields from it.
            var contentHeaders = new HeaderCollection();
            contentHeaders.Add(_Headers);
            Content = MimeBasePart.Read(reader, contentHeaders);
        }

        /// <summary>
        /// Sets the properties from the fields in Headers, decoding encoded words.
        /// </summary>
        internal void ParseHeaders()
        {
            From = _ParseAddress(MailHeaderID.From);
            Sender = _ParseAddress(MailHeaderID.Sender);
            DispositionNotificationTo = _ParseAddress(MailHeaderID.DispositionNotificationTo);
            ReturnReceiptTo = _ParseAddress(MailHeaderID.ReturnReceiptTo);
            _ParseAddresses(MailHeaderID.ReplyTo, _ReplyToList);
            _ParseAddresses(MailHeaderID.To, _To);
            _ParseAddresses(MailHeaderID.Cc, _CC);
            _ParseAddresses(MailHeaderID.Bcc, _Bcc);
            string subject = _Get(MailHeaderID.Subject);
            Subject = subject == null ? null : MimeBasePart.DecodeHeaderValue(subject);
            Date = _ParseDate(_Get(MailHeaderID.Date));
            MessageId = _Get(MailHeaderID.MessageID);
            InReplyTo = _Get(MailHeaderID.InReplyTo);
            _References.Clear();
            string references = _Get(MailHeaderID.References);
            if (references != null)
            {
                foreach (string reference in references.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    _References.Add(reference);
                }
            }
            Priority = _ParsePriority();
        }

        /// <summary>
        /// Writes the header fields, then the content. Bcc is written only when the message is not
        /// sent with an envelope.
        /// </summary>
        internal void Send(BaseWriter writer, bool sendEnvelope)
        {
            _PrepareHeaders(sendEnvelope);
            writer.WriteHeaders(_Headers);
            if (Content != null && EncryptionProvider != null)
            {
                _SendEncrypted(writer);
            }
            else if (Content != null)
            {
                Content.Send(writer);
            }
            else
            {
                writer.WriteLine();
            }
            writer.Flush();
        }

        /// <summary>
        /// Writes the content as the encryption provider's options ask: signed, it is the first part of a
        /// multipart/signed whose second part is the provider's detached signature of its bytes; encrypted, the
        /// (signed) content is replaced by the provider's encrypted body under its headers.
        /// </summary>
        private void _SendEncrypted(BaseWriter writer)
        {
            EncryptionOptions options = EncryptionProvider.EncryptionOption;
            var content = new MemoryStream();
            var contentWriter = new MailWriter(content);
            Content.Send(contentWriter);
            contentWriter.Flush();
            byte[] entity = content.ToArray();
            // The CRLF before a boundary belongs to the boundary, so the signed bytes end with their own line break.
            if (entity.Length == 0 || entity[entity.Length - 1] != '\n')
            {
                content.Write(new byte[] { 13, 10 }, 0, 2);
                entity = content.ToArray();
            }
            if ((options & EncryptionOptions.SignOnly) != 0)
            {
                string boundary = "signed_" + Guid.NewGuid().ToString("N");
                var signed = new MemoryStream();
                _Write(signed, "Content-Type: " + string.Format(EncryptionProvider.ContentTypeSignedHeaderValue, boundary) + "\r\n\r\n--" + boundary + "\r\n");
                signed.Write(entity, 0, entity.Length);
                _Write(signed, "\r\n--" + boundary + "\r\n" + string.Concat(EncryptionProvider.SignatureKeyContentHeaders) + "\r\n");
                using (Stream signature = EncryptionProvider.EncryptData(new MemoryStream(entity), EncryptionOptions.SignOnly))
                {
                    signature.CopyTo(signed);
                }
                _Write(signed, "\r\n--" + boundary + "--\r\n");
                entity = signed.ToArray();
            }
            if ((options & EncryptionOptions.EncryptOnly) != 0)
            {
                var encrypted = new MemoryStream();
                string headers = string.Concat(EncryptionProvider.EncriptionKeyContentHeaders);
                if (!headers.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase))
                {
                    headers = "Content-Type: " + EncryptionProvider.ContentTypeEncryptedHeaderValue + "\r\n" + headers;
                }
                _Write(encrypted, headers + "\r\n");
                using (Stream body = EncryptionProvider.EncryptData(new MemoryStream(entity), EncryptionOptions.EncryptOnly))
                {
                    body.CopyTo(encrypted);
                }
                entity = encrypted.ToArray();
            }
            writer.Flush();
            writer.OriginalStream.Write(entity, 0, entity.Length);
        }

        private static void _Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        internal IAsyncResult BeginSend(BaseWriter writer, bool sendEnvelope, AsyncCallback callback, object state)
        {
            _SendDelegate = Send;
            return _SendDelegate.BeginInvoke(writer, sendEnvelope, callback, state);
        }

        internal void EndSend(IAsyncResult asyncResult)
        {
            _SendDelegate.EndInvoke(asyncResult);
        }

        public void Dispose()
        {
            _DisposeParts(Content);
            Content = null;
        }

        private static void _DisposeParts(MimeBasePart part)
        {
            var multiPart = part as MimeMultiPart;
            if (multiPart != null)
            {
                foreach (MimeBasePart child in multiPart.Parts)
                {
                    _DisposeParts(child);
                }
            }
            var mimePart = part as MimePart;
            if (mimePart != null)
            {
                mimePart.Dispose();
            }
        }

        private void _PrepareHeaders(bool sendEnvelope)
        {
            Encoding encoding = HeadersEncoding ?? Encoding.UTF8;
            foreach (string name in _Headers.AllKeys)
            {
                if (name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                {
                    _Headers.Remove(name);
                }
            }
            _Set(MailHeaderID.MimeVersion, "1.0");
            if (Date == DateTime.MinValue)
            {
                Date = DateTime.Now;
            }
            _Set(MailHeaderID.Date, _FormatDate(Date));
            _Set(MailHeaderID.From, From == null ? null : From.Encode(encoding));
            _Set(MailHeaderID.Sender, Sender == null ? null : Sender.Encode(encoding));
            _Set(MailHeaderID.ReplyTo, _ReplyToList.Count == 0 ? null : _ReplyToList.Encode(encoding));
            _Set(MailHeaderID.To, _To.Count == 0 ? null : _To.Encode(encoding));
            _Set(MailHeaderID.Cc, _CC.Count == 0 ? null : _CC.Encode(encoding));
            _Set(MailHeaderID.Bcc, sendEnvelope || _Bcc.Count == 0 ? null : _Bcc.Encode(encoding));
            _Set(MailHeaderID.Subject, string.IsNullOrEmpty(Subject) ? null : MimeBasePart.EncodeHeaderValue(Subject, SubjectEncoding ?? encoding));
            _Set(MailHeaderID.MessageID, string.IsNullOrEmpty(MessageId) ? null : MessageId);
            _Set(MailHeaderID.InReplyTo, string.IsNullOrEmpty(InReplyTo) ? null : InReplyTo);
            _Set(MailHeaderID.References, _References.Count == 0 ? null : _References.Encode());
            _Set(MailHeaderID.DispositionNotificationTo, DispositionNotificationTo == null ? null : DispositionNotificationTo.Encode(encoding));
            _Set(MailHeaderID.ReturnReceiptTo, ReturnReceiptTo == null ? null : ReturnReceiptTo.Encode(encoding));
            bool normal = Priority == MailPriority.Normal;
            _Set(MailHeaderID.XPriority, normal ? null : _PriorityDigit().ToString(CultureInfo.InvariantCulture));
            _Set(MailHeaderID.Importance, normal ? null : Priority == MailPriority.High || Priority == MailPriority.Highest ? "high" : "low");
            _Headers.EncodeHeaders(encoding);
        }

        private int _PriorityDigit()
        {
            switch (Priority)
            {
                case MailPriority.Highest:
                    return 1;
                case MailPriority.High:
                    return 2;
                case MailPriority.Low:
                    return 4;
                case MailPriority.Lowest:
                    return 5;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// X-Priority 1..5 (Highest..Lowest), else Importance high/low.
        /// </summary>
        private MailPriority _ParsePriority()
        {
            string value = (_Get(MailHeaderID.XPriority) ?? string.Empty).Trim();
            if (value.Length != 0)
            {
                switch (value[0])
                {
                    case '1':
                        return MailPriority.Highest;
                    case '2':
                        return MailPriority.High;
                    case '4':
                        return MailPriority.Low;
                    case '5':
                        return MailPriority.Lowest;
                }
                return MailPriority.Normal;
            }
            value = (_Get(MailHeaderID.Importance) ?? string.Empty).Trim();
            if (string.Equals(value, "high", StringComparison.OrdinalIgnoreCase))
            {
                return MailPriority.High;
            }
            return string.Equals(value, "low", StringComparison.OrdinalIgnoreCase) ? MailPriority.Low : MailPriority.Normal;
        }

        private string _Get(MailHeaderID id)
        {
            return _Headers[MailHeaderInfo.GetString(id)];
        }

        private void _Set(MailHeaderID id, string value)
        {
            if (value == null)
            {
                _Headers.Remove(MailHeaderInfo.GetString(id));
            }
            else
            {
                _Headers.Set(MailHeaderInfo.GetString(id), value);
            }
        }

        private MailAddress _ParseAddress(MailHeaderID id)
        {
            string value = _Get(id);
            return string.IsNullOrWhiteSpace(value) ? null : MailAddressParser.MailAddressFromString(value, true);
        }

        private void _ParseAddresses(MailHeaderID id, MailAddressCollection addresses)
        {
            addresses.Clear();
            string value = _Get(id);
            if (!string.IsNullOrWhiteSpace(value))
            {
                addresses.Add(value);
            }
        }

        /// <summary>"Tue, 1 Jul 2003 10:52:37 +0200" (RFC 5322 date-time).</summary>
        private static string _FormatDate(DateTime date)
        {
            TimeSpan offset = date.Kind == DateTimeKind.Utc ? TimeSpan.Zero : TimeZoneInfo.Local.GetUtcOffset(date);
            return date.ToString("ddd, d MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture)
                + (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hhmm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Local time of an RFC 5322 date (obsolete zone names and two-digit years accepted);
        /// DateTime.MinValue when it cannot be read.
        /// </summary>
        private static DateTime _ParseDate(string value)
        {
            Match match = value == null ? Match.Empty : _DateExpression.Match(value);
            int month = match.Success ? Array.IndexOf(_Months, match.Groups[2].Value.ToLowerInvariant()) + 1 : 0;
            if (month == 0)
            {
                return DateTime.MinValue;
            }
            int year = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
            if (year < 100)
            {
                year += year < 50 ? 2000 : 1900;
            }
            string zone = match.Groups[7].Value;
            int minutes = 0;
            if (zone.Length == 5 && (zone[0] == '+' || zone[0] == '-'))
            {
                minutes = int.Parse(zone.Substring(1, 2), CultureInfo.InvariantCulture) * 60 + int.Parse(zone.Substring(3, 2), CultureInfo.InvariantCulture);
                minutes = zone[0] == '-' ? -minutes : minutes;
            }
            else
            {
                int index = Array.IndexOf(new[] { "EDT", "EST", "CDT", "CST", "MDT", "MST", "PDT", "PST" }, zone.ToUpperInvariant());
                minutes = index < 0 ? 0 : -(4 + (index + 1) / 2) * 60;
            }
            try
            {
                var date = new DateTimeOffset(year, month, int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
                    int.Parse(match.Groups[4].Value, CultureInfo.InvariantCulture), int.Parse(match.Groups[5].Value, CultureInfo.InvariantCulture),
                    match.Groups[6].Success ? int.Parse(match.Groups[6].Value, CultureInfo.InvariantCulture) : 0, TimeSpan.FromMinutes(minutes));
                return date.LocalDateTime;
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }
    }
}
