using System.IO;
using System.Linq;
using System.Text;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.SMTP.Client;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class MailMessageTests
    {
        static MailMessage RoundTrip(MailMessage message)
        {
            var stream = new MemoryStream();
            message.SaveTo(stream);
            stream.Position = 0;
            var received = new MailMessage();
            received.FromStream(stream);
            return received;
        }

        [Fact]
        public void SavedMessageIsReadBack()
        {
            var message = new MailMessage("\"Ivan Petrov\" <ivan@example.com>", "bob@example.org", "Привет, тема", "Тело письма\r\nвторая строка");
            message.CC.Add("\"Doe, J\" <j@example.net>, k@example.net");
            message.Attachments.Add(new Attachment(new MemoryStream(Encoding.UTF8.GetBytes("данные")), "файл.txt"));

            var received = RoundTrip(message);

            Assert.Equal("ivan@example.com", received.From.Address);
            Assert.Equal("Ivan Petrov", received.From.DisplayName);
            Assert.Equal(new[] { "j@example.net", "k@example.net" }, received.CC.Select(a => a.Address));
            Assert.Equal("Doe, J", received.CC[0].DisplayName);
            Assert.Equal("Привет, тема", received.Subject);
            Assert.Equal("Тело письма\r\nвторая строка", received.Body);
            Assert.Equal("файл.txt", received.Attachments.Single().Name);
            Assert.Equal("данные", new StreamReader(received.Attachments[0].ContentStream, Encoding.UTF8).ReadToEnd());
            Assert.Empty(received.ErrorsList);
        }

        [Fact]
        public void PlainTextPartIsTheBodyAndHtmlAView()
        {
            const string raw =
                "From: a@example.com\r\nTo: b@example.com\r\nSubject: =?koi8-r?Q?=F0=D2=C9=D7=C5=D4?=\r\n" +
                "MIME-Version: 1.0\r\nContent-Type: multipart/alternative; boundary=\"----=_Part_0001_ABC\"\r\n\r\n" +
                "This is a multi-part message in MIME format.\r\n\r\n" +
                "------=_Part_0001_ABC\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\n" +
                "Hello =\r\nworld =E2=82=AC\r\n" +
                "------=_Part_0001_ABC\r\nContent-Type: text/html; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n" +
                "PGI+SGVsbG88L2I+\r\n" +
                "------=_Part_0001_ABC--\r\n";
            var message = new MailMessage();
            message.FromStream(new MemoryStream(Encoding.ASCII.GetBytes(raw)));

            Assert.Equal("Привет", message.Subject);
            Assert.Equal("Hello world €", message.Body);
            Assert.False(message.IsBodyHtml);
            var view = message.AlternateViews.Single();
            Assert.Equal("text/html", view.ContentType.Type);
            Assert.Equal("<b>Hello</b>", new StreamReader(view.ContentStream).ReadToEnd());
        }

        [Fact]
        public void NonDeliveryReportCarriesStatusAndLeavesOutOversizedOriginal()
        {
            var original = new MailMessage("a@example.com", "b@example.org", "Report me", "text") { MessageId = "<1@example.com>" };
            var results = new[] { new SendResult("b@example.org", "552 Message exceeds allowed size", 552, null) };

            var report = RoundTrip(original.CreateNonDeliveryReport("a@example.com", "postmaster@example.com", results, "mta.example.com"));

            Assert.Equal("Undeliverable: Report me", report.Subject);
            Assert.Equal("<1@example.com>", report.DeliveryStatus.OriginalEnvelopeID);
            var recipient = report.DeliveryStatus.FinalRecipients.Single();
            Assert.Equal("b@example.org", recipient.Address);
            Assert.Equal(ActionEnum.Failed, recipient.Action);
            Assert.Equal(StatusEnum.Fail, recipient.Status);
            Assert.Empty(report.Messages);
        }

        [Fact]
        public void NonDeliveryReportWithoutResultsIsNull()
        {
            var original = new MailMessage("a@example.com", "b@example.org", "Report me", "text");

            Assert.Null(original.CreateNonDeliveryReport("a@example.com", "postmaster@example.com", new SendResult[0], "mta.example.com"));
        }
    }
}
