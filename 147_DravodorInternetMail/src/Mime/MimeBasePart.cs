using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A MIME entity: its header fields and content. MimePart holds content, MimeMultiPart nested
    /// parts.
    /// </summary>
    [Serializable]
    public abstract class MimeBasePart : IMimeBasePart
    {
        private static readonly Regex _EncodedWord = new Regex(@"=\?([^?\s]+)\?([BbQq])\?([^?\s]*)\?=", RegexOptions.Compiled);

        private HeaderCollection _Headers;
        private IContentType _ContentType;

        protected MimeBasePart()
        {
        }

        /// <summary>
        /// Takes the content fields of a received entity from its headers.
        /// </summary>
        internal MimeBasePart(HeaderCollection headers)
        {
            _Headers = headers;
            string value = headers[MailHeaderInfo.GetString(MailHeaderID.ContentType)];
            if (!string.IsNullOrEmpty(value))
            {
                _ContentType = new ContentType(value);
            }
            value = headers[MailHeaderInfo.GetString(MailHeaderID.ContentDisposition)];
            if (!string.IsNullOrEmpty(value))
            {
                ContentDisposition = new ContentDisposition(value);
            }
            value = headers[MailHeaderInfo.GetString(MailHeaderID.ContentID)];
            if (!string.IsNullOrEmpty(value))
            {
                ContentID = value.Trim().Trim('<', '>');
            }
            Uri location;
            value = headers[MailHeaderInfo.GetString(MailHeaderID.ContentLocation)];
            if (!string.IsNullOrEmpty(value) && Uri.TryCreate(value.Trim(), UriKind.RelativeOrAbsolute, out location))
            {
                ContentLocation = location;
            }
        }

        public HeaderCollection Headers
        {
            get { return _Headers ?? (_Headers = new HeaderCollection()); }
        }

        /// <summary>
        /// text/plain when the entity has no Content-Type (RFC 2045).
        /// </summary>
        public IContentType ContentType
        {
            get { return _ContentType ?? (_ContentType = new ContentType("text/plain")); }
            set { _ContentType = value; }
        }

        public ContentDisposition ContentDisposition { get; set; }

        /// <summary>The Content-ID without its angle brackets.</summary>
        public string ContentID { get; set; }

        public Uri ContentLocation { get; set; }

        public bool IsSigned
        {
            get { return _Is("multipart", "signed"); }
        }

        public bool IsEncrypted
        {
            get { return _Is("application", "pkcs7-mime") || _Is("application", "x-pkcs7-mime") || _Is("multipart", "encrypted"); }
        }

        /// <summary>
        /// Writes the entity: its header fields, the blank line and the content.
        /// </summary>
        internal abstract void Send(BaseWriter writer);

        /// <summary>
        /// Reads the content that follows the header fields given to the constructor.
        /// </summary>
        internal abstract void Receive(BaseReader reader);

        /// <summary>
        /// Puts the content fields into Headers before writing.
        /// </summary>
        protected virtual void PrepareHeaders()
        {
            SetHeader(MailHeaderID.ContentType, ContentType.ToString());
            SetHeader(MailHeaderID.ContentDisposition, ContentDisposition == null ? null : ContentDisposition.ToString());
            SetHeader(MailHeaderID.ContentID, string.IsNullOrEmpty(ContentID) ? null : "<" + ContentID + ">");
            SetHeader(MailHeaderID.ContentLocation, ContentLocation == null ? null : ContentLocation.OriginalString);
        }

        internal void SetHeader(MailHeaderID id, string value)
        {
            if (value == null)
            {
                Headers.Remove(MailHeaderInfo.GetString(id));
            }
            else
            {
                Headers.Set(MailHeaderInfo.GetString(id), value);
            }
        }

        /// <summary>
        /// Creates the entity described by the headers and reads its content: a multipart with a
        /// boundary becomes a MimeMultiPart, anything else a MimePart.
        /// </summary>
        internal static MimeBasePart Read(BaseReader reader, HeaderCollection headers)
        {
            string value = headers[MailHeaderInfo.GetString(MailHeaderID.ContentType)];
            ContentType contentType = string.IsNullOrEmpty(value) ? null : new ContentType(value);
            MimeBasePart part;
            if (contentType != null && contentType.MediaType == "multipart" && !string.IsNullOrEmpty(contentType.Boundary))
            {
                part = new MimeMultiPart(headers);
            }
            else
            {
                part = new MimePart(headers);
            }
            part.Receive(reader);
            return part;
        }

        private bool _Is(string mediaType, string subType)
        {
            return string.Equals(ContentType.MediaType, mediaType, StringComparison.OrdinalIgnoreCase)
                && string.Equals(ContentType.SubType, subType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when every character is 7-bit ASCII; CR and LF count only where permitted.
        /// </summary>
        public static bool IsAscii(string value, bool permitCR, bool permitLF)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            foreach (char c in value)
            {
                if (c > MailBnfHelper.Ascii7BitMaxValue || (c == '\r' && !permitCR) || (c == '\n' && !permitLF))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decodes the RFC 2047 encoded words of a field value; white space between two encoded
        /// words is dropped, and a word that cannot be decoded is kept as it is.
        /// </summary>
        public static string DecodeHeaderValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOf("=?", StringComparison.Ordinal) < 0)
            {
                return value;
            }
            var result = new StringBuilder(value.Length);
            var bytes = new List<byte>();
            string charset = null;
            int position = 0;
            bool afterWord = false;
            foreach (Match match in _EncodedWord.Matches(value))
            {
                string gap = value.Substring(position, match.Index - position);
                string wordCharset = match.Groups[1].Value.Split('*')[0];
                byte[] decoded = _DecodeWord(match.Groups[2].Value, match.Groups[3].Value);
                if (!afterWord || gap.Trim().Length != 0 || decoded == null || !string.Equals(wordCharset, charset, StringComparison.OrdinalIgnoreCase))
                {
                    _Flush(result, bytes, charset);
                    if (!afterWord || gap.Trim().Length != 0)
                    {
                        result.Append(gap);
                    }
                }
                if (decoded == null)
                {
                    result.Append(match.Value);
                    afterWord = false;
                }
                else
                {
                    bytes.AddRange(decoded);
                    charset = wordCharset;
                    afterWord = true;
                }
                position = match.Index + match.Length;
            }
            _Flush(result, bytes, charset);
            result.Append(value.Substring(position));
            return result.ToString();
        }

        /// <summary>
        /// Encodes a value as base64 encoded words of at most 75 characters, folded onto separate
        /// lines; an ASCII value is returned unchanged.
        /// </summary>
        internal static string EncodeHeaderValue(string value, Encoding encoding)
        {
            if (string.IsNullOrEmpty(value) || IsAscii(value, false, false))
            {
                return value;
            }
            encoding = encoding ?? Encoding.UTF8;
            string prefix = "=?" + encoding.WebName + "?B?";
            var result = new StringBuilder();
            int start = 0;
            while (start < value.Length)
            {
                int length = 1;
                while (start + length < value.Length
                    && encoding.GetByteCount(value.Substring(start, length + 1)) <= 45)
                {
                    length++;
                }
                if (char.IsHighSurrogate(value[start + length - 1]) && start + length < value.Length)
                {
                    length++;
                }
                if (result.Length != 0)
                {
                    result.Append("\r\n ");
                }
                result.Append(prefix).Append(Convert.ToBase64String(encoding.GetBytes(value.Substring(start, length)))).Append("?=");
                start += length;
            }
            return result.ToString();
        }

        private static byte[] _DecodeWord(string kind, string text)
        {
            try
            {
                if (kind == "B" || kind == "b")
                {
                    while (text.Length % 4 != 0)
                    {
                        text += "=";
                    }
                    return Convert.FromBase64String(text);
                }
                var bytes = new List<byte>(text.Length);
                for (int i = 0; i < text.Length; i++)
                {
                    int code;
                    if (text[i] == '_')
                    {
                        bytes.Add(0x20);
                    }
                    else if (text[i] == '=' && i + 2 < text.Length
                        && int.TryParse(text.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    {
                        bytes.Add((byte)code);
                        i += 2;
                    }
                    else
                    {
                        bytes.Add((byte)text[i]);
                    }
                }
                return bytes.ToArray();
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static void _Flush(StringBuilder result, List<byte> bytes, string charset)
        {
            if (bytes.Count != 0)
            {
                result.Append(EncodingHelper.GetEncodingOrDefault(charset).GetString(bytes.ToArray()));
                bytes.Clear();
            }
        }
    }
}
