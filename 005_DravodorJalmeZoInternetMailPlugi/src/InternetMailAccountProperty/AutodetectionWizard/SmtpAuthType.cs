/*
 * Obsolete SMTP authentication choices: None, Plain or CramMD5.
 */
using System;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
    [Obsolete]
	public enum SmtpAuthType
	{
		None,
		Plain,
		CramMD5
	}
}
