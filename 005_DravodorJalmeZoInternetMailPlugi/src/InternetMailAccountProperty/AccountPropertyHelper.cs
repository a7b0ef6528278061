/*
 * Writes mail server account settings onto an object holder and can persist them together with
 * encrypted passwords. FillObjectHolder copies display name, server addresses, ports, logins and
 * e-mail only when they carry a value, but always writes channel and authentication types, the
 * "SMTP" address type and a fresh priority from CalculatePriority. When saving, it saves the
 * object in a transaction, then hands the password, RSA-encrypted by _SetPassword, to the secure
 * SMTP and POP3 property changers.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.InternetMail.Plugin.Address;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Settings;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
	public class AccountPropertyHelper
	{
		public static DS.OID FillObjectHolder(IObjectHolder settingsObject, MailServerAccountSettings settings, string displayName, string emailAddress, string password, bool saveChanges)
		{
			IObjectHolder mailSettingsObject = settingsObject;

			if (!string.IsNullOrEmpty(displayName))
			{
				_SetValue(mailSettingsObject, PropertyTags.DisplayName, displayName);	
			}

			if (!string.IsNullOrEmpty(settings.POP3.Address))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3ServerAddress.Tag, settings.POP3.Address);
			}

			if (!string.IsNullOrEmpty(settings.SMTP.Address))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpServerAddress.Tag, settings.SMTP.Address);
			}

			if (!string.IsNullOrEmpty(emailAddress))
			{
				_SetValue(mailSettingsObject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS, emailAddress);	
			}

			// A port of 0 counts as not given, so any stored port value is kept.
			if (settings.POP3.Port != 0)
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3Port.Tag, settings.POP3.Port);
			}

			if (settings.SMTP.Port != 0)
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpPort.Tag, settings.SMTP.Port);
			}

			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3ChannelType.Tag, settings.POP3.ChannelType);
			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpChannelType.Tag, settings.SMTP.ChannelType);

			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3AuthType.Tag, settings.POP3.AuthenticationType);
			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpAuthType.Tag, settings.SMTP.AuthenticationType);

			if (!string.IsNullOrEmpty(settings.POP3Login))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3Login.Tag, settings.POP3Login);	
			}

			// string.Equals is also true when both logins are null, so the same-as-POP3 flag is
			// set then too; when the logins differ and the SMTP login is empty, no SMTP login is
			// written.
			if (string.Equals(settings.POP3Login, settings.SMTPLogin))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag, true);
			}
			else if (!string.IsNullOrEmpty(settings.SMTPLogin))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpLogin.Tag, settings.SMTPLogin);	
			}

			_SetValue(mailSettingsObject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE, "SMTP");

			// The priority comes from the addresses under settingsObject.Parent, so the holder
			// must have a parent.
			int priority = CalculatePriority(settingsObject.Parent);
			_SetValue(mailSettingsObject, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority, priority);

			if (saveChanges)
			{
				// Commits at the end only when BeginTransactionIfNotExist returned a transaction;
				// with null, nothing is committed here.
				using (var transaction = settingsObject.Session.TransactionManager.BeginTransactionIfNotExist())
				{
					mailSettingsObject.SaveChanges();

					var securitySupplier = new InterfaceHolder<ISecuritySupplier>(settingsObject.Session, "InternetMail transport",
						"Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");

					// The same password goes to both the SMTP and POP3 changers, each only when
					// its login is set; the changers are looked up by the Id of the object just
					// saved.
					if (!string.IsNullOrEmpty(settings.SMTPLogin))
					{
						using (var passwordChanger = securitySupplier.Interface.QueryExternalAccountSmtpPwdSecurePropertyChanger(mailSettingsObject.Id))
						{
							_SetPassword(password, passwordChanger);
						}
					}

					if (!string.IsNullOrEmpty(settings.POP3Login))
					{
						using (var passwordChanger = securitySupplier.Interface.QueryExternalAccountPop3PwdSecurePropertyChanger(mailSettingsObject.Id))
						{
							_SetPassword(password, passwordChanger);
						}
					}

					if (transaction != null)
						transaction.Commit();
				}
			}
			

			return mailSettingsObject.Id;
		}

		/// <summary>
		/// Returns one more than the highest Priority among existing addresses, with 1 as the
		/// floor: no addresses gives 2, priorities 3 and 7 give 8.
		/// </summary>
		public static int CalculatePriority(IObjectHolder objectWithAddresses)
		{
			var holder = objectWithAddresses[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag];
			int maxPriority = 1;
			if (holder != null && holder.Exists)
			{
				using (IObjectContainer container = holder.OpenChildrenObjectsContainer())
				{
					container.ReSetFetchedAttributes(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority);
					foreach (var child in container.QueryObjects(0, false))
					{
						var priorityAttr = child[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority];
						if (priorityAttr != null && priorityAttr.Exists)
						{
							maxPriority = Math.Max(maxPriority, priorityAttr.IntValue);
						}
					}
				}
			}

			return ++maxPriority;
		}

		/// <summary>
		/// Builds an RSA instance from the changer's algorithm name and XML key, then stores the
		/// UTF-8 password encrypted with PKCS#1 v1.5 padding (fOAEP false); a null password throws
		/// in GetBytes.
		/// </summary>
		private static void _SetPassword(string password, IPasswordChanger pwdChanger)
		{
			using (var rsa = (System.Security.Cryptography.RSACryptoServiceProvider)System.Security.Cryptography.RSA.Create(pwdChanger.ScramblingAlgorithmName))
			{
				rsa.FromXmlString(pwdChanger.ScramblingKeyXmlString);
				pwdChanger.ScrambledPassword = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes(password), false);
			}
		}

		/// <summary>
		/// Tags the object does not expose are skipped silently instead of failing.
		/// </summary>
		private static void _SetValue(IObjectHolder mailSettingsObject, DS.TPropertyTag tPropertyTag, object val)
		{
			var propertyHolder = mailSettingsObject[tPropertyTag];
			if (propertyHolder != null)
			{
				propertyHolder.Value = val;
			}
		}

		/// <summary>
		/// True when the Priority attribute has no value; the indexer result is used without a null
		/// check.
		/// </summary>
		public static bool NeedChangePriority(IObjectHolder objectWithPriority)
		{
			return !objectWithPriority[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority].Exists;
		}
	}
}
