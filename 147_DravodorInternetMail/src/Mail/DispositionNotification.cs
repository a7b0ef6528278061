using System.IO;
using System.Text;
using Dravodor.InternetMail.Mime;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The message/disposition-notification part of a read report (RFC 3798).
    /// </summary>
    [System.Serializable]
    public class DispositionNotification
    {
        private readonly MimePart _Part;

        public DispositionNotification()
        {
            _Part = new MimePart();
            _Part.SetContent(MemoryOrFileTemporaryStorageService.CreateStream(), new ContentType("message/disposition-notification"), TransferEncoding.SevenBit);
        }

        internal DispositionNotification(MimePart mimePart)
        {
            _Part = mimePart;
            var headers = new HeaderCollection();
            new MailReader(mimePart.Stream).ReadHeaders(headers, true);
            ReportingUA = _AfterType(headers[MailHeaderInfo.GetString(MailHeaderID.ReportingUA)]);
            FinalRecipient = _AfterType(headers[MailHeaderInfo.GetString(MailHeaderID.FinalRecipient)]);
            OriginalMessageID = headers[MailHeaderInfo.GetString(MailHeaderID.OriginalMessageID)];
            string disposition = headers[MailHeaderInfo.GetString(MailHeaderID.Disposition)];
            if (disposition != null)
            {
                Disposition = Disposition.Parse(disposition);
            }
        }

        public string ReportingUA { get; set; }

        public string FinalRecipient { get; set; }

        public string OriginalMessageID { get; set; }

        public Disposition Disposition { get; set; }

        /// <summary>A notification needs a final recipient and a disposition.</summary>
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(FinalRecipient) && Disposition != null; }
        }

        internal MimePart MimePart
        {
            get { return _Part; }
        }

        /// <summary>
        /// Writes the fields into the part's content, replacing what it held.
        /// </summary>
        internal void PrepareForSending()
        {
            var headers = new HeaderCollection();
            if (!string.IsNullOrEmpty(ReportingUA))
            {
                headers.Add(MailHeaderInfo.GetString(MailHeaderID.ReportingUA), ReportingUA);
            }
            headers.Add(MailHeaderInfo.GetString(MailHeaderID.FinalRecipient), "rfc822; " + FinalRecipient);
            if (!string.IsNullOrEmpty(OriginalMessageID))
            {
                headers.Add(MailHeaderInfo.GetString(MailHeaderID.OriginalMessageID), OriginalMessageID);
            }
            headers.Add(MailHeaderInfo.GetString(MailHeaderID.Disposition), Disposition.ToString());
            headers.EncodeHeaders(Encoding.UTF8);
            _Part.ResetStream();
            var writer = new HeadersStreamWriter(_Part.Stream);
            writer.WriteHeaders(headers);
            writer.Flush();
            _Part.Stream.SetLength(_Part.Stream.Position);
            _Part.ResetStream();
        }

        private static string _AfterType(string value)
        {
            if (value == null)
            {
                return null;
            }
            int separator = value.IndexOf(';');
            return (separator < 0 ? value : value.Substring(separator + 1)).Trim();
        }
    }
}
