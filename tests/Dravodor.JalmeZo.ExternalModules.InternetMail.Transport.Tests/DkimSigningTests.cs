using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dravodor.InternetMail.DKIM;
using Dravodor.InternetMail.Mail;
using MimeKit;
using MimeKit.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

// The module's outbound SMTP channel signs each message with the DKIM key, selector, domain and
// header list of the mail server's settings (SMTPOutboundChannel: DkimSigner, relaxed/relaxed,
// RSA-SHA256, then DkimSign over the copy saved for sending) and sends the signed copy. The
// receiver's check is made here on those very bytes, with the public key the DNS record would give.
public class DkimSigningTests
{
	static readonly Assembly Module = typeof(Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger.LoggerSMTPPOP3).Assembly;
	static readonly AsymmetricCipherKeyPair Key = NewKey();

	static AsymmetricCipherKeyPair NewKey()
	{
		var generator = new RsaKeyPairGenerator();
		generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
		return generator.GenerateKeyPair();
	}

	static string Pem(AsymmetricKeyParameter key)
	{
		var text = new StringWriter();
		var writer = new PemWriter(text);
		writer.WriteObject(key);
		writer.Writer.Flush();
		return text.ToString();
	}

	static object Create(string type, params object[] args)
	{
		return Activator.CreateInstance(Module.GetType(type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
	}

	// As SMTPOutboundChannel signs a message and serializes it for sending.
	static byte[] SignAndSave(MailMessage message, string[] headers)
	{
		var keySigner = Module.GetType("Dravodor.InternetMail.DKIM.PrivateKeySigner", true)
			.GetMethod("Create", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { Pem(Key.Private) });
		var signer = Create("Dravodor.InternetMail.DKIM.DkimSigner", keySigner, "example.com", "mail", message, message.Body, headers);
		signer.GetType().GetProperty("SigningAlgorithm").SetValue(signer, SigningAlgorithm.RSASha256);
		signer.GetType().GetProperty("HeaderCanonicalization").SetValue(signer, Dravodor.InternetMail.DKIM.DkimCanonicalizationAlgorithm.Relaxed);
		signer.GetType().GetProperty("BodyCanonicalization").SetValue(signer, Dravodor.InternetMail.DKIM.DkimCanonicalizationAlgorithm.Relaxed);
		// The message is saved once for sending; the saved copy is signed as it is.
		var saved = new MemoryStream();
		message.SaveTo(saved);
		Stream signed;
		try
		{
			signed = (Stream)Module.GetType("Dravodor.InternetMail.DKIM.MailMessageDkimExtensions", true)
				.GetMethod("DkimSign", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { saved, signer });
		}
		catch (TargetInvocationException ex)
		{
			throw ex.InnerException;
		}
		using (signed)
		{
			var sent = new MemoryStream();
			signed.CopyTo(sent);
			return sent.ToArray();
		}
	}

	class Locator : IDkimPublicKeyLocator
	{
		public string Domain, Selector;

		public AsymmetricKeyParameter LocatePublicKey(string methods, string domain, string selector, CancellationToken cancellationToken = default(CancellationToken))
		{
			Domain = domain;
			Selector = selector;
			return Key.Public;
		}

		public Task<AsymmetricKeyParameter> LocatePublicKeyAsync(string methods, string domain, string selector, CancellationToken cancellationToken = default(CancellationToken))
		{
			return Task.FromResult(LocatePublicKey(methods, domain, selector, cancellationToken));
		}
	}

	static bool Verify(byte[] sent, Locator locator)
	{
		var message = MimeMessage.Load(new MemoryStream(sent));
		int index = message.Headers.IndexOf(HeaderId.DkimSignature);
		Assert.True(index >= 0, "no DKIM-Signature header");
		return new DkimVerifier(locator).Verify(message, message.Headers[index]);
	}

	[Fact]
	public void SentMessageCarriesAValidSignature()
	{
		var message = new MailMessage("\"Ivan Petrov\" <ivan@example.com>", "bob@example.org", "Quarterly report",
			"Hello Bob,\r\n\r\nthe report is attached.\r\n.\r\nRegards");
		message.Attachments.Add(new Attachment(new MemoryStream(Encoding.UTF8.GetBytes("q1;q2;q3")), "report.csv"));

		var locator = new Locator();
		byte[] sent = SignAndSave(message, new[] { "From", "To", "Subject", "Date" });

		Assert.True(Verify(sent, locator));
		Assert.Equal("example.com", locator.Domain);
		Assert.Equal("mail", locator.Selector);
	}

	[Fact]
	public void SignatureFailsWhenTheBodyIsChanged()
	{
		var message = new MailMessage("ivan@example.com", "bob@example.org", "Note", "original text");
		// The header list of the settings need not name From; it is signed anyway.
		byte[] sent = SignAndSave(message, new[] { "To", "Subject" });

		string tampered = Encoding.ASCII.GetString(sent).Replace("original text", "changed text");
		Assert.False(Verify(Encoding.ASCII.GetBytes(tampered), new Locator()));
	}
}
