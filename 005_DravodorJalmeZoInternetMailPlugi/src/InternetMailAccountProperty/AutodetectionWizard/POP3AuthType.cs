/*
 * Obsolete POP3 authentication choices: None, Plain or Apop.
 */
using System;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard
{
    [Obsolete]
	public enum POP3AuthType
	{
		None,
		Plain,
		Apop
	}
}
