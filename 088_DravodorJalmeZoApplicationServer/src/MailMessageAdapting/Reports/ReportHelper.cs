/*
 * Renders the HTML body of read, non-read, delivery and non-delivery reports by pulling
 * original-message properties through an IReportHelperSite and filling resource format templates.
 * BuildHtmlBodyForReport picks the template and builder for the message type, and each builder
 * formats a fixed set of positional arguments. Every property is type-checked through its
 * Discriminator before its value is read, with Resources.Unknown or an empty string taking the
 * place of anything absent. Subjects and names are HTML-encoded before insertion. Delivery reports
 * also read per-recipient rows through the session's ObjectDataManager.
 */
using System;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Report.Attributes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.IO;
using System.Net;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Reports
{
    public class ReportHelper
    {
        /// <summary>
        /// Read and non-read reports share one builder and differ only in template. Delivery and
        /// non-delivery reports share another, with the flag deciding whether per-recipient error
        /// text is rendered. Any other message type yields an empty string.
        /// </summary>
        public static string BuildHtmlBodyForReport(IReportHelperSite reportHelperSite)
        {
            switch (reportHelperSite.MessageType)
            {
                case global::Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageType.ReadReport:
                    return BuildBodyForReadReport(reportHelperSite, Resources.ReadReportBody);
                case global::Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageType.NonReadReport:
                    return BuildBodyForReadReport(reportHelperSite, Resources.UnreadReportBody);
                case global::Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageType.DeliveryReport:
                    return BuildBodyForDeliveryReport(reportHelperSite, Resources.DeliveryReportBody, false);
                case global::Dravodor.JalmeZo.Messaging.MailMessageAdapting.MessageType.NonDeliveryReport:
                    return BuildBodyForDeliveryReport(reportHelperSite, Resources.NondeliveryReportBody, true);
            }

            return string.Empty;
        }

        /// <summary>
        /// The template receives six positional arguments: {0} to {2} are the To, Cc and Bcc rows,
        /// {3} the encoded original subject, {4} the original submit time and {5} the read time.
        /// </summary>
        static string BuildBodyForReadReport(IReportHelperSite reportHelperSite, string body)
        {
            ObjectProperty pOrigDisplayTo = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_DISPLAY_TO.Tag);
            ObjectProperty pOrigDisplayCc = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_DISPLAY_CC.Tag);
            ObjectProperty pOrigDisplayBcc = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag);
            ObjectProperty pOrigSubject = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_SUBJECT.Tag);
            ObjectProperty pOrigSubmitTime = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag);
            ObjectProperty pReportTime = reportHelperSite.GetProperty(Attributes.PR_REPORT_TIME.Tag);
            ObjectProperty pCreationTime = reportHelperSite.GetProperty(PropertyTags.ObjectCreationTime);
            // The read time prefers the report time, then the object's creation time, then
            // Resources.Unknown. A property whose discriminator is not PT_SYSTIME counts as
            // absent.
            string readTime = pReportTime.Value.Discriminator == PropertyType.PT_SYSTIME ? GetDate(pReportTime).ToString() : string.Empty;
            if (string.IsNullOrEmpty(readTime))
            {
                if (pCreationTime.Value.Discriminator == PropertyType.PT_SYSTIME)
                    readTime = GetDate(pCreationTime).ToString();
                else
                    readTime = Resources.Unknown;
            }
            return string.Format(body
                , GetResipientsFormatedSHTML(pOrigDisplayTo, Resources.ToRecopientRow)
                , GetResipientsFormatedSHTML(pOrigDisplayCc, Resources.CCRecopientRow)
                , GetResipientsFormatedSHTML(pOrigDisplayBcc, Resources.BCCRecopientRow)
                , pOrigSubject.Value.Discriminator == PropertyType.PT_STRING ? WebUtility.HtmlEncode(pOrigSubject.Value.GetstrVal()) : string.Empty
                , pOrigSubmitTime.Value.Discriminator == PropertyType.PT_SYSTIME ? GetDate(pOrigSubmitTime).ToString() : Resources.Unknown
                , readTime);
        }

        /// <summary>
        /// FromFileTime treats the value as a Windows file time, counted in 100-nanosecond
        /// intervals, and returns local time. Despite the parameter name, this is used for every
        /// time property here, including report, creation and per-recipient times.
        /// </summary>
        static DateTime GetDate(ObjectProperty pOrigSubmitTime)
        {
            return DateTime.FromFileTime(pOrigSubmitTime.Value.GettVal());
        }

        /// <summary>
        /// Produces a whole row from the template rather than just the names, so an absent or empty
        /// recipient property drops its row entirely. For example, a Cc value of "A &amp; B" yields
        /// the row template with "A &amp;amp; B" in place of {0}.
        /// </summary>
        static string GetResipientsFormatedSHTML(ObjectProperty pOrigDisplayTo, string format)
        {
            string origDisplayTo = string.Empty;
            if (pOrigDisplayTo.Value.Discriminator == PropertyType.PT_STRING && !string.IsNullOrEmpty(pOrigDisplayTo.Value.GetstrVal()))
                origDisplayTo = string.Format(format, WebUtility.HtmlEncode(pOrigDisplayTo.Value.GetstrVal()));

            return origDisplayTo;
        }

        /// <summary>
        /// The header template takes {0} the encoded recipient list, {1} the subject, {2} the
        /// submit time and {3} the concatenated per-recipient lines. The lines stay
        /// Resources.Unknown when the recipients property is not of type PT_MV_OBJECT.
        /// </summary>
        static string BuildBodyForDeliveryReport(IReportHelperSite reportHelperSite, string header, bool includeReportText)
        {
            ObjectProperty pOrigDisplayTo = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_DISPLAY_TO.Tag);
            ObjectProperty pOrigSubject = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_SUBJECT.Tag);
            ObjectProperty pOrigSubmitTime = reportHelperSite.GetProperty(Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag);
            ObjectProperty pReportTime = reportHelperSite.GetProperty(Attributes.PR_REPORT_TIME.Tag);

            ObjectProperty recipientsTable = reportHelperSite.GetProperty(Schema.Message.PR_MESSAGE_RECIPIENTS);

            string recipients = pOrigDisplayTo.Value.Discriminator == PropertyType.PT_STRING ? pOrigDisplayTo.Value.GetstrVal() : string.Empty;
            // When the original display-to is absent or empty, the recipient list is rebuilt from
            // the recipient rows below.
            bool noRecipients = String.IsNullOrEmpty(recipients);

            string failedRecipients = Resources.Unknown;

            if (recipientsTable.Value.Discriminator == PropertyType.PT_MV_OBJECT)
            {
                StringBuilder sb = new StringBuilder(1024);

                // Each returned row holds the requested properties by position, so indices 0 to 4
                // below are the email address, display name, recipient display name, report time
                // and report text.
                ObjectProperty[][] recipProps =
                 reportHelperSite.Session.ObjectDataManager.GetProperties(
                    recipientsTable.Value.GetMVoidVal()
                    , Address.PR_EMAIL_ADDRESS
                    , PropertyTags.DisplayName
                    , Recipient.PR_RECIPIENT_DISPLAY_NAME
                    , Attributes.PR_REPORT_TIME.Tag
                    , Attributes.PR_REPORT_TEXT.Tag);

                for (int i = 0; i < recipProps.Length;i++ )
                {
                    // Rows that come back null are skipped and add neither a name to the list nor
                    // a line to the output.
                    if (recipProps[i] != null)
                    {
                        string displayName = string.Empty;
                        if (recipProps[i][1].Value.Discriminator == PropertyType.PT_STRING)
                            displayName = recipProps[i][1].Value.GetstrVal();

                        // The recipient display name overrides the plain display name when both
                        // are strings. The email address is used only when both are missing or
                        // empty, and Resources.Unknown when it is missing too.
                        if (recipProps[i][2].Value.Discriminator == PropertyType.PT_STRING)
                            displayName = recipProps[i][2].Value.GetstrVal();

                        if (string.IsNullOrEmpty(displayName))
                        {
                            if (recipProps[i][0].Value.Discriminator == PropertyType.PT_STRING)
                                displayName = recipProps[i][0].Value.GetstrVal();
                            else
                                displayName = Resources.Unknown;
                        }

                        // Names are joined with semicolons, so recipients "A" then "B" give "A;B".
                        // The list is HTML-encoded once, at the final format call.
                        if (noRecipients)
                        {
                            if (!string.IsNullOrEmpty(recipients))
                                recipients += ";";

                            recipients += displayName;
                        }

                        // DateTime.MinValue marks a missing report time. Non-delivery lines show
                        // it as empty text, and delivery lines show it as Resources.Unknown.
                        DateTime failureTime = DateTime.MinValue;
                        if (recipProps[i][3].Value.Discriminator == PropertyType.PT_SYSTIME)
                            failureTime = GetDate(recipProps[i][3]);

                        string errorMessage = Resources.Unknown;
                        if (recipProps[i][4].Value.Discriminator == PropertyType.PT_BINARY)
                        {
                            using (MemoryStream reportTextStream = new MemoryStream())
                            {
                                byte[] reportTextBytes = recipProps[i][4].Value.GetbinVal();
                                reportTextStream.Write(reportTextBytes, 0, reportTextBytes.Length);
                                reportTextStream.Position = 0;
                                // An empty binary value leaves errorMessage as Resources.Unknown.
                                // Otherwise StreamReader decodes the bytes as UTF-8 unless a
                                // byte-order mark names another encoding.
                                if (reportTextStream.Length != 0)
                                using (StreamReader reader = new StreamReader(reportTextStream))
                                {
                                    errorMessage = reader.ReadToEnd();
                                }
                            }
                        }

                        string failedMessage = null;
                        // Non-delivery lines take three arguments: name, time and encoded error
                        // text. Delivery lines omit the error text.
                        if (includeReportText)
                            failedMessage = string.Format(Resources.UnDeliveryReportBodyRecipLine
                                , string.IsNullOrEmpty(displayName) ? Resources.Unknown : WebUtility.HtmlEncode(displayName)
                                , failureTime == DateTime.MinValue ? string.Empty : failureTime.ToString()
                                , string.IsNullOrEmpty(errorMessage) ? Resources.Unknown : WebUtility.HtmlEncode(errorMessage));
                        else
                            failedMessage = string.Format(Resources.DeliveryReportBodyRecipLine
                                , string.IsNullOrEmpty(displayName) ? Resources.Unknown : WebUtility.HtmlEncode(displayName)
                                , failureTime == DateTime.MinValue ? Resources.Unknown : failureTime.ToString());

                        // Each recipient line ends with a line break, so failedRecipients becomes
                        // an empty string when every row was null.
                        sb.AppendLine(failedMessage);
                    }
                }

                failedRecipients = sb.ToString();
            }

            return string.Format(header
                , WebUtility.HtmlEncode(recipients)
                , pOrigSubject.Value.Discriminator == PropertyType.PT_STRING ? WebUtility.HtmlEncode(pOrigSubject.Value.GetstrVal()) : string.Empty
                , pOrigSubmitTime.Value.Discriminator == PropertyType.PT_SYSTIME ? GetDate(pOrigSubmitTime).ToString() : Resources.Unknown
                , failedRecipients);
        }
    }
}
