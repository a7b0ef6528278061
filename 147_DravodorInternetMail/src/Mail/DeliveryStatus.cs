/*
 * Wraps a MIME part that holds a delivery-status report: a block of report-level headers, then one
 * header block for each final recipient. Built from a received part, it reads the part's stream
 * into Headers and FinalRecipients. The public constructor starts instead with an empty stream
 * from MemoryOrFileTemporaryStorageService, typed message/delivery-status. PrepareForSending goes
 * the other way and rewrites that stream from the current headers and recipients. Headers and
 * FinalRecipients are created on first use, and the header-backed properties read and write
 * through Headers.
 */
namespace Dravodor.InternetMail.Mail
{
    using System.Text;
    using System.IO;
    using Dravodor.InternetMail.Mime;
    using Dravodor.TemplateLibrary.IO;

    [System.Serializable]
    public class DeliveryStatus
    {
        readonly MimePart _Part;

        internal DeliveryStatus(MimePart mimePart)
        {
            _Part = mimePart;
            // Parse must run after _Part is assigned, because it reads the boundary through
            // ContentType, which comes from _Part.
            Parse(mimePart);
        }

        public DeliveryStatus()
        {
            _Part = new MimePart();
            _Part.SetContent(MemoryOrFileTemporaryStorageService.CreateStream(), new ContentType("message/delivery-status"), TransferEncoding.SevenBit);
        }

        void Parse(MimePart mimePart)
        {
            MailReader mailReader = new MailReader(mimePart.Stream);
            mailReader.ContentBoundary = ContentType.Boundary;
            // The first header block read goes to the report-level Headers; every later block is
            // treated as one recipient.
            mailReader.ReadHeaders(Headers, true);

            while (true)
            {
                HeaderCollection headers = new HeaderCollection();
                mailReader.ReadHeaders(headers, true);

                // A block with no headers is taken as the end of the report, so parsing stops at
                // the first empty block.
                if (headers.Count == 0) // no more to read
                {
                    break;
                }

                FinalRecipients.Add(headers);
            }
        }

        HeaderCollection _Headers;

        internal HeaderCollection Headers
        {
            get
            {
                if (_Headers == null)
                {
                    _Headers = new HeaderCollection();
                }
                return _Headers;
            }
        }

        internal IContentType ContentType
        {
            get
            {
                return _Part.ContentType;
            }
            set
            {
                _Part.ContentType = value;
            }
        }

        internal TransferEncoding TransferEncoding
        {
            get
            {
                return _Part.TransferEncoding;
            }
            set
            {
                _Part.TransferEncoding = value;
            }
        }

        FinalRecipientCollection _FinalRecipients;

        public FinalRecipientCollection FinalRecipients
        {
            get
            {
                if (_FinalRecipients == null)
                {
                    _FinalRecipients = new FinalRecipientCollection();
                }
                return _FinalRecipients;
            }
        }

        public string OriginalEnvelopeID
        {
            get
            {
                return Headers.Get(MailHeaderInfo.GetString(MailHeaderID.OriginalEnvelopeID));
            }
            set
            {
                string headerName = MailHeaderInfo.GetString(MailHeaderID.OriginalEnvelopeID);
                // A null or empty value removes the field instead of writing an empty header.
                if (string.IsNullOrEmpty(value))
                {
                    Headers.Remove(headerName);
                }
                else
                {
                    Headers.Add(headerName, value);
                }
            }
        }

        public string ReportingMTA
        {
            get
            {
                return Headers.Get(MailHeaderInfo.GetString(MailHeaderID.ReportingMTA));
            }
            set
            {
                string headerName = MailHeaderInfo.GetString(MailHeaderID.ReportingMTA);
                if (string.IsNullOrEmpty(value))
                {
                    Headers.Remove(headerName);
                }
                else
                {
                    Headers.Add(headerName, value);
                }
            }
        }

        internal MimePart MimePart
        {
            get
            {
                return _Part;
            }
        }

        internal void PrepareForSending()
        {
            // Rewinding first makes the writer overwrite the old content from the start of the
            // stream.
            _ResetStream();
            HeadersStreamWriter headersBnfWriter = new HeadersStreamWriter(MimePart.Stream);
            // Report headers are encoded with UTF-8 before they are written.
            _PrepareHeaders();
            headersBnfWriter.WriteHeaders(Headers);
            // This blank line ends the report-level block. FinalRecipients.Send then writes a
            // blank line after each recipient.
            headersBnfWriter.WriteLine();
            FinalRecipients.Send(headersBnfWriter);
            headersBnfWriter.Flush();
            // Truncating at the write position drops leftover old bytes. For example, if the old
            // content was 500 bytes and the new content is 300, bytes 300 to 499 would otherwise
            // remain. The final rewind leaves the stream ready to be read from the start.
            MimePart.Stream.SetLength(MimePart.Stream.Position);
            _ResetStream();
        }

        private void _ResetStream()
        {
            if (MimePart.Stream == null)
            {
                return;
            }
            if (MimePart.Stream.Position != 0)
            {
                MimePart.Stream.Seek(0, SeekOrigin.Begin);
            }
        }

        private void _PrepareHeaders()
        {
            Headers.EncodeHeaders(Encoding.UTF8);
        }
        
        public bool IsValid
        {
            get
            {
                // A report with two recipients is invalid if either one is invalid; an empty
                // report is invalid too.
                if (FinalRecipients.Count == 0) // report must have at least one recipient
                {
                    return false;
                }
                foreach (FinalRecipient recipient in FinalRecipients) // all recipients must be valid
                {
                    if (!recipient.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
