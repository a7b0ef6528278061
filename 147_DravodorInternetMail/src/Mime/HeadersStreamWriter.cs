using System.IO;
using System.Text;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Writes header fields ("Name: value" lines) and plain lines to a stream, in the encoding the
    /// reader uses for header lines.
    /// </summary>
    internal class HeadersStreamWriter
    {
        private readonly Stream _Stream;

        internal HeadersStreamWriter(Stream stream)
        {
            _Stream = stream;
        }

        /// <summary>
        /// A field given several values is written once per value.
        /// </summary>
        internal void WriteHeaders(HeaderCollection headers)
        {
            foreach (string name in headers.AllKeys)
            {
                string[] values = headers.GetValues(name);
                if (values == null)
                {
                    continue;
                }
                foreach (string value in values)
                {
                    WriteLine(name + ": " + value);
                }
            }
        }

        internal void WriteLine()
        {
            WriteLine(string.Empty);
        }

        internal void WriteLine(string line)
        {
            byte[] bytes = Encoding.Default.GetBytes(line + "\r\n");
            _Stream.Write(bytes, 0, bytes.Length);
        }

        internal void Flush()
        {
            _Stream.Flush();
        }
    }
}
