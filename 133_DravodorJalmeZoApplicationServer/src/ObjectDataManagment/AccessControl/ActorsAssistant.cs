/*
 * Keeps an in-memory picture of the access-control actors read from the database (users, groups
 * and the root actors dictionary) and answers membership questions from it under one lock. Reload
 * clears every map and reads the root's user and group containers, then each group's own
 * containers, inside a read transaction. It records the direct links in the *Original maps and
 * then expands them into transitive maps, so a user counts as a member of every group that reaches
 * it through any chain of subgroups. BeginNewUserCreation and EndNewUserCreation bracket a user
 * creation by holding the lock and reloading afterwards. The validators use the actor set to
 * refuse deleting actors and to refuse editing their user or group containers, with an
 * administrator exception.
 */
using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    using Resource = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Resource;
    using DatabaseProviderGlue = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
    using CoreAccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    

    using TL = Dravodor.TemplateLibrary;                            //< TemplateLibrary.

    /// <summary>
    /// Every dictionary here is used as a set: values are always null and only keys matter, and all
    /// of them share the same OID equality comparer.
    /// </summary>
    class ActorsAssistant : IActorsAssistant
    {
        /// <summary>
        /// Union of all user OIDs, group OIDs and the root actors dictionary OID; the validators
        /// treat any object found here as an actor.
        /// </summary>
        private readonly Dictionary<DS.OID, System.Object> _Actors = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
        private readonly Dictionary<DS.OID, System.Object> _Groups = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
        private readonly Dictionary<DS.OID, System.Object> _Users = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to every user reachable through it or any nested subgroup, filled by
        /// _ProccessGroupApportion.
        /// </summary>
        private readonly Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _GroupsToUsers = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// User to every group that contains it directly or through nested subgroups; the inverse
        /// of _GroupsToUsers.
        /// </summary>
        private readonly Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _UsersToGroups = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to all of its ancestor groups at any depth, filled by
        /// _ProccessSubGroupToGroupsApportion.
        /// </summary>
        private readonly Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _SubGroupsToGroups = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to all of its nested subgroups at any depth.
        /// </summary>
        private readonly Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _GroupsToSubGroups = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to itself plus its transitive users and subgroups, rebuilt from the two transitive
        /// maps.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _GroupsToActors = new Dictionary<DS.OID, Dictionary<DS.OID, Object>>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Guards every map; Monitor locks are reentrant, so the thread holding the lock from
        /// BeginNewUserCreation can still call the locked members.
        /// </summary>
        private Object _LockRoot = new System.Object();
        /// <summary>
        /// The four *Original maps hold only the direct links as stored in the database and are the
        /// input for the transitive maps; this one maps a user to its direct groups.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _UsersToGroupsOriginal = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Subgroup to its direct parent groups.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, System.Object>> _SubGroupsToGroupsOriginal = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to its direct subgroups, as the list read from its group container.
        /// </summary>
        private Dictionary<DS.OID, List<DS.OID>> _GroupsToSubGroupsOriginal = new Dictionary<DS.OID, List<DS.OID>>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Group to its direct users, as the list read from its user container.
        /// </summary>
        private Dictionary<DS.OID, List<DS.OID>> _GroupsToUsersOriginal = new Dictionary<DS.OID, List<DS.OID>>(Converters.OID.EqualityComparer.Instance);
        #region Original Data

        /// <summary>
        /// Takes the lock without releasing it, so Reload and every query on other threads wait
        /// until EndNewUserCreation. The new ID is registered at once so that UserExists and the
        /// validators see it during creation. It must be paired with EndNewUserCreation on the same
        /// thread, as Monitor requires.
        /// </summary>
        public void BeginNewUserCreation(DS.OID userID)
        {
            //Must being locked for until the complete transaction
            System.Threading.Monitor.Enter(_LockRoot);
            _Users[userID] = null;
            _Actors[userID] = null;
        }
        /// <summary>
        /// Releases the lock taken by BeginNewUserCreation and then rebuilds all maps from the
        /// database, which picks up the new user's memberships. Without a matching Begin on this
        /// thread, Monitor.Exit throws SynchronizationLockException.
        /// </summary>
        public void EndNewUserCreation()
        {
            System.Threading.Monitor.Exit(_LockRoot);
            Reload();
        }
        /// <summary>
        /// Returns only direct parents from the database view, or null rather than an empty array
        /// when the group has no parent, as for the root.
        /// </summary>
        public DS.OID[] GetParentGroupsForGroupOriginal(DS.OID groupID)
        {
            lock (_LockRoot)
            {
                DS.OID[] result = null;
                Dictionary<DS.OID, Object> groups = null;
                if (_SubGroupsToGroupsOriginal.TryGetValue(groupID, out groups))
                    result = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, Object>(groups);
                return result;
            }
        }
        /// <summary>
        /// Copies the user's direct groups into a new dictionary, so callers can change it without
        /// touching the cache; returns null when the user has no direct group.
        /// </summary>
        public Dictionary<DS.OID, Object> GetUserGroupsOriginal(DS.OID userID)
        {
            lock (_LockRoot)
            {
                Dictionary<DS.OID, Object> result = null;
                Dictionary<DS.OID, Object> groupDictionary;
                if (_UsersToGroupsOriginal.TryGetValue(userID, out groupDictionary) && (groupDictionary != null) && groupDictionary.Count > 0)
                {
                    result = new System.Collections.Generic.Dictionary<DS.OID, Object>(Converters.OID.EqualityComparer.Instance);
                    TL.Sets.FillDictionary<DS.OID, Object>(result, groupDictionary.Keys);
                }
                return result;
            }
        }
        /// <summary>
        /// Works like GetUserGroupsOriginal but reads the group's direct user list; returns null
        /// when the group has no direct users.
        /// </summary>
        public Dictionary<DS.OID, Object> GetGroupUsersOriginal(DS.OID groupID)
        {
            lock (_LockRoot)
            {
                Dictionary<DS.OID, Object> result = null;
                List<DS.OID> userList;
                if (_GroupsToUsersOriginal.TryGetValue(groupID, out userList) && (userList != null) && userList.Count > 0)
                {
                    result = new System.Collections.Generic.Dictionary<DS.OID, Object>(Converters.OID.EqualityComparer.Instance);
                    TL.Sets.FillDictionary<DS.OID, Object>(result, userList);
                }
                return result;
            }
        }

        #endregion
        #region IActorsAssistant implementation.

        /// <summary>
        /// Both return key arrays taken under the lock; after Reload, Groups also contains the root
        /// actors dictionary OID.
        /// </summary>
        public DS.OID[] Users { get { lock (_LockRoot) { return Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(_Users); } } }
        public DS.OID[] Groups { get { lock (_LockRoot) { return Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(_Groups); } } }
        /// <summary>
        /// Gives one answer per requested group, in the same order, and reads the transitive map,
        /// so membership through nested subgroups counts as true. Example: u is in B and B is in A,
        /// so IsUserInGroups(u, A, C) gives [true, false]. A null or empty group list throws
        /// ArgumentException, and an unknown user or a user in no group gets all false.
        /// </summary>
        public bool[] IsUserInGroups(DS.OID userID, params DS.OID[] groupIDs)
        {
            if ((groupIDs == null) || (groupIDs.Length == 0))
                throw new ArgumentException("groupIDs");

            lock (_LockRoot)
            {
                bool[] result = new bool[groupIDs.Length]; //< Results are default filled w/ false.
                Dictionary<DS.OID, Object> userGroups;
                if (!_UsersToGroups.TryGetValue(userID, out userGroups))
                    return result;

                // >
                for (int i = 0; (i < groupIDs.Length); ++i)
                {
                    var groupID = groupIDs[i];
                    result[i] = userGroups.ContainsKey(groupID);
                }
                return result;
            }
        }
        /// <summary>
        /// Returns the user's transitive groups, or an empty array rather than null when the user
        /// has none.
        /// </summary>
        public DS.OID[] GetUserGroups(DS.OID userID)
        {
            lock (_LockRoot)
            {
                Dictionary<DS.OID, System.Object> groupDictionary;
                if (!_UsersToGroups.TryGetValue(userID, out groupDictionary))
                    return new DS.OID[] { };

                return Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(groupDictionary);
            }
        }
        /// <summary>
        /// Returns the ancestor groups, meaning every group that contains groupOID directly or
        /// through nesting; returns an empty array when there are none.
        /// </summary>
        public DS.OID[] GetGroupAllGroup(DS.OID groupOID)
        {
            lock (_LockRoot)
            {
                Dictionary<DS.OID, System.Object> groupDictionary;
                if (!_SubGroupsToGroups.TryGetValue(groupOID, out groupDictionary))
                    return new DS.OID[] { };

                return Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(groupDictionary);
            }
        }
        /// <summary>
        /// Returns all users of the group, including those of nested subgroups; returns an empty
        /// array when there are none.
        /// </summary>
        public DS.OID[] GetGroupAllUsers(DS.OID groupID)
        {
            lock (_LockRoot)
            {
                Dictionary<DS.OID, System.Object> userDictionary;
                if (!_GroupsToUsers.TryGetValue(groupID, out userDictionary))
                    return new DS.OID[] { };

                return Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(userDictionary);
            }
        }
        /// <summary>
        /// Answers from the cache filled by the last Reload, in which the root counts as a group.
        /// </summary>
        public bool GroupExists(DS.OID groupID)
        {
            lock (_LockRoot)
                return _Groups.ContainsKey(groupID);
        }
        /// <summary>
        /// Also true for an ID registered by BeginNewUserCreation.
        /// </summary>
        public bool UserExists(DS.OID userOID)
        {
            lock (_LockRoot)
                return _Users.ContainsKey(userOID);
        }
        /// <summary>
        /// Returns null rather than an empty array for an OID without an entry; after Reload every
        /// group has an entry holding the group itself, its transitive users and its transitive
        /// subgroups.
        /// </summary>
        public DS.OID[] GetGroupActors(DS.OID groupID)
        {
            lock (_LockRoot)
            {
                DS.OID[] result = null;
                Dictionary<DS.OID, Object> actors = null;
                if (_GroupsToActors.TryGetValue(groupID, out actors))
                    result = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, Object>(actors);
                return result;
            }
        }
        /// <summary>
        /// Rebuilds every map from scratch under the lock: step A reads the root's containers, step
        /// B records the direct links and step C expands them. Clear runs first, so if a read or a
        /// structure check throws, the maps keep only what was filled before the throw.
        /// </summary>
        public void Reload()
        {
            lock (_LockRoot)
            {
                Clear();

                // Both GetChildObjects reads run inside one read-lock transaction on the stored
                // connection.
                using (var t = new DatabaseProviderGlue.TransactionLocker(_Connection, DatabaseProvider.Transactions.LockType.Read))
                {
                    var dataAccess = (DatabaseProvider.IDataAccess)t.Connection;

                    // > A) Get the User and Group Containers of the Actors dictionary.
                    var actorContainerProperties = dataAccess.GetChildObjects(new DS.OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID }, _UserAndGroupTags, true);
                    // The root must come back with both containers; fewer than two entries means
                    // the user structure is not as expected, and the load is refused.
                    if ((actorContainerProperties.Count <= 0) || (actorContainerProperties[AccessControl.Schema.Objects.ActorsDictionaryOID].Count < 2))
                        throw new JalmeZoException(Resource.UnforeseenUserStructureAffected);

                    var actorsContainers = actorContainerProperties[AccessControl.Schema.Objects.ActorsDictionaryOID];

                    // > Fill the _Users && Actors
                    var userOIDs = actorsContainers[AccessControl.Schema.PropertyTags.UserContainer].ToArray();
                    // Indexing by both tags relies on the check above; every listed user becomes
                    // both a user and an actor.
                    for (int i = 0; i < userOIDs.Length; ++i)
                    {
                        _Users[userOIDs[i]] = null;
                        _Actors[userOIDs[i]] = null;
                    }
                    // > Fill the _Groups && Actors
                    var groupsOIDs = actorsContainers[AccessControl.Schema.PropertyTags.GroupContainer].ToArray();
                    for (int i = 0; i < groupsOIDs.Length; ++i)
                    {
                        _Groups[groupsOIDs[i]] = null;
                        _Actors[groupsOIDs[i]] = null;
                    }

                    // > Load the User And Group Container for Each Group.
                    var userGroupContainerProperties = dataAccess.GetChildObjects(groupsOIDs, _UserAndGroupTags, true);

                    // ActorsToObjectsmapping with root
                    _Groups[AccessControl.Schema.Objects.ActorsDictionaryOID] = null;
                    // The root is registered as a group and an actor, and its containers are added
                    // to the per-group results so that step B parses its direct members like any
                    // other group's.
                    _Actors[AccessControl.Schema.Objects.ActorsDictionaryOID] = null;
                    userGroupContainerProperties[AccessControl.Schema.Objects.ActorsDictionaryOID] = actorContainerProperties[AccessControl.Schema.Objects.ActorsDictionaryOID];

                    // > B) Parse group and Users by Containers.
                    foreach (var groupOIDToContainersKeyValuePair in userGroupContainerProperties)
                    {
                        // Each group entry holds one list per container tag: the user list fills
                        // both direct user maps, the group list fills both direct subgroup maps,
                        // and any other tag throws.
                        foreach (var containerKeyValuePair in groupOIDToContainersKeyValuePair.Value)
                        {
                            DS.TPropertyTag tag = containerKeyValuePair.Key;

                            if (DS.TPropertyTagExtensions.IsEquals(tag, AccessControl.Schema.PropertyTags.UserContainer))
                            {
                                _GroupsToUsersOriginal[groupOIDToContainersKeyValuePair.Key] = containerKeyValuePair.Value;
                                // > Users
                                for (int i = 0; i < containerKeyValuePair.Value.Count; ++i)
                                {
                                    // Get a group mapping for a user
                                    Dictionary<DS.OID, System.Object> groupDictionary;
                                    // Creates the user's direct group set the first time the user
                                    // is seen, then adds this group to it.
                                    if (!_UsersToGroupsOriginal.TryGetValue(containerKeyValuePair.Value[i], out groupDictionary))
                                    {
                                        groupDictionary = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                                        _UsersToGroupsOriginal[containerKeyValuePair.Value[i]] = groupDictionary;
                                    }
                                    groupDictionary[groupOIDToContainersKeyValuePair.Key] = null;
                                }
                            }
                            else if (DS.TPropertyTagExtensions.IsEquals(tag, AccessControl.Schema.PropertyTags.GroupContainer))
                            {
                                _GroupsToSubGroupsOriginal[groupOIDToContainersKeyValuePair.Key] = containerKeyValuePair.Value;
                                // > Groups
                                for (int i = 0; i < containerKeyValuePair.Value.Count; ++i)
                                {
                                    // Get a subGroup mapping for a Group
                                    Dictionary<DS.OID, System.Object> subGroupDictionary;
                                    // This is the inverse index: each subgroup collects every
                                    // group that lists it.
                                    if (!_SubGroupsToGroupsOriginal.TryGetValue(containerKeyValuePair.Value[i], out subGroupDictionary))
                                    {
                                        subGroupDictionary = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                                        _SubGroupsToGroupsOriginal[containerKeyValuePair.Value[i]] = subGroupDictionary;
                                    }

                                    subGroupDictionary[groupOIDToContainersKeyValuePair.Key] = null;
                                }
                            }
                            else
                                throw new ApplicationException(String.Format("_ApportionGroupsToUsers unexpected containerTag={0}", DS.TPropertyTagExtensions.ToStringRepresentation(tag)));
                        }
                    }

                    // > C) Apportion.
                    groupsOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, System.Object>(_Groups);
                    // Group keys are read again from _Groups so the root added above is expanded
                    // too. Each group is passed as both target and start, so (g, g) walks down for
                    // users and subgroups and walks up for ancestors.
                    for (int i = 0; i < groupsOIDs.Length; ++i)
                    {
                        _ProccessGroupApportion(groupsOIDs[i], groupsOIDs[i]);
                        _ProccessSubGroupToGroupsApportion(groupsOIDs[i], groupsOIDs[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Collects into _SubGroupsToGroups[groupOID] every ancestor of subGroupOID by walking up
        /// the direct parent links. A parent is recursed into only the first time it is added, and
        /// never when it equals groupOID, which ends cycles. Example: B is in A and A is in root R,
        /// so (B, B) adds A, recurses with (B, A) and adds R, giving B the ancestors {A, R}. A
        /// group without parents gets no entry.
        /// </summary>
        private void _ProccessSubGroupToGroupsApportion(DS.OID groupOID, DS.OID subGroupOID)
        {
            Dictionary<DS.OID, Object> subGroups;
            if (_SubGroupsToGroupsOriginal.TryGetValue(subGroupOID, out subGroups))
            {
                DS.OID[] subGroupsOIDs = TL.Sets.GetKeyArray<DS.OID, Object>(subGroups);
                if (subGroupsOIDs != null)
                {
                    for (int i = 0; i < subGroupsOIDs.Length; ++i)
                    {
                        Dictionary<DS.OID, System.Object> parentGroups;
                        if (!_SubGroupsToGroups.TryGetValue(groupOID, out parentGroups))
                        {
                            parentGroups = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
                            _SubGroupsToGroups.Add(groupOID, parentGroups);
                        }

                        if (!parentGroups.ContainsKey(subGroupsOIDs[i]))
                        {
                            parentGroups[subGroupsOIDs[i]] = null;
                            if (!Converters.OID.Equals(groupOID, subGroupsOIDs[i]))
                                _ProccessSubGroupToGroupsApportion(groupOID, subGroupsOIDs[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Walks down from subGroupOID and credits everything found to groupOID. Each direct user
        /// of the visited group goes into _GroupsToUsers[groupOID] and gets groupOID in
        /// _UsersToGroups. Each subgroup not seen before goes into _GroupsToSubGroups[groupOID] and
        /// is visited in turn, except groupOID itself. Example: R contains A, A contains B and B
        /// holds user u; (R, R) visits A and then B, so u maps to R, and the passes for A and B add
        /// A and B to u's groups.
        /// </summary>
        private void _ProccessGroupApportion(DS.OID groupOID, DS.OID subGroupOID)
        {
            Dictionary<DS.OID, Object> subGroups;
            // > UsersProcessing.
            List<DS.OID> subUsers;
            if (_GroupsToUsersOriginal.TryGetValue(subGroupOID, out subUsers))
            {
                for (int i = 0; i < subUsers.Count; ++i)
                {
                    Dictionary<DS.OID, System.Object> users;
                    if (!_GroupsToUsers.TryGetValue(groupOID, out users))
                    {
                        users = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
                        _GroupsToUsers.Add(groupOID, users);
                    }
                    // Writing by key makes a user found through several nested groups harmless.
                    users[subUsers[i]] = null;

                    if (!_UsersToGroups.TryGetValue(subUsers[i], out subGroups))
                    {
                        subGroups = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
                        _UsersToGroups.Add(subUsers[i], subGroups);
                    }
                    subGroups[groupOID] = null;
                }
            }
            // > GroupsProcessing.
            List<DS.OID> subGroupsOIDs;
            if (_GroupsToSubGroupsOriginal.TryGetValue(subGroupOID, out subGroupsOIDs))
            {
                for (int i = 0; i < subGroupsOIDs.Count; ++i)
                {
                    Dictionary<DS.OID, System.Object> subGroupsDictionary;
                    if (!_GroupsToSubGroups.TryGetValue(groupOID, out subGroupsDictionary))
                    {
                        subGroupsDictionary = new Dictionary<DS.OID, System.Object>(Converters.OID.EqualityComparer.Instance);
                        _GroupsToSubGroups.Add(groupOID, subGroupsDictionary);
                    }

                    // This contains check bounds the recursion: a subgroup reached twice, or
                    // through a cycle, is visited only once per groupOID.
                    if (!subGroupsDictionary.ContainsKey(subGroupsOIDs[i]))
                    {
                        subGroupsDictionary[subGroupsOIDs[i]] = null;
                        if (!Converters.OID.Equals(groupOID, subGroupsOIDs[i]))
                            _ProccessGroupApportion(groupOID, subGroupsOIDs[i]);
                    }
                }
            }
            // > ActorsProcesssing.
            foreach (var groupsOIDKeyValuePair in _Groups)
            {
                // This pass runs on every call, including recursive ones, and rebuilds the actor
                // sets of all groups from whatever the transitive maps hold so far. It only adds
                // keys, so the pass that ends the last top-level call in Reload sees the finished
                // maps and leaves every set complete.
                Dictionary<DS.OID, System.Object> groupActorsToAdd;
                if (!_GroupsToActors.TryGetValue(groupsOIDKeyValuePair.Key, out groupActorsToAdd))
                {
                    groupActorsToAdd = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                    _GroupsToActors.Add(groupsOIDKeyValuePair.Key, groupActorsToAdd);
                }
                //for current group add himself
                groupActorsToAdd[groupsOIDKeyValuePair.Key] = null;
                Dictionary<DS.OID, Object> groupActors;
                //add this current group's users.
                if (_GroupsToUsers.TryGetValue(groupsOIDKeyValuePair.Key, out groupActors))
                {
                    foreach (var userOIDValuePair in groupActors)
                        groupActorsToAdd[userOIDValuePair.Key] = null;
                }
                //add this current group's subgroups.
                if (_GroupsToSubGroups.TryGetValue(groupsOIDKeyValuePair.Key, out groupActors))
                {

                    foreach (var groupOIDValuePair in groupActors)
                        groupActorsToAdd[groupOIDValuePair.Key] = null;
                }
            }
        }

        #region Validators.

        /// <summary>
        /// The rules are checked in order. Objects that are not actors are never restricted, and
        /// deleting an actor is always denied. Beyond that, the administrator passes for any action
        /// other than RemoveReferences, and anyone else is denied when a user or group container
        /// tag is among the touched tags. containerPropertyTags may be null only for DeleteObjects,
        /// because that case throws before the loop.
        /// </summary>
        private void _ValidateObjectContainerModification(DS.OID objectOID, DS.OID userOID, Extensions.ContextActionEnum action, params DS.TPropertyTag[] containerPropertyTags)
        {
            // Nothing to do.
            lock (_LockRoot)
                if (!_Actors.ContainsKey(objectOID))
                    return;

            if (action == Extensions.ContextActionEnum.DeleteObjects)
                throw new CoreAccessControl.AccessDenied(Resource.AccessDenied);

            if ((action != Extensions.ContextActionEnum.RemoveReferences) && Converters.OID.Equals(userOID, AccessControl.Schema.Objects.AdministratorUserOID))
                return;

            for (int i = 0; i < containerPropertyTags.Length; i++)
                if (Converters.PropertyTag.Equals(containerPropertyTags[i], AccessControl.Schema.PropertyTags.UserContainer)
                    || Converters.PropertyTag.Equals(containerPropertyTags[i], AccessControl.Schema.PropertyTags.GroupContainer))
                    throw new CoreAccessControl.AccessDenied(Resource.AccessDenied);
        }
        /// <summary>
        /// A null or empty tag list is treated as a deletion, so for an actor it is denied even for
        /// the administrator.
        /// </summary>
        private void ValidateObjectContainerModification(DS.OID objectOID, DS.OID userOID, Extensions.ContextActionEnum action, params DS.TPropertyTag[] containerPropertyTags)
        {
            if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                action = Extensions.ContextActionEnum.DeleteObjects;

            _ValidateObjectContainerModification(objectOID, userOID, action, containerPropertyTags);
        }
        /// <summary>
        /// Tag list i belongs to object i, so when the call is not a deletion,
        /// containerPropertyTags needs an entry for every object. A null or empty outer array turns
        /// the whole call into a deletion check. The first denial throws, so later objects go
        /// unchecked. Example: a non-administrator edits actors [X, Y] with tags [[UserContainer],
        /// []], and X is denied for the user container before Y is reached.
        /// </summary>
        public void ValidateObjectsContainerModification(DS.OID[] objectOIDs, DS.OID userOID, Extensions.ContextActionEnum action, params DS.TPropertyTag[][] containerPropertyTags)
        {
            if (containerPropertyTags == null || containerPropertyTags.Length == 0)
                action = Extensions.ContextActionEnum.DeleteObjects;

            // Validate every Object.
            for (int i = 0; i < objectOIDs.Length; i++)
                if (action == Extensions.ContextActionEnum.DeleteObjects)
                    _ValidateObjectContainerModification(objectOIDs[i], userOID, action, null);
                else
                    ValidateObjectContainerModification(objectOIDs[i], userOID, action, containerPropertyTags[i]);
        }
        #endregion

        /// <summary>
        /// Empties every map, the direct ones included, under the lock; only Reload fills them
        /// again.
        /// </summary>
        public void Clear()
        {
            lock (_LockRoot)
            {
                _Actors.Clear();
                _Groups.Clear();
                _Users.Clear();
                _GroupsToUsers.Clear();
                _GroupsToUsersOriginal.Clear();
                _UsersToGroups.Clear();
                _UsersToGroupsOriginal.Clear();
                _SubGroupsToGroups.Clear();
                _SubGroupsToGroupsOriginal.Clear();
                _GroupsToSubGroups.Clear();
                _GroupsToSubGroupsOriginal.Clear();
                _GroupsToActors.Clear();
            }
        }
        #endregion
        #region Constructor.

        /// <summary>
        /// Rejects a null connection and loads the cache at once, so construction reads the
        /// database and passes on anything Reload throws.
        /// </summary>
        public ActorsAssistant(DatabaseProviderGlue.IUserConnection connection)
        {
            _Connection = (connection == null) ? throw new ArgumentNullException("connection") : connection;
            Reload();
        }

        #endregion Constructor.

        // > private
        private DatabaseProviderGlue.IUserConnection _Connection;
        /// <summary>
        /// The two container tags that Reload requests for the root and for every group.
        /// </summary>
        private static readonly DS.TPropertyTag[] _UserAndGroupTags = new DS.TPropertyTag[]{ AccessControl.Schema.PropertyTags.UserContainer,
                                                                                              AccessControl.Schema.PropertyTags.GroupContainer};

    }
}
