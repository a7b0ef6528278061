/*
 * Wraps an AccountOptions flag set so it can serve as a grid cell value, and turns it into
 * readable text. Each of four flags, when set, adds its localized resource label and a semicolon,
 * always in the same fixed order. ToString joins the entries with spaces for one-line display, and
 * TollTopToString joins them with carriage returns.
 */
#region

using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	/// <summary>
	/// Абстрагирование от описания класса AccountOptions
	/// </summary>
	public class AccountOptionsDescriptor
	{
		public AccountOptions Options;

		public AccountOptionsDescriptor(AccountOptions options)
		{
			Options = options;
		}

		public override String ToString()
		{
			String result = String.Empty;
			// Each flag is tested with a full mask match. For example, ChangePasswordOnNextLogon |
			// Disabled yields "label; label;" once the trailing space is trimmed, and a value with
			// no flags set yields an empty string.
			if ((Options & AccountOptions.ChangePasswordOnNextLogon) == AccountOptions.ChangePasswordOnNextLogon)
				result += String.Format("{0}{1} ", Resources.ChangePwdOnNextLogon, ";");
			if ((Options & AccountOptions.UserCannotChangePassword) == AccountOptions.UserCannotChangePassword)
				result += String.Format("{0}{1} ", Resources.PasswordChangeDisabled, ";");
			if ((Options & AccountOptions.PasswordNeverExpires) == AccountOptions.PasswordNeverExpires)
				result += String.Format("{0}{1} ", Resources.PasswordNotExpired, ";");
			if ((Options & AccountOptions.Disabled) == AccountOptions.Disabled)
				result += String.Format("{0}{1} ", Resources.AccountDisabled, ";");
			return result.Trim();
		}

		public String TollTopToString()
		{
			String result = String.Empty;
			if ((Options & AccountOptions.ChangePasswordOnNextLogon) == AccountOptions.ChangePasswordOnNextLogon)
				result += String.Format("{0}{1}\r", Resources.ChangePwdOnNextLogon, ";");
			if ((Options & AccountOptions.UserCannotChangePassword) == AccountOptions.UserCannotChangePassword)
				result += String.Format("{0}{1}\r", Resources.PasswordChangeDisabled, ";");
			if ((Options & AccountOptions.PasswordNeverExpires) == AccountOptions.PasswordNeverExpires)
				result += String.Format("{0}{1}\r", Resources.PasswordNotExpired, ";");
			if ((Options & AccountOptions.Disabled) == AccountOptions.Disabled)
				result += String.Format("{0}{1}\r", Resources.AccountDisabled, ";");
			// Trim drops the carriage return after the last entry.
			return result.Trim();
		}
	}
}
