using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.InternetMail.SMTP.Server;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Xunit;

// The module's outbound SMTP channel hands each message to the mail library's sender (147/053) with
// its own client callback (MailServer.Channels.SMTP.SmtpClientCallback); its inbound SMTP channel is
// the library's SMTP server and loads the DATA it wrote to the inbound queue with the library's
// reader (SMTPInboundChannel, through MailMessageStreamLoader). Both rules run here on localhost:
// the module's callback sends through the library to a library SMTP server that keeps what it got.
public class SmtpRelayOnLocalhostTests : IDisposable
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger.LoggerSMTPPOP3).Assembly;

	readonly ReceivingServer _Server;
	readonly LoggerSMTPPOP3 _Logger = new LoggerSMTPPOP3();
	readonly string _Logs = Path.Combine(Path.GetTempPath(), "smtp-logs-" + Guid.NewGuid().ToString("N"));

	public SmtpRelayOnLocalhostTests()
	{
		// The module's protocol logger, registered for the mail library at the module's start
		// (ServerSession); the library's SMTP client writes through it.
		Directory.CreateDirectory(_Logs);
		_Logger.Initialize(LoggerModeEnum.SingleFile, _Logs);
		_Server = new ReceivingServer { Address = "127.0.0.1", Port = FreePort(), ConnectionTimeout = 20000, ChannelType = ChannelType.PLAIN };
		_Server.Start();
	}

	public void Dispose()
	{
		_Server.Dispose();
		_Logger.Dispose();
		Directory.Delete(_Logs, true);
	}

	string ProtocolLog()
	{
		_Logger.Close();
		return File.ReadAllText(Path.Combine(_Logs, "protocols.log"));
	}

	static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	class Site : ISMTPSenderSite
	{
		public ISmtpClientCallback CreateSmtpSenderClientCallback(string hostname, string from, string[] to, Stream stream)
		{
			// As SMTPOutboundChannel.CreateSmtpSenderClientCallback does.
			var type = Module.GetType("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP.SmtpClientCallback", true);
			return (ISmtpClientCallback)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object[] { "mta.test.local", hostname, from, to, stream }, null);
		}
	}

	static void CopyStuffed(string text, Stream target)
	{
		var type = Module.GetType("Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.DotStuffing", true);
		type.GetMethod("CopyStuffed", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
			.Invoke(null, new object[] { new MemoryStream(Encoding.ASCII.GetBytes(text)), target, 4 });
	}

	SendResult[] Send(string from, string[] to, MailMessage message, out TimeSpan took)
	{
		var stream = new MemoryStream();
		message.SaveTo(stream);
		stream.Position = 0;
		var sender = new SMTPSender(new Site()) { Host = "127.0.0.1", Port = _Server.Port };
		// The results are taken in the completion callback, as SMTPOutboundChannel does: the sender
		// releases its wait handle once the callback has run.
		SendResult[] results = null;
		using (var done = new ManualResetEvent(false))
		{
			var watch = Stopwatch.StartNew();
			sender.BeginSend(from, to, stream, ar => { results = sender.EndSend(ar); done.Set(); }, null);
			Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "the send did not complete");
			took = watch.Elapsed;
		}
		return results;
	}

	[Fact]
	public void MessageIsRelayedAndTakenBackFromTheDataLines()
	{
		var message = new MailMessage("sender@test.local", "rcpt@example.org", "Relay check",
			"first line\r\n.line that starts with a dot\r\n.\r\n..two dots\r\nlast line");

		TimeSpan took;
		var results = Send("sender@test.local", new[] { "rcpt@example.org", "second@example.org" }, message, out took);

		Assert.Equal(2, results.Length);
		Assert.All(results, r => Assert.Equal(250, r.Status));
		var received = _Server.Received.Single();
		Assert.Equal("sender@test.local", received.From);
		Assert.Equal(new[] { "rcpt@example.org", "second@example.org" }, received.To);

		// As SMTPInboundChannel loads a received message.
		var loader = new MailMessageStreamLoader(new MemoryStream(received.Data));
		Assert.Empty(loader.LoadExceptions);
		var back = loader.Message;
		Assert.Equal("Relay check", back.Subject);
		Assert.Equal("sender@test.local", back.From.Address);
		Assert.Equal("first line\r\n.line that starts with a dot\r\n.\r\n..two dots\r\nlast line", back.Body.TrimEnd('\r', '\n'));
		// The callback ends the session with QUIT once the message is accepted, so the result
		// comes without waiting for the session timeout (30 seconds).
		Assert.True(took < TimeSpan.FromSeconds(15), "the send took " + took);
		string log = ProtocolLog();
		Assert.Contains("MAIL FROM:<sender@test.local>", log);
		Assert.Contains("QUIT", log);
	}

	[Fact]
	public void RecipientOfAMessageRejectedAfterItsDataIsNotReportedDelivered()
	{
		// The server accepts the recipient and then refuses the message body as too large.
		_Server.Limit = 64;
		var message = new MailMessage("sender@test.local", "rcpt@example.org", "Too large", new string('x', 200));

		TimeSpan took;
		var results = Send("sender@test.local", new[] { "rcpt@example.org" }, message, out took);

		Assert.Equal(552, results.Single().Status);
		Assert.Empty(_Server.Received);
	}

	[Fact]
	public void LinesStartingWithADotGetASecondOne()
	{
		// A buffer of 4 bytes, so line starts fall on buffer edges too.
		var target = new MemoryStream();
		CopyStuffed(".a\r\nb.\r\n.\r\n..c\r\nd\n.e", target);
		Assert.Equal("..a\r\nb.\r\n..\r\n...c\r\nd\n..e", Encoding.ASCII.GetString(target.ToArray()));
	}

	class Message
	{
		public string From;
		public string[] To;
		public byte[] Data;
	}

	// The library's SMTP server with the rules a test needs: anyone may send, and what a session sent
	// is kept in memory.
	class ReceivingServer : SMTPServer
	{
		readonly Dictionary<string, MemoryStream> _Open = new Dictionary<string, MemoryStream>();
		public readonly List<Message> Received = new List<Message>();

		public int Limit;

		public override string HostName { get { return "mx.example.org"; } }
		public override int MaxMessageSize { get { return Limit; } }
		public override AuthenticationType SupportedAuthenticationTypes { get { return AuthenticationType.None; } }
		protected override void OnException(Exception x) { }
		protected override ISMTPSessionSite AuthentificateUser(IAuthenticationSite authenticationSite) { return null; }
		protected override bool ValidateClientConnected(EndPoint enpoint) { return true; }
		protected override bool ValidateMailFrom(ISMTPSession session, string mailAddress) { return true; }

		protected override bool ValidateMailTo(ISMTPSession session, string recipientEmail, out string forwardPath)
		{
			forwardPath = recipientEmail;
			return true;
		}

		protected override bool ValidateMailBoxSize(ISMTPSession session, string recipientEmail, long messageSize) { return true; }

		protected override Stream BeginMessage(SMTPSession session)
		{
			var stream = new MemoryStream();
			lock (_Open) _Open[session.SessionID] = stream;
			return stream;
		}

		protected override void CommitMessage(SMTPSession session)
		{
			MemoryStream stream;
			lock (_Open) { stream = _Open[session.SessionID]; _Open.Remove(session.SessionID); }
			lock (Received) Received.Add(new Message { From = session.MailFrom, To = session.MailTo.ToArray(), Data = stream.ToArray() });
		}

		protected override void RollbackMessage(SMTPSession session)
		{
			lock (_Open) _Open.Remove(session.SessionID);
		}
	}
}
