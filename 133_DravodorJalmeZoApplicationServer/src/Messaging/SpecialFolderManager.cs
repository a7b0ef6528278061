/*
 * SpecialFolderManager keeps a per-user cache of SpecialMessagingFolderHolder objects, guarded by
 * _LockRoot. On a cache miss it reads four entry-point properties from the user object. If a
 * private entry point exists, it also reads the special messaging folder tags from that folder,
 * then stores the filled holder. The public lookup methods go through
 * GetSpecialMessagingFolderHolder, so they load on demand and return Converters.OID.Unspecified
 * for folders a user lacks. RemoveUserFoldersFromCache drops a user's entry so the next lookup
 * reads the database again.
 */
using System;
using DS;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    public class SpecialFolderManager
    {
        IObjectDataManager _Obj;

        /// <summary>
        /// The order matters: _RealGetSpecialMessagingFolders reads the result by position, 0
        /// private, 1 public entry point, 2 auxiliary (stored as the system folder), 3 shared.
        /// </summary>
        static readonly DS.TPropertyTag[] USER_ENTRY_POINTS_TAG = new DS.TPropertyTag[]
        {
            PropertyTags.UserPrivateEntryPoint,
            PropertyTags.UserEntryPoint,
            PropertyTags.UserAuxilaryPoint,
            PropertyTags.SharedFolder
        };

        /// <summary>
        /// Holds the same four tags as USER_ENTRY_POINTS_TAG, in set form.
        /// </summary>
        public static readonly Utilities.TemplateLibrary.PropertyTagSet USER_ENTRY_POINTS_TAG_SET = new Utilities.TemplateLibrary.PropertyTagSet()
        {
            PropertyTags.UserPrivateEntryPoint,
            PropertyTags.UserEntryPoint,
            PropertyTags.UserAuxilaryPoint,
            PropertyTags.SharedFolder
        };

        /// <summary>
        /// The cache is keyed by user OID with the OID equality comparer and is only touched while
        /// _LockRoot is held.
        /// </summary>
        private Dictionary<DS.OID, SpecialMessagingFolderHolder> _UsersSpecialMessagingFolders = new Dictionary<DS.OID, SpecialMessagingFolderHolder>(Converters.OID.EqualityComparer.Instance);

        private object _LockRoot = new object();

        public SpecialFolderManager(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new System.ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// removes the special folders of the user
        /// i.e this causes those folders which are cached to get re-read from the database 
        /// this is called from the messaging internal notify system
        /// </summary>
        /// <param name="userOID"></param>
        public void RemoveUserFoldersFromCache(DS.OID userOID)
        {
            lock (_LockRoot)
            {
                // Removing a user that is not cached does nothing, so this is safe to call for any
                // user id.
                _UsersSpecialMessagingFolders.Remove(userOID);
            }
        }

        /// <summary>
        /// This function gives the special messaging folders of a user
        /// This is useful firstly for retrieving them with one call and 
        /// this is also cached
        /// </summary>
        /// <param name="userID"></param>
        /// <returns>The special messaging folders and other special folders of a user</returns>
        /// <exception cref="ObjectDataManagment.ObjectNotExists">User not exists</exception>
        private SpecialMessagingFolderHolder _RealGetSpecialMessagingFolders(DS.OID userID)
        {
            SpecialMessagingFolderHolder retVal = new SpecialMessagingFolderHolder();
            DS.ObjectProperty[] specialFoldersProps = _Obj.GetProperties(
                userID,
                USER_ENTRY_POINTS_TAG
                );

            // A null result is treated as a missing user; the exception propagates and nothing is
            // cached for that user.
            if (specialFoldersProps == null)
            {
                throw new ObjectDataManagment.ObjectNotExists(string.Format("User {0} not exists", userID.ToStringRepresentation()));
            }



            // person private entry point
            if (specialFoldersProps[0].Value.Discriminator == DS.ptOID.ConstVal)
            {
                DS.OID userpEntryPoint = specialFoldersProps[0].Value.GetoidVal();
                retVal.PrivateFolderOID = userpEntryPoint;
                DS.ObjectProperty[] specialMessagingFolders = _Obj.GetProperties(
                    userpEntryPoint,
                    Messaging.SpecialMessagingFolderTags.Tags
                    );

                // A private entry point that points to a missing object also aborts the load
                // before anything is cached.
                if (specialMessagingFolders == null)
                {
                    throw new ObjectDataManagment.ObjectNotExists(string.Format("PrivateFolder {0} not exists", userpEntryPoint.ToStringRepresentation()));
                }

                // The loop index is cast straight to SpecialMessagingFolder, so the enum values
                // must match the positions in SpecialMessagingFolderTags.Tags; index 2, for
                // example, is stored under (SpecialMessagingFolder)2. Tags with no OID value get
                // no dictionary entry.
                for (int i = 0; (i != SpecialMessagingFolderTags.Tags.Length); i++)
                {
                    if (specialMessagingFolders[i].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        DS.OID ou = specialMessagingFolders[i].Value.GetoidVal();
                        // because of the poor DS implementetion we have to force the specialMessingFolders to keep the 
                        // indexes of the PropertyTags
                        retVal.SpecialMessagingFolders[((Messaging.SpecialMessagingFolder)i)] = ou;
                    }
                }

            }

            // public and system entry point
            if (specialFoldersProps[1].Value.Discriminator == DS.ptOID.ConstVal)
            {
                // Folders whose property is not an OID leave their nullable property unset, which
                // the lookups map to Unspecified.
                retVal.PublicFolderOID = specialFoldersProps[1].Value.GetoidVal();
            }

            if (specialFoldersProps[2].Value.Discriminator == DS.ptOID.ConstVal)
            {
                retVal.SystemFolderOID = specialFoldersProps[2].Value.GetoidVal();
            }

            //shared folder
            if (specialFoldersProps[3].Value.Discriminator == DS.ptOID.ConstVal)
            {
                retVal.SharedFolderOID = specialFoldersProps[3].Value.GetoidVal();
            }


            // The caller already holds _LockRoot on a cache miss; Monitor locks are re-entrant, so
            // taking it again on the same thread does not deadlock.
            lock (_LockRoot)
            {
                // The indexer overwrites any entry already cached for this user.
                _UsersSpecialMessagingFolders[userID] = retVal;
            }

            return retVal;
        }

        internal Messaging.SpecialMessagingFolderHolder[] GetSpecialMessagingFolderHolder(params DS.OID[] userOIDs)
        {
            if (userOIDs == null)
            {
                throw new System.ArgumentNullException(nameof(userOIDs));
            }

            SpecialMessagingFolderHolder[] retVal = new SpecialMessagingFolderHolder[userOIDs.Length];
            for (int i = 0; i < userOIDs.Length; i++)
            {
                DS.OID userOID = userOIDs[i];
                // The lock covers both the cache check and the database load, so concurrent misses
                // for the same user load it once. Other lookups, though, wait while that load
                // runs.
                lock (_LockRoot)
                {
                    SpecialMessagingFolderHolder tmp;
                    if (!_UsersSpecialMessagingFolders.TryGetValue(userOID, out tmp))
                    {
                        tmp = _RealGetSpecialMessagingFolders(userOID);
                    }
                    retVal[i] = tmp;
                }
            }
            return retVal;
        }

        internal DS.OID[] GetSpecialMessagingFolder(Messaging.FolderTypeEnum folderType, DS.OID[] usersIDs)
        {
            if (usersIDs == null || usersIDs.Length == 0)
            {
                // Unlike the SpecialMessagingFolder[] overload, an empty input here yields an
                // empty result instead of an exception.
                return new DS.OID[0];
            }

            DS.OID[] retVal = new DS.OID[usersIDs.Length];
            for (int i = 0; i < usersIDs.Length; i++)
            {
                // Each user goes through the single-user overload, so every element may trigger
                // its own cache load.
                retVal[i] = this.GetSpecialMessagingFolder(folderType, usersIDs[i]);
            }

            return retVal;
        }

        internal DS.OID GetSpecialMessagingFolder(Messaging.FolderTypeEnum folderType, DS.OID userID)
        {
            // Passing one id through the params overload returns a one-element array; a missing
            // user surfaces here as ObjectNotExists.
            SpecialMessagingFolderHolder tmp = GetSpecialMessagingFolderHolder(userID)[0];
            DS.OID retVal = Converters.OID.Unspecified;

            // A folderType not listed in the switch leaves retVal at Unspecified.
            switch (folderType)
            {
                case FolderTypeEnum.Contacts:
                    // On a miss, TryGetValue overwrites retVal with default(DS.OID); the IsEmpty
                    // check after the switch replaces empty results with Unspecified.
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.Contacts, out retVal);
                    break;
                case FolderTypeEnum.Drafts:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.Drafts, out retVal);
                    break;
                case FolderTypeEnum.Inbox:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.Inbox, out retVal);
                    break;
                case FolderTypeEnum.Outbox:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.Outbox, out retVal);
                    break;
                case FolderTypeEnum.PrivateFolder:
                    // The nullable folder properties stay unset when the user object has no OID
                    // for that entry point.
                    retVal = tmp.PrivateFolderOID.HasValue ? tmp.PrivateFolderOID.Value : Converters.OID.Unspecified;
                    break;
                case FolderTypeEnum.PublicFolder:
                    retVal = tmp.PublicFolderOID.HasValue ? tmp.PublicFolderOID.Value : Converters.OID.Unspecified;
                    break;
                case FolderTypeEnum.SentMessages:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.SentMessages, out retVal);
                    break;
                case FolderTypeEnum.SharedFolder:
                    retVal = tmp.SharedFolderOID.HasValue ? tmp.SharedFolderOID.Value : Converters.OID.Unspecified;
                    break;
                case FolderTypeEnum.SuggestedContacts:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.SuggestedContacts, out retVal);
                    break;
                case FolderTypeEnum.SystemFolder:
                    retVal = tmp.SystemFolderOID.HasValue ? tmp.SystemFolderOID.Value : Converters.OID.Unspecified;
                    break;
                case FolderTypeEnum.WasteBasket:
                    tmp.SpecialMessagingFolders.TryGetValue(SpecialMessagingFolder.WasteBasket, out retVal);
                    break;
            }

            if (retVal.IsEmpty())
            {
                retVal = Converters.OID.Unspecified;
            }

            return retVal;
        }

        /// <summary>
        /// Gets the special messaging folders of the parameter userID.
        /// The implementation is cached.
        /// </summary>
        /// <param name="foldersToGet">Special messaging folders to get</param>
        /// <param name="userID">User identifier object</param>
        /// <returns>OIDs of the folders in order</returns>
        internal DS.OID[] GetSpecialMessagingFolder(SpecialMessagingFolder[] foldersToGet, DS.OID userID)
        {
            if (foldersToGet == null || foldersToGet.Length == 0)
            {
                // An empty or null request is rejected here, whereas the per-user array overload
                // returns an empty array instead.
                throw new ArgumentException("foldersToGet");
            }

            SpecialMessagingFolderHolder tmp = GetSpecialMessagingFolderHolder(userID)[0];
            DS.OID[] retVal = new DS.OID[foldersToGet.Length];
            for (int i = 0; i < foldersToGet.Length; i++)
            {
                DS.OID tmpOut;
                // A folder missing from the dictionary yields default(DS.OID), which the IsEmpty
                // check below turns into Unspecified, keeping the result aligned with
                // foldersToGet.
                tmp.SpecialMessagingFolders.TryGetValue(foldersToGet[i], out tmpOut);
                if (tmpOut.IsEmpty())
                {
                    tmpOut = Converters.OID.Unspecified;
                }

                retVal[i] = tmpOut;
            }

            return retVal; 
        }
    }

    /// <summary>
    /// class to hold one instance of all of the user's special folders.
    /// </summary>
    public class SpecialMessagingFolderHolder
    {
        
        /// <summary>
        /// public folder oid
        /// </summary>
        public DS.OID? PublicFolderOID { get; set; }
        
        /// <summary>
        /// private folder oid
        /// </summary>
        public DS.OID? PrivateFolderOID { get; set; }

        /// <summary>
        /// User System Folder
        /// </summary>
        public DS.OID? SystemFolderOID { get; set; }

        /// <summary>
        /// Shared Folder 
        /// </summary>
        public DS.OID? SharedFolderOID { get; set; }

        /// <summary>
        /// Special messaging folders
        /// </summary>
        public Dictionary<SpecialMessagingFolder, DS.OID> SpecialMessagingFolders = new Dictionary<SpecialMessagingFolder, DS.OID>();
    }
}
