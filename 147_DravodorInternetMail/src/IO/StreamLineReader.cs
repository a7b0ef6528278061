using System.IO;

namespace Dravodor.InternetMail.IO
{
    /// <summary>
    /// Reads the lines of a stream, each with its line feed.
    /// </summary>
    public class StreamLineReader : StreamLineReaderBase
    {
        private readonly Stream _Stream;
        private byte[] _Storage;

        public StreamLineReader(Stream stream)
        {
            _Stream = stream;
        }

        /// <summary>
        /// Keeps unread bytes; otherwise fills the buffer from the stream. False at the end of the
        /// stream.
        /// </summary>
        protected override bool _ReadBuffer()
        {
            if (_Buffer != null && _ReadPosition < _ReadLength)
            {
                return true;
            }
            _Buffer = _Storage ?? (_Storage = new byte[_BufferSize]);
            _ReadPosition = 0;
            _ReadLength = _Stream.Read(_Buffer, 0, _Buffer.Length);
            return _ReadLength > 0;
        }
    }
}
