/*
 * Obsolete serializable record of SMTP and POP3 server settings for the autodetection wizard:
 * host, ushort port, channel type from the obsolete ChannelType enum and authentication type per
 * protocol, plus the account address.
 */
using System;
using Dravodor.InternetMail.Authentication;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
    [Obsolete]
	[Serializable]
	public class MailServerSettings
	{
		public string Address { get; set; }

		public string ServerSMTP { get; set; }
		public ushort ServerSMTPPort { get; set; }
		public ChannelType ServerSMTPChannelType { get; set; }
		public AuthenticationType ServerSMTPAuthType { get; set; }

		public string ServerPOP3 { get; set; }
		public ushort ServerPOP3Port { get; set; }
		public ChannelType ServerPOP3ChannelType { get; set; }
		public AuthenticationType ServerPOP3AuthType { get; set; }

		/// <summary>
		/// Logins are kept per protocol; the record holds no password.
		/// </summary>
		public string ServerPOP3Login { get; set; }
		public string ServerSmtpLogin { get; set; }
	}
}
