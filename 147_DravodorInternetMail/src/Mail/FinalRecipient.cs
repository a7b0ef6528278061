using System;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The per-recipient fields of a delivery status notification (RFC 3464).
    /// </summary>
    [Serializable]
    public class FinalRecipient
    {
        public FinalRecipient()
        {
        }

        internal FinalRecipient(HeaderCollection headers)
        {
            Address = _AfterType(headers[MailHeaderInfo.GetString(MailHeaderID.FinalRecipient)]);
            OriginalRecipient = _AfterType(headers[MailHeaderInfo.GetString(MailHeaderID.OriginalRecipient)]);
            DiagnosticCode = _AfterType(headers[MailHeaderInfo.GetString(MailHeaderID.DiagnosticCode)]);
            ActionEnum action;
            if (Enum.TryParse((headers[MailHeaderInfo.GetString(MailHeaderID.Action)] ?? string.Empty).Trim(), true, out action))
            {
                Action = action;
            }
            string status = (headers[MailHeaderInfo.GetString(MailHeaderID.Status)] ?? string.Empty).Trim();
            Status = status.StartsWith("2") ? StatusEnum.RecipientDelivered
                : status.StartsWith("4") ? StatusEnum.TransientFailure
                : StatusEnum.RecipientFailed;
        }

        public string Address { get; set; }

        public string OriginalRecipient { get; set; }

        public ActionEnum Action { get; set; }

        public StatusEnum Status { get; set; }

        public string DiagnosticCode { get; set; }

        /// <summary>A recipient needs an address.</summary>
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(Address); }
        }

        internal void Send(HeadersStreamWriter writer)
        {
            var headers = new HeaderCollection();
            if (!string.IsNullOrEmpty(OriginalRecipient))
            {
                headers.Add(MailHeaderInfo.GetString(MailHeaderID.OriginalRecipient), "rfc822; " + OriginalRecipient);
            }
            headers.Add(MailHeaderInfo.GetString(MailHeaderID.FinalRecipient), "rfc822; " + Address);
            headers.Add(MailHeaderInfo.GetString(MailHeaderID.Action), Action.ToString().ToLowerInvariant());
            headers.Add(MailHeaderInfo.GetString(MailHeaderID.Status),
                Status == StatusEnum.RecipientDelivered ? "2.0.0" : Status == StatusEnum.TransientFailure ? "4.0.0" : "5.0.0");
            if (!string.IsNullOrEmpty(DiagnosticCode))
            {
                headers.Add(MailHeaderInfo.GetString(MailHeaderID.DiagnosticCode), "smtp; " + DiagnosticCode);
            }
            headers.EncodeHeaders(System.Text.Encoding.UTF8);
            writer.WriteHeaders(headers);
        }

        /// <summary>"rfc822; a@b" gives "a@b".</summary>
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
