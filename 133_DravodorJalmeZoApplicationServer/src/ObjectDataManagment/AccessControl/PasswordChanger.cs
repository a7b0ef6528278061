/*
 * Changes a user's password from RSA-encrypted input sent by a client. Each instance makes its own
 * RSA key pair and exposes the public key as XML. Unless old mode is set, the client must first
 * set OldScrambledPassword to a password whose hash matches the stored one. That enables a later
 * ScrambledPassword set, which, inside one transaction, checks the password policy, clears the
 * must-change flag, extends the account expiration, and writes the encrypted password. It then
 * removes the user's sessions, sends a UserModified event and commits. UserHash computes an MD5
 * digest over a user's identity fields.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.CryptoProviders;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	internal class PasswordChanger : XInterface, IPasswordChanger, IPasswordChanger2
	{
		#region Constructors

		public PasswordChanger(OID userOID, IUserConnection userConnection, ICryptoProviderInternal cryptoProviderInternal, Events.Manager eventsManager, ISender eventsQueueManager, OID usid, ApplicationServer.AccessControl.Roles.IManager roleManager,
			IUserManagmentInternal userManagmentInternal, bool oldModeChange, IRemoveSessionsAfterModification sessionsRemover)
		{
			// Every PasswordChanger gets a fresh key pair, so data encrypted for one instance's
			// public key cannot be decrypted by another.
			_RSA = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(ScramblingAlgorithmName);
			_UserOID = userOID;
			_UserConnection = userConnection;
			_CryptoProviderInternal = cryptoProviderInternal ?? throw new ArgumentNullException("cryptoProviderInternal");
			_EventsManager = eventsManager;
			_EventsQueueManager = eventsQueueManager;
			_USID = usid;
			_RoleManager = roleManager ?? throw new ArgumentNullException("roleManager");
			_UserManagmentInternal = userManagmentInternal ?? throw new ArgumentNullException("userManagmentInternal");
			_OldModeChange = oldModeChange;
			_SessionsRemover = sessionsRemover;
		}

		#endregion

		#region Fields

		private readonly RSACryptoServiceProvider _RSA;
		private readonly OID _UserOID;
		private readonly OID _USID;
		private readonly IUserConnection _UserConnection;
		private readonly ICryptoProviderInternal _CryptoProviderInternal;
		private readonly Events.Manager _EventsManager;
		private readonly ISender _EventsQueueManager;
		private readonly bool _OldModeChange;
		private readonly IRemoveSessionsAfterModification _SessionsRemover;
		/// <summary>
		/// Set only when OldScrambledPassword matches, and never reset afterwards.
		/// </summary>
		private bool _AllowChangePassword;
		private ApplicationServer.AccessControl.Roles.IManager _RoleManager;
		private IUserManagmentInternal _UserManagmentInternal;

		#endregion

		#region Implementation of IPasswordChanger

		public string ScramblingAlgorithmName { get { return "RSA"; } }
		/// <summary>
		/// The false argument exports only the public parameters.
		/// </summary>
		public string ScramblingKeyXmlString { get { return _RSA.ToXmlString(false); } }
		public byte[] ScrambledPassword
		{
			set
			{
				// The false argument selects PKCS#1 v1.5 padding. The decrypted bytes are read as
				// UTF-8. Decryption and encryption both run before the permission check below.
				string password = new string(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
				byte[] encryptPassword = _CryptoProviderInternal.Encrypt(password);
				// In old mode the old-password check is skipped entirely.
				if (!_OldModeChange)
				{
					if (!_AllowChangePassword)
					{
						throw new ApplicationException(ResourceInternal.IncorrectOldPassword);
					}
				}
				using (TransactionLocker lockedConnection = new TransactionLocker(_UserConnection))
				{
					// The policy is checked before anything is read or written. If it throws, the
					// commit at the end is never reached.
					_CheckPasswordPolicy(lockedConnection, password);
					OID[] userOIDs = { _UserOID };
					UserPropertyTag[] propertyTags =
						{
							new UserPropertyTag(Schema.PropertyTags.UserPassword),
							new UserPropertyTag(Schema.PropertyTags.AccountExpirationDate),
							new UserPropertyTag(Schema.PropertyTags.AccountOptions)
						};
					ObjectProperty[][] objectProperties = lockedConnection.Connection.GetObjectProperties(userOIDs, propertyTags);
					ObjectPropsNormalizer.NormalizeObjectProperties(userOIDs, Converters.UserPropertyTags.ToPropertyTag(propertyTags), null, objectProperties, null, true);
					ObjectProperty[] existingProperties = objectProperties[0];
					// Positions 1 and 2 of existingProperties follow the order of propertyTags.
					// The account options are used only when the tag at position 2 matches;
					// otherwise they default to UserCannotChangePassword, which lacks both flags
					// tested below.
					AccountOptions userAccountOptions = AccountOptions.UserCannotChangePassword;
					if (existingProperties[2].PropertyTag.IsEquals(Schema.PropertyTags.AccountOptions))
						userAccountOptions = (AccountOptions)existingProperties[2].Value.GetlVal();

					var propsToExchange = new List<UserProperty>();
					var oldValues = new List<ObjectProperty>();
					var affectedProperties = new List<TPropertyTag>();
					// Setting a password satisfies the must-change-at-next-logon flag, so the flag
					// is cleared. The previous value is kept for the event.
					if ((userAccountOptions & AccountOptions.ChangePasswordOnNextLogon) == AccountOptions.ChangePasswordOnNextLogon)
					{
						userAccountOptions &= ~AccountOptions.ChangePasswordOnNextLogon;
						propsToExchange.Add(Converters.Properties.UserPropertyBuilder.Create((int)userAccountOptions, propertyTags[2].Tag));
						oldValues.Add(existingProperties[2]);
						affectedProperties.Add(propertyTags[2].Tag);
					}
					// For an account that is not disabled, expiration is reset to the current time
					// plus the configured period.
					if ((userAccountOptions & AccountOptions.Disabled) != AccountOptions.Disabled)
					{
						var accountExpireTime = (ContinualTimeSource.GetTime() + UserManagment.AccountExpirationPeriod(_UserConnection));
						propsToExchange.Add(Converters.Properties.UserPropertyBuilder.Create(accountExpireTime, propertyTags[1].Tag));
						oldValues.Add(existingProperties[1]);
						affectedProperties.Add(propertyTags[1].Tag);
					}
					// The password is written under UserPasswordBinary, while the event reports
					// UserPassword. No old value is recorded for it, so OldAffectedPropertyValues
					// can be one entry shorter than AffectedProperties.
					UserProperty encryptedPasswordUserProperty = Converters.Properties.UserPropertyBuilder.Create(encryptPassword, Schema.PropertyTags.UserPasswordBinary);
					propsToExchange.Add(encryptedPasswordUserProperty);
					affectedProperties.Add(Schema.PropertyTags.UserPassword);

					if (propsToExchange.Count > 0)
					{
						lockedConnection.Connection.WriteObjectProperties(userOIDs, new UserProperty[][] { propsToExchange.ToArray() }, false);
						if (_SessionsRemover != null)
							_SessionsRemover.RemoveUserSessions(_UserOID, lockedConnection.Connection.UserOID);
						// The event is sent only when both the events manager and the queue report
						// that events are needed.
						if (Events.Manager.NeedGenerateEvents(_EventsManager))
						{
							if (_EventsQueueManager.NeedGenerateEvents)
							{
								DS.Events._Event newEvent = new DS.Events._Event()
								{
									AuthorInfo = { AgentId = _RoleManager.ActAsUserOID },
									ActingAuthorInfo = { AgentId = _RoleManager.ActingUserOID },
									AuthorSessionID = _USID
								};
								DS.Events.UserModified userModified = new DS.Events.UserModified()
								{
									UserInfo = { AgentId = _UserOID },
									AffectedProperties = affectedProperties.ToArray(),
									OldAffectedPropertyValues = oldValues.ToArray()
								};
								newEvent.Info.SetaUserModified(userModified);
								_EventsQueueManager.Send(newEvent);
							}
						}
					}
					// Reached only if the policy check, the write, the session removal and the
					// event send all succeeded.
					lockedConnection.CommitTransaction();
				}
			}
		}

		public byte[] OldScrambledPassword
		{
			set
			{
				// A null value leaves the permission flag unchanged.
				if (value != null)
				{
					string userName;
					string passwordHash;
					string fullName;
					string description;
					AccountOptions accountOptions;
					_UserManagmentInternal.GetUserInfo(_UserOID, out userName, out passwordHash, out fullName, out description, out accountOptions);

					// The decrypted password is hashed and compared with the stored hash after
					// every "{fd}" is removed from it. A mismatch leaves the flag as it was.
					if (Connection.AuthenticationAlgorithms.JalmeZo.Hash(new string(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)))) ==
						passwordHash.Replace("{fd}", ""))
						_AllowChangePassword = true;
				}
			}
		}

		/// <summary>
		/// Reads the minimum length and complexity attributes of the password policy object. It
		/// returns without checking anything unless exactly one row comes back.
		/// </summary>
		private static void _CheckPasswordPolicy(TransactionLocker lockedConnection, string password)
		{
			ObjectProperty[][] objectProperties = lockedConnection.Connection.GetObjectProperties(
				new OID[] { Objects.PasswordPolicy.OID },
				new UserPropertyTag[] { new UserPropertyTag(Attributes.MinimumPasswordLength.Tag), new UserPropertyTag(Attributes.PasswordMustMeetComplexityRequirements.Tag) }
				);

			if (objectProperties == null || objectProperties.Length != 1)
				return;
			// A minimum length is enforced only when the discriminator of the first value is 3,
			// and then it is read with GetlVal.
			if (objectProperties[0][0].Value.Discriminator == 3)
			{
				int miniLength = objectProperties[0][0].Value.GetlVal();
				if (password.Length < miniLength)
				{
					throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);
				}
			}
			// Complexity applies when the second value has discriminator 11 and is true. The
			// password then needs at least six characters, with at least one digit, one uppercase
			// and one lowercase letter. For example, "abc123" fails for lack of an uppercase
			// letter, and "Abc123" passes.
			if ((objectProperties[0][1].Value.Discriminator == 11) && (objectProperties[0][1].Value.GetbVal()))
			{
				if (password.Length < 6)
				{
					throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);
				}
				bool isDigit = false;
				bool isUpper = false;
				bool isLower = false;
				for (int i = 0; i < password.Length; i++)
				{
					if (Char.IsDigit(password[i]))
						isDigit = true;
					if (Char.IsUpper(password[i]))
						isUpper = true;
					if (Char.IsLower(password[i]))
						isLower = true;
				}
				if (isDigit && isUpper && isLower)
					return;
				else
				{
					throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);
				}
			}
		}

		#endregion

        #region Implementation of XInterface

        /// <summary>
        /// The RSA key is released only on explicit disposal, not from a finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
				_RSA.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}

	class UserHash
	{
		/// <summary>
		/// Builds a byte stream from the OID bytes and the UTF-8 login, then adds password hash,
		/// full name and description where each is non-empty. It ends with the options and returns
		/// the stream's MD5 digest. An empty OID or empty login throws.
		/// </summary>
		public byte[] GetUserHash(OID userID, string login, string passwordHash, string fullName, string description, AccountOptions accountOptions)
		{
			if (userID.IsEmptyOrUnspecified())
				throw new ArgumentException("userID.IsEmptyOrUnspecified", "userID");
			if (String.IsNullOrEmpty(login))
				throw new ArgumentNullException("login");
			using (var memoryStream = new System.IO.MemoryStream())
			{
				byte[] oidBytes = Converters.OID.ToByteArray(userID);
				memoryStream.Write(oidBytes, 0, oidBytes.Length);

				byte[] loginBytes = Encoding.UTF8.GetBytes(login);
				memoryStream.Write(loginBytes, 0, loginBytes.Length);

				if (!String.IsNullOrEmpty(passwordHash))
				{
					byte[] passwordBytes = Encoding.UTF8.GetBytes(passwordHash);
					memoryStream.Write(passwordBytes, 0, passwordBytes.Length);
				}
				if (!String.IsNullOrEmpty(fullName))
				{
					byte[] fullNameBytes = Encoding.UTF8.GetBytes(fullName);
					memoryStream.Write(fullNameBytes, 0, fullNameBytes.Length);
				}
				if (!String.IsNullOrEmpty(description))
				{
					byte[] descriptionBytes = Encoding.UTF8.GetBytes(description);
					memoryStream.Write(descriptionBytes, 0, descriptionBytes.Length);
				}

				// BitConverter writes the four option bytes in the platform's byte order.
				byte[] accountOptionsBytes = BitConverter.GetBytes((int)accountOptions);
				memoryStream.Write(accountOptionsBytes, 0, accountOptionsBytes.Length);
				// ComputeHash reads from the current position, and after the writes that position
				// is at the end, so the stream is rewound first.
				memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
				using (var md5 = System.Security.Cryptography.MD5.Create())
				{
					return md5.ComputeHash(memoryStream);
				}
			}
		}
	}
}
