using System;
using System.IO;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A MIME entity with content. Stream holds the decoded content; it is encoded with
    /// TransferEncoding when the part is written.
    /// </summary>
    [Serializable]
    public class MimePart : MimeBasePart, IMimePart, IDisposable
    {
        // A stream is a MarshalByRefObject: serialized (a message handed to a transport in another process) the content
        // travels as bytes, as the rest of the part does, and is a stream again on the other side.
        [NonSerialized]
        private Stream _Stream;
        private byte[] _SerializedContent;
        private TransferEncoding _TransferEncoding = TransferEncoding.Unknown;

        [System.Runtime.Serialization.OnSerializing]
        private void _OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            if (_Stream == null)
                return;
            ResetStream();
            var content = new MemoryStream();
            _Stream.CopyTo(content);
            ResetStream();
            _SerializedContent = content.ToArray();
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void _OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (_SerializedContent != null)
                _Stream = new MemoryStream(_SerializedContent);
            _SerializedContent = null;
        }

        public MimePart()
        {
        }

        public MimePart(Stream stream)
        {
            _Stream = stream;
        }

        internal MimePart(HeaderCollection headers)
            : base(headers)
        {
            _TransferEncoding = TransferEncodingParser.FromString(headers[MailHeaderInfo.GetString(MailHeaderID.ContentTransferEncoding)]);
        }

        public Stream Stream
        {
            get { return _Stream; }
        }

        /// <summary>
        /// Unknown until set: quoted-printable is then used for text, 7bit for messages and base64
        /// for anything else.
        /// </summary>
        public TransferEncoding TransferEncoding
        {
            get { return _TransferEncoding; }
            set { _TransferEncoding = value; }
        }

        public void SetContent(Stream stream)
        {
            _Stream = stream;
        }

        public void SetContent(Stream stream, TransferEncoding transferEncoding)
        {
            _Stream = stream;
            _TransferEncoding = transferEncoding;
        }

        public void SetContent(Stream stream, IContentType contentType, TransferEncoding transferEncoding)
        {
            _Stream = stream;
            ContentType = contentType;
            _TransferEncoding = transferEncoding;
        }

        /// <summary>
        /// Moves a seekable content stream back to its start.
        /// </summary>
        public void ResetStream()
        {
            if (_Stream != null && _Stream.CanSeek)
            {
                _Stream.Position = 0;
            }
        }

        public void Dispose()
        {
            if (_Stream != null)
            {
                _Stream.Dispose();
                _Stream = null;
            }
        }

        internal TransferEncoding EffectiveTransferEncoding
        {
            get
            {
                if (_TransferEncoding != TransferEncoding.Unknown)
                {
                    return _TransferEncoding;
                }
                if (string.Equals(ContentType.MediaType, "text", StringComparison.OrdinalIgnoreCase))
                {
                    return TransferEncoding.QuotedPrintable;
                }
                return string.Equals(ContentType.MediaType, "message", StringComparison.OrdinalIgnoreCase)
                    ? TransferEncoding.SevenBit
                    : TransferEncoding.Base64;
            }
        }

        protected override void PrepareHeaders()
        {
            base.PrepareHeaders();
            SetHeader(MailHeaderID.ContentTransferEncoding, TransferEncodingParser.ToString(EffectiveTransferEncoding));
        }

        internal override void Send(BaseWriter writer)
        {
            PrepareHeaders();
            writer.WriteHeaders(Headers);
            writer.WriteLine();
            if (_Stream != null)
            {
                ResetStream();
                writer.Flush();
                EncodedStreamFactory.Encode(_Stream, writer.OriginalStream, EffectiveTransferEncoding);
            }
        }

        internal override void Receive(BaseReader reader)
        {
            _Stream = reader.CreateContentStream();
            var decoder = EncodedStreamFactory.CreateDecoder(_TransferEncoding, _Stream);
            reader.ReadContent((sender, line) =>
            {
                if (line == null)
                {
                    decoder.Flush();
                }
                else
                {
                    decoder.Write(line);
                }
            });
            ResetStream();
        }
    }
}
