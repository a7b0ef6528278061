using System;
using System.IO;
using System.Text;
using System.Threading;
using Dravodor.InternetMail.SMTP.Client;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class SMTPSenderTests
    {
        sealed class Site : ISMTPSenderSite
        {
            // No server is reached: the send to each host fails at once.
            public ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream)
            {
                throw new InvalidOperationException("no server");
            }
        }

        sealed class Sender : SMTPSender
        {
            public Sender() : base(new Site()) { }

            // The second domain is resolved after the send to the first one has ended.
            protected override string[] _ResolveHost(string host)
            {
                if (host == "b.test")
                    Thread.Sleep(500);
                return new[] { "mx." + host };
            }
        }

        [Fact]
        public void MessageToTwoDomainsCompletesOnceWithBothResults()
        {
            var sender = new Sender();
            int calls = 0;
            SendResult[] results = null;
            var done = new ManualResetEvent(false);
            sender.BeginSend("from@test.local", new[] { "x@a.test", "y@b.test" }, new MemoryStream(Encoding.ASCII.GetBytes("Subject: t\r\n\r\nbody\r\n")),
                ar => { if (Interlocked.Increment(ref calls) == 1) results = sender.EndSend(ar); done.Set(); }, null);
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            Thread.Sleep(1000);

            Assert.Equal(1, calls);
            Assert.Equal(2, results.Length);
            Assert.All(results, r => Assert.Equal(550, r?.Status));
        }
    }
}
