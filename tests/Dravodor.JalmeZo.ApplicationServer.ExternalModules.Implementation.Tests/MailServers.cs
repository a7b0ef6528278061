using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.SMTP.Server;

// The project's own mail library (147/053) as the mail server on this machine that the tests' messages go to: its SMTP
// server with the rules a test needs (anyone may send to anyone) keeping what it was sent in memory.
public sealed class LocalSmtpServer : SMTPServer
{
	public sealed class Message
	{
		public string From;
		public string[] To;
		public byte[] Data;
		public string Text { get { return System.Text.Encoding.UTF8.GetString(Data); } }
	}

	readonly Dictionary<string, MemoryStream> _Open = new Dictionary<string, MemoryStream>();
	readonly List<Message> _Received = new List<Message>();

	public LocalSmtpServer()
	{
		Address = "127.0.0.1";
		Port = ModuleProcess.FreePort();
		ConnectionTimeout = 20000;
		ChannelType = ChannelType.PLAIN;
		Start();
	}

	public Message[] Received { get { lock (_Received) return _Received.ToArray(); } }

	/// <summary>Waits up to the given time for a message whose text contains the given string.</summary>
	public Message WaitFor(string text, TimeSpan timeout)
	{
		DateTime until = DateTime.Now + timeout;
		while (DateTime.Now < until)
		{
			Message message = Received.FirstOrDefault(m => m.Text.Contains(text));
			if (message != null)
				return message;
			System.Threading.Thread.Sleep(1000);
		}
		return null;
	}

	public override string HostName { get { return "mail.example.test"; } }
	public override AuthenticationType SupportedAuthenticationTypes { get { return AuthenticationType.None; } }
	protected override void OnException(Exception x) { }
	protected override ISMTPSessionSite AuthentificateUser(IAuthenticationSite authenticationSite) { return null; }
	protected override bool ValidateClientConnected(EndPoint enpoint) { return true; }
	protected override bool ValidateMailFrom(ISMTPSession session, string mailAddress) { return true; }
	protected override bool ValidateMailTo(ISMTPSession session, string recipientEmail, out string forwardPath) { forwardPath = recipientEmail; return true; }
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
		lock (_Received) _Received.Add(new Message { From = session.MailFrom, To = session.MailTo.ToArray(), Data = stream.ToArray() });
	}

	protected override void RollbackMessage(SMTPSession session)
	{
		lock (_Open) _Open.Remove(session.SessionID);
	}
}
