/*
 * Manages user accounts for one session: existence checks, login lookup, reading and changing
 * account properties, creating and deleting users, group membership, account expiry and password
 * changes. Existence and membership questions are answered from the cached actors data in
 * _Manager.ActorsAssistant, always read under ActorsAssistantSyncRoot. Stored properties are read
 * and written through the session's database connection. Each mutating method opens a write
 * TransactionLocker, checks that the caller is in the administrators group, writes, and refreshes
 * the manager's group assignment where membership can change. It then queues an event when both
 * event gates allow it, and commits last. Passwords are changed through the nested
 * PasswordChanger: the client fetches its RSA public key, sends the password encrypted with it,
 * and the setter re-encrypts it with the server's internal crypto provider before storing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using Event = DS.Events._Event;
using PasswordPolicy = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
  /// <summary>
  /// Works on behalf of the current session, using the session, manager, event sender and session
  /// id members it inherits through ActorBase.
  /// </summary>
  class User : ActorBase, IUserManagment
  {
    /// <summary>
    /// Optional guard. When it is null, Create skips the trial-mode object creation check entirely.
    /// </summary>
    private readonly TrialModeLicenseTermsGuard _TrialModeLicenseTermsGuard;

    /// <summary>
    /// The session and manager go to the base class. The guard is only stored and may be null.
    /// </summary>
    public User(UserConnection session, Manager manager, TrialModeLicenseTermsGuard trialModeLicenseTermsGuard)
      : base(session, manager)
    {
      this._TrialModeLicenseTermsGuard = trialModeLicenseTermsGuard; ;
    }

    /// <summary>
    /// Looks only at the cached Users map, not the database. It holds ActorsAssistantSyncRoot, the
    /// lock every reader of the actors cache in this class takes, and throws ObjectNotExists when
    /// the OID is absent.
    /// </summary>
    public void CheckUserExists(OID userOID)
    {
      lock (_Manager.ActorsAssistantSyncRoot)
      {
        if (!_Manager.ActorsAssistant.Users.ContainsKey(userOID))      
          throw new ObjectNotExists(Resource.UserNotExists);
      }
    }

    /// <summary>
    /// Stops at the first missing user. A null array fails on Length before any check runs.
    /// </summary>
    public void CheckUsersExists(params OID[] userOIDs)
    {
      for (int i = 0; i < userOIDs.Length; ++i)
      {
        try
        {
          CheckUserExists(userOIDs[i]);
        }
        catch (Exception _e)
        {
          // The thrown exception keeps the original message. Its inner exception carries the
          // index, so for {a, b, missing} the inner text is IndexInArray formatted with 2. The
          // original exception object is not kept.
          throw new ApplicationException(_e.Message, new ApplicationException(String.Format(Resource.IndexInArray, i)));
        }
      }
    }

    /// <summary>
    /// Returns the OID of the user whose login matches case-insensitively, or UnspecifiedObjectOID
    /// when there is none. Throws when more than one user matches. A null login throws before any
    /// connection is opened.
    /// </summary>
    public OID FindUser(string login)
    {
      if (login == null)
        throw new ArgumentNullException("login");

      // A non-writing locker is enough here because the method only queries.
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
      {
        var restriction = new PropertyRestriction() { PropertyTag = PropertyTags.UserLogin };

        // Makes the comparison ignore case, so "Admin" and "admin" are the same login. The fuzzy
        // level is keyed by the property type with its flag bits removed.
        restriction.Parameters.SetStringFuzzyLevel(StringFuzzyLevel.CASE_INSENSITIVE, PropertyTag.TypeRemoveFlags(restriction.PropertyTag.Type));
        restriction.PropertyValue = ObjectPropertyBuilder.Create(login, restriction.PropertyTag);
        // A single restriction wrapped in an AND table, so the only filter is the login match.
        var restrictionTable = new TableRestriction() { RestrictionType = RestrictionType.TRE_AND, Restriction = new object[] { restriction } };

        // Searches only objects referenced from the actors dictionary through its UserContainer
        // property, so users stored elsewhere are not found.
        OID[] userOIDs = lockedConnection.Connection.GetChildObjects(new OID[] { Objects.ActorsDictionaryOID }, new TPropertyTag[] { PropertyTags.UserContainer }, restrictionTable, null);

        // Create and ChangeInfo test the result against this unspecified sentinel to decide
        // whether a login is taken.
        if (userOIDs == null || userOIDs.Length == 0)
          return ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        else if (userOIDs.Length != 1)
          throw new JalmeZoException(Resource.FoundMoreThanOneUserWithSameLogin);

        return userOIDs[0];
      }
    }

    /// <summary>
    /// All outputs start as null or None, so a caller gets those values for any property the store
    /// does not return. A missing user throws ObjectNotExists from CheckUserExists.
    /// </summary>
    public void GetUserInfo(OID userOID, out string login, out string passwordHash, out string fullName, out string description, out AccountOptions accountOptions)
    {
      login = null;
      passwordHash = null;
      fullName = null;
      description = null;
      accountOptions = AccountOptions.None;

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
      {
        CheckUserExists(userOID);

        // The positions in this list fix the indices used below: 0 login, 1 password, 2 display
        // name, 3 description, 4 options, 5 binary password. Reordering it breaks every lookup
        // that follows.
        var properties = new List<TPropertyTag>() { PropertyTags.UserLogin, PropertyTags.UserPassword, ObjectDataManagment.Schema.PropertyTags.DisplayName, ObjectDataManagment.Schema.PropertyTags.Description, PropertyTags.AccountOptions, PropertyTags.UserPasswordBinary };
        // Property tags are converted to user-scoped tags for the session user before reading.
        ObjectProperty[][] results = lockedConnection.Connection.GetObjectProperties
          (
            new OID[] { userOID },
            PropertyTag.ToUserPropertyTag(properties.ToArray(), Session.UserOID)
          );

        // Each slot is accepted only when its returned tag equals the requested one, which is how
        // an absent property is skipped.
        if (results[0] != null)
        {
          if (PropertyTag.Equals(results[0][0].PropertyTag, PropertyTags.UserLogin))
            login = results[0][0].Value.GetstrVal();

          // The encrypted binary password takes priority. It is decrypted with the server's
          // internal provider and then hashed with the prefixed scheme, so callers receive a hash
          // rather than the password itself.
          if (PropertyTag.Equals(results[0][5].PropertyTag, PropertyTags.UserPasswordBinary))
          {
            string p = _Manager.ServerInstance.InternalCryptoProvider.Decrypt(results[0][5].Value.GetbinVal());
            passwordHash = AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(p);
          }

          // The plain UserPassword value is used only when no hash came from the binary property.
          if (String.IsNullOrEmpty(passwordHash) && PropertyTag.Equals(results[0][1].PropertyTag, PropertyTags.UserPassword))
            passwordHash = results[0][1].Value.GetstrVal();

          if (PropertyTag.Equals(results[0][2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
            fullName = results[0][2].Value.GetstrVal();

          if (PropertyTag.Equals(results[0][3].PropertyTag, ObjectDataManagment.Schema.PropertyTags.Description))
            description = results[0][3].Value.GetstrVal();

          if (PropertyTag.Equals(results[0][4].PropertyTag, PropertyTags.AccountOptions))
            accountOptions = (AccountOptions)results[0][4].Value.GetlVal();
        }
      }
    }

    /// <summary>
    /// Returns a key array of the cached user map without touching the database.
    /// </summary>
    public OID[] Users
    {
      get
      {
        return _Manager.ActorsAssistant.Users.GetKeyArray();
      }
    }

    /// <summary>
    /// Only a null Login raises ArgumentNullException. A null FullName defaults to the login, and
    /// an empty or unspecified UserOID is replaced by a freshly generated one.
    /// </summary>
    public OID Create(UserInfo userInfo)
    {
      if (userInfo.Login == null)
        throw new ArgumentNullException("userInfo");

      // The trial check runs before any transaction is opened, so a refusal costs no database
      // work.
      if (this._TrialModeLicenseTermsGuard != null)
      {
        this._TrialModeLicenseTermsGuard.EnsureObjectCreationAllowed();
      }

      if (userInfo.FullName == null)
        userInfo.FullName = userInfo.Login;

      // The new OID is generated from the actors dictionary OID's base part.
      if (Converters.OID.IsEmptyOrUnspecified(userInfo.UserOID))
        userInfo.UserOID = Converters.OID.NewOID(Objects.ActorsDictionaryOID._base);

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        // Only members of the administrators group may create users. The check reads the cached
        // membership of the session user.
        if (!IsUserInGroup(Session.UserOID, Objects.AdministratorsGroupOID))
          throw new AccessDenied(ResourceInternal.String1);

        // The duplicate check is case-insensitive, through FindUser, so an existing "admin" blocks
        // creating "Admin".
        if (!Converters.OID.IsUnspecified(FindUser(userInfo.Login)))
          throw new UserAlreadyExistsException(String.Format(ResourceInternal.String2, userInfo.Login));

        // The license guard sees the full UserInfo, including its account options, before anything
        // is written.
        if ( this._Manager.UserAccountAndSchemaLicenseTermsGuard != null )
        { 
          this._Manager.UserAccountAndSchemaLicenseTermsGuard.EnsureNewUserCreationAllowed( userInfo );
        }

        // Every new user gets the user category, login, display name and options. Description and
        // expiration are added only when they apply.
        List<UserProperty> properties = new List<UserProperty>()
        {
          UserPropertyBuilder.Create(Categories.CategoryUserOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
          UserPropertyBuilder.Create(userInfo.Login, PropertyTags.UserLogin),
          UserPropertyBuilder.Create(userInfo.FullName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
          UserPropertyBuilder.Create((int)userInfo.AccountOptions, PropertyTags.AccountOptions)
        };

        // Unless NeverExpires is set, the expiration is now plus the policy period. For example, a
        // policy term of 90 days stores a date 90 days ahead, and a missing policy value gives 30
        // days.
        if ((userInfo.AccountOptions & AccountOptions.NeverExpires) == 0)
          properties.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime() + AccountExpirationPeriod(Session), PropertyTags.AccountExpirationDate));

        if (userInfo.Description != null)
          properties.Add(UserPropertyBuilder.Create(userInfo.Description, ObjectDataManagment.Schema.PropertyTags.Description));

        // Creates the object as a child of the actors dictionary under UserContainer, which is the
        // relation FindUser searches.
        _Manager.CreateObject(Objects.ActorsDictionaryOID, PropertyTags.UserContainer, userInfo.UserOID, properties);

        // Create, Delete, AddToGroups and RemoveFromGroups each call this after their write, so
        // the manager's user-to-group assignment reflects the change.
        _Manager.ApportionGroupsToUsers(this.Session);

        // Private storage is created only when the manager has a user session available.
        if (_Manager.UserSession != null)
          Messaging.DataValidator.CreatePrivateStorageForUser(userInfo.UserOID, _Manager.UserSession);

        // Events are built only when both the events manager and the queue ask for them. The same
        // gate guards every event in this class.
        if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
        {
          Event evt = new Event();
          evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
          evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
          evt.AuthorSessionID = _USID;
          Event _event = evt;

          DS.Events.UserCreated userCreated = new DS.Events.UserCreated();
          userCreated.UserInfo.AgentId = userInfo.UserOID;

          _event.Info.SetaUserCreated(userCreated);

          _EventsQueueManager.Send(_event);
        }

        // Gives the new user rights over its own object before the transaction commits.
        _SetACL(userInfo.UserOID);

        // Commit comes last. Any exception above disposes the locker without committing.
        lockedConnection.CommitTransaction();
      }

      return userInfo.UserOID;
    }

    /// <summary>
    /// Grants the user read, modify, create-children and delete-children on its own object. The
    /// field mask limits the write to exactly those four ACL fields.
    /// </summary>
    private void _SetACL(OID userOID)
    {
      ACL acl = new ACL();
      acl.Read = acl.Modify = acl.CreateChildren = acl.DeleteChildren = PermissionState.ALLOWED;
      _Manager.SetACL(userOID, userOID, acl, ACL.Fields.DF_READ_ALLOWED | ACL.Fields.DF_MODIFY_ALLOWED | ACL.Fields.DF_CREATE_CHILDREN_ALLOWED | ACL.Fields.DF_DELETE_CHILDREN_ALLOWED);
    }

    /// <summary>
    /// Guards run in order: no self-removal, no removal of the built-in administrator,
    /// administrators only, and the user must exist. The first failing guard throws before anything
    /// changes.
    /// </summary>
    public void Delete(OID userOID)
    {
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        if (Converters.OID.Equals(Session.UserOID, userOID))
          throw new JalmeZoException(Resource.UserUnableToRemoveHimself);

        if (Converters.OID.Equals(userOID, Objects.AdministratorUserOID))
          throw new JalmeZoException(Resource.UnableToRemoveBuiltAccount);

        if (!IsUserInGroup(Session.UserOID, Objects.AdministratorsGroupOID))
          throw new JalmeZoException(Resource.OnlyAdministratorsHavePermissionsToRemoveUsers);

        CheckUserExists(userOID);

        // Change object owners from removed user to administrator.

        Dictionary<OID, Dictionary<TPropertyTag, List<OID>>> _parents = lockedConnection.Connection.GetParentObjects(new OID[] { userOID }, new TPropertyTag[] { ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors }, true);

        if (_parents != null && _parents.Count > 0)
        {
          Dictionary<TPropertyTag, List<OID>> _parent;
          List<OID> _children;

          if (_parents.TryGetValue(userOID, out _parent))
          {
            if (_parent.TryGetValue(ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID, out _children))
            {
              // Everything the user owned is reassigned to the built-in administrator.
              if (_children.Count > 0)
                _Manager.SetOwnerInternal(_children.ToArray(), Objects.AdministratorUserOID);
            }

            // Objects that list the user as an acting actor have that single reference removed.
            if (_parent.TryGetValue(Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors, out _children))
            {
              if (_children.Count > 0)
              {
                OID[] _childOIDs = _children.ToArray();
                // The removal call takes parallel arrays with one entry per object. Every object
                // here gets the same one-tag array and the same {{userOID}} reference set; for
                // three objects that is three entries pointing at the same arrays.
                OID[][] _childObjectRefs = new OID[][] { new OID[] { userOID } };
                TPropertyTag[][] _childObjectPropertyTags = new TPropertyTag[_childOIDs.Length][];

                TPropertyTag[] _refPropertyTags = new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors };

                for (int i = 0; i < _childObjectPropertyTags.Length; ++i)
                  _childObjectPropertyTags[i] = _refPropertyTags;

                {
                  OID[][][] _fill_childObjects = new OID[_childOIDs.Length][][];
                  for (int i = 0; i < _fill_childObjects.Length; ++i)
                    _fill_childObjects[i] = _childObjectRefs;

                  lockedConnection.Connection.RemoveObjectReferences(_childOIDs, _childObjectPropertyTags, _fill_childObjects);
                }
              }
            }
          }
        }

        OID[] _currentUserGroupOIDs = null;
        OID[][] _currentUserGroupUserOIDs = null;

        // Group memberships are copied out under the cache lock, and the removal itself runs after
        // the lock is released.
        lock (_Manager.ActorsAssistantSyncRoot)
        {
          Dictionary<TPropertyTag, List<OID>> _userGroupsDictionary;
          if (_Manager.ActorsAssistant.UsersToGroupsOriginal.TryGetValue(userOID, out _userGroupsDictionary))
          {
            // One entry per group, each holding just this user, so every group drops only the user
            // being deleted.
            _currentUserGroupOIDs = _userGroupsDictionary[PropertyTags.UserContainer].ToArray();

            _currentUserGroupUserOIDs = new OID[_currentUserGroupOIDs.Length][];

            for (int i = 0; i < _currentUserGroupUserOIDs.Length; ++i)
            {
              _currentUserGroupUserOIDs[i] = new OID[] { userOID };
            }

          }
        }

        // Both arrays are assigned together, so this is false only when the user had no entry in
        // UsersToGroupsOriginal.
        if (_currentUserGroupOIDs != null && _currentUserGroupUserOIDs != null)
        {
          // Removes the user from each group's UserContainer list through the manager rather than
          // the raw connection.
          _Manager.RemoveObjectReferences(_currentUserGroupOIDs, new TPropertyTag[] { PropertyTags.UserContainer }, _currentUserGroupUserOIDs, true);
        }

        // Drops cached ACLs for the user object so that stale entries are not reused.
        _Manager.ACLCache.ClearObjectACLs(new OID[] { userOID });

        _Manager.ApportionGroupsToUsers(this.Session);

        if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
        {
          Event evt = new Event();
          evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
          evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
          evt.AuthorSessionID = _USID;
          Event _event = evt;

          DS.Events.UserRemoved userRemoved = new DS.Events.UserRemoved();
          userRemoved.UserInfo.AgentId = userOID;

          _event.Info.SetaUserRemoved(userRemoved);

          _EventsQueueManager.Send(_event);
        }

        lockedConnection.CommitTransaction();
      }
    }

    /// <summary>
    /// Checks that the session user may change its own password, then returns a changer bound to
    /// that user. The locker is released before returning, and the changer opens its own write
    /// locker when the password is set.
    /// </summary>
    public IPasswordChanger ChangeMyPassword()
    {
      IPasswordChanger changePasswordManager;

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        _CheckCanIChangePassword();

        changePasswordManager = new PasswordChanger(Session.UserOID, Session, _EventsManager, _EventsQueueManager, _USID, _Manager);
      }

      return changePasswordManager;
    }

    /// <summary>
    /// Throws when the stored options of the session user include UserCannotChangePassword. The
    /// other retrieved values are ignored.
    /// </summary>
    private void _CheckCanIChangePassword()
    {
      string login, passwordHash, fullName, description;
      AccountOptions accountOptions;

      GetUserInfo(Session.UserOID, out login, out passwordHash, out fullName, out description, out accountOptions);

      if ((accountOptions & AccountOptions.UserCannotChangePassword) != 0)
        throw new ApplicationException(Resource.UserUnableToChangePassword);
    }

    /// <summary>
    /// Existence is checked against the cache before any transaction. Changing another user's
    /// password requires administrator membership, while changing one's own goes through the
    /// UserCannotChangePassword check instead.
    /// </summary>
    public IPasswordChanger ChangePassword(OID userOID)
    {
      lock (_Manager.ActorsAssistantSyncRoot)
      {
        if (!_Manager.ActorsAssistant.Users.ContainsKey(userOID))
          throw new ObjectNotExists(Resource.UserWithOIDNotExists);
      }

      // A manual try/finally plays the role of a using block, so the locker is disposed on both
      // the return and the throw paths.
      var connectionLocker = new UserConnection.TransactionLocker(Session, LockType.Write);
      try
      {
        if (!Converters.OID.Equals(userOID, Session.UserOID))
        {
          if (!IsUserInGroup(Session.UserOID, Objects.AdministratorsGroupOID))
            throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeUserPassword);
        }
        else
        {
          _CheckCanIChangePassword();
        }

        return new PasswordChanger(userOID, Session, _EventsManager, _EventsQueueManager, _USID, _Manager);
      }
      finally
      {
        if (connectionLocker != null)
          connectionLocker.Dispose();
      }
    }

    /// <summary>
    /// A text field is written only when its value is non-null and its flag is set in changeFlags.
    /// AccountOptions depends on the flag alone because an enum cannot be null.
    /// </summary>
    public void ChangeInfo(UserInfo userInfo, ChangeUserInfo changeFlags)
    {
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        CheckUserExists(userInfo.UserOID);

        if (!IsUserInGroup(Session.UserOID, Objects.AdministratorsGroupOID))
          throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeUserInfo);

        List<UserProperty> properties = new List<UserProperty>();
        List<UserPropertyTag> userPropertyTags = new List<UserPropertyTag>();

        if (userInfo.Login != null && (changeFlags & ChangeUserInfo.Login) != 0)
        {
          // Any existing user with the new login, matched case-insensitively, makes the call
          // throw.
          OID user = FindUser(userInfo.Login);
          if (!Converters.OID.Equals(ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, user))
            throw new ArgumentException(Resource.UserWithOIDExists);
          properties.Add(UserPropertyBuilder.Create(userInfo.Login, PropertyTags.UserLogin));
          userPropertyTags.Add(new UserPropertyTag(PropertyTags.UserLogin));
        }

        if (userInfo.FullName != null && (changeFlags & ChangeUserInfo.FullName) != 0)
        {
          properties.Add(UserPropertyBuilder.Create(userInfo.FullName, ObjectDataManagment.Schema.PropertyTags.DisplayName));
          userPropertyTags.Add(new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.DisplayName));
        }

        if (userInfo.Description != null && (changeFlags & ChangeUserInfo.Description) != 0)
        {
          properties.Add(UserPropertyBuilder.Create(userInfo.Description, ObjectDataManagment.Schema.PropertyTags.Description));
          userPropertyTags.Add(new UserPropertyTag(ObjectDataManagment.Schema.PropertyTags.Description));
        }

        if ((changeFlags & ChangeUserInfo.AccountOptions) != 0)
        {
          string login, passwordHash, fullName, description;
          AccountOptions accountOptions;

          // Reads the stored options so the next check can compare the old value with the
          // requested one.
          GetUserInfo(userInfo.UserOID, out login, out passwordHash, out fullName, out description, out accountOptions);

          AccountOptions newAcountOptions = userInfo.AccountOptions;

          // Checks that current account is locked (blocked)
          
          if ( ((newAcountOptions & AccountOptions.Disabled) == 0) && ( (accountOptions & AccountOptions.Disabled) != 0 ) && this._Manager.UserAccountAndSchemaLicenseTermsGuard != null )
          {
            this._Manager.UserAccountAndSchemaLicenseTermsGuard.EnsureNewUserCreationAllowed( userInfo );
          }
          // End of "Checks that current account is locked (blocked)"

          properties.Add(UserPropertyBuilder.Create((int)userInfo.AccountOptions, PropertyTags.AccountOptions));
          userPropertyTags.Add(new UserPropertyTag(PropertyTags.AccountOptions));

          // Clearing NeverExpires, or saving options without it, restarts the expiration period
          // from now.
          if ((userInfo.AccountOptions & AccountOptions.NeverExpires) == 0)
          {
            properties.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime() + AccountExpirationPeriod(Session), PropertyTags.AccountExpirationDate));
            userPropertyTags.Add(new UserPropertyTag(PropertyTags.AccountExpirationDate));
          }
        }

        OID[] objOIDs = new OID[] { userInfo.UserOID };

        // Old values are read before the write so the event can report them.
        var oldProp = lockedConnection.Connection.GetObjectProperties(objOIDs, new UserPropertyTag[][] { userPropertyTags.ToArray() });

        var writeRes = lockedConnection.Connection.WriteObjectProperties(objOIDs, new UserProperty[][] { properties.ToArray() }, false);

        if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
          if (writeRes[0].ObjectResult == TObjectIdWriteResultType.ERROR_NONE)
          {
            // Normalizes the old property values read earlier before they are attached to the
            // event.
            ObjectDataManagment.ObjectDataManager.NormalizeObjectProperties(objOIDs, UserPropertyTags.ToPropertyTag(userPropertyTags.ToArray()), null, oldProp, null, true);

            Event evt = new Event();
            evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
            evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
            evt.AuthorSessionID = _USID;
            Event _event = evt;

            DS.Events.UserModified userModified = new DS.Events.UserModified();
            userModified.UserInfo.AgentId = userInfo.UserOID;
            userModified.AffectedProperties = UserPropertyTags.ToPropertyTag(userPropertyTags.ToArray());
            userModified.OldAffectedPropertyValues = oldProp[0];

            _event.Info.SetaUserModified(userModified);

            _EventsQueueManager.Send(_event);
          }

        lockedConnection.CommitTransaction();
      }
    }

    /// <summary>
    /// Starts from a default of 30 days and replaces it with the password policy's term, in days,
    /// when the policy object returns that property. A stored 0 gives a zero span, so the computed
    /// date is the current time. Opens its own read locker on the given session.
    /// </summary>
    private static TimeSpan AccountExpirationPeriod(UserConnection session)
    {
      TimeSpan period = TimeSpan.FromDays(30);

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(session, LockType.UNUSED))
      {
        ObjectProperty[][] results =
          lockedConnection.Connection.GetObjectProperties(new OID[] { PasswordPolicy.Objects.PasswordPolicy.OID },
            new UserPropertyTag[] { new UserPropertyTag(PasswordPolicy.Attributes.TermOfActionOfPasswords.Tag) });

        if (results == null || results.Length == 0)
          return period;

        // A tag mismatch means the policy does not define a term, and the default is kept.
        if (results[0][0].PropertyTag.IsEquals(PasswordPolicy.Attributes.TermOfActionOfPasswords.Tag))
        {
          int days = results[0][0].Value.GetlVal();
          period = TimeSpan.FromDays(days);
        }
      }
      return period;
    }

    /// <summary>
    /// Returns UserInfo for every cached user, read under a non-writing locker.
    /// </summary>
    public UserInfo[] UserInfos
    {
       get
       {
         using(UserConnection.TransactionLocker _userConnection = new UserConnection.TransactionLocker( Session, LockType.UNUSED ))
         {
           return this.GetUserInfos(this.Users);
         }
       }
    }

    /// <summary>
    /// Entries stay null for users whose login is not returned. The order matches the Users array
    /// at the time of the call.
    /// </summary>
    public string[] UserLogins
    {
      get
      {
        using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
        {

          ObjectProperty[][] oop = lockedConnection.Connection.GetObjectProperties(this.Users, PropertyTag.ToUserPropertyTag(new TPropertyTag[] { PropertyTags.UserLogin }, this.Session.UserOID));
          String[] usrs = new String[oop.Length];
          int i;

          for (i = 0; i < oop.Length; ++i)
          {
            if (oop[i] != null)
            {
              if (PropertyTag.Equals(oop[i][0].PropertyTag, PropertyTags.UserLogin))
                usrs[i] = oop[i][0].Value.GetstrVal();
            }
          }

          return usrs;
        }
      }
    }

    /// <summary>
    /// A null argument means all cached users. Results are parallel to the input. An entry whose
    /// login is not returned keeps UserPropertyTag.DefaultUserOID as its UserOID, and callers can
    /// use that to recognise unreadable users.
    /// </summary>
    public UserInfo[] GetUserInfos(params OID[] userOIDs)
    {
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
      {
        if (userOIDs == null)
        {
          userOIDs = this.Users;
        }

        ObjectProperty[][] oop = lockedConnection.Connection.GetObjectProperties(userOIDs, PropertyTag.ToUserPropertyTag(new TPropertyTag[] { PropertyTags.UserLogin, ObjectDataManagment.Schema.PropertyTags.DisplayName, ObjectDataManagment.Schema.PropertyTags.Description, PropertyTags.AccountOptions }, this.Session.UserOID));
        UserInfo[] usrs = new UserInfo[userOIDs.Length];
        int i;

        for (i = 0; i < oop.Length; ++i)
        {
          usrs[i] = new UserInfo() { UserOID = UserPropertyTag.DefaultUserOID };
          if (oop[i] != null)
          {
            // The other fields are filled only when the login was read, so an entry either has its
            // real OID and login or neither.
            if (PropertyTag.Equals(oop[i][0].PropertyTag, PropertyTags.UserLogin))
            {
              usrs[i].UserOID = userOIDs[i];
              usrs[i].Login = oop[i][0].Value.GetstrVal();

              if (PropertyTag.Equals(oop[i][1].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
                usrs[i].FullName = oop[i][1].Value.GetstrVal();

              if (PropertyTag.Equals(oop[i][2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.Description))
                usrs[i].Description = oop[i][2].Value.GetstrVal();

              if (PropertyTag.Equals(oop[i][3].PropertyTag, PropertyTags.AccountOptions))
                usrs[i].AccountOptions = (AccountOptions)oop[i][3].Value.GetlVal();
            }
          }
        }
        return usrs;
      }
    }

    /// <summary>
    /// A single-group form of IsUserInGroups. An unknown user throws ObjectNotExists.
    /// </summary>
    public bool IsUserInGroup(OID userOID, OID groupOID)
    {
      return IsUserInGroups(userOID, groupOID)[0];
    }

    /// <summary>
    /// Answers from the cached UsersToGroups map under the sync lock, giving one flag per requested
    /// group in the same order. A null or empty group list throws, and so does a user missing from
    /// the map.
    /// </summary>
    public bool[] IsUserInGroups(OID userOID, params OID[] groupOIDs)
    {
      if (groupOIDs == null || groupOIDs.Length <= 0)
        throw new ArgumentNullException("groupOIDs");

      bool[] results = new bool[groupOIDs.Length];

      lock (_Manager.ActorsAssistantSyncRoot)
      {
        Dictionary<OID, object> groups;
        if (!_Manager.ActorsAssistant.UsersToGroups.TryGetValue(userOID, out groups))
          throw new ObjectNotExists(Resource.UserWithOIDNotExists);

        for (int i = 0; i < groupOIDs.Length; ++i)
        {
          results[i] = groups.ContainsKey(groupOIDs[i]);
        }
      }

      return results;
    }

    /// <summary>
    /// Returns the direct UserContainer memberships from UsersToGroupsOriginal. The array is copied
    /// while the lock is held, so the caller never sees the live list.
    /// </summary>
    public OID[] GetUserGroups(OID userOID)
    {
      OID[] _rc_val;

      lock (_Manager.ActorsAssistantSyncRoot)
      {
        Dictionary<TPropertyTag, List<OID>> groups;
        if (!_Manager.ActorsAssistant.UsersToGroupsOriginal.TryGetValue(userOID, out groups))
        {
          throw new ObjectNotExists(Resource.UserWithOIDNotExists);
        }

        _rc_val = groups[PropertyTags.UserContainer].ToArray();
      }
      return _rc_val;
    }

    /// <summary>
    /// results[i] is true only for a group that will be added: it is not the actors dictionary, it
    /// exists in the cached Groups, and the user is not already in it. For example, {existing,
    /// missing, current} yields {true, false, false}.
    /// </summary>
    public bool[] AddToGroups(OID userOID, params OID[] groupOIDs)
    {
      if (groupOIDs == null || groupOIDs.Length <= 0)
        throw new ArgumentNullException("groupOIDs");

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        _CheckCanChangeGroupMembership();

        CheckUserExists(userOID);

        bool[] results = new bool[groupOIDs.Length];
        List<OID> groups = new List<OID>();

        lock (_Manager.ActorsAssistantSyncRoot)
        {
          Dictionary<TPropertyTag, List<OID>> curGroups;
          // A user with no cached membership entry skips the already-a-member filter.
          if (_Manager.ActorsAssistant.UsersToGroupsOriginal.TryGetValue(userOID, out curGroups))
          {
            List<OID> curUserGroups = curGroups[PropertyTags.UserContainer];
            for (int i = 0; i < groupOIDs.Length; ++i)
            {
              if (!Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID) && !curUserGroups.Contains(groupOIDs[i]) && _Manager.ActorsAssistant.Groups.ContainsKey(groupOIDs[i]))
              {
                groups.Add(groupOIDs[i]);
                results[i] = true;
              }
            }
          }
          else
          {
            for (int i = 0; i < groupOIDs.Length; ++i)
            {
              if (!Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID) && _Manager.ActorsAssistant.Groups.ContainsKey(groupOIDs[i]))
              {
                groups.Add(groupOIDs[i]);
                results[i] = true;
              }
            }
          }
        }

        // Returns without committing when nothing qualifies.
        if (groups.Count <= 0)
          return results;

        // Builds the parallel arrays for the connection. Each target group gets the UserContainer
        // tag and the same {{userOID}} reference set.
        OID[] parentOIDs = groups.ToArray();
        TPropertyTag[][] parentPropertyTags = new TPropertyTag[parentOIDs.Length][];
        TPropertyTag[] refPropertyTags = new TPropertyTag[] { PropertyTags.UserContainer };
        OID[][][] childObjs = new OID[parentOIDs.Length][][];
        OID[][] childRefs = new OID[][] { new OID[] { userOID } };
        for (int i = 0; i < parentOIDs.Length; ++i)
        {
          parentPropertyTags[i] = refPropertyTags;
          childObjs[i] = childRefs;
        }
        ObjectModificationResult2[] res = lockedConnection.Connection.AddObjectReferences(parentOIDs, parentPropertyTags, childObjs);

        _Manager.ApportionGroupsToUsers(this.Session);

        // ACLs are recalculated for the user against the group list the caller passed.
        _Manager.ReCalculateObjectACLForActors(new OID[] { userOID }, groupOIDs);

        if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
        {
          List<Event> eventsList = new List<Event>();

          Event evt = new Event();
          evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
          evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
          evt.AuthorSessionID = _USID;
          Event _event = evt;

          DS.Events.GroupChildUserAdded childObjectAdded = new DS.Events.GroupChildUserAdded();
          childObjectAdded.ChildUserInfo.AgentId = userOID;

          // A group gets an event only when the first property result for it is non-negative. The
          // loop index follows parentOIDs, the filtered list, not the caller's groupOIDs.
          for (int i = 0; i < parentOIDs.Length; ++i)
            if ((Int32)res[i].PropertyResultsArray[0][0] >= 0)
            {
              childObjectAdded.ParentGroupInfo.AgentId = parentOIDs[i];
              _event.Info.SetaGroupChildUserAdded(childObjectAdded);
              eventsList.Add(_event);
            }

          _EventsQueueManager.Send(eventsList);
        }

        lockedConnection.CommitTransaction();

        return results;
      }
    }

    /// <summary>
    /// Group membership changes are limited to members of the administrators group.
    /// </summary>
    private void _CheckCanChangeGroupMembership()
    {
      if (!IsUserInGroup(Session.UserOID, Objects.AdministratorsGroupOID))
        throw new JalmeZoException(Resource.OnlyAdministratorsCanChangeGroupContent);
    }

    /// <summary>
    /// Skips the actors dictionary and never removes the built-in administrator from the
    /// administrators group. A user with no cached membership entry returns all false before
    /// anything is written.
    /// </summary>
    public bool[] RemoveFromGroups(OID userOID, params OID[] groupOIDs)
    {
      if (groupOIDs == null || groupOIDs.Length <= 0)
        throw new ArgumentNullException("groupOIDs");

      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.Write))
      {
        _CheckCanChangeGroupMembership();

        CheckUserExists(userOID);

        bool[] results = new bool[groupOIDs.Length];
        List<OID> groups = new List<OID>();

        lock (_Manager.ActorsAssistantSyncRoot)
        {
          Dictionary<TPropertyTag, List<OID>> curGroups;
          if (!_Manager.ActorsAssistant.UsersToGroupsOriginal.TryGetValue(userOID, out curGroups))
            return results;
          List<OID> curUserGroups = curGroups[PropertyTags.UserContainer];
          for (int i = 0; i < groupOIDs.Length; ++i)
          {
            if (Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID))
              continue;

            if (Converters.OID.Equals(userOID, Objects.AdministratorUserOID) && Converters.OID.Equals(groupOIDs[i], Objects.AdministratorsGroupOID))
            {
              continue;
            }

            if (curUserGroups.Contains(groupOIDs[i]) && _Manager.ActorsAssistant.Groups.ContainsKey(groupOIDs[i]))
            {
              groups.Add(groupOIDs[i]);
              results[i] = true;
            }
          }
        }

        if (groups.Count <= 0)
          return results;

        OID[][] removeChildOIDs = new OID[groups.Count][];
        for (int i = 0; i < groups.Count; ++i)
        {
          removeChildOIDs[i] = new OID[] { userOID };
        }
        // Removes the user from each qualifying group's UserContainer list. res is indexed like
        // the groups list.
        ObjectModificationResult2[] res = _Manager.RemoveObjectReferences(groups.ToArray(), new TPropertyTag[] { PropertyTags.UserContainer }, removeChildOIDs, true);

        _Manager.ApportionGroupsToUsers(this.Session);

        _Manager.ReCalculateObjectACLForActors(new OID[] { userOID }, groupOIDs);

        if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
        {
          List<Event> eventsList = new List<Event>();

          Event evt = new Event();
          evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
          evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
          evt.AuthorSessionID = _USID;
          Event _event = evt;

          DS.Events.GroupChildUserRemoved childObjectRemoved = new DS.Events.GroupChildUserRemoved();
          childObjectRemoved.ChildUserInfo.AgentId = userOID;

          // Event entries follow the groups list, matching the order of res.
          for (int i = 0; i < groups.Count; ++i)
            if ((Int32)res[i].PropertyResultsArray[0][0] >= 0)
            {
              childObjectRemoved.ParentGroupInfo.AgentId = groups[i];
              _event.Info.SetaGroupChildUserRemoved(childObjectRemoved);
              eventsList.Add(_event);
            }
          _EventsQueueManager.Send(eventsList);
        }

        lockedConnection.CommitTransaction();

        return results;
      }
    }

    /// <summary>
    /// Returns one flag per user in input order, after all users are checked to exist. A user
    /// flagged NeverExpires and not flagged UserMustChangePasswordAtNextLogon is never expired. A
    /// user without a stored expiration date gets one, is reported as not expired, and has its
    /// options reset to None.
    /// </summary>
    public bool[] AreAccountsExpired(params OID[] userOIDs)
    {
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
      {
        CheckUsersExists(userOIDs);

        List<TPropertyTag> properties = new List<TPropertyTag>() { PropertyTags.AccountExpirationDate, PropertyTags.AccountOptions };

        ObjectProperty[][] results = lockedConnection.Connection.GetObjectProperties
          (
            userOIDs,
            PropertyTag.ToUserPropertyTag(properties.ToArray(), Session.UserOID)
          );

        bool[] badTries = new bool[userOIDs.Length];

        for (int i = 0; i < results.Length; ++i)
        {
          badTries[i] = false;

          // Both bits come from the same options value: NeverExpires must be set and
          // UserMustChangePasswordAtNextLogon must be clear for the user to be skipped.
          if ((results[i] != null && PropertyTag.Equals(results[i][1].PropertyTag, PropertyTags.AccountOptions) && (results[i][1].Value.GetlVal() & (int)AccountOptions.NeverExpires) != 0) && ((results[i][1].Value.GetlVal() & (int)AccountOptions.UserMustChangePasswordAtNextLogon) == 0))
            continue;

          if (results[i] == null || !PropertyTag.Equals(results[i][0].PropertyTag, PropertyTags.AccountExpirationDate))
          {
            // The missing date is written in a nested write locker that commits on its own, inside
            // the outer read locker.
            using (UserConnection.TransactionLocker lockedConnectionTry = new UserConnection.TransactionLocker(Session, LockType.Write))
            {
              // The write stores AccountOptions.None, replacing any flags the user had, together
              // with a new expiration date of now plus the policy period.
              lockedConnectionTry.Connection.WriteObjectProperties
              (
                new OID[] { userOIDs[i] },
                new UserProperty[][] { new UserProperty[] { UserPropertyBuilder.Create((int)AccountOptions.None, PropertyTags.AccountOptions), UserPropertyBuilder.Create(ContinualTimeSource.GetTime() + AccountExpirationPeriod(Session), PropertyTags.AccountExpirationDate) } },
                false
              );

              lockedConnectionTry.CommitTransaction();
            }

            continue;
          }

          // The stored value is a UTC file time. For example, a date ten days in the past gives
          // true, and a date equal to the current time also counts as expired.
          badTries[i] = ContinualTimeSource.GetTime() >= DateTime.FromFileTimeUtc(results[i][0].Value.GettVal());
        }

        lockedConnection.CommitTransaction();

        return badTries;
      }
    }

    /// <summary>
    /// Returns null, rather than throwing, when the user exists but has no login property. A
    /// missing user throws ObjectNotExists.
    /// </summary>
    public string GetUserLogin(OID userOID)
    {
      using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(Session, LockType.UNUSED))
      {
        CheckUserExists(userOID);

        ObjectProperty[][] res = lockedConnection.Connection.GetObjectProperties(new OID[] { userOID }, new UserPropertyTag[] { PropertyTag.ToUserPropertyTag(PropertyTags.UserLogin, Session.UserOID) });
        if (res[0] != null && PropertyTag.Equals(res[0][0].PropertyTag, PropertyTags.UserLogin))
          return res[0][0].Value.GetstrVal();
        else
          return null;
      }
    }


    #region Nested Types

    /// <summary>
    /// Changes one user's password. Each instance owns a fresh RSA key pair, and only its public
    /// half is ever exposed. The suppression notes that disposal goes through XInterface.Dispose.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "XInterface.Dispose()")]
    private class PasswordChanger : XInterface, IPasswordChanger
    {
      /// <summary>
      /// The private key never leaves this instance, so only the changer that issued the public key
      /// can decrypt the scrambled password.
      /// </summary>
      private readonly RSACryptoServiceProvider _RSA;
      private readonly OID _UserOID;
      private readonly OID _USID;

      private readonly UserConnection _UserConnection;
      private readonly Events.Manager _EventsManager;
      private readonly Events.ISender _EventsQueueManager;

      private readonly Manager _Manager;

      public PasswordChanger(OID userOID, UserConnection userConnection, Events.Manager eventsManager, Events.ISender eventsQueueManager, OID usid, Manager manager)
      {
        // The cast requires the created instance to be an RSACryptoServiceProvider; if it is not,
        // the constructor throws InvalidCastException.
        _RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
        _UserOID = userOID;
        _USID = usid;
        _UserConnection = userConnection;
        _EventsManager = eventsManager;
        _EventsQueueManager = eventsQueueManager;

        _Manager = manager;
      }

      #region IPasswordChanger Members

      public string ScramblingAlgorithmName
      {
        get
        {
          return "RSA";
        }
      }

      /// <summary>
      /// false exports only the public parameters, which the client uses to encrypt the password.
      /// </summary>
      public string ScramblingKeyXmlString
      {
        get
        {
          return _RSA.ToXmlString(false);
        }
      }

      /// <summary>
      /// Decrypts the value with PKCS#1 v1.5 padding, because the second argument is false, and
      /// reads the bytes as UTF-8. The plain text is checked against the password policy and
      /// re-encrypted with the internal provider, then stored with refreshed options and
      /// expiration.
      /// </summary>
      public byte[] ScrambledPassword
      {
        set
        {
          string p = new string(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));

          // Re-encryption happens before the locker is opened, so a crypto failure leaves the
          // transaction untouched.
          byte[] encryptedPassword = _Manager.ServerInstance.InternalCryptoProvider.Encrypt(p);

          using (UserConnection.TransactionLocker lockedConnection = new UserConnection.TransactionLocker(_UserConnection, LockType.Write))
          {
            // A policy failure throws before any property is written or any event is sent.
            _CheckPasswordPolicy(lockedConnection, p);

            OID[] oids = new OID[] { _UserOID };
            UserPropertyTag[] properties = new UserPropertyTag[]
            {
              new UserPropertyTag(PropertyTags.UserPassword),
              new UserPropertyTag(PropertyTags.AccountExpirationDate),
              new UserPropertyTag(PropertyTags.AccountOptions)
            };

            // Reads password, expiration and options in that order. The indices 0, 1 and 2 used
            // below depend on it.
            var oldprop = lockedConnection.Connection.GetObjectProperties(oids, properties);

            ObjectDataManagment.ObjectDataManager.NormalizeObjectProperties(oids, UserPropertyTags.ToPropertyTag(properties),
                                                                            null, oldprop, null, true);

            var properties1 = oldprop[0];
            // Disabled is the value assumed when the stored options are not returned.
            AccountOptions acOptions = AccountOptions.Disabled;
            if (properties1[2].PropertyTag.Equals(PropertyTags.AccountOptions))
              acOptions = (AccountOptions)properties1[2].Value.GetlVal();

            var userProps = new List<UserProperty>();
            var oldValues = new List<ObjectProperty>();

            var modificationPropertyTags = new List<TPropertyTag>();

            // A successful change clears the must-change-at-next-logon requirement and records the
            // old options for the event.
            if ((acOptions & AccountOptions.UserMustChangePasswordAtNextLogon) != 0)
            {
              acOptions &= ~AccountOptions.UserMustChangePasswordAtNextLogon;

              userProps.Add(UserPropertyBuilder.Create((int)acOptions, properties[2].Tag));
              oldValues.Add(properties1[2]);
              modificationPropertyTags.Add(properties[2].Tag);
            }

            // Unless the account never expires, the expiration restarts from now with the policy
            // period.
            if ((acOptions & AccountOptions.NeverExpires) == 0)
            {
              userProps.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime() + User.AccountExpirationPeriod(_UserConnection), properties[1].Tag));
              oldValues.Add(properties1[1]);
              modificationPropertyTags.Add(properties[1].Tag);
            }

            // The password is stored only in its encrypted binary form. The event names
            // UserPassword as affected, and no old password value is placed in the event.
            UserProperty userProp = UserPropertyBuilder.Create(encryptedPassword, PropertyTags.UserPasswordBinary);
            userProps.Add(userProp);

            modificationPropertyTags.Add(PropertyTags.UserPassword);

            if (userProps.Count != 0)
            {
              lockedConnection.Connection.WriteObjectProperties(oids, new UserProperty[][] { userProps.ToArray() }, false);

              if (Events.Manager.NeedGenerateEvents(_EventsManager) && _EventsQueueManager.NeedGenerateEvents)
              {
                Event evt = new Event();
                evt.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
                evt.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
                evt.AuthorSessionID = _USID;
                Event _event = evt;

                DS.Events.UserModified userModified = new DS.Events.UserModified();
                userModified.UserInfo.AgentId = _UserOID;
                userModified.AffectedProperties = modificationPropertyTags.ToArray();
                userModified.OldAffectedPropertyValues = oldValues.ToArray();

                _event.Info.SetaUserModified(userModified);

                _EventsQueueManager.Send(_event);
              }
            }

            lockedConnection.CommitTransaction();
          }
        }
      }

      #endregion

      /// <summary>
      /// Returns silently when the policy read does not yield exactly one row. A minimum length
      /// applies only when it is stored as a long. Complexity, when enabled, needs at least 6
      /// characters with a digit, an uppercase and a lowercase letter: "Abc123" passes, and
      /// "abcdef1" fails for lack of an uppercase letter.
      /// </summary>
      private static void _CheckPasswordPolicy(UserConnection.TransactionLocker lockedConnection, String password)
      {
        ObjectProperty[][] results = lockedConnection.Connection.GetObjectProperties(new OID[] { PasswordPolicy.Objects.PasswordPolicy.OID },
          new UserPropertyTag[] { new UserPropertyTag(PasswordPolicy.Attributes.MinimumPasswordLength.Tag), new UserPropertyTag(PasswordPolicy.Attributes.PasswordMustMeetComplexityRequirements.Tag) });

        if (results == null || results.Length != 1)
          return;

        if (results[0][0].Value.Discriminator == TPropertyValue.DSC_LONG)
        {
          int minimumPasswordLength = results[0][0].Value.GetlVal();
          if (password.Length < minimumPasswordLength)
            throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);
        }

        if (results[0][1].Value.Discriminator == TPropertyValue.DSC_BOOLEAN && results[0][1].Value.GetbVal())
        {
          if (password.Length < 6)
            throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);

          bool hasDigit = false, hasUpper = false, hasLower = false;
          for (int i = 0; i < password.Length; ++i)
          {
            if (Char.IsDigit(password[i]))
              hasDigit = true;
            if (Char.IsUpper(password[i]))
              hasUpper = true;
            if (Char.IsLower(password[i]))
              hasLower = true;
          }
          if (hasDigit && hasUpper && hasLower)
            return;
          throw new PasswordPolicyException(ResourceInternal.PasswordNotMeetPolicy);
        }
      }

      /// <summary>
      /// Delegates disposal to XInterface.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        base.Dispose(disposing);
      }
    }
    #endregion
  }
}
