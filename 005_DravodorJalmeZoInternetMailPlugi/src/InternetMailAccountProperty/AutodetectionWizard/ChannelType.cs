/*
 * Obsolete connection security modes, the type of MailServerSettings channel properties.
 */
using System;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
    [Obsolete]
	public enum ChannelType
	{
		Open,
		SSL,
		TLS
	}
}
