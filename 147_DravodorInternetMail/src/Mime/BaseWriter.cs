using System.IO;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Writes a message: header blocks, lines and encoded content, to OriginalStream.
    /// </summary>
    public abstract class BaseWriter
    {
        private HeadersStreamWriter _HeadersWriter;

        public abstract Stream OriginalStream { get; }

        private HeadersStreamWriter HeadersWriter
        {
            get { return _HeadersWriter ?? (_HeadersWriter = new HeadersStreamWriter(OriginalStream)); }
        }

        internal void WriteHeaders(HeaderCollection headers)
        {
            HeadersWriter.WriteHeaders(headers);
        }

        internal void WriteLine()
        {
            HeadersWriter.WriteLine();
        }

        internal void WriteLine(string line)
        {
            HeadersWriter.WriteLine(line);
        }

        public virtual void Flush()
        {
            HeadersWriter.Flush();
        }
    }
}
