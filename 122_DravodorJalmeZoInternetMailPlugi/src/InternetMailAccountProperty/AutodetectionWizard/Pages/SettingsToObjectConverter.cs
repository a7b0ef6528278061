/*
 * Copies server settings and user input into an account object's properties. It also computes an
 * address priority one above the highest already under the parent. When asked to save, it does so
 * inside a transaction, grants the parent full rights on a newly created account, and stores the
 * password RSA-encrypted. The password goes through the security supplier's changers for SMTP and
 * POP3.
 */
using System;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using System.Security.Cryptography;
using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	public class SettingsToObjectConverter
	{
		/// <summary>
		/// Empty strings and zero ports are skipped, so existing values stay; channel types, auth
		/// types, address type and priority are always written. The Id is returned whether or not
		/// anything was saved.
		/// </summary>
		public static DS.OID FillObjectHolder(
			ObjectModel.Data.IObjectHolder settingsObject, 
			MailServerAccountSettings settings,
			string displayName, 
			string emailAddress, 
			string password, 
			bool saveChanges
		)
		{
			var mailSettingsObject = settingsObject;

			if (!string.IsNullOrEmpty(displayName))
				_SetValue(mailSettingsObject, PropertyTags.DisplayName, displayName);

			if (!string.IsNullOrEmpty(settings.POP3.Address))
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3ServerAddress.Tag, settings.POP3.Address);

			if (!string.IsNullOrEmpty(settings.SMTP.Address))
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpServerAddress.Tag, settings.SMTP.Address);

			if (!string.IsNullOrEmpty(emailAddress))
				_SetValue(mailSettingsObject, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS, emailAddress);

			if (settings.POP3.Port != 0)
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3Port.Tag, settings.POP3.Port);

			if (settings.SMTP.Port != 0)
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpPort.Tag, settings.SMTP.Port);

			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3ChannelType.Tag, settings.POP3.ChannelType);
			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpChannelType.Tag, settings.SMTP.ChannelType);
			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3AuthType.Tag, settings.POP3.AuthenticationType);
			_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpAuthType.Tag, settings.SMTP.AuthenticationType);

			if (!string.IsNullOrEmpty(settings.POP3Login))
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.Pop3Login.Tag, settings.POP3Login);

			// Equal logins, including both null, set the "same as POP3" flag instead of an SMTP
			// login; otherwise a non-empty SMTP login is written.
			if (string.Equals(settings.POP3Login, settings.SMTPLogin))
			{
				_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag, true);
			}
			else
			{
				if (!string.IsNullOrEmpty(settings.SMTPLogin))
					_SetValue(mailSettingsObject, ExternalPop3Account.Attributes.SmtpLogin.Tag, settings.SMTPLogin);
			}

			_SetValue(mailSettingsObject, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE, "SMTP");

			// Priority depends on the parent's existing addresses, so it is computed per call and
			// not cached.
			var priority = CalculatePriority(settingsObject.Parent);

			_SetValue(mailSettingsObject, ApplicationServer.Messaging.Schema.Address.Priority, priority);

			if (saveChanges)
			{
				using (var transaction = settingsObject.Session.TransactionManager.BeginTransactionIfNotExist())
				{
					// IsNew is read before SaveChanges, since the ACL reset below must only happen
					// for an object this call created.
					var isCreating = mailSettingsObject.IsNew;
					mailSettingsObject.SaveChanges();

					if (isCreating)
					{//Gab die Rechte zur Verwaltung des Accounts weiter
						// Gives the parent object Read, Modify, Delete, CreateChildren and
						// DeleteChildren on the new account.
						mailSettingsObject.Session.ObjectDataManager.AccessControlManager.ResetACLs(
							mailSettingsObject.Id,
							new DS.OID[] { mailSettingsObject.Parent.Id },
							new ACL[] { new ACL() 
							{ 
								Read = PermissionState.Allowed,
								Modify = PermissionState.Allowed,
								DeleteChildren = PermissionState.Allowed,
								Delete = PermissionState.Allowed,
								CreateChildren = PermissionState.Allowed
							} }
						);
					}

					var securityProvider = new ObjectModel.Data.ExternalModules.InterfaceHolder<ExternalModules.InternetMail.Transport.ISecuritySupplier>
						(
							settingsObject.Session, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier"
						);

					// The same password is stored for SMTP and POP3, each only when that protocol
					// has a non-empty login; each changer is disposed right after.
					if (!string.IsNullOrEmpty(settings.SMTPLogin))
					{
						using (var pwdChanger = securityProvider.Interface.QueryExternalAccountSmtpPwdSecurePropertyChanger(mailSettingsObject.Id))
							_SetPassword(password, pwdChanger);
					}

					if (!string.IsNullOrEmpty(settings.POP3Login))
					{
						using (var pwdChanger = securityProvider.Interface.QueryExternalAccountPop3PwdSecurePropertyChanger(mailSettingsObject.Id))
							_SetPassword(password, pwdChanger);
					}

					// Commit runs only when BeginTransactionIfNotExist returned a transaction
					// object.
					if (transaction != null)
						transaction.Commit();
				}
			}

			return mailSettingsObject.Id;
		}

		/// <summary>
		/// Returns one more than the highest Priority among the address children: priorities 3 and
		/// 5 give 6; no hierarchy, no children or none with a priority give 2.
		/// </summary>
		public static int CalculatePriority(ObjectModel.Data.IObjectHolder objectWithAddresses)
		{
			var addressHierarchyTag = objectWithAddresses[ObjectWithAddresses.AddressHierarchyTag];
			var result = 1; // With one to start to ensure that the first entry is always 2

			if (addressHierarchyTag != null && addressHierarchyTag.Exists)
			{
				using (var addressContainer = addressHierarchyTag.OpenChildrenObjectsContainer())
				{
					addressContainer.ReSetFetchedAttributes(ApplicationServer.Messaging.Schema.Address.Priority);

					foreach (var entry in addressContainer.QueryObjects(0, false))
					{
						var priorityHolder = entry[ApplicationServer.Messaging.Schema.Address.Priority];
						// Entries lacking a Priority value are ignored rather than counted as
						// zero.
						if (priorityHolder != null && priorityHolder.Exists)
							result = Math.Max(result, priorityHolder.IntValue);
					}
				}
			}

			return result += 1; // To ensure that the result is unique
		}

		/// <summary>
		/// Encrypts the UTF-8 bytes of the password with the changer's public key using PKCS#1 v1.5
		/// padding (fOAEP false); that padding limits input to key bytes minus 11, e.g. 245 bytes
		/// for a 2048-bit key, and longer input throws CryptographicException.
		/// </summary>
		static void _SetPassword(string password, IPasswordChanger pwdChanger)
		{
			using (var rsaProvider = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(pwdChanger.ScramblingAlgorithmName))
			{
				rsaProvider.FromXmlString(pwdChanger.ScramblingKeyXmlString);
				pwdChanger.ScrambledPassword = rsaProvider.Encrypt(Encoding.UTF8.GetBytes(password), false);
			}
		}

		/// <summary>
		/// A tag the holder returns null for is silently skipped, so callers never fail on
		/// properties the object lacks.
		/// </summary>
		static void _SetValue(ObjectModel.Data.IObjectHolder mailSettingsObject, DS.TPropertyTag tPropertyTag, object val)
		{
			var property = mailSettingsObject[tPropertyTag];

			if (property != null)
				property.Value = val;
		}
	}
}
