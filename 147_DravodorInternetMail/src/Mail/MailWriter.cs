using System;
using System.IO;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// Writes a message to a stream.
    /// </summary>
    public class MailWriter : BaseWriter
    {
        private readonly Stream _Stream;

        public MailWriter(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            _Stream = stream;
        }

        public override Stream OriginalStream
        {
            get { return _Stream; }
        }
    }
}
