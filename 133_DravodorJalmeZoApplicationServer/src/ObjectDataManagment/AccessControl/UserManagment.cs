/*
 * Manages user accounts on the server: finding a user by login, reading account properties,
 * creating, deleting and editing accounts, handing out password changers, managing group
 * membership and checking account expiry. Every method that touches stored data wraps its work in
 * a TransactionLocker on the user connection. Queries take a read lock and changes take a write
 * lock, and the write paths call CommitTransaction only after all of their steps and event sends
 * are done. Existence and membership questions go to the actors assistant, and each membership
 * change calls Reload on it so later checks see the new state. Most changing operations require
 * the caller to belong to the Administrators group, and completed changes post events through the
 * events queue when both the events manager and the queue ask for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy;
using Dravodor.JalmeZo.ApplicationServer.CryptoProviders;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.LoginValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Password;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Time;
using SortOrderSet = DS.SortOrderSet;
using String = System.String;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;
using Attributes = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Attributes;
using OID = DS.OID;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using RolePropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags;
using UserSessionManagment = Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	/// Builds on ActorBase, which supplies the user connection, session, ACL and actor managers,
	/// role manager and events queue used throughout; the fields below add the collaborators
	/// specific to accounts.
	/// </summary>
	internal class UserManagment : ActorBase, IUserManagmentInternal
	{
		/// <summary>
		/// May be null; Create skips the license object-count check in that case.
		/// </summary>
		private readonly IServerLicense _ServerLicense;
		/// <summary>
		/// Gives access to the actors assistant and the ACL cache; it is not null-checked, yet
		/// nearly every method depends on it.
		/// </summary>
		private IAssistant _Assistant;
		/// <summary>
		/// May be null; ChangeInfo then leaves the user's sessions in place. It is passed as given
		/// to every PasswordChanger built here.
		/// </summary>
		private UserSessionManagment.IRemoveSessionsAfterModification _SessionsRemover;
		/// <summary>
		/// Source of the crypto provider that decrypts binary passwords in GetUserInfo and is
		/// handed to each PasswordChanger.
		/// </summary>
		private CryptoProviders.ICryptoProviderInternalFactory _CryptoProviderInternalFactory;
		/// <summary>
		/// Decides whether licensing allows an account to be created, and is asked again when a
		/// disabled account is re-enabled.
		/// </summary>
		private IUserAccountAndSchemaLicenseTermsGuard _LicenseAccountGuard;
		/// <summary>
		/// Checks a login before Create stores it or ChangeInfo renames a user to it.
		/// </summary>
		private LoginValidation.ILoginValidator _LoginValidator;

		/// <summary>
		/// Only the crypto factory, the license guard and the login validator are null-checked; the
		/// other dependencies are stored as given.
		/// </summary>
		public UserManagment(
			ObjectDataManagment.DatabaseProviderGlue.IUserConnection userConnection,
			DS.OID usid,
			ISession userSession,
			IAssistant assistant,
			UserSessionManagment.IRemoveSessionsAfterModification sessionsRemover,
			IServerLicense serverLicense,
			CryptoProviders.ICryptoProviderInternalFactory cryptoProviderInternalFactory,
			IManager managerACL,
			ApplicationServer.AccessControl.IManager managerActors,
			IAccessControlManagerInternal accessManagerInternal,
			ISender eventsQueueManager,
			ApplicationServer.Events.Manager eventsManager,
			IUserAccountAndSchemaLicenseTermsGuard licenseAccountGuard,
			ILoginValidator loginValidator)
			: base(userConnection, usid, userSession, managerACL, managerActors, accessManagerInternal, eventsQueueManager, eventsManager)
		{
			_Assistant = assistant;
			_SessionsRemover = sessionsRemover;
			_ServerLicense = serverLicense;
			_CryptoProviderInternalFactory = cryptoProviderInternalFactory ?? throw new ArgumentNullException(nameof(cryptoProviderInternalFactory));
			_LicenseAccountGuard = licenseAccountGuard ?? throw new ArgumentNullException(nameof(licenseAccountGuard));
			_LoginValidator = loginValidator ?? throw new ArgumentNullException(nameof(loginValidator));
		}

		#region IUserManagment Members (Server)

		/// <summary>
		/// Asks the actors assistant rather than reading properties, and signals an unknown user
		/// with ObjectNotExists.
		/// </summary>
		public void CheckUserExists(OID userOID)
		{
			if (!_Assistant.ActorsAssistant.UserExists(userOID))
				throw new ObjectNotExists(Resource.UserNotExists);
		}

		/// <summary>
		/// Stops at the first missing user. The ApplicationException it throws keeps the original
		/// message, and its inner exception carries the array position, so a missing third OID
		/// gives an inner message formatted with 2.
		/// </summary>
		public void CheckUsersExists(params OID[] userOIDs)
		{
			for (var i = 0; i < userOIDs.Length; i++)
			{
				try
				{
					CheckUserExists(userOIDs[i]);
				}
				catch (Exception e)
				{
					throw new ApplicationException(e.Message, new ApplicationException(string.Format(Resource.IndexInArray, i)));
				}
			}
		}

		/// <summary>
		/// Searches the children of the actors dictionary linked through UserContainer for a login
		/// equal to the whole given string, with no partial matches. It returns
		/// UnspecifiedObjectOID when nothing matches and throws when two or more users share the
		/// login, so callers compare the result with unspecified instead of catching.
		/// </summary>
		public OID FindUser(string login)
		{
			if (login == null)
				throw new ArgumentNullException("login");

			// The read locker brackets only the query; callers such as Create and ChangeInfo reach
			// this method while already holding a write locker.
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				PropertyRestriction propRestr = new PropertyRestriction();
				propRestr.PropertyTag = PropertyTags.UserLogin;
				// The fuzzy level is set for the login tag's base type, with its type flags
				// removed.
				propRestr.Parameters.SetStringFuzzyLevel(
					DS.flFullString.ConstVal,
					Converters.PropertyTag.TypeRemoveFlags(propRestr.PropertyTag.Type));
				propRestr.PropertyValue = ObjectPropertyBuilder.Create(login, propRestr.PropertyTag);
				TableRestriction tblRestr = new TableRestriction();
				tblRestr.RestrictionType = DS.resProperty.ConstVal;
				tblRestr.Restriction = new Object[] { propRestr };
				OID[] userids = transactionLocker.Connection.GetChildObjects(
					new OID[] { Objects.ActorsDictionaryOID },
					new TPropertyTag[] { PropertyTags.UserContainer },
					tblRestr,
					new SortOrderSet()
					);
				if (userids == null || userids.Length == 0)
					return ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
				if (userids.Length > 1)
					throw new JalmeZoException(Resource.FoundMoreThanOneUserWithSameLogin);
				return userids[0];
			}
		}

		/// <summary>
		/// Fills five out values for one user, starting each at null or zero so that absent
		/// properties stay at those defaults. The password hash has two sources: a binary password,
		/// which is decrypted and rehashed with the prefix scheme, and a stored string password,
		/// which is used only when the binary path produced nothing.
		/// </summary>
		public void GetUserInfo(OID userOID, out string login, out string passwordHash, out string fullName, out string description, out AccountOptions accountOptions)
		{
			login = null;
			passwordHash = null;
			fullName = null;
			description = null;
			accountOptions = 0;

			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				CheckUserExists(userOID);

				// The order of this list fixes the indexes read below: 0 login, 1 string password,
				// 2 display name, 3 description, 4 account options, 5 binary password. Adding or
				// reordering tags means updating every index that follows.
				var propTagList = new List<TPropertyTag>
				{
					PropertyTags.UserLogin,
					PropertyTags.UserPassword,
					ObjectDataManagment.Schema.PropertyTags.DisplayName,
					ObjectDataManagment.Schema.PropertyTags.Description,
					PropertyTags.AccountOptions,
					PropertyTags.UserPasswordBinary
				};

				ObjectProperty[][] uActorProps = transactionLocker.Connection.GetObjectProperties(
					new OID[] { userOID },
					propTagList.ToArray().ToUserPropertyTag(this._UserConnection.UserOID));

				// Each slot is used only when its returned tag equals the requested one; a
				// mismatch is treated as the property being absent.
				if (uActorProps[0] != null)
				{
					if (PropertyTag.Equals(uActorProps[0][0].PropertyTag, PropertyTags.UserLogin))
						login = uActorProps[0][0].Value.GetstrVal();

					// Checked before the string password so that, when both exist, the hash
					// derived from the decrypted binary value is the one returned.
					if (PropertyTag.Equals(uActorProps[0][5].PropertyTag, PropertyTags.UserPasswordBinary))
					{
						string password = this._CryptoProviderInternalFactory.GetCryptoProviderInternal()
							.Decrypt(uActorProps[0][5].Value.GetbinVal());
						passwordHash = ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(password);
					}

					// Falls back to the stored string only when the binary branch left the hash
					// null or empty.
					if (string.IsNullOrEmpty(passwordHash) && PropertyTag.Equals(uActorProps[0][1].PropertyTag, PropertyTags.UserPassword))
						passwordHash = uActorProps[0][1].Value.GetstrVal();

					if (PropertyTag.Equals(uActorProps[0][2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
						fullName = uActorProps[0][2].Value.GetstrVal();

					if (PropertyTag.Equals(uActorProps[0][3].PropertyTag, ObjectDataManagment.Schema.PropertyTags.Description))
						description = uActorProps[0][3].Value.GetstrVal();

					if (PropertyTag.Equals(uActorProps[0][4].PropertyTag, PropertyTags.AccountOptions))
						accountOptions = (AccountOptions)uActorProps[0][4].Value.GetlVal();
				}
			}
		}

		/// <summary>
		/// Delegates to the actors assistant; UserInfos, UserLogins and a null argument to
		/// GetUserInfos all read this list.
		/// </summary>
		public OID[] Users
		{
			get
			{
				return _Assistant.ActorsAssistant.Users;
			}
		}

		/// <summary>
		/// Creates a user and returns its OID. userInfo is changed in place: a null FullName
		/// becomes the login, and an empty or unspecified UserOID is replaced by a new OID under
		/// the actors dictionary base, so the caller sees both values afterwards.
		/// </summary>
		public OID Create(UserInfo userInfo)
		{
			if (userInfo == null)
				throw new ArgumentNullException("userInfo");

			if (string.IsNullOrWhiteSpace(userInfo.Login))
				throw new ArgumentNullException("userInfo.Login");

			// Login validation and the license count check run before any lock is taken, so a
			// malformed login or an exhausted license fails without opening a transaction.
			_LoginValidator.Validate(userInfo.Login);

			//проверяем не было ли уже задействовано максимальное допустимое
			//количество аккаунтов для данного продукта
			if (_ServerLicense != null)
			{
				_ServerLicense.EnsureObjectCreationAllowed();
			}

			// Only null is replaced; an empty FullName is stored as it is.
			if (userInfo.FullName == null)
			{
				userInfo.FullName = userInfo.Login;
			}

			if (Converters.OID.IsEmptyOrUnspecified(userInfo.UserOID))
			{
				userInfo.UserOID = Converters.OID.NewOID(Objects.ActorsDictionaryOID._base);
			}

			// The event payload is created up front but filled and sent only when events are
			// wanted.
			UserCreated uc = new UserCreated();
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				// The administrator check runs first, so a non-administrator gets AccessDenied
				// even for a login that already exists.
				if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
					throw new AccessDenied(AccessControl.ResourceInternal.String1);

				// FindUser opens its own read locker inside this write locker; a single match
				// becomes UserAlreadyExistsException, and several matches make FindUser throw on
				// its own.
				if (!Converters.OID.IsUnspecified(FindUser(userInfo.Login)))
				{
					throw new UserAlreadyExistsException(string.Format(AccessControl.ResourceInternal.String2, userInfo.Login));
				}

				//Проверка параметров доступа к системе в зависимости от лицензии
				_LicenseAccountGuard.EnsureNewUserCreationAllowed(userInfo);

				#region Список свойств, которые будут записаны в Berkeley DB

				// Every new user gets the user category, login, display name and account options;
				// an expiration date and a description are added only when they apply.
				List<UserProperty> uProps = new List<UserProperty>
				{
					UserPropertyBuilder.Create(ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
					UserPropertyBuilder.Create(userInfo.Login, PropertyTags.UserLogin),
					UserPropertyBuilder.Create(userInfo.FullName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
					UserPropertyBuilder.Create((int)userInfo.AccountOptions, PropertyTags.AccountOptions),
				};

				// Without PasswordNeverExpires the account expires one policy period from now, for
				// example now plus 30 days when the policy has no term stored.
				if ((userInfo.AccountOptions & AccountOptions.PasswordNeverExpires) == AccountOptions.None)
				{
					uProps.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime() + AccountExpirationPeriod(_UserConnection), PropertyTags.AccountExpirationDate));
				}

				if (userInfo.Description != null)
				{
					uProps.Add(UserPropertyBuilder.Create(userInfo.Description, ObjectDataManagment.Schema.PropertyTags.Description));
				}

				#endregion

				// Begin and End bracket the whole creation, and End sits in finally so it runs
				// even when a step throws.
				_Assistant.ActorsAssistant.BeginNewUserCreation(userInfo.UserOID);
				try
				{
					// Order matters: the user object must exist before its private storage is
					// created, its own ACL is set and ownership of the new folders is given to it.
					_AccessManagerInternal.CreateObject(Objects.ActorsDictionaryOID, PropertyTags.UserContainer, userInfo.UserOID, uProps);
					var uFolderIDs = Messaging.DataValidator.CreatePrivateStorageForUser(userInfo.UserOID, _UserSession);
					_SetACL(userInfo.UserOID);
					var disableReadAccessToRoot = false;
					// Reads DisableMailFoldersForNewlyCreatedUsers from the server settings; when
					// it is absent or the returned tag differs, the flag stays false and the user
					// receives full rights on the new folders.
					var props = _UserSession.ObjectDataManager.GetProperties(ServerSettings.Schema.Settings.ObjectID,
						new TPropertyTag[] { MessagingSettings.Attributes.DisableMailFoldersForNewlyCreatedUsers.Tag });
					if (props != null)
					{
						if (TPropertyTagExtensions.IsEquals(props[0].PropertyTag, MessagingSettings.Attributes.DisableMailFoldersForNewlyCreatedUsers.Tag))
						{
							disableReadAccessToRoot = props[0].Value.GetbVal();
						}
					}
					_SetOwnerForFolders(uFolderIDs, userInfo.UserOID, disableReadAccessToRoot);
					// так как данный метод является внутренним, то _EventsQueueManager.NeedGenerateEvents = false
					// нельзя оптимизировать предварительными проверками: потенциально источник активности внутри - триггер
					// на усмотрение триггера - делать или нет доп. обращения
					if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
					{
						// The event records the act-as and acting users from the role manager, the
						// author session and the new user's OID.
						_Event event_ = new _Event();
						event_.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
						event_.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
						event_.AuthorSessionID = _USID;

						uc.UserInfo.AgentId = userInfo.UserOID;
						event_.Info.SetaUserCreated(uc);

						_EventsQueueManager.Send(event_);
					}

					// Commit follows the event send, so a throw from any earlier step means
					// CommitTransaction is never reached.
					transactionLocker.CommitTransaction();
				}
				finally
				{
					_Assistant.ActorsAssistant.EndNewUserCreation();
				}
			}

			return userInfo.UserOID;
		}

		/// <summary>
		/// Gives the user Read, Modify, CreateChildren and DeleteChildren on its own object; the
		/// fields mask limits the update to those four rights.
		/// </summary>
		private void _SetACL(OID userOID)
		{
			ACL acl = new ACL();
			acl.Read = PermissionState.Allowed;
			acl.Modify = PermissionState.Allowed;
			acl.CreateChildren = PermissionState.Allowed;
			acl.DeleteChildren = PermissionState.Allowed;

			_ManagerACL.SetACL(userOID, userOID, acl, ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren);
		}

		/// <summary>
		/// For each top-level folder it sets ownership and full rights unless
		/// disableReadAccessToRoot is true, and in both cases makes the user owner of that folder's
		/// content folders. A null or empty folder list does nothing.
		/// </summary>
		private void _SetOwnerForFolders(OID[] folderIDs, OID userID, Boolean disableReadAccessToRoot)
		{
			if (folderIDs == null || folderIDs.Length == 0)
				return;

			//content
			foreach (OID folderOID in folderIDs)
			{
				// When the setting disables access, the top folder keeps its current owner and
				// ACL; only the folders below it change owner.
				if (!disableReadAccessToRoot)
				{
					_ManagerACL.SetOwner(folderOID, userID);
					ACL acl = new ACL();
					acl.Read = PermissionState.Allowed;
					acl.Modify = PermissionState.Allowed;
					acl.CreateChildren = PermissionState.Allowed;
					acl.DeleteChildren = PermissionState.Allowed;
					acl.Delete = PermissionState.Allowed;
					acl.ModifyAccessRights = PermissionState.Allowed;
					acl.ChangeOwner = PermissionState.Allowed;

					_ManagerACL.SetACL(folderOID, userID, acl,
						ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.CreateChildren | ACL.Fields.DeleteChildren |
						ACL.Fields.Delete | ACL.Fields.ModifyAccessRights | ACL.Fields.ChangeOwner);
				}

				// Each folder opens its own write locker for reading its content folders.
				using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
				{
					OID[] folders_ = transactionLocker.Connection.GetChildObjects(
						new OID[] { folderOID },
						new TPropertyTag[] { Messaging.Schema.MessagesFolder.PR_FOLDER_CONTENTS },
						new TableRestriction(),
						true
						);

					// A folder without content folders is skipped after its own rights are set.
					if (folders_ != null && folders_.Length != 0)
					{
						foreach (OID subFolderOID in folders_)
							_ManagerACL.SetOwner(subFolderOID, userID);
					}
				}
			}
		}

		/// <summary>
		/// Deletes a user after four guards in a fixed order: not the caller, not the built-in
		/// administrator, the caller is an administrator, and the user exists. It then detaches
		/// everything that points at the user before clearing its cached ACLs, reloading the actors
		/// assistant and queuing a UserRemoved event.
		/// </summary>
		public void Delete(OID userOID)
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				// The self check comes before the administrator check, so even an administrator
				// cannot remove its own account.
				if (Converters.OID.Equals(_UserConnection.UserOID, userOID))
					throw new JalmeZoException(Resource.UserUnableToRemoveHimself);
				if (Converters.OID.Equals(userOID, Objects.AdministratorUserOID))
					throw new JalmeZoException(Resource.UnableToRemoveBuiltAccount);

				if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.OnlyAdministratorsHavePermissionsToRemoveUsers);

				CheckUserExists(userOID);

				//Если пользователя нет, то транзакция завершится сама собой

				var parentObjects = transactionLocker.Connection.GetParentObjects(
					new OID[] { userOID },
					new TPropertyTag[] { ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, RolePropertyTags.ActingActors },
					true);

				// The lookup returns, for the queried user, the referencing objects grouped by
				// tag: objects that name the user as owner, and roles that list it among their
				// ActingActors.
				if (parentObjects != null && parentObjects.Count > 0)
				{
					Dictionary<TPropertyTag, List<OID>> props;
					if (parentObjects.TryGetValue(userOID, out props))
					{
						List<OID> refs;
						if (props.TryGetValue(ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, out refs))
						{
							// Owned objects are handed to the built-in administrator, so none
							// keeps the removed user as owner.
							if (refs.Count > 0)
								_AccessManagerInternal.SetOwnerInternal(refs.ToArray(), Objects.AdministratorUserOID);
						}

						if (props.TryGetValue(RolePropertyTags.ActingActors, out refs))
						{
							if (refs.Count > 0)
							{
								// The three arrays run in parallel per role: for two roles, tags
								// is [[ActingActors],[ActingActors]] and objects is
								// [[[user]],[[user]]], so each role loses only its reference to
								// this user. All entries share the same inner arrays.
								var owners = refs.ToArray();

								//remove THE actor from owners references
								var objs = new OID[][] { new OID[] { userOID } };

								var tags = new TPropertyTag[owners.Length][];
								var values = new TPropertyTag[] { RolePropertyTags.ActingActors };
								var objects = new OID[owners.Length][][];

								for (int i = 0; i < tags.Length; i++)
								{
									tags[i] = values;
									objects[i] = objs;
								}

								//remove data
								transactionLocker.Connection.RemoveObjectReferences(owners, tags, objects);
							}
						}
					}
				}

				// Every group the user directly belongs to drops the user from its UserContainer,
				// with one single-element object list per group.
				Dictionary<OID, Object> groups = _Assistant.ActorsAssistant.GetUserGroupsOriginal(userOID);
				if (groups != null && groups.Count > 0)
				{
					var parents = Sets.GetKeyArray(groups);
					var objs = new OID[parents.Length][];
					for (var i = 0; i < parents.Length; i++)
						objs[i] = new OID[] { userOID };

					//validation is not required, the transactionLocker.Abort it called on Abort
					_AccessManagerInternal.RemoveObjectReferences(
						parents,
						new TPropertyTag[] { PropertyTags.UserContainer },
						objs,
						true);
				}

				// Cached ACL entries for the user are cleared before the reload, so later
				// permission checks cannot pick them up.
				_Assistant.ACLCache.ClearObjectACLs(new OID[] { userOID });

				// надо быть внимательным, т.к. этот метод вызывает каскадное удаление объектов, на которые
				// указывает данный пользователь
				_Assistant.ActorsAssistant.Reload();

				// так как данный метод является внутренним, то _EventsQueueManager.NeedGenerateEvents = false
				// нельзя оптимизировать предварительными проверками: потенциально источник активности внутри - триггер
				// на усмотрение триггера - делать или нет доп. обращения
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
				{
					var ev = new _Event();
					ev.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
					ev.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
					ev.AuthorSessionID = _USID;
					var ura = new UserRemoved();
					ura.UserInfo.AgentId = userOID;
					ev.Info.SetaUserRemoved(ura);
					_EventsQueueManager.Send(ev);
				}

				transactionLocker.CommitTransaction();
			}
		}

		/// <summary>
		/// Checks that the caller's account lacks UserCannotChangePassword and returns a password
		/// changer bound to the caller. The write locker is disposed when the method returns, so
		/// the changer does its work after this lock has ended.
		/// </summary>
		public IPasswordChanger ChangeMyPassword()
		{
			using (new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				_CheckCanIChangePassword();
				IUserManagmentInternal iUserInternal = this;
				CryptoProviders.ICryptoProviderInternal cp = _CryptoProviderInternalFactory.GetCryptoProviderInternal();
				return new PasswordChanger(_UserConnection.UserOID, _UserConnection, cp, _EventsManager, _EventsQueueManager, _USID, _RoleManager, iUserInternal, true, _SessionsRemover);
			}
		}

		/// <summary>
		/// Reads the caller's own options through GetUserInfo, which also throws ObjectNotExists if
		/// the caller's user record is missing.
		/// </summary>
		private void _CheckCanIChangePassword()
		{
			string login;
			string passwordHash;
			string fullName;
			string description;
			AccountOptions accountOptions;
			GetUserInfo(_UserConnection.UserOID, out login, out passwordHash, out fullName, out description, out accountOptions);
			// UserCannotChangePassword blocks only users changing their own password. Administrators
			// changing someone else's password skip this check.
			if ((accountOptions & AccountOptions.UserCannotChangePassword) != 0)
				throw new ApplicationException(Resource.UserUnableToChangePassword);
		}

		/// <summary>
		/// Existence is checked through the actors assistant before the lock is taken. A caller
		/// targeting another user must be an administrator, and the changer gets true as its
		/// boolean argument, which is the only difference from ChangePassword2.
		/// </summary>
		public IPasswordChanger ChangePassword(OID userOID)
		{
			if (!_Assistant.ActorsAssistant.UserExists(userOID))
				throw new ObjectNotExists(Resource.UserWithOIDNotExists);

			using (new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				if (Converters.OID.Equals(userOID, _UserConnection.UserOID))
					_CheckCanIChangePassword();
				else if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeUserPassword);
				IUserManagmentInternal iUserInternal = this;
				CryptoProviders.ICryptoProviderInternal cp = _CryptoProviderInternalFactory.GetCryptoProviderInternal();
				return new PasswordChanger(userOID, _UserConnection, cp, _EventsManager, _EventsQueueManager, _USID, _RoleManager, iUserInternal, true, _SessionsRemover);
			}
		}

		// #2926 введение нового типа интерфейса заменяющего текст сообщение о ненадежном пароле возвращая его отдельно, текст сообщения, пароль сохраняется
		public IPasswordChanger2 ChangePassword2(OID userOID)
		{
			// Applies the same guards as ChangePassword; the changer receives false as its boolean
			// argument and is returned as IPasswordChanger2.
			if (!_Assistant.ActorsAssistant.UserExists(userOID))
				throw new ObjectNotExists(Resource.UserWithOIDNotExists);

			using (new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				if (Converters.OID.Equals(userOID, _UserConnection.UserOID))
					_CheckCanIChangePassword();
				else if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeUserPassword);
				IUserManagmentInternal iUserInternal = this;
				CryptoProviders.ICryptoProviderInternal cp = _CryptoProviderInternalFactory.GetCryptoProviderInternal();
				return new PasswordChanger(userOID, _UserConnection, cp, _EventsManager, _EventsQueueManager, _USID, _RoleManager, iUserInternal, false, _SessionsRemover);
			}
		}

		// #: введение нового типа интерфейса для проверки попадания нового пароля в историю паролей. Не нарушает выставленные ограничения, отдельно проверяет 
		//    правилами доступа  доступ к объекту при проверке истории, см. Password.PasswordChangerForCheck
		public IPasswordChanger2 CheckMyPassword()
		{
			// Unlike ChangeMyPassword, this skips the UserCannotChangePassword check and builds a
			// PasswordChangerForCheck from only the caller's OID and this object, with no crypto
			// provider or session remover.
			using (new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				IUserManagmentInternal iUserInternal = this;
				return new ObjectDataManagment.AccessControl.Password.PasswordChangerForCheck(_UserConnection.UserOID, iUserInternal);
			}
		}

		/// <summary>
		/// Updates only the fields whose ChangeUserInfo flag is set and whose value is not null. It
		/// reads their previous values for the event, writes the new ones and then drops the user's
		/// sessions. With no flags set it still writes an empty property list and still removes the
		/// sessions.
		/// </summary>
		public void ChangeInfo(UserInfo userInfo, ChangeUserInfo changeFlags)
		{
			using (
				var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write)
				)
			{
				CheckUserExists(userInfo.UserOID);

				//0важно! Пользователь(администратор) может не иметь доступа к объекту по правилам ACL, важно чтобы
				//у него была соответствующая привилегия 
				if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeUserInfo);

				// создаем свойства изменившиеся
				List<UserProperty> newUProps = new List<UserProperty>();
				// Each new property gets a matching tag here in the same order, so old values are
				// read and reported for exactly the properties being changed.
				List<UserPropertyTag> oldUPropTags = new List<UserPropertyTag>();

				if ((userInfo.Login != null) && ((changeFlags & ChangeUserInfo.Login) != 0))
				{
					_LoginValidator.Validate(userInfo.Login);

					//проверяем не было ли уже пользователя с таким же именем
					OID userOID = this.FindUser(userInfo.Login);
					// Any existing match, including this same user, rejects the rename, so sending
					// the current login again with the Login flag set throws ArgumentException.
					if (!Converters.OID.Equals(ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, userOID))
						throw new ArgumentException(Resource.UserWithOIDExists);

					newUProps.Add(
						UserPropertyBuilder.Create(
							userInfo.Login, PropertyTags.UserLogin));
					oldUPropTags.Add(new UserPropertyTag(PropertyTags.UserLogin));
				}

				if ((userInfo.FullName != null) && ((changeFlags & ChangeUserInfo.FullName) != 0))
				{
					newUProps.Add(
						UserPropertyBuilder.Create(
							userInfo.FullName, ObjectDataManagment.Schema.PropertyTags.DisplayName));
					oldUPropTags.Add(new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.DisplayName));
				}

				if ((userInfo.Description != null) && ((changeFlags & ChangeUserInfo.Description) != 0))
				{
					newUProps.Add(
						UserPropertyBuilder.Create(
							userInfo.Description, ObjectDataManagment.Schema.PropertyTags.Description));
					oldUPropTags.Add(new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.Description));
				}

				//#2040 Ограничения на доступ к системе в зависимости от условий лицензии
				if ((changeFlags & ChangeUserInfo.AccountOptions) != 0)
				{
					// The built-in administrator may not be disabled, whatever other options are
					// sent with it.
					if (userInfo.UserOID.IsEquals(Objects.AdministratorUserOID) &&
						((int)userInfo.AccountOptions & (int)AccountOptions.Disabled) != 0)
					{
						throw new JalmeZoException(ResourceInternal.DisableAdministratorForbidden);
					}

					String login;
					String passwordHash;
					String fullName;
					String description;
					AccountOptions accountOptions;

					// The stored options are read only to detect re-enabling, which is the one
					// case that must pass the license guard again.
					GetUserInfo(userInfo.UserOID, out login, out passwordHash, out fullName, out description, out accountOptions);

					// For example, a stored Disabled flag with new options that lack Disabled
					// calls the guard; an account that is already enabled, or one that stays
					// disabled, does not.
					if ((((int)userInfo.AccountOptions & (Int32)AccountOptions.Disabled) == 0 &&
						((Int32)accountOptions & (Int32)AccountOptions.Disabled) != 0))
					{
						_LicenseAccountGuard.EnsureNewUserCreationAllowed(userInfo);
					}

					newUProps.Add(
						UserPropertyBuilder.Create(
						(Int32)userInfo.AccountOptions,
						PropertyTags.AccountOptions));

					oldUPropTags.Add(new UserPropertyTag(PropertyTags.AccountOptions));

					//на случай если экспайр так и не наступил, то авто-проставится и установится дата экспайра
					if ((userInfo.AccountOptions & AccountOptions.PasswordNeverExpires) == AccountOptions.None)
					{
						// Setting any options without PasswordNeverExpires starts a new expiration
						// period from now, even if the old date had not yet passed.
						newUProps.Add(UserPropertyBuilder.Create(
							ContinualTimeSource.GetTime() + AccountExpirationPeriod(_UserConnection),
							PropertyTags.AccountExpirationDate));

						oldUPropTags.Add(new UserPropertyTag(PropertyTags.AccountExpirationDate));
					}
				}

				OID[] userOIDsToChange = new OID[] { userInfo.UserOID };

				//находим все постоянные значения указанных свойств
				ObjectProperty[][] oldValues = transactionLocker.Connection.GetObjectProperties(
					userOIDsToChange,
					oldUPropTags.ToArray());
				//записываем новые значения свойств в БД
				UserProperty[][] newValues = new UserProperty[1][] { newUProps.ToArray() };
				// The old values must already have been read at this point, because this write
				// replaces them.
				ObjectModificationResult[] modifResult = transactionLocker.Connection.WriteObjectProperties(
					userOIDsToChange,
					newValues,
					false);

				// The event is sent only when the write for the single user reports NoError, and
				// the old values are normalized first so the event carries them in that form.
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents && modifResult[0].ObjectResult == ObjectResult.NoError)
				{
					ObjectPropsNormalizer.NormalizeObjectProperties(userOIDsToChange, oldUPropTags.ToArray().ToPropertyTag(), null, oldValues, null, true);

					_Event ev = new _Event();
					ev.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
					ev.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
					ev.AuthorSessionID = _USID;
					DS.Events.UserModified um1 = new UserModified();
					um1.UserInfo.AgentId = userInfo.UserOID;
					um1.AffectedProperties = oldUPropTags.ToArray().ToPropertyTag();
					um1.OldAffectedPropertyValues = oldValues[0];
					ev.Info.SetaUserModified(um1);
					_EventsQueueManager.Send(ev);
				}

				// Removes the user's sessions, passing the connection's user as the one performing
				// the removal.
				if (_SessionsRemover != null)
				{
					_SessionsRemover.RemoveUserSessions(userInfo.UserOID, transactionLocker.Connection.UserOID);
				}

				transactionLocker.CommitTransaction();
			}
		}

		/// <summary>
		/// Returns the password term from the password policy object in whole days, or 30 days when
		/// the policy lacks that property. For example a stored term of 90 yields
		/// TimeSpan.FromDays(90), and a term of 0 gives a zero span, so the expiration date equals
		/// now. It opens its own read locker and is called from inside the write lockers of Create
		/// and ChangeInfo.
		/// </summary>
		internal static TimeSpan AccountExpirationPeriod(ObjectDataManagment.DatabaseProviderGlue.IUserConnection session)
		{
			const Double DefaultPeriodInDays = 30; //#4128 В случае возможного исключения, оставляем значение "30 дней" по умолчанию

			TimeSpan pwdChangeAfterPeriod = TimeSpan.FromDays(DefaultPeriodInDays);

			using (ObjectDataManagment.DatabaseProviderGlue.TransactionLocker tl = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(session, DatabaseProvider.Transactions.LockType.Read))
			{
				ObjectProperty[][] pwdPolicyProperties = tl.Connection.GetObjectProperties(
					new OID[] { ApplicationServer.AccessControl.Schema.PasswordPolicy.Objects.PasswordPolicy.OID },
					new ObjectDataManagment.UserPropertyTag[] { new ObjectDataManagment.UserPropertyTag(Attributes.TermOfActionOfPasswords.Tag) }
					);

				if (pwdPolicyProperties != null && pwdPolicyProperties.Length != 0)
				{
					if (TPropertyTagExtensions.IsEquals(pwdPolicyProperties[0][0].PropertyTag, Attributes.TermOfActionOfPasswords.Tag))
					{
						pwdChangeAfterPeriod = TimeSpan.FromDays(pwdPolicyProperties[0][0].Value.GetlVal());
					}
				}
			}

			return pwdChangeAfterPeriod;
		}

		/// <summary>
		/// Reads the info of every user listed by Users under one read locker, and GetUserInfos
		/// opens another inside it.
		/// </summary>
		public UserInfo[] UserInfos { get
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				return this.GetUserInfos(this.Users);
			}
		} }

		/// <summary>
		/// The result is aligned with Users: entry i is the login of the i-th user, or null when
		/// that user's login was not returned.
		/// </summary>
		public String[] UserLogins { get
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{

				var props = transactionLocker.Connection.GetObjectProperties(
						this.Users,
						new TPropertyTag[] { PropertyTags.UserLogin }.ToUserPropertyTag(this._UserConnection.UserOID));

				var result = new String[props.Length];
				for (int i = 0; i < props.Length; i++)
				{
					if (props[i] != null && PropertyTag.Equals(props[i][0].PropertyTag, PropertyTags.UserLogin))
						result[i] = props[i][0].Value.GetstrVal();
				}
				return result;
			}
		} }

		/// <summary>
		/// Results are aligned with the input OIDs, and a null array means all users. An entry
		/// whose login cannot be read keeps UserOID set to DefaultUserOID and its other fields at
		/// their defaults, which lets callers tell it apart from a real user.
		/// </summary>
		public UserInfo[] GetUserInfos(params OID[] userOIDs)
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				if (userOIDs == null)
					userOIDs = this.Users;
				ObjectProperty[][] props = transactionLocker.Connection.GetObjectProperties(
					userOIDs,
					new TPropertyTag[] {
					PropertyTags.UserLogin,
					ObjectDataManagment.Schema.PropertyTags.DisplayName,
					ObjectDataManagment.Schema.PropertyTags.Description,
					PropertyTags.AccountOptions }.ToUserPropertyTag(this._UserConnection.UserOID));
				UserInfo[] results = new UserInfo[userOIDs.Length];
				for (int i = 0; i < props.Length; i++)
				{
					results[i] = new UserInfo();
					results[i].UserOID = UserPropertyTag.DefaultUserOID;
					// The presence of the login decides whether an entry is filled; display name,
					// description and options are then read at fixed positions 1 to 3, in the
					// order of the tag list above.
					if (props[i] != null && PropertyTag.Equals(props[i][0].PropertyTag, PropertyTags.UserLogin))
					{
						results[i].UserOID = userOIDs[i];
						results[i].Login = props[i][0].Value.GetstrVal();
						//fullName
						if (PropertyTag.Equals(props[i][1].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
							results[i].FullName = props[i][1].Value.GetstrVal();
						//description
						if (PropertyTag.Equals(props[i][2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.Description))
							results[i].Description = props[i][2].Value.GetstrVal();
						//accountOptions
						if (PropertyTag.Equals(props[i][3].PropertyTag, PropertyTags.AccountOptions))
							results[i].AccountOptions = (AccountOptions)props[i][3].Value.GetlVal();
					}
				}
				return results;
			}
		}

		/// <summary>
		/// Single-group form that returns the first element of IsUserInGroups.
		/// </summary>
		public Boolean IsUserInGroup(OID userOID, OID groupOID)
		{
			return this.IsUserInGroups(userOID, groupOID)[0];
		}

		public Boolean[] IsUserInGroups(OID userOID, params OID[] groupOIDs)
		{
			return _Assistant.ActorsAssistant.IsUserInGroups(userOID, groupOIDs);
		}

		/// <summary>
		/// Returns null, not an empty array, when the user belongs to no group.
		/// </summary>
		public OID[] GetUserGroups(OID userOID)
		{
			if (!_Assistant.ActorsAssistant.UserExists(userOID))
				throw new ObjectNotExists(Resource.UserWithOIDNotExists);

			OID[] oids = null;
			var groups = _Assistant.ActorsAssistant.GetUserGroupsOriginal(userOID);
			if (groups != null && groups.Count > 0)
			{
				oids = Sets.GetKeyArray(groups);
			}

			return oids;
		}

		/// <summary>
		/// Adds the user to each listed group it is not already in, skipping the actors dictionary
		/// and unknown groups. results[i] is true when groupOIDs[i] was accepted, so for A already
		/// joined, B existing and X unknown it is [false, true, false]. When nothing is accepted
		/// the method returns before writing or committing.
		/// </summary>
		public Boolean[] AddToGroups(OID userOID, params OID[] groupOIDs)
		{
			if (groupOIDs == null || groupOIDs.Length == 0)
				throw new ArgumentNullException("groupOIDs");

			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				this._CheckCanChangeGroupMembership();
				this.CheckUserExists(userOID);

				Boolean[] results = new Boolean[groupOIDs.Length];
				List<OID> realGroups = new List<OID>();

				//находим все валидные группы
				Dictionary<OID, Object> groups = _Assistant.ActorsAssistant.GetUserGroupsOriginal(userOID);
				// A null group map means the user has no current groups, so only the dictionary
				// and existence checks apply.
				if (groups != null)
				{
					for (int i = 0; i < groupOIDs.Length; i++)
					{
						OID oid = groupOIDs[i];
						if (
							!oid.IsEquals(Objects.ActorsDictionaryOID) &&
							!groups.ContainsKey(oid) &&
							_Assistant.ActorsAssistant.GroupExists(oid))
						{
							realGroups.Add(oid);
							results[i] = true;
						}
					}
				}
				else
				{
					for (int i = 0; i < groupOIDs.Length; i++)
					{
						if (!Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID) &&
							_Assistant.ActorsAssistant.GroupExists(groupOIDs[i]))
						{
							realGroups.Add(groupOIDs[i]);
							results[i] = true;
						}
					}
				}

				if (realGroups.Count <= 0)
					return results;

				// These parallel arrays give AddObjectReferences one UserContainer tag and one
				// single-user object list per accepted group.
				OID[] groups_ = realGroups.ToArray();
				var prop = new TPropertyTag[groups_.Length][];
				var propValue = new TPropertyTag[] { PropertyTags.UserContainer };
				var objects = new OID[groups_.Length][][];
				var objs = new OID[][] { new OID[] { userOID } };
				for (int i = 0; i < groups_.Length; i++)
				{
					prop[i] = propValue;
					objects[i] = objs;
				}

				var pres = transactionLocker.Connection.AddObjectReferences(groups_, prop, objects);
				// Reload refreshes the assistant's membership data before ACLs are recalculated
				// for the user.
				_Assistant.ActorsAssistant.Reload();
				_AccessManagerInternal.ReCalculateObjectACLForActors(new OID[] { userOID }, groupOIDs);

				// так как данный метод является внутренним, то _EventsQueueManager.NeedGenerateEvents = false
				// нельзя оптимизировать предварительными проверками: потенциально источник активности внутри - триггер
				// на усмотрение триггера - делать или нет доп. обращения
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
				{
					//*** Обработка событий изменения таблиц для Event Broker'а ***
					List<_Event> events = new List<_Event>();
					_Event event_ = new _Event();
					event_.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
					event_.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
					event_.AuthorSessionID = _USID;
					DS.Events.GroupChildUserAdded uag = new GroupChildUserAdded();
					uag.ChildUserInfo.AgentId = userOID;
					for (int i = 0; i < groups_.Length; i++) // скорректируем, если был ошибочный запрос
					{
						// Only groups whose first property result is zero or more get an added
						// event; references that failed are left out of the list sent.
						if ((pres[i].PropertyResultsArray[0][0]) >= 0) // если gres = 1, 0, удачно добавлен.
						{
							uag.ParentGroupInfo.AgentId = groups_[i];
							event_.Info.SetaGroupChildUserAdded(uag);
							events.Add(event_);
						}
					}
					_EventsQueueManager.Send(events);
					//********************
				}

				transactionLocker.CommitTransaction();

				return results;
			}
		}

		/// <summary>
		/// Group membership may be changed only by members of Administrators.
		/// </summary>
		private void _CheckCanChangeGroupMembership()
		{
			if (!IsUserInGroup(_UserConnection.UserOID, Objects.AdministratorsGroupOID))
				throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeGroupContent);
		}

		/// <summary>
		/// Removes the user from the listed groups it belongs to. The actors dictionary is never
		/// touched, and the built-in administrator cannot be removed from Administrators. For those
		/// entries, and for groups the user is not in or that do not exist, results[i] stays false.
		/// With no current groups every result is false and nothing is written.
		/// </summary>
		public Boolean[] RemoveFromGroups(OID userOID, params OID[] groupOIDs)
		{
			if (groupOIDs == null || groupOIDs.Length == 0)
				throw new ArgumentNullException("groupOIDs");

			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
			{
				this._CheckCanChangeGroupMembership();
				this.CheckUserExists(userOID);

				Boolean[] results = new Boolean[groupOIDs.Length];
				List<OID> realGroups = new List<OID>();

				Dictionary<OID, Object> groups = _Assistant.ActorsAssistant.GetUserGroupsOriginal(userOID);

				if (groups != null && groups.Count > 0)
				{
					for (int i = 0; i < groupOIDs.Length; i++)
					{
						OID oid = groupOIDs[i];
						if (!oid.IsEquals(Objects.ActorsDictionaryOID)) //the ActorsDictionary can not be changed
						{
							if (!userOID.IsEquals(Objects.AdministratorUserOID) ||
								!oid.IsEquals(Objects.AdministratorsGroupOID))
							{
								if (groups.ContainsKey(oid) &&
									_Assistant.ActorsAssistant.GroupExists(oid))
								{
									realGroups.Add(oid);
									results[i] = true;
								}
							}
						}
					}
				}

				if (realGroups.Count <= 0)
					return results;

				// One single-user object list per accepted group, matched by position with
				// realGroups.
				var objs = new OID[realGroups.Count][];
				for (int i = 0; i < realGroups.Count; i++)
					objs[i] = new OID[] { userOID };

				//validation is not required, the transactionLocker.Abort it called on Abort
				var res = _AccessManagerInternal.RemoveObjectReferences(
					realGroups.ToArray(),
					new TPropertyTag[] { PropertyTags.UserContainer },
					objs,
					true);

				// As in AddToGroups, the assistant is reloaded before ACLs are recalculated for
				// the user.
				_Assistant.ActorsAssistant.Reload();
				_AccessManagerInternal.ReCalculateObjectACLForActors(new OID[] { userOID }, groupOIDs);

				// так как данный метод является внутренним, то _EventsQueueManager.NeedGenerateEvents = false
				// нельзя оптимизировать предварительными проверками: потенциально источник активности внутри - триггер
				// на усмотрение триггера - делать или нет доп. обращения
				if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
				{
					//*** Обработка событий изменения таблиц для Event Broker'а ***
					List<_Event> events = new List<_Event>();
					_Event event_ = new _Event();
					event_.AuthorInfo.AgentId = _RoleManager.ActAsUserOID;
					event_.ActingAuthorInfo.AgentId = _RoleManager.ActingUserOID;
					event_.AuthorSessionID = _USID;
					DS.Events.GroupChildUserRemoved ugr = new GroupChildUserRemoved();
					ugr.ChildUserInfo.AgentId = userOID;
					for (int i = 0; i < realGroups.Count; i++) // скорректируем, если был ошибочный запрос
					{
						// Events are built only for groups whose removal returned a result of zero
						// or more.
						if ((res[i].PropertyResultsArray[0][0]) >= 0) // если gres = 1, 0, удачно удалён.
						{
							ugr.ParentGroupInfo.AgentId = realGroups[i];
							event_.Info.SetaGroupChildUserRemoved(ugr);
							events.Add(event_);
						}
					}
					_EventsQueueManager.Send(events);
					//********************
				}

				transactionLocker.CommitTransaction();

				return results;
			}
		}

		/// <summary>
		/// Returns, for each input user, whether the account has expired, after checking that every
		/// user exists. A user with PasswordNeverExpires set and ChangePasswordOnNextLogon clear is
		/// never expired; with both flags set the date is still checked. A user without a stored
		/// expiration date gets one written and reports false for this call.
		/// </summary>
		public Boolean[] AreAccountsExpired(params OID[] userOIDs)
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				CheckUsersExists(userOIDs);

				List<TPropertyTag> strsProp = new List<TPropertyTag>();
				// Position 0 is the expiration date and position 1 the account options, matching
				// the indexes read in the loop.
				strsProp.Add(PropertyTags.AccountExpirationDate);
				strsProp.Add(PropertyTags.AccountOptions);
				ObjectProperty[][] oldValues = new ObjectProperty[1][];
				oldValues = transactionLocker.Connection.GetObjectProperties(
					userOIDs,
					strsProp.ToArray().ToUserPropertyTag(this._UserConnection.UserOID)
					);

				Boolean[] results = new Boolean[userOIDs.Length];
				for (Int32 i = 0; i < oldValues.Length; i++)
				{
					results[i] = false;
					//политика пароля
					if (oldValues[i] != null &&
						PropertyTag.Equals(oldValues[i][1].PropertyTag, PropertyTags.AccountOptions) &&
						((oldValues[i][1].Value.GetlVal() & (Int32)AccountOptions.PasswordNeverExpires) != 0) &&
						((oldValues[i][1].Value.GetlVal() & (Int32)AccountOptions.ChangePasswordOnNextLogon) == 0))
						continue;

					//undefined date field
					if (oldValues[i] == null || !PropertyTag.Equals(oldValues[i][0].PropertyTag, PropertyTags.AccountExpirationDate))
					{
						//refresh date
						using (var transactionLocker2 = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Write))
						{
							// A separate write locker is opened and committed for each user
							// lacking a date, while the outer read locker is still held.
							transactionLocker2.Connection.WriteObjectProperties(
								new OID[] { userOIDs[i] },
								new UserProperty[][] {
								new UserProperty[] {
									UserPropertyBuilder.Create(0, PropertyTags.AccountOptions),
									UserPropertyBuilder.Create(
										ContinualTimeSource.GetTime() + AccountExpirationPeriod(_UserConnection),
										PropertyTags.AccountExpirationDate)}
								},
								false);

							transactionLocker2.CommitTransaction();
						}
					}
					else
					{
						// The stored value is a UTC file time, and the account counts as expired
						// from that exact moment, so a date equal to now already reports true.
						results[i] = ContinualTimeSource.GetTime() >= DateTime.FromFileTimeUtc(oldValues[i][0].Value.GettVal());
					}
				}
				transactionLocker.CommitTransaction();
				return results;
			}
		}

		/// <summary>
		/// Returns null when the login property is not returned for the user, and throws
		/// ObjectNotExists for an unknown OID.
		/// </summary>
		public String GetUserLogin(OID userOID)
		{
			using (var transactionLocker = new ObjectDataManagment.DatabaseProviderGlue.TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				CheckUserExists(userOID);

				ObjectProperty[][] oldValues = new ObjectProperty[1][];
				oldValues = transactionLocker.Connection.GetObjectProperties(
					new OID[] { userOID },
					new UserPropertyTag[] { PropertyTags.UserLogin.ToUserPropertyTag(_UserConnection.UserOID) }
					);

				if (oldValues[0] != null && PropertyTag.Equals(oldValues[0][0].PropertyTag, PropertyTags.UserLogin))
					return oldValues[0][0].Value.GetstrVal();
				return null;
			}
		}

		/// <summary>
		/// Builds a UserHash from the user's OID, login, password hash, display name, description
		/// and options. Callers may hash their own account, and other accounts require
		/// Administrators membership. The password part comes from GetUserInfo, so when a binary
		/// password exists it is the decrypted and rehashed value.
		/// </summary>
		public Byte[] GetUserHash(OID userID)
		{
			if (userID.IsEmptyOrUnspecified())
				throw new ArgumentException("userID.IsEmptyOrUnspecified", "userID");

			//only users can compare the others
			if (!_UserID.IsEquals(userID) &&	!IsUserInGroup(_UserID, Objects.AdministratorsGroupOID) )
				throw new JalmeZoException(ResourceInternal.OnlyAdministratorsCanGetAnyUserHash);

			String login;
			String passwordHash;
			String fullName;
			String description;
			AccountOptions accountOptions;

			GetUserInfo(userID, out login, out passwordHash, out fullName, out description, out accountOptions);
			UserHash	uh = new UserHash();
			return uh.GetUserHash(userID, login, passwordHash, fullName, description, accountOptions);
		}

		#endregion

	} //end of class
} //end of namespace
