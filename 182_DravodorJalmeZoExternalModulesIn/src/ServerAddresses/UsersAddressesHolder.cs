/*
 * Keeps an in-memory index of every user's SMTP mail addresses and their external POP3 and IMAP
 * account settings, read from the object data manager and kept current by row events. The
 * constructor loads all users through _LoadUserAddresses and then subscribes to the session's
 * events manager. OnRowsAdded, OnRowsDeleted and OnRowsModified work out which users or addresses
 * an event touches, then either remove entries or reload whole users. A reload first clears a
 * user's entries with _ClearUserCache and then rebuilds them, so new data replaces the old entries
 * instead of merging with them. Lookups by address string, login, user OID or account OID read
 * several dictionaries guarded by _UsersAddressesLock, while address priorities live in a separate
 * dictionary that is locked on itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Settings;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.TemplateLibrary;
using IManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
{
   internal class UsersAddressesHolder : IObjectContainerNotifierEx2, IDisposable
   {
      /// <summary>
      /// Type discriminators compared with ObjectProperty.Value.Discriminator before the matching
      /// typed getter (GetlVal, GetbVal, GetiVal, GetstrVal, GetbinVal, GetoidVal, GetMVoidVal) is
      /// called; a property whose discriminator differs is treated as absent and falls back to a
      /// default.
      /// </summary>
      private const int PT_LONG = 3;
      private const int PT_BOOLEAN = 11;
      private const int PT_I8 = 20;
      private const int PT_STRING8 = 30;
      private const int PT_BINARY = 258;
      private const int PT_OID = 3840;
      private const int PT_MV_OID = 7936;

      /// <summary>
      /// Set by the constructor and cleared by Dispose; every non-empty load dereferences it, so
      /// loading users after Dispose throws.
      /// </summary>
      private ServerSession _ServerSession;
      /// <summary>
      /// The object data manager and its categories manager are captured once at construction;
      /// OnRowsModified uses them for parent and category checks, while loads go through
      /// _ServerSession.Session again.
      /// </summary>
      private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
      private IManager _CatMgr;
      /// <summary>
      /// Maps a login, compared case-insensitively, to the user OID; filled only for users that got
      /// at least one SMTP address cached, and a null login is never a key.
      /// </summary>
      private readonly Dictionary<string, OID> _LoginOnUser = new Dictionary<string, OID>(StringComparer.OrdinalIgnoreCase);
      /// <summary>
      /// Per-user aggregate of cached address descriptions plus login and binary password; a user
      /// is added here only when at least one of their SMTP addresses is loaded.
      /// </summary>
      private readonly Dictionary<OID, UserAddresses> _UsersAddresses = new Dictionary<OID, UserAddresses>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      /// <summary>
      /// Reverse index from address object OID to owning user OID, used by _RemoveAddress, the
      /// account lookups and the modify handler to find the user an address belongs to.
      /// </summary>
      private readonly Dictionary<OID, OID> _AddressOIDsOnUserOIDs = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      /// <summary>
      /// Priority per address OID, read from the Priority property or 0 when it is absent. It is
      /// locked on itself rather than on _UsersAddressesLock; where both are held,
      /// _UsersAddressesLock is taken first, so keep that order to avoid deadlocks.
      /// </summary>
      private readonly Dictionary<OID, int> _AddressOIDsOnPriority = new Dictionary<OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      /// <summary>
      /// Maps an address string, compared case-insensitively, to every description carrying it; one
      /// string can have several entries, for example accounts of different users with the same
      /// address. A key is removed once its list becomes empty.
      /// </summary>
      private readonly Dictionary<string, List<AddressDescription3>> _ServerUsersAddresses = new Dictionary<string, List<AddressDescription3>>(StringComparer.OrdinalIgnoreCase);
      /// <summary>
      /// Guards _LoginOnUser, _UsersAddresses, _AddressOIDsOnUserOIDs and _ServerUsersAddresses.
      /// </summary>
      private readonly object _UsersAddressesLock = new object();

      /// <summary>
      /// Properties read for every address object. _LoadUserAddresses reads the result by position
      /// (0 email, 1 type, 2 category, 3 to 9 logins, passwords and servers, 10 display name, 11 to
      /// 16 ports, auth and channel types, 17 priority, 18 to 21 deletion, download limit, disable
      /// and revocation flags), so inserting or reordering an entry shifts every index used there.
      /// </summary>
      private static readonly TPropertyTag[] _RequestedPropsTagsForAddress = new TPropertyTag[]
      {
        Address.PR_EMAIL_ADDRESS,
        Address.PR_ADDR_TYPE,
        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,

        ExternalPop3Account.Attributes.Pop3Login.Tag,
        ExternalPop3Account.Attributes.Pop3Password.Tag,
        ExternalPop3Account.Attributes.Pop3ServerAddress.Tag,
        ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag,
        ExternalPop3Account.Attributes.SmtpLogin.Tag,
        ExternalPop3Account.Attributes.SmtpPassword.Tag,
        ExternalPop3Account.Attributes.SmtpServerAddress.Tag,
        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
        ExternalPop3Account.Attributes.Pop3Port.Tag,
        ExternalPop3Account.Attributes.Pop3AuthType.Tag,
        ExternalPop3Account.Attributes.Pop3ChannelType.Tag,
        ExternalPop3Account.Attributes.SmtpAuthType.Tag,
        ExternalPop3Account.Attributes.SmtpPort.Tag,
        ExternalPop3Account.Attributes.SmtpChannelType.Tag,
        Address.Priority,

        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag,
        ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages,
        ExternalAccount.Attributes.DisableExternalMailAccount.Tag,
        ExternalIMAPAccount.Attributes.CheckMailServerCertificateRevocation.Tag,
      };

      /// <summary>
      /// Built on first access from _RequestedPropsTagsForAddress with the property-tag comparer;
      /// OnRowsModified only tests membership, so a change to any of these tags counts as an
      /// address change.
      /// </summary>
      private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForAddressSet;
      private static Dictionary<TPropertyTag, object> RequestedPropsTagsForAddressSet
      {
         get
         {
            if (_RequestedPropsTagsForAddressSet == null)
            {
               _RequestedPropsTagsForAddressSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
               _RequestedPropsTagsForAddressSet.FillDictionary(_RequestedPropsTagsForAddress);
            }
            return _RequestedPropsTagsForAddressSet;
         }
      }

      /// <summary>
      /// Tags whose change on a user object makes OnRowsModified reload that user; only membership
      /// matters, not the order.
      /// </summary>
      private static readonly TPropertyTag[] _RequestedPropsTagsForUser = new TPropertyTag[]
      {
        Address.PR_DISPLAY_NAME,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_COMMENT.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Contacts.Attributes.BusinessPhone.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Organization.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Office.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_SURNAME.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_GIVEN_NAME.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_LOCALITY.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_COUNTRY.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_POSTAL_CODE.Tag,
        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPasswordBinary,
        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPassword,
      };

      /// <summary>
      /// Membership set for _RequestedPropsTagsForUser, built on first access the same way as the
      /// address set.
      /// </summary>
      private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForUserSet;
      private static Dictionary<TPropertyTag, object> RequestedPropsTagsForUserSet
      {
         get
         {
            if (_RequestedPropsTagsForUserSet == null)
            {
               _RequestedPropsTagsForUserSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
               _RequestedPropsTagsForUserSet.FillDictionary(_RequestedPropsTagsForUser);
            }
            return _RequestedPropsTagsForUserSet;
         }
      }

      /// <summary>
      /// Certificate container tag, held as a lazily built membership set like the other two.
      /// </summary>
      private static readonly TPropertyTag[] _RequestedPropsTagsForCertificate = new TPropertyTag[]
      {
        PropertyTags.CertificatesContainer
      };

      private static Dictionary<TPropertyTag, object> _RequestedPropsTagsForCertificateSet;
      private static Dictionary<TPropertyTag, object> RequestedPropsTagsForCertificateSet
      {
         get
         {
            if (_RequestedPropsTagsForCertificateSet == null)
            {
               _RequestedPropsTagsForCertificateSet = new Dictionary<TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
               _RequestedPropsTagsForCertificateSet.FillDictionary(_RequestedPropsTagsForCertificate);
            }
            return _RequestedPropsTagsForCertificateSet;
         }
      }

      /// <summary>
      /// Throws ArgumentNullException for a null session. The whole cache is filled synchronously
      /// before subscribing, so event handlers run against a populated cache; with no events
      /// manager the cache changes only through UpdateUserAddressesCache.
      /// </summary>
      public UsersAddressesHolder(ServerSession serverSession)
      {
         _ServerSession = serverSession ?? throw new ArgumentNullException(nameof(serverSession));

         ISession sessionS = _ServerSession.Session;

         _Obj = sessionS.ObjectDataManager;
         _CatMgr = _Obj.CategoriesManager;

         _LoadAllUsersAddresses();

         if (_ServerSession.EventsManager != null)
            _ServerSession.EventsManager.AddSubscriber(this);

         return;
      }

      /// <summary>
      /// Finds the first description under the address that is an internal account (neither POP3
      /// nor IMAP external) and returns its owner's UserAddresses; returns null when the address is
      /// unknown, has only external descriptions, or its owner is not cached.
      /// </summary>
      public UserAddresses GetInternalUserAddressesByAddress(string address)
      {
         OID oidUser = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
         UserAddresses data;
         lock (_UsersAddressesLock)
         {
            List<AddressDescription3> addresses;
            if (!_ServerUsersAddresses.TryGetValue(address, out addresses))
               return null;
            foreach (AddressDescription3 description3 in addresses)
            {
               if (!_IsInternalMailAccount(description3))
                  continue;
               oidUser = description3.UserOID;
               break;
            }
            if (oidUser.IsEmptyOrUnspecified())
               return null;
            if (!_UsersAddresses.TryGetValue(oidUser, out data))
               return null;
         }
         if (data == null)
            return null;
         return data;
      }

      /// <summary>
      /// Returns null for an unknown login, including users whose login was never indexed because
      /// none of their addresses were SMTP.
      /// </summary>
      public OID? GetUserOidByLogin(string login)
      {
         OID oid;
         lock (_UsersAddressesLock)
         {
            if (!_LoginOnUser.TryGetValue(login, out oid))
               return null;
         }
         return oid;
      }

      /// <summary>
      /// Resolves the login to a user OID and then to that user's cached aggregate; both lookups
      /// run under one lock, so they see the same state.
      /// </summary>
      public UserAddresses GetUserAddressesByLogin(string login)
      {
         UserAddresses data;
         lock (_UsersAddressesLock)
         {
            if (!_LoginOnUser.TryGetValue(login, out var oidUser))
               return null;
            if (!_UsersAddresses.TryGetValue(oidUser, out data))  // Ключа нет, когда изменился только адрес, но не cam-user (возможно, пришел запрос к адресу, которого нет)
               return null;
         }
         return data;
      }

      /// <summary>
      /// Returns the first POP3 or IMAP description in list order for the address, or null when
      /// there is none.
      /// </summary>
      public AddressDescription2 GetExternalAddressDescriptionByAddress(string address)
      {
         lock (_UsersAddressesLock)
         {
            if (!_ServerUsersAddresses.TryGetValue(address, out var list))
               return null;
            foreach (AddressDescription3 description3 in list)
            {
               bool isInternalAddress = _IsInternalMailAccount(description3);
               if (!isInternalAddress)
                  return description3;
            }
         }
         return null;
      }

      public AddressDescription2 GetInternalAddressDescriptionByAddress(string address)  // Возвращает адрес 
      {
         lock (_UsersAddressesLock)
         {
            // Same walk as GetExternalAddressDescriptionByAddress with the test inverted, so the
            // first internal description wins.
            if (!_ServerUsersAddresses.TryGetValue(address, out var list))
               return null;
            foreach (AddressDescription3 description3 in list)
            {
               bool isInternalAddress = _IsInternalMailAccount(description3);
               if (isInternalAddress)
                  return description3;
            }
         }
         return null;
      }

      /// <summary>
      /// Plain lookup by user OID; returns null for an uncached user, and the returned object is
      /// the cached instance shared with other callers.
      /// </summary>
      public UserAddresses GetUserAddressesByOID(OID userOid)
      {
         UserAddresses data;
         lock (_UsersAddressesLock)
         {
            if (!_UsersAddresses.TryGetValue(userOid, out data))
               return null;
         }
         return data;
      }

      /// <summary>
      /// Collects IMAP accounts first and POP3 accounts second into a map keyed by priority and
      /// returns the entry with the smallest key. Example: IMAP at priority 2 and POP3 at priority
      /// 1 gives the POP3 account; accounts that share a priority keep only the one added later, so
      /// a POP3 account beats an IMAP one with the same value.
      /// </summary>
      public ExternalAccountUserAddress GetHighestPriorityExternalMailAccount(OID userOID)
      {
         UserAddresses userAddresses = GetUserAddressesByOID(userOID);
         if (userAddresses == null)
            return null;

         SortedDictionary<int, ExternalAccountUserAddress> sortedAddresses = new SortedDictionary<int, ExternalAccountUserAddress>();

         if (userAddresses.ExternalIMAPAccounts != null && userAddresses.ExternalIMAPAccounts.Length > 0)
            foreach (ExternalAccountUserAddressIMAP addressIMAP in userAddresses.ExternalIMAPAccounts)
            {
               // A missing priority leaves the out value at 0, so unknown accounts sort with
               // priority 0.
               lock (_AddressOIDsOnPriority)
               {
                  _AddressOIDsOnPriority.TryGetValue(addressIMAP.ObjectOID, out int priority);
                  // IMAP accounts are wrapped in a new ExternalAccountUserAddress on every call,
                  // copying only the shared and SMTP settings; POP3 fields of the copy keep their
                  // initial values, and edits to it do not reach the cache.
                  ExternalAccountUserAddress newAddress = new ExternalAccountUserAddress()
                  {
                     Address = addressIMAP.Address,
                     Name = addressIMAP.Name,
                     ObjectOID = addressIMAP.ObjectOID,
                     Type = addressIMAP.Type,
                     UserOID = addressIMAP.UserOID,
                     AccountSettings =
                     {
                        SMTPLogin = addressIMAP.AccountSettingsIMAP.SMTPLogin,
                        SMTPPassword = addressIMAP.AccountSettingsIMAP.SMTPPassword,
                        SMTP =
                        {
                           Address = addressIMAP.AccountSettingsIMAP.SMTP.Address,
                           Port = addressIMAP.AccountSettingsIMAP.SMTP.Port,
                           AuthenticationType = addressIMAP.AccountSettingsIMAP.SMTP.AuthenticationType,
                           ChannelType = addressIMAP.AccountSettingsIMAP.SMTP.ChannelType
                        },
                        AccountName = addressIMAP.AccountSettingsIMAP.AccountName,
                        UserID = addressIMAP.AccountSettingsIMAP.UserID,
                        MailAddress = addressIMAP.Address,
                        Name = addressIMAP.Name,
                        AccountID = addressIMAP.ObjectOID.ToStringRepresentation(),
                     },
                  };
                  sortedAddresses[priority] = newAddress;
               }
            }

         if (userAddresses.ExternalAccounts != null && userAddresses.ExternalAccounts.Length > 0)
            foreach (ExternalAccountUserAddress address in userAddresses.ExternalAccounts)
            {
               lock (_AddressOIDsOnPriority)
               {
                  _AddressOIDsOnPriority.TryGetValue(address.ObjectOID, out int priority);
                  // POP3 accounts are stored as the cached instances themselves, unlike the IMAP
                  // copies above.
                  sortedAddresses[priority] = address;
               }
            }

         if (sortedAddresses.Count == 0)
            return null;

         // The sorted map orders by ascending key, so element 0 is the account with the smallest
         // priority number.
         return sortedAddresses.GetValueArray()[0];
      }

      /// <summary>
      /// Returns null rather than an empty array when the user is unknown or has no internal
      /// accounts; otherwise it returns the user's own array.
      /// </summary>
      public AddressDescription2[] GetInternalMailAccounts(OID userOID)
      {
         UserAddresses userAddresses = GetUserAddressesByOID(userOID);
         if (userAddresses == null || userAddresses.InternalAccounts == null || userAddresses.InternalAccounts.Length == 0)
            return null;
         return userAddresses.InternalAccounts;
      }

      /// <summary>
      /// Same priority rule as the external variant: the smallest priority number wins, a missing
      /// priority counts as 0, and for equal values the later account in InternalAccounts wins.
      /// </summary>
      public AddressDescription2 GetHighestPriorityInternalMailAccount(OID userOID)
      {
         UserAddresses userAddresses = GetUserAddressesByOID(userOID);
         if (userAddresses == null || userAddresses.InternalAccounts == null || userAddresses.InternalAccounts.Length == 0)
            return null;

         SortedDictionary<int, AddressDescription2> sortedAddresses = new SortedDictionary<int, AddressDescription2>();
         foreach (AddressDescription2 address in userAddresses.InternalAccounts)
         {
            lock (_AddressOIDsOnPriority)
            {
               _AddressOIDsOnPriority.TryGetValue(address.ObjectOID, out int priority);
               sortedAddresses[priority] = address;
            }
         }

         // The guard above ensures at least one account was added, so element 0 exists.
         return sortedAddresses.GetValueArray()[0];
      }

      /// <summary>
      /// Case-insensitive test for any cached description, internal or external, with this address.
      /// </summary>
      public bool IsAddressExist(string address)
      {
         lock (_UsersAddressesLock) return _ServerUsersAddresses.ContainsKey(address);
      }

      /// <summary>
      /// Reloads every user the access control manager lists; the constructor calls it.
      /// </summary>
      private void _LoadAllUsersAddresses()
      {
         OID[] usersOIDs = _ServerSession.Session.AccessControlManager.UserManagment.Users;
         _LoadUserAddresses(usersOIDs);
      } // LoadAllUsersAddresses

      /// <summary>
      /// Rebuilds the cache for the given users: clears them, reads their user properties in one
      /// batch, reads all their address objects in a second batch, builds a description per SMTP
      /// address and indexes it. Null or empty input does nothing and raises no event.
      /// </summary>
      private void _LoadUserAddresses(params OID[] userOIDs)
      {
         if (userOIDs == null || userOIDs.Length == 0)
            return;

         // Clearing first makes a reload replace the user's entries; a user whose addresses are
         // all gone or none of them SMTP stays removed after this call.
         _ClearUserCache(userOIDs);

         // The result is read by position below: 0 address hierarchy, 1 display name, 2 login, 3
         // binary password; each usersProps[i] belongs to userOIDs[i].
         ObjectProperty[][] usersProps = _ServerSession.Session.ObjectDataManager.GetProperties(userOIDs, new TPropertyTag[]
         {
            ObjectWithAddresses.AddressHierarchyTag,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPasswordBinary,
         });

         // Temporary maps built outside the lock; a user whose property has an unexpected type is
         // simply missing from the matching map.
         Dictionary<OID, OID> userOIDsByAddressOIDs = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
         Dictionary<OID, string> userNames = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
         Dictionary<OID, string> userLogins = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
         Dictionary<OID, byte[]> userPasswords = new Dictionary<OID, byte[]>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

         for (int i = 0; i < usersProps.Length; ++i)
         {
            ObjectProperty[] userProps = usersProps[i];
            OID userOID = userOIDs[i];

            if (userProps[1].Value.Discriminator == PT_STRING8)
               userNames[userOID] = userProps[1].Value.GetstrVal();
            if (userProps[2].Value.Discriminator == PT_STRING8)
               userLogins[userOID] = userProps[2].Value.GetstrVal();
            if (userProps[3].Value.Discriminator == PT_BINARY)
               userPasswords[userOID] = userProps[3].Value.GetbinVal();
            // Every address OID in the user's hierarchy is mapped to that user; if two users list
            // the same address, the later user in userOIDs owns it.
            if (userProps[0].Value.Discriminator == PT_MV_OID)
               foreach (OID addressOID in userProps[0].Value.GetMVoidVal())
                  userOIDsByAddressOIDs[addressOID] = userOID;
         }

         // The dictionary keys deduplicate the address OIDs; addressesProps[i] is matched to
         // addressOIDs[i] below.
         OID[] addressOIDs = userOIDsByAddressOIDs.GetKeyArray();
         // An early return here raises no AddressListChanged, and the users cleared above stay out
         // of the cache.
         if (addressOIDs.Length == 0)
            return;

         ObjectProperty[][] addressesProps = _ServerSession.Session.ObjectDataManager.GetProperties(addressOIDs, _RequestedPropsTagsForAddress);
         for (int i = 0; i < addressesProps.Length; ++i)
         {
            ObjectProperty[] props = addressesProps[i];

            // The category stays Unspecified when the property is missing, which makes the address
            // neither POP3 nor IMAP, so it is cached as an internal description.
            OID categoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (props[2].Value.Discriminator == PT_OID)
               categoryOID = props[2].Value.GetoidVal();

            AddressDescription3 description = new AddressDescription3()
            {
               ObjectOID = addressOIDs[i],
               Address = _GetString(props[0]),
               Type = _GetString(props[1]),
               Name = _GetString(props[10]),
            };

            OID userOID;
            // The lookup always succeeds, because every address OID came from the keys of
            // userOIDsByAddressOIDs.
            userOIDsByAddressOIDs.TryGetValue(description.ObjectOID, out userOID);
            description.UserOID = userOID;

            string userName;
            // The owner's display name replaces the address's own DisplayName as the description
            // name when the user has one.
            if (userNames.TryGetValue(userOID, out userName))
               description.Name = userName;

            string login;
            userLogins.TryGetValue(userOID, out login);

            // Only addresses whose type is exactly "SMTP" (case-sensitive) get a priority or any
            // cache entry; the others are skipped.
            if (description.Type != "SMTP")
               continue;

            lock (_AddressOIDsOnPriority)
               _AddressOIDsOnPriority[description.ObjectOID] = props[17].Value.Discriminator == PT_I8 ? props[17].Value.GetiVal() : 0;

            // An address in the external POP3 category becomes an ExternalAccountUserAddress
            // carrying decrypted credentials and connection settings.
            if (categoryOID.IsEquals(ExternalPop3Account.Category.OID))
            {
               string pop3Login = _GetString(props[3]);
               string smtpLogin = _GetString(props[7]);
               string accountName = _GetString(props[10]);
               // A password that is missing or fails to decrypt becomes an empty string and only a
               // warning is logged, so one broken account does not stop the load.
               string pop3Password = _DecryptPassword(props[4], addressOIDs[i], pop3Login, "Failed to load POP3 account password for user:'{2}' account id:'{0}'. Error: '{1}'");
               string smtpPassword = _DecryptPassword(props[8], addressOIDs[i], smtpLogin, "Failed to load SMTP account password for user:'{2}' account id:'{0}'. Error: '{1}'");

               ExternalAccountUserAddress externalAddress = new ExternalAccountUserAddress()
               {
                  Address = description.Address,
                  Name = description.Name,
                  ObjectOID = description.ObjectOID,
                  Type = description.Type,
                  UserOID = description.UserOID,
               };

               var settings = externalAddress.AccountSettings;
               settings.POP3Login = pop3Login;
               settings.POP3Password = pop3Password;
               settings.POP3.Address = _GetString(props[5]);
               // Defaults when a value is not stored as PT_LONG: POP3 port 110, authentication 1,
               // channel 1, download limit 1000; SMTP below defaults to port 25, authentication 0,
               // channel 1.
               settings.POP3.Port = _GetInt(props[11], 110);
               settings.POP3.AuthenticationType = (AuthenticationType)_GetInt(props[12], 1);
               settings.POP3.ChannelType = (Dravodor.InternetMail.ChannelType)_GetInt(props[13], 1);
               settings.AllowMessageDeletionViaPOP3 = _GetBool(props[18]);
               settings.MaximumMessagesCountToDownload = _GetInt(props[19], 1000);
               settings.DisableAccount = _GetBool(props[20]);

               // When the same-credentials flag is set, SMTP reuses the POP3 login and password,
               // and the separately decrypted SMTP values are dropped.
               if (_GetBool(props[6]))
               {
                  settings.SMTPLogin = settings.POP3Login;
                  settings.SMTPPassword = settings.POP3Password;
               }
               else
               {
                  settings.SMTPLogin = smtpLogin;
                  settings.SMTPPassword = smtpPassword;
               }

               settings.SMTP.Address = _GetString(props[9]);
               settings.SMTP.Port = _GetInt(props[15], 25);
               settings.SMTP.AuthenticationType = (AuthenticationType)_GetInt(props[14], 0);
               settings.SMTP.ChannelType = (Dravodor.InternetMail.ChannelType)_GetInt(props[16], 1);
               settings.AccountName = accountName;
               settings.UserID = userOID.ToStringRepresentation();
               settings.MailAddress = externalAddress.Address;
               settings.Name = externalAddress.Name;
               settings.AccountID = externalAddress.ObjectOID.ToStringRepresentation();
               // Set to the local time of this load.
               settings.LastSuccessfulConnection = DateTime.Now;

               // The plain description is replaced by the external one, so the external object is
               // what gets indexed below.
               description = externalAddress;
            }

            // An address in the IMAP category becomes an ExternalAccountUserAddressIMAP; it reads
            // the same property positions as POP3, with its own defaults.
            if (categoryOID.IsEquals(ExternalIMAPAccount.Category.OID))
            {
               string imapLogin = _GetString(props[3]);
               string smtpLogin = _GetString(props[7]);
               string accountName = _GetString(props[10]);
               string imapPassword = _DecryptPassword(props[4], addressOIDs[i], imapLogin, "Failed to load POP3 account password for user:'{2}' account id:'{0}'. Error: '{1}'");
               string smtpPassword = _DecryptPassword(props[8], addressOIDs[i], smtpLogin, "Failed to load SMTP account password for user:'{2}' account id:'{0}'. Error: '{1}'");

               ExternalAccountUserAddressIMAP imapAddress = new ExternalAccountUserAddressIMAP()
               {
                  Address = description.Address,
                  Name = description.Name,
                  ObjectOID = description.ObjectOID,
                  Type = description.Type,
                  UserOID = description.UserOID,
               };

               var settings = imapAddress.AccountSettingsIMAP;
               settings.IMAPLogin = imapLogin;
               settings.IMAPPassword = imapPassword;
               settings.IMAP.Address = _GetString(props[5]);
               // Port defaults to 110 and authentication type to 2 when the stored values are not
               // PT_LONG.
               settings.IMAP.Port = _GetInt(props[11], 110);
               settings.IMAP.AuthenticationType = (AuthenticationType)_GetInt(props[13], 2);
               // An authentication type of 2, whether stored or defaulted, also switches the IMAP
               // connection to SSL.
               if (settings.IMAP.AuthenticationType == (AuthenticationType)2)
                  settings.IMAP.UseSSLConnection = true;
               settings.AllowMessageDeletionViaIMAP = _GetBool(props[18]);
               settings.MaximumMessagesCountToDownload = _GetInt(props[19], 1000);
               settings.DisableAccount = _GetBool(props[20]);

               if (_GetBool(props[6]))
               {
                  settings.SMTPLogin = settings.IMAPLogin;
                  settings.SMTPPassword = settings.IMAPPassword;
               }
               else
               {
                  settings.SMTPLogin = smtpLogin;
                  settings.SMTPPassword = smtpPassword;
               }

               settings.SMTP.Address = _GetString(props[9]);
               settings.SMTP.Port = _GetInt(props[15], 25);
               settings.SMTP.AuthenticationType = (AuthenticationType)_GetInt(props[14], 0);
               settings.SMTP.ChannelType = (Dravodor.InternetMail.ChannelType)_GetInt(props[16], 1);
               settings.AccountName = accountName;
               settings.UserID = userOID.ToStringRepresentation();
               settings.MailAddress = imapAddress.Address;
               settings.Name = imapAddress.Name;
               settings.AccountID = imapAddress.ObjectOID.ToStringRepresentation();
               settings.LastSuccessfulConnection = DateTime.Now;
               // The revocation flag at index 21 is read only for IMAP accounts.
               settings.IMAP.CheckCertificateRevocation = _GetBool(props[21]);

               description = imapAddress;
            }

            // All shared indexes are updated together under one lock, once per address; the
            // UserAddresses object created for a user's first address is reused for the rest of
            // their addresses in this pass.
            lock (_UsersAddressesLock)
            {
               UserAddresses userAddresses;
               if (!_UsersAddresses.TryGetValue(userOID, out userAddresses))
                  userAddresses = new UserAddresses() { UserOID = userOID };
               userAddresses.AddAddressDescription(description);

               List<AddressDescription3> sameAddresses;
               // A list can already exist when another user, or another account of this user, has
               // the same address string.
               if (!_ServerUsersAddresses.TryGetValue(description.Address, out sameAddresses) || sameAddresses == null)
               {
                  sameAddresses = new List<AddressDescription3>();
                  _ServerUsersAddresses[description.Address] = sameAddresses;
               }
               sameAddresses.Add(description);

               _AddressOIDsOnUserOIDs[description.ObjectOID] = userOID;
               // A user without a login gets a null login here, and such a login is not
               // indexed in _LoginOnUser.
               userAddresses.Login = login;
               // The binary password is set only when the user property was PT_BINARY; otherwise
               // the fresh object keeps its initial value.
               byte[] passwordBinary;
               if (userPasswords.TryGetValue(userOID, out passwordBinary))
                  userAddresses.PasswordBinary = passwordBinary;
               _UsersAddresses[userOID] = userAddresses;
               if (login != null)
                  _LoginOnUser[login] = userOID;
            }
         }

         // Raised once per load that reaches this point, outside the lock and after all addresses
         // are indexed, so handlers see the finished state.
         if (AddressListChanged != null)
            AddressListChanged();
      }

      /// <summary>
      /// Non-string or missing values read as an empty string, never null.
      /// </summary>
      private static string _GetString(ObjectProperty prop)
      {
         return prop.Value.Discriminator == PT_STRING8 ? prop.Value.GetstrVal() : string.Empty;
      }

      /// <summary>
      /// Any discriminator other than PT_LONG yields defaultValue.
      /// </summary>
      private static int _GetInt(ObjectProperty prop, int defaultValue)
      {
         return prop.Value.Discriminator == PT_LONG ? prop.Value.GetlVal() : defaultValue;
      }

      /// <summary>
      /// False unless the property is a boolean whose value is true.
      /// </summary>
      private static bool _GetBool(ObjectProperty prop)
      {
         return prop.Value.Discriminator == PT_BOOLEAN && prop.Value.GetbVal();
      }

      /// <summary>
      /// errorFormat receives the account OID as {0}, the exception message as {1} and the login as
      /// {2}; any exception from decryption is logged as a warning and turned into an empty
      /// password.
      /// </summary>
      private string _DecryptPassword(ObjectProperty prop, OID accountOID, string login, string errorFormat)
      {
         if (prop.Value.Discriminator != PT_BINARY)
            return string.Empty;
         try
         {
            return ExternalAccountPasswordChanger.Decrypt(_ServerSession, prop.Value.GetbinVal());
         }
         catch (Exception ex)
         {
            Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger.TransportLoggerFactory.Logger.WriteWarning((Dravodor.InternetMail.Logging.ILoggerSite)null, errorFormat, accountOID.ToStringRepresentation(), ex.Message, login);
            return string.Empty;
         }
      }

      /// <summary>
      /// Removes one address object from every index; does nothing when the address is not mapped
      /// to a cached user. The owning UserAddresses stays cached even when this was its last
      /// address.
      /// </summary>
      private void _RemoveAddress(OID addressOID)
      {
         lock (_UsersAddressesLock)
         {
            OID oidUser;
            if (!_AddressOIDsOnUserOIDs.TryGetValue(addressOID, out oidUser))
               return;
            UserAddresses data;
            if (!_UsersAddresses.TryGetValue(oidUser, out data))
               return;

            // The address string returned by the aggregate is used to find the per-address list; a
            // null or empty result leaves _ServerUsersAddresses untouched.
            string address = data.RemoveAddressDescription(addressOID);
            _AddressOIDsOnUserOIDs.Remove(addressOID);

            List<AddressDescription3> descriptions;
            if (!string.IsNullOrEmpty(address) && _ServerUsersAddresses.TryGetValue(address, out descriptions))
            {
               // Only the first description with this OID is removed, and the key is dropped once
               // no description uses the address string.
               AddressDescription3 removed = descriptions.FirstOrDefault(d => d.ObjectOID.IsEquals(addressOID));
               descriptions.Remove(removed);
               if (descriptions.Count == 0)
                  _ServerUsersAddresses.Remove(address);
            }

            // Nested inside _UsersAddressesLock, matching the lock order used elsewhere.
            lock (_AddressOIDsOnPriority)
               _AddressOIDsOnPriority.Remove(addressOID);
         }
      }

      /// <summary>
      /// Drops the given users together with all of their address entries. Users that are not
      /// cached are skipped, and the priorities of their addresses are removed.
      /// </summary>
      private void _ClearUserCache(IEnumerable<OID> userOIDs)
      {
         lock (_UsersAddressesLock)
         {
            // For each cached user, every address is unlinked from the owner index, the priority
            // map and the per-address lists before the login and the user entry are removed.
            foreach (OID userOID in userOIDs)
            {
               UserAddresses data;
               if (!_UsersAddresses.TryGetValue(userOID, out data))
                  continue;

               foreach (AddressDescription2 description in data.Addresses)
               {
                  _AddressOIDsOnUserOIDs.Remove(description.ObjectOID);
                  lock (_AddressOIDsOnPriority)
                     _AddressOIDsOnPriority.Remove(description.ObjectOID);

                  List<AddressDescription3> descriptions;
                  if (!_ServerUsersAddresses.TryGetValue(description.Address, out descriptions))
                     continue;
                  // RemoveAll drops every description with this OID, not only the first as
                  // _RemoveAddress does.
                  descriptions.RemoveAll(d => d.ObjectOID.IsEquals(description.ObjectOID));
                  if (descriptions.Count == 0)
                     _ServerUsersAddresses.Remove(description.Address);
               }

               // A null Login is never indexed, so it is skipped here.
               if (data.Login != null)
                  _LoginOnUser.Remove(data.Login);
               _UsersAddresses.Remove(userOID);
            }
         }
      }

      /// <summary>
      /// This getter reads _ServerUsersAddresses under _UsersAddressesLock.
      /// </summary>
      public AddressDescription2[] ServerAddresses
      {
         get
         {
            lock (_UsersAddressesLock)
            {
               // Flattens every per-address list into a new array, so callers can iterate it
               // without the lock; the description objects in it are the cached ones.
               var addresses = _ServerUsersAddresses.GetValueArray();
               List<AddressDescription2> list = new List<AddressDescription2>();
               foreach(List<AddressDescription3> descriptions in addresses)
                  list.AddRange(descriptions.ToArray());
               return list.ToArray();
            }
         }
      } // ServerAddresses

      /// <summary>
      /// Returns the settings of every cached description that is an ExternalAccountUserAddress, in
      /// the dictionary's enumeration order; the settings objects are the cached instances.
      /// </summary>
      public ExternalMailServerAccountSettings[] ExternalMailAccounts
      {
         get
         {
            var list = new List<ExternalMailServerAccountSettings>();
            lock (_UsersAddressesLock)
            {
               foreach (var keyVal in _ServerUsersAddresses)
               {
                  foreach (var description in keyVal.Value)
                  {
                     if (!(description is ExternalAccountUserAddress xanAccount))
                        continue;
                     list.Add(xanAccount.AccountSettings);
                  }
               }
            }
            return list.ToArray();
         }
      }

      /// <summary>
      /// Same collection as ExternalMailAccounts, for descriptions that are
      /// ExternalAccountUserAddressIMAP.
      /// </summary>
      public ExternalMailServerAccountSettingsIMAP[] ExternalMailIMAPAccounts
      {
         get
         {
            var list = new List<ExternalMailServerAccountSettingsIMAP>();
            lock (_UsersAddressesLock)
            {
               foreach (var keyVal in _ServerUsersAddresses)
               {
                  foreach (var description in keyVal.Value)
                  {
                     if (!(description is ExternalAccountUserAddressIMAP xanAccount))
                        continue;
                     list.Add(xanAccount.AccountSettingsIMAP);
                  }
               }
            }
            return list.ToArray();
         }
      }

      /// <summary>
      /// A description counts as internal when it is of neither external type, meaning it was
      /// cached from an SMTP address outside the POP3 and IMAP categories.
      /// </summary>
      public bool _IsInternalMailAccount(AddressDescription3 addressDescription3)
      {
         if (addressDescription3 is ExternalAccountUserAddressIMAP)
            return false;
         return (!(addressDescription3 is ExternalAccountUserAddress));
      }

      /// <summary>
      /// Resolves an account OID through the owner index to the user's description. POP3 accounts
      /// return their cached settings, IMAP accounts return the settings of a new copy that holds
      /// only the shared and SMTP values, and internal descriptions give null.
      /// </summary>
      public ExternalMailServerAccountSettings GetExternalMailAccount(OID oid)
      {
         lock (_UsersAddressesLock)
         {
            if (!_AddressOIDsOnUserOIDs.TryGetValue(oid, out var oidUser))
               return null;
            if (!_UsersAddresses.TryGetValue(oidUser, out var data))
               return null;
            var description = data.GetAddressDescriptionByOid(oid);
            if (description == null)  // В случае, когда аккаунт недоступен пользователю или пользователь с таким аккаунтом не найден
               return null;
            if (description is ExternalAccountUserAddressIMAP addressIMAP)
            {
               ExternalAccountUserAddress userAddress = new ExternalAccountUserAddress()
               {
                  Address = addressIMAP.Address,
                  Name = addressIMAP.Name,
                  ObjectOID = addressIMAP.ObjectOID,
                  Type = addressIMAP.Type,
                  UserOID = addressIMAP.UserOID,
                  AccountSettings =
                  {
                     SMTPLogin = addressIMAP.AccountSettingsIMAP.SMTPLogin,
                     SMTPPassword = addressIMAP.AccountSettingsIMAP.SMTPPassword,
                     SMTP =
                     {
                        Address = addressIMAP.AccountSettingsIMAP.SMTP.Address,
                        Port = addressIMAP.AccountSettingsIMAP.SMTP.Port,
                        AuthenticationType = addressIMAP.AccountSettingsIMAP.SMTP.AuthenticationType,
                        ChannelType = addressIMAP.AccountSettingsIMAP.SMTP.ChannelType
                     },
                     AccountName = addressIMAP.AccountSettingsIMAP.AccountName,
                     UserID = addressIMAP.AccountSettingsIMAP.UserID,
                     MailAddress = addressIMAP.Address,
                     Name = addressIMAP.Name,
                     AccountID = addressIMAP.ObjectOID.ToStringRepresentation(),
                  },
               };
               return userAddress.AccountSettings;
            }
            if (!(description is ExternalAccountUserAddress address))
               return null;
            return address.AccountSettings;
         }
      }

      /// <summary>
      /// Returns the cached IMAP settings for the account OID, or null for unknown, POP3 or
      /// internal accounts.
      /// </summary>
      public ExternalMailServerAccountSettingsIMAP GetExternalMailAccountIMAP(OID oid)
      {
         lock (_UsersAddressesLock)
         {
            if (!_AddressOIDsOnUserOIDs.TryGetValue(oid, out var oidUser))
               return null;
            if (!_UsersAddresses.TryGetValue(oidUser, out var data))
               return null;
            var description = data.GetAddressDescriptionByOid(oid);
            if (description == null)  // В случае, когда аккаунт недоступен пользователю или пользователь с таким аккаунтом не найден
               return null;
            if (!(description is ExternalAccountUserAddressIMAP address))
               return null;
            return address.AccountSettingsIMAP;
         }
      }

      /// <summary>
      /// Raised after each completed load and after every delete event batch; it carries no
      /// arguments, so listeners must re-read the holder.
      /// </summary>
      public event AddressListChangedEventHandler AddressListChanged;

      #region IObjectContainerNotifierEx2 Members

      /// <summary>
      /// Non-container events are ignored; the cache follows only the row events below.
      /// </summary>
      public void OnNonContainerEvents(DS.Events._Event[] events)
      {
      }

      /// <summary>
      /// Turns added rows into users to reload: a new user under the actors dictionary, a new child
      /// of an address hierarchy whose category is or inherits the internet-mail category, or any
      /// new row in a certificate container. The keyed dictionary merges duplicates, so each user
      /// loads once.
      /// </summary>
      public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
      {
         Dictionary<OID, object> userOIDsToLoad = null;

         // parentOIDs, containerTags, newObjectOIDs and newObjectCategoryOIDs are indexed in
         // parallel by i.
         for (int i = 0; i < parentOIDs.Length; ++i)
         {
            TPropertyTag containerTag = containerTags[i];
            OID parentOID = parentOIDs[i];

            if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer))
            {
               if (parentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
               {
                  if (userOIDsToLoad == null)
                     userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                  // For a new user the new object itself is loaded; in the other two branches the
                  // parent is loaded.
                  userOIDsToLoad[newObjectOIDs[i]] = null;
               }
            }
            else if (containerTag.IsEquals(ObjectWithAddresses.AddressHierarchyTag))
            {
               if (_ServerSession.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(newObjectCategoryOIDs[i], Schema.Addreess.InternetMail.Category.OID))
               {
                  if (userOIDsToLoad == null)
                     userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                  userOIDsToLoad[parentOID] = null;
               }
            }
            else if (containerTag.IsEquals(PropertyTags.CertificatesContainer))
            {
               if (userOIDsToLoad == null)
                  userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
               userOIDsToLoad[parentOID] = null;
            }
         }

         // One batched load for all affected users; the load raises AddressListChanged itself.
         if (userOIDsToLoad != null && userOIDsToLoad.Count > 0)
            _LoadUserAddresses(userOIDsToLoad.GetKeyArray());
      }

      /// <summary>
      /// Deleted addresses are removed one by one, deleted users are only cleared, users whose
      /// certificate was deleted are reloaded, and
      /// AddressListChanged is raised even when nothing matched.
      /// </summary>
      public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
      {
         Dictionary<OID, object> userOIDsToLoad = null;
         Dictionary<OID, object> userOIDsToReload = null;
         Dictionary<OID, object> addressOIDsToDelete = null;

         // Each row is sorted by its container tag into one of three sets, deduplicated by key.
         for (int i = 0; i < parentOIDs.Length; ++i)
         {
            TPropertyTag containerTag = containerTags[i];
            OID parentOID = parentOIDs[i];

            if (containerTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer))
            {
               if (parentOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
               {
                  if (userOIDsToLoad == null)
                     userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                  userOIDsToLoad[objectOIDs[i]] = null;
               }
            }
            else if (containerTag.IsEquals(ObjectWithAddresses.AddressHierarchyTag))
            {
               if (addressOIDsToDelete == null)
                  addressOIDsToDelete = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

               // Any row removed from an address hierarchy counts, whatever its category;
               // _RemoveAddress ignores OIDs it does not know.
               addressOIDsToDelete[objectOIDs[i]] = null;
            }
            else if (containerTag.IsEquals(PropertyTags.CertificatesContainer))
            {
               if (userOIDsToReload == null)
                  userOIDsToReload = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
               userOIDsToReload[parentOID] = null;
            }
         }

         // Single-address removals run first, before users are cleared or reloaded.
         if (addressOIDsToDelete != null && addressOIDsToDelete.Count > 0)
         {
            foreach (KeyValuePair<OID, object> kvp in addressOIDsToDelete)
               _RemoveAddress(kvp.Key);
         }

         // Deleted users are cleared, then users whose certificate was deleted are reloaded.
         if (userOIDsToLoad != null && userOIDsToLoad.Count > 0)
            _ClearUserCache(userOIDsToLoad.GetKeyArray());
         if (userOIDsToReload != null && userOIDsToReload.Count > 0)
            _LoadUserAddresses(userOIDsToReload.GetKeyArray());
         if (AddressListChanged != null)
            AddressListChanged();
      }

      /// <summary>
      /// For each modified object with a tag list, decides whether to reload its owning user, the
      /// object itself as a user, or a user found from a cached address OID, then reloads them all
      /// in one batch. Objects with a null tag list are skipped.
      /// </summary>
      public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
      {
         Dictionary<OID, object> userOIDsToLoad = null;

         for (int i = 0; i < objectOIDs.Length; ++i)
         {
            OID changedOID = objectOIDs[i];
            OID changedObjectCategoryOID = objectCategoryOIDs[i];

            TPropertyTag[] changedTags = modifiedTags[i];
            if (changedTags != null)
            {
               bool loadUser = false;
               for(int j = 0; j < changedTags.Length; ++j)
               {
                  // An address-tag change on an object whose category is or inherits the internal
                  // or external account category marks its parent for reload.
                  if (RequestedPropsTagsForAddressSet.ContainsKey(changedTags[j]))
                  {
                     if (_CatMgr.IsOrInheritedFrom(changedObjectCategoryOID, InternalAccount.Category.OID) || 
                        _CatMgr.IsOrInheritedFrom(changedObjectCategoryOID, ExternalAccount.Category.ID))
                     {
                        loadUser = true;
                        break;
                     }
                  }
               }
               if (loadUser)
               {
                  // The parent is reloaded only if its category is or inherits the user category,
                  // but the dictionary is created either way.
                  OID parentUserOid = _Obj.AccessControlManager.GetParent(changedOID);
                  if (userOIDsToLoad == null) userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                  OID containerCategoryOID = _CatMgr.GetObjectCategory(parentUserOid);
                  if (_CatMgr.IsOrInheritedFrom(containerCategoryOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                     userOIDsToLoad[parentUserOid] = null;
               }

               // Objects that are neither a cached user nor a cached address stop here, after the
               // parent check above has already run.
               lock (_UsersAddressesLock)
               {
                  if (!_UsersAddresses.ContainsKey(objectOIDs[i]) && !_AddressOIDsOnUserOIDs.ContainsKey(objectOIDs[i]))
                     continue; // Уже обрабатывали внутри _LoadUserAddresses или непослредственно новый (т.е. теперь есть адрес, но до того по событию OnRowsAdded мы еще не знали о нем), или об учетной записи 
               }

               // isAddress repeats the address-tag test without the category condition.
               bool isAddress = false;
               for (int j = 0; j < changedTags.Length; ++j)
               {
                  if (RequestedPropsTagsForAddressSet.ContainsKey(changedTags[j]))
                  {
                     isAddress = true;
                     break;
                  }
               }

               // A user-tag change reloads the object only when the object is itself a user; the
               // first matching tag ends the scan either way.
               for (int j = 0; j < changedTags.Length; ++j)
                  if (RequestedPropsTagsForUserSet.ContainsKey(changedTags[j]))
                  {
                     if (!_CatMgr.IsOrInheritedFrom(objectCategoryOIDs[i], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                        break;

                     if (userOIDsToLoad == null)
                        userOIDsToLoad = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                     userOIDsToLoad[objectOIDs[i]] = null;
                     break;
                  }

               // Maps the changed OID to its user through the cache, but only once userOIDsToLoad
               // exists from an earlier step. Example: address A of user U gets a new
               // PR_EMAIL_ADDRESS and its category inherits InternalAccount, so U is scheduled
               // through GetParent, and the helper adds U again into the same key.
               if (isAddress && userOIDsToLoad != null)
                  _GetChangedUserOIDsByChangedOIDs(new OID[] { changedOID }, userOIDsToLoad);
            }
         } // for

         if (userOIDsToLoad != null && userOIDsToLoad.Count > 0)
         {
            OID[] userOidsToLoad = userOIDsToLoad.GetKeyArray();

            // Each scheduled user is logged before the single batched reload.
            foreach (OID u in userOidsToLoad)
               Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger.TransportLoggerFactory.Logger.WriteInformation(null, "Refresh user account in cache: " + u.ToStringRepresentation() + " (call _LoadUserAddresses)");

            _LoadUserAddresses(userOidsToLoad);
         }
      }

      /// <summary>
      /// Adds each OID that is a cached user, or the owner of each cached address OID, to
      /// userOIDsToLoad; unknown OIDs add nothing.
      /// </summary>
      private void _GetChangedUserOIDsByChangedOIDs(OID[] objectOIDs, Dictionary<OID, object> userOIDsToLoad)
      {
         lock (_UsersAddressesLock)
         {
            foreach (OID changedOid in objectOIDs)
            {
               // A cached user here is only scheduled for reload; its logins and addresses stay
               // indexed until _LoadUserAddresses clears and reloads it.
               if (_UsersAddresses.ContainsKey(changedOid))
               {
                  userOIDsToLoad[changedOid] = null;
                  continue;
               }
               OID oidUser;
               if (!_AddressOIDsOnUserOIDs.TryGetValue(changedOid, out oidUser))
                  continue;
               userOIDsToLoad[oidUser] = null;
            }
         }
      }

      /// <summary>
      /// Empty interface members: message-exchange locking has no effect on this cache.
      /// </summary>
      public void LockMessageExchange(string address)
      {
      }

      public void UnLockMessageExchange(string address)
      {
      }
      #endregion

      #region IDisposable Members

      /// <summary>
      /// This unsubscribes only when EventsManager is non-null, as the constructor only subscribes
      /// when it was non-null.
      /// </summary>
      public void Dispose()
      {
         // The null check makes a second Dispose do nothing.
         if (_ServerSession != null)
         {
            if (_ServerSession.EventsManager != null)
               _ServerSession.EventsManager.RemoveSubscriber(this);
            // After this the holder can no longer load, because every non-empty load dereferences
            // _ServerSession.
            _ServerSession = null;
         }
      }
      #endregion


      /// <summary>
      /// Reloads the given users on request, with the same clear-then-rebuild behaviour as the
      /// event handlers; null or empty input does nothing.
      /// </summary>
      internal void UpdateUserAddressesCache(params OID[] userOIDs)
      {
         _LoadUserAddresses(userOIDs);
      }

      /// <summary>
      /// Returns an empty string when the login is not cached; otherwise the password comes from
      /// the user's aggregate, which is handed the session.
      /// </summary>
      internal string GetUserPassword(string login)
      {
         var user = GetUserAddressesByLogin(login);
         if (user == null)
            return string.Empty;
         return user.GetPassword(_ServerSession);
      }
   } // class UsersAddressesHolder
} // namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
