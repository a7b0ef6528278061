using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.POP3;
using Dravodor.InternetMail.POP3.Server;
using Dravodor.InternetMail.SMTP.Server;

// The project's own mail library (147/053) as the mail server on this machine that the tests' messages go to: its SMTP
// server with the rules a test needs (anyone may send to anyone) keeping what it was sent in memory, and its POP3 server
// holding one mailbox of given messages (any login, the given password).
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

	readonly string _Password;

	/// <summary>A server on a free port, or on the port given (a mail server's standard port, where an account's settings are looked
	/// for); with a password it asks the sender to sign in with it (any login).</summary>
	public LocalSmtpServer(int port = 0, string password = null)
	{
		_Password = password;
		Address = "127.0.0.1";
		Port = port == 0 ? ModuleProcess.FreePort() : port;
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
	public override AuthenticationType SupportedAuthenticationTypes { get { return _Password == null ? AuthenticationType.None : AuthenticationType.PLAIN | AuthenticationType.LOGIN; } }
	protected override void OnException(Exception x) { }
	protected override ISMTPSessionSite AuthentificateUser(IAuthenticationSite authenticationSite) { return _Password != null && authenticationSite.IsPasswordsEquals(_Password) ? new Site() : null; }

	sealed class Site : ISMTPSessionSite
	{
		public void Dispose() { }
	}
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

public sealed class LocalPop3Mailbox : POP3Server
{
	readonly List<byte[]> _Messages = new List<byte[]>();
	readonly string _Password;

	/// <summary>An SMTP server whose received mail this mailbox holds too (the mailbox of the addresses it serves).</summary>
	public LocalSmtpServer DeliveredBy;

	public LocalPop3Mailbox(string password, params string[] messages) : this(0, password, messages)
	{
	}

	public LocalPop3Mailbox(int port, string password, params string[] messages)
	{
		_Password = password;
		foreach (string message in messages)
			_Messages.Add(System.Text.Encoding.UTF8.GetBytes(message));
		Address = "127.0.0.1";
		Port = port == 0 ? ModuleProcess.FreePort() : port;
		ChannelType = ChannelType.PLAIN;
		Start();
	}

	public override System.Security.Cryptography.X509Certificates.X509Certificate Certificate { get { return null; } }
	public override AuthenticationType SupportedAuthenticationTypes { get { return AuthenticationType.PLAIN | AuthenticationType.LOGIN; } }
	public override IPOP3SessionSite AuthentificateUser(IAuthenticationSite site) { return site.IsPasswordsEquals(_Password) ? new Site(DeliveredBy == null ? _Messages : _Messages.Concat(DeliveredBy.Received.Select(m => m.Data)).ToList()) : null; }

	sealed class Site : IPOP3SessionSite
	{
		readonly List<byte[]> _Messages;
		public Site(List<byte[]> messages) { _Messages = messages; }
		public string Login { get { return null; } }
		public int MessagesCount { get { return _Messages.Count; } }
		public long TotalMessagesSize { get { return _Messages.Sum(m => (long)m.Length); } }
		public IEnumerable<POP3Message> Messages { get { return Enumerable.Range(1, _Messages.Count).Select(GetMessage).ToArray(); } }
		public POP3Message GetMessage(int messageNr)
		{
			if (messageNr < 1 || messageNr > _Messages.Count)
				return null;
			return new POP3Message { MessageNr = messageNr, MessageID = "local-" + messageNr, MessageSize = _Messages[messageNr - 1].Length };
		}
		public string GetMessageTopLines(int messageNr, int numberOfLines) { return null; }
		public void WriteMessageData(int messageNr, Stream messageData) { messageData.Write(_Messages[messageNr - 1], 0, _Messages[messageNr - 1].Length); }
		public bool DeleteMessage(int messageNr) { return false; }
		public void RollbackChanges() { }
		public void CommitChanges() { }
		public void Dispose() { }
	}
}
