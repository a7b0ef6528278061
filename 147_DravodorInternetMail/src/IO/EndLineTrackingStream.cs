using System;
using System.IO;

namespace Dravodor.InternetMail.IO
{
    /// <summary>
    /// Writes message data through to a stream, keeping track of whether it ends with a line break
    /// and with the terminating dot line ("CRLF.CRLF"), so that a protocol can close the data
    /// correctly.
    /// </summary>
    public class EndLineTrackingStream : Stream
    {
        private readonly Stream _Stream;
        private readonly byte[] _Tail = new byte[5];
        private long _Length;

        public EndLineTrackingStream(Stream stream)
        {
            _Stream = stream;
        }

        /// <summary>The data ends with CRLF.</summary>
        public bool IsEndLineInEndOfStream
        {
            get { return _Length >= 2 && _Tail[3] == '\r' && _Tail[4] == '\n'; }
        }

        /// <summary>The data ends with the terminating line "." (or is that line alone).</summary>
        public bool IsDotInEndOfStream
        {
            get
            {
                bool dotLine = _Length >= 3 && _Tail[2] == '.' && IsEndLineInEndOfStream;
                return dotLine && (_Length == 3 || (_Tail[0] == '\r' && _Tail[1] == '\n'));
            }
        }

        public void WriteEndLine()
        {
            Write(new[] { (byte)'\r', (byte)'\n' }, 0, 2);
        }

        public void WriteDot()
        {
            Write(new[] { (byte)'.', (byte)'\r', (byte)'\n' }, 0, 3);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _Stream.Write(buffer, offset, count);
            for (int i = Math.Max(0, count - _Tail.Length); i < count; i++)
            {
                Array.Copy(_Tail, 1, _Tail, 0, _Tail.Length - 1);
                _Tail[_Tail.Length - 1] = buffer[offset + i];
            }
            _Length += count;
        }

        public override long Length
        {
            get { return _Length; }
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

        public override long Position
        {
            get { return _Length; }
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
