using System;
using System.IO;
using System.Text;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Encodes content for writing and decodes received content lines, for base64 and
    /// quoted-printable (RFC 2045); the other transfer encodings pass bytes unchanged.
    /// </summary>
    public static class EncodedStreamFactory
    {
        private const string _Hex = "0123456789ABCDEF";

        public static byte[] DecodeToBytes(string value, TransferEncoding transferEncoding)
        {
            using (var result = new MemoryStream())
            {
                ContentDecoder decoder = CreateDecoder(transferEncoding, result);
                decoder.Write(Encoding.Default.GetBytes(value ?? string.Empty));
                decoder.Flush();
                return result.ToArray();
            }
        }

        public static string Decode(string value, TransferEncoding transferEncoding)
        {
            return Encoding.Default.GetString(DecodeToBytes(value, transferEncoding));
        }

        internal static ContentDecoder CreateDecoder(TransferEncoding transferEncoding, Stream target)
        {
            switch (transferEncoding)
            {
                case TransferEncoding.Base64:
                    return new Base64Decoder(target);
                case TransferEncoding.QuotedPrintable:
                    return new QuotedPrintableDecoder(target);
                default:
                    return new ContentDecoder(target);
            }
        }

        /// <summary>
        /// Writes the rest of source to target in the given encoding; base64 and quoted-printable
        /// lines stay within 76 characters.
        /// </summary>
        internal static void Encode(Stream source, Stream target, TransferEncoding transferEncoding)
        {
            if (transferEncoding == TransferEncoding.Base64)
            {
                var buffer = new byte[57 * 64];
                int count;
                while ((count = _ReadFull(source, buffer)) > 0)
                {
                    var text = new StringBuilder();
                    for (int offset = 0; offset < count; offset += 57)
                    {
                        text.Append(Convert.ToBase64String(buffer, offset, Math.Min(57, count - offset))).Append("\r\n");
                    }
                    _Write(target, text.ToString());
                }
            }
            else if (transferEncoding == TransferEncoding.QuotedPrintable)
            {
                _EncodeQuotedPrintable(new BufferedStream(source), target);
            }
            else
            {
                source.CopyTo(target);
            }
            target.Flush();
        }

        private static void _EncodeQuotedPrintable(Stream source, Stream target)
        {
            var line = new StringBuilder();
            int current = source.ReadByte();
            while (current >= 0)
            {
                int next = source.ReadByte();
                if (current == '\r' && next == '\n')
                {
                    line.Append("\r\n");
                    _Write(target, line.ToString());
                    line.Length = 0;
                    current = source.ReadByte();
                    continue;
                }
                bool lineEnds = next < 0 || next == '\r';
                string token = (current >= 33 && current <= 126 && current != '=') || ((current == ' ' || current == '\t') && !lineEnds)
                    ? ((char)current).ToString()
                    : "=" + _Hex[current >> 4] + _Hex[current & 15];
                if (line.Length + token.Length > 75)
                {
                    line.Append("=\r\n");
                    _Write(target, line.ToString());
                    line.Length = 0;
                }
                line.Append(token);
                current = next;
            }
            _Write(target, line.ToString());
        }

        private static int _ReadFull(Stream source, byte[] buffer)
        {
            int total = 0;
            int count;
            while (total < buffer.Length && (count = source.Read(buffer, total, buffer.Length - total)) > 0)
            {
                total += count;
            }
            return total;
        }

        private static void _Write(Stream target, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            target.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Takes received content line by line; this one writes the bytes unchanged.
        /// </summary>
        internal class ContentDecoder
        {
            protected readonly Stream Target;

            internal ContentDecoder(Stream target)
            {
                Target = target;
            }

            internal virtual void Write(byte[] line)
            {
                Target.Write(line, 0, line.Length);
            }

            internal virtual void Flush()
            {
                Target.Flush();
            }
        }

        private sealed class Base64Decoder : ContentDecoder
        {
            private readonly StringBuilder _Pending = new StringBuilder();

            internal Base64Decoder(Stream target)
                : base(target)
            {
            }

            internal override void Write(byte[] line)
            {
                foreach (byte b in line)
                {
                    if ((b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || (b >= '0' && b <= '9') || b == '+' || b == '/' || b == '=')
                    {
                        _Pending.Append((char)b);
                    }
                }
                int length = _Pending.Length - _Pending.Length % 4;
                if (length > 0)
                {
                    _Decode(_Pending.ToString(0, length));
                    _Pending.Remove(0, length);
                }
            }

            internal override void Flush()
            {
                if (_Pending.Length != 0)
                {
                    string rest = _Pending.ToString().TrimEnd('=');
                    if (rest.Length % 4 != 1)
                    {
                        _Decode(rest.PadRight(rest.Length + (4 - rest.Length % 4) % 4, '='));
                    }
                    _Pending.Length = 0;
                }
                base.Flush();
            }

            private void _Decode(string text)
            {
                byte[] bytes = Convert.FromBase64String(text);
                Target.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// "=XX" gives a byte, "=" at the end of a line joins it to the next; trailing white space
        /// of a line is transport padding and dropped.
        /// </summary>
        private sealed class QuotedPrintableDecoder : ContentDecoder
        {
            internal QuotedPrintableDecoder(Stream target)
                : base(target)
            {
            }

            internal override void Write(byte[] line)
            {
                int length = line.Length;
                bool lineBreak = false;
                if (length > 0 && line[length - 1] == '\n')
                {
                    lineBreak = true;
                    length--;
                    if (length > 0 && line[length - 1] == '\r')
                    {
                        length--;
                    }
                }
                while (length > 0 && (line[length - 1] == ' ' || line[length - 1] == '\t'))
                {
                    length--;
                }
                bool softBreak = length > 0 && line[length - 1] == '=';
                if (softBreak)
                {
                    length--;
                }
                var result = new MemoryStream(length + 2);
                for (int i = 0; i < length; i++)
                {
                    int high, low;
                    if (line[i] == '=' && i + 2 < length && (high = _Hex.IndexOf(char.ToUpperInvariant((char)line[i + 1]))) >= 0
                        && (low = _Hex.IndexOf(char.ToUpperInvariant((char)line[i + 2]))) >= 0)
                    {
                        result.WriteByte((byte)(high * 16 + low));
                        i += 2;
                    }
                    else
                    {
                        result.WriteByte(line[i]);
                    }
                }
                if (lineBreak && !softBreak)
                {
                    result.WriteByte((byte)'\r');
                    result.WriteByte((byte)'\n');
                }
                result.WriteTo(Target);
            }
        }
    }
}
