/*
 * Bridges a caller that exchanges raw byte blocks and a server that speaks in text lines. Outgoing
 * blocks are Base64-encoded and sent as one CRLF-terminated line. Each incoming reply line is
 * split into a numeric Code and a Base64-decoded payload, which is held in _Challange. Reads of
 * exactly 5 or 8 bytes get bytes synthesized from Code, writes of those sizes are swallowed, and
 * other reads hand out the pending payload once. SmtpClientSession places it between the socket
 * stream and NegotiateStream for NTLM, and uses Code to report failures.
 */
using System;
using System.Text;
using System.IO;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.SMTP.Client
{
    class NegotiateStreamWrapper : Stream
    {
        private Stream _Stream;
        /// <summary>
        /// Counts every Read call. A non-numeric reply prefix sets Code only from the second read
        /// on, and payloads are decoded only during the first two reads.
        /// </summary>
        private int _Step;
        /// <summary>
        /// Holds the decoded payload of the last reply line until a non-5/8-byte read copies it out
        /// and clears it. While it is null, the next 5-byte or payload read pulls a fresh line from
        /// the inner stream.
        /// </summary>
        private byte[] _Challange;

        public NegotiateStreamWrapper(Stream stream)
        {
            this._Stream = stream;
        }

        #region Stream Members

        public override bool CanRead
        {
            get { return this._Stream.CanRead; }
        }

        public override bool CanSeek
        {
            get
            {
                return this._Stream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return this._Stream.CanWrite;
            }
        }

        public override void Flush()
        {
            this._Stream.Flush();
        }

        public override long Length
        {
            get
            {
                return this._Stream.Length;
            }
        }

        public override long Position
        {
            get
            {
                return this._Stream.Position;
            }
            set
            {
                this._Stream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            this._Step++;
            // 8-byte reads never touch the inner stream and always report 8 bytes. The fixed bytes
            // are written only for a 5xx Code; otherwise the buffer keeps whatever it held.
            if (count == 8)
            {
                if (this.Code >= 500 && this.Code <= 599)
                {
                    buffer[0] = 0x00;
                    buffer[1] = 0x00;
                    buffer[2] = 0x00;
                    buffer[3] = 0x00;
                    buffer[4] = 0x80;
                    buffer[5] = 0x09;
                    buffer[6] = 0x03;
                    buffer[7] = 0x0c;
                }
                return 8;
            }
            // A new line is read only when no payload is pending. A 5-byte read followed by a
            // payload read therefore both use the same reply line.
            if (this._Challange == null)
            {
                string line = new StreamReader(this._Stream, false).ReadLine();
                // A reply without a space cannot be split into code and payload, so it is turned
                // into Code 535 and the read returns 0 bytes.
                int index = line.IndexOf(' ');
                if (index < 0)
                {
                    this.Code = 535;
                    return 0;
                }
                string code = line.Substring(0, index).Trim();
                // chal keeps the separator space and everything after it, so it must be trimmed
                // before Base64 decoding.
                string chal = line.Substring(index, line.Length - index);
                int ret_code;
                // A numeric prefix such as "334" becomes Code. On the second or later read, a
                // non-numeric prefix maps to 235 if it starts with '+' and to 535 otherwise. On
                // the first read, Code keeps its old value.
                if (int.TryParse(code, out ret_code))
                {
                    this.Code = ret_code;
                }
                else if (this._Step >= 2)
                {
                    this.Code = code.StartsWith("+") ? 235 : 535;
                }
                if (this._Step <= 2)
                {
                    this._Challange = EncodedStreamFactory.DecodeToBytes(chal.Trim(), TransferEncoding.Base64);
                }
            }
            // A 5-byte read is answered by reply class: 2xx, 5xx, or anything else. In the last
            // case the pending payload length goes big-endian into bytes 3 and 4, so a 300-byte
            // payload gives 0x01 and 0x2C.
            if (count == 5)
            {
                if (this.Code >= 200 && this.Code <= 299)
                {
                    buffer[0] = 0x14;
                    buffer[1] = 0x01;
                    buffer[2] = 0x00;
                    buffer[3] = 0x00;
                    buffer[4] = 0x08;
                    return 5;
                }
                else if (this.Code >= 500 && this.Code <= 599)
                {
                    buffer[0] = 0x15;
                    buffer[1] = 0x01;
                    buffer[2] = 0x00;
                    buffer[3] = 0x00;
                    buffer[4] = 0x08;
                    return 5;
                }
                else
                {
                    buffer[0] = 0x16;
                    buffer[1] = 0x01;
                    buffer[2] = 0x00;
                    buffer[3] = (byte)(this._Challange.Length >> 8);
                    buffer[4] = (byte)(this._Challange.Length);
                    return 5;
                }
            }
            else
            {
                // Copies at most count payload bytes to buffer at offset. It then drops the
                // payload so that the next read fetches a new line.
                count = Math.Min(this._Challange.Length, count);
                Array.Copy(this._Challange, 0, buffer, offset, Math.Min(this._Challange.Length, count));
                this._Challange = null;
                return count;
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return this._Stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            this._Stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes of 5 or 8 bytes never reach the server; only other blocks are sent.
            if (count == 5 || count == 8)
            {
                return;
            }
            else
            {
                // Base64 needs 4 chars per 3 input bytes, so four times the buffer size leaves
                // room for the text plus CRLF. For example, 3 bytes become 4 chars, then 6 with
                // CRLF.
                char[] chars = new char[buffer.Length * 4];
                int pos = Convert.ToBase64CharArray(buffer, offset, count, chars, 0);
                chars[pos++] = '\r';
                chars[pos++] = '\n';
                buffer = Encoding.Default.GetBytes(chars, 0, pos);
                this._Stream.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Last reply code seen by Read, or 535 for a line with no space. SmtpClientSession passes
        /// it to OnError when NTLM fails.
        /// </summary>
        public int Code { get; protected set; }
        #endregion
    }
}
