using System;
using System.IO;
using System.Text;
using Dravodor.InternetMail.Logging;
using Dravodor.InternetMail.Protocols.TCP.Node;
using Dravodor.TemplateLibrary.Collections;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// A protocol session over one TCP connection: the receive buffer its parsers read from, the
    /// send buffer its commands are written to, and the flags TcpNodeBase drives the I/O with.
    /// </summary>
    public abstract class NetworkSessionBase : IResponseParserBlock
    {
        private const int _InitialCapacity = 0x10000;

        private readonly ListEx<byte> _ReceiveBuffer = new ListEx<byte>(_InitialCapacity);
        private readonly ListEx<byte> _SendBuffer = new ListEx<byte>(_InitialCapacity);
        private Stream _SendStream;

        public ListEx<byte> ReceiveBuffer
        {
            get { return _ReceiveBuffer; }
        }

        /// <summary>Index of the first received byte not parsed yet.</summary>
        public int ReceiveOffset { get; set; }

        /// <summary>Received bytes not parsed yet.</summary>
        public int ReceiveSize
        {
            get { return _ReceiveBuffer.Count - ReceiveOffset; }
        }

        public ListEx<byte> SendBuffer
        {
            get { return _SendBuffer; }
        }

        /// <summary>Index of the first byte not sent yet.</summary>
        public int SendOffset { get; set; }

        /// <summary>Bytes waiting to be sent.</summary>
        public int SendSize
        {
            get { return _SendBuffer.Count - SendOffset; }
        }

        /// <summary>A stream that appends what is written to it to the send buffer.</summary>
        public Stream SendStream
        {
            get { return _SendStream ?? (_SendStream = new SendBufferStream(this)); }
        }

        public bool IsClosing { get; set; }

        public bool IsReceiving { get; set; }

        public bool IsSending { get; set; }

        public abstract ITcpClientSocket Socket { get; }

        public abstract ITcpClientSocket Connect(ITcpSecurityCallback securityCallback, string hostname, int port);

        public abstract bool Authenticated { get; }

        public abstract void BeginAuthentification();

        public abstract void RaiseException(Exception exception);

        public abstract void WriteReceiveLog();

        public abstract void WriteSendLog();

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public virtual void Disconnect()
        {
            if (Socket != null)
            {
                Socket.Dispose();
            }
        }

        /// <summary>
        /// Queues a command line for sending.
        /// </summary>
        public void Write(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            _Append(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Drops the parsed bytes, moving the rest to the start; a full buffer is grown so that
        /// receiving can go on.
        /// </summary>
        public void ShrinkReceiveBuffer()
        {
            if (ReceiveOffset > 0)
            {
                _RemoveFront(_ReceiveBuffer, ReceiveOffset);
                ReceiveOffset = 0;
            }
            if (_ReceiveBuffer.Count == _ReceiveBuffer.Capacity)
            {
                _ReceiveBuffer.Capacity *= 2;
            }
        }

        /// <summary>
        /// Drops the bytes already sent.
        /// </summary>
        public void ShrinkSendBuffer()
        {
            if (SendOffset > 0)
            {
                _RemoveFront(_SendBuffer, SendOffset);
                SendOffset = 0;
            }
        }

        /// <summary>
        /// Logs the received bytes not parsed yet, as the site allows.
        /// </summary>
        protected void _WriteReceiveLog(ILoggerSite site)
        {
            if (site.WriteEnabled(false))
            {
                LoggerFactory.Logger.WriteInformation(site, "RX: " + Encoding.Default.GetString(_ReceiveBuffer.DangerousGetArray(), ReceiveOffset, ReceiveSize).TrimEnd('\r', '\n'));
            }
        }

        /// <summary>
        /// Logs the bytes waiting to be sent, as the site allows.
        /// </summary>
        protected void _WriteSendLog(ILoggerSite site)
        {
            if (site.WriteEnabled(true))
            {
                LoggerFactory.Logger.WriteInformation(site, "TX: " + Encoding.Default.GetString(_SendBuffer.DangerousGetArray(), SendOffset, SendSize).TrimEnd('\r', '\n'));
            }
        }

        private void _Append(byte[] bytes, int offset, int count)
        {
            if (_SendBuffer.Count + count > _SendBuffer.Capacity)
            {
                _SendBuffer.Capacity = Math.Max(_SendBuffer.Capacity * 2, _SendBuffer.Count + count);
            }
            Array.Copy(bytes, offset, _SendBuffer.DangerousGetArray(), _SendBuffer.Count, count);
            _SendBuffer.Count += count;
        }

        private static void _RemoveFront(ListEx<byte> buffer, int count)
        {
            byte[] storage = buffer.DangerousGetArray();
            Array.Copy(storage, count, storage, 0, buffer.Count - count);
            buffer.Count -= count;
        }

        private sealed class SendBufferStream : Stream
        {
            private readonly NetworkSessionBase _Session;

            internal SendBufferStream(NetworkSessionBase session)
            {
                _Session = session;
            }

            public override bool CanRead
            {
                get { return false; }
            }

            public override bool CanSeek
            {
                get { return false; }
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override long Length
            {
                get { throw new NotSupportedException(); }
            }

            public override long Position
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _Session._Append(buffer, offset, count);
            }

            public override void Flush()
            {
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
