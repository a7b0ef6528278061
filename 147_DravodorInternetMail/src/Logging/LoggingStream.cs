using System;
using System.IO;
using System.Text;

namespace Dravodor.InternetMail.Logging
{
    /// <summary>
    /// Writes through to a stream and logs each write as sent data ("TX: ...") when the site allows.
    /// </summary>
    public class LoggingStream : Stream
    {
        private readonly Stream _Stream;
        private readonly ILoggerSite _Site;

        public LoggingStream(Stream stream, ILoggerSite site)
        {
            _Stream = stream;
            _Site = site;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _Stream.Write(buffer, offset, count);
            if (LoggerFactory.Logger != null && _Site.WriteEnabled(true))
            {
                LoggerFactory.Logger.WriteInformation(_Site, "TX: " + Encoding.Default.GetString(buffer, offset, count).TrimEnd('\r', '\n'));
            }
        }

        public override void Flush()
        {
            _Stream.Flush();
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
