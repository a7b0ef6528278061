/*
 * Keeps one folder tree per user, loaded on first request through FoldersTreeLoader and then
 * served from memory under a single lock. Loading runs on a cloned session that acts as the user,
 * and the category-is-folder answers are shared by every user's load. The two-argument
 * GetFolderInfo throws for anything not cached. The three-argument one loads the user's tree if
 * needed and returns null for an unknown folder.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
    class UserAndFolders
    {
        private ISession _Session;
        /// <summary>
        /// Guards both dictionaries, including the writes FoldersTreeLoader makes to
        /// _CategoryIsFolder during a load.
        /// </summary>
        private object _LockRoot = new object();
        private Dictionary<OID, Dictionary<OID, FolderInfo>> _UserToFolders = new Dictionary<OID, Dictionary<OID, FolderInfo>>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private Dictionary<OID, bool> _CategoryIsFolder = new Dictionary<OID, bool>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public UserAndFolders(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        /// <summary>
        /// Gets info of folder by known folderID; result should not be null
        /// </summary>
        public FolderInfo GetFolderInfo(OID userID, OID folderID)
        {
            lock (_LockRoot)
            {
                if (!_UserToFolders.TryGetValue(userID, out var folders))
                {
                    // LocationStringBuilder.Build catches this KeyNotFoundException to stop
                    // climbing the parent chain.
                    throw new KeyNotFoundException("userID not found in _UserToFolders: " + userID.ToStringRepresentation());
                }
                if (!folders.TryGetValue(folderID, out var info))
                {
                    throw new KeyNotFoundException("Folder not found in cache:" + folderID.ToStringRepresentation());
                }
                return info;
            }
        }

        /// <summary>
        /// Loads folders hierarcy and caches them
        /// </summary>
        public Dictionary<OID, FolderInfo> LoadFoldersToCache(OID userID, OID[] rootFolderIDs)
        {
            lock (_LockRoot)
            {
                // The first load for a user wins. Later calls with other root IDs get the cached
                // tree, and nothing in this class refreshes or removes it.
                if (_UserToFolders.TryGetValue(userID, out var folders)) return folders;

                using (var conn = _Session.Clone())
                {
                    // Acting as the user starts on the clone, not on _Session, and the clone is
                    // disposed once the tree is loaded.
                    conn.AccessControlManager.RoleManager.BeginActAs(userID);

                    IObjectDataManager obj = conn.ObjectDataManager;
                    IManager cat = obj.CategoriesManager;

                    var treeLoader = new FoldersTreeLoader(obj, cat, _CategoryIsFolder);
                    var new_folderstree = treeLoader.LoadFolders(rootFolderIDs);
                    // If LoadFolders throws, nothing is stored, and the next call tries again.
                    _UserToFolders[userID] = new_folderstree;

                    return new_folderstree;
                }
            }
        }

        /// <summary>
        /// Gets info of folder by known folderID; if folder not found, result is null
        /// </summary>
        public FolderInfo GetFolderInfo(OID userID, OID[] userRootFolderIDs, OID folderID)
        {
            lock (_LockRoot)
            {
                if (!_UserToFolders.TryGetValue(userID, out var folders))
                {
                    // LoadFoldersToCache re-enters _LockRoot on the same thread, which C# locks
                    // allow.
                    folders = LoadFoldersToCache(userID, userRootFolderIDs);
                }
                if (!folders.TryGetValue(folderID, out var info))
                {
                    return null;
                }
                return info;
            }
        }
    }
}
