using System.IO;
using System.Text;

namespace Dravodor.InternetMail.IO
{
    /// <summary>
    /// Writes protocol text to a stream in the given encoding, flushing after each write; closing it
    /// leaves the stream open.
    /// </summary>
    public class TextStreamWriter
    {
        private Stream _Stream;
        private readonly Encoding _Encoding;

        public TextStreamWriter(Stream stream, Encoding encoding)
        {
            _Stream = stream;
            _Encoding = encoding;
        }

        public void Write(string text)
        {
            byte[] bytes = _Encoding.GetBytes(text);
            _Stream.Write(bytes, 0, bytes.Length);
            _Stream.Flush();
        }

        public void Close()
        {
            _Stream = null;
        }
    }
}
