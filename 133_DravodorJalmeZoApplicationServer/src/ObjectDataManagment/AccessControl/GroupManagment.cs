/*
 * Manages groups in the actor store. Lookups, listings and group info run under a read
 * TransactionLocker on the user connection. Create, change, delete and membership changes take a
 * write lock, require the calling user to be in the administrators group, write through the
 * connection or the internal access manager, reload the assistant's actor cache, recalculate ACLs,
 * optionally queue events, and commit last. Mixed actor lists are split by kind so users and
 * groups reach their own handlers, and per-item results are mapped back to the input positions.
 * SetUserManagement must be called after construction and before any write operation, because
 * every administrator check goes through the field it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using SortOrderSet = DS.SortOrderSet;
using String = System.String;
using USchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	/// Fields used here but not declared, such as _UserConnection, _RoleManager,
	/// _AccessManagerInternal, _EventsManager, _EventsQueueManager and _USID, come from ActorBase.
	/// </summary>
	internal class GroupManagment : ActorBase, IGroupManagment
	{
		/// <summary>
		/// Source of cached actor data: existence checks, membership snapshots, parent lookups and
		/// Reload all go through its ActorsAssistant.
		/// </summary>
		private IAssistant _Assistant;
		/// <summary>
		/// The constructor leaves this null. Every write path calls IsUserInGroup on it, so
		/// SetUserManagement has to run first or those paths fail with a null reference.
		/// </summary>
		private IUserManagment _UserManagment;
		/// <summary>
		/// Every dependency except the assistant is passed to ActorBase. User management is wired
		/// separately through SetUserManagement.
		/// </summary>
		public GroupManagment(DatabaseProviderGlue.IUserConnection connection,
			DS.OID usid, ISession userSession,
			IAssistant assistant, IManager managerACL,
			Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager managerActors,
			IAccessControlManagerInternal accessManagerInternal,
            Events.ISender eventsQueueManager, Events.Manager eventsManager)
			: base(connection, usid, userSession, managerACL, managerActors, accessManagerInternal, eventsQueueManager, eventsManager)
		{
			this._Assistant = assistant;
		}
		internal void SetUserManagement(IUserManagment userManagment)
		{
			// Rejecting null here keeps the later administrator checks from reaching a null field
			// through this setter.
			if (userManagment == null) throw new ArgumentNullException("userManagment");
			this._UserManagment = userManagment;
		}

		#region IGroupManagment Members

        public OID[] FindGroups(String name)
        {
            // Only null is rejected. An empty string still goes through as the restriction value.
            if (name == null) throw new ArgumentNullException("name");
            OID[] groupOIDs;
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
            {
                // Builds one property restriction that compares DisplayName at the flSubString
                // fuzzy level, so "Admin" matches a group named "Administrators". The fuzzy level
                // is set for the tag's type with its flags removed.
                PropertyRestriction propRestriction = new PropertyRestriction();
                propRestriction.PropertyTag = USchema.PropertyTags.DisplayName;
                propRestriction.Parameters.SetStringFuzzyLevel(DS.flSubString.ConstVal, Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.TypeRemoveFlags(propRestriction.PropertyTag.Type));
                propRestriction.PropertyValue = ObjectPropertyBuilder.Create(name, propRestriction.PropertyTag);
                TableRestriction restr = new TableRestriction();
                // The table restriction is marked as a property restriction and carries the
                // property restriction as its only element.
                restr.RestrictionType = DS.resProperty.ConstVal;
                restr.Restriction = new object[]
                {
                    propRestriction
                };
                // Searches only the GroupContainer children of the actors dictionary, that is, the
                // top-level groups. The sort set is empty, so no order is requested.
                groupOIDs = locker.Connection.GetChildObjects(new OID[] { Objects.ActorsDictionaryOID },
                    new TPropertyTag[] { PropertyTags.GroupContainer }, restr, new SortOrderSet());
            }
            return groupOIDs;
        }

        private void _ValidateRemoveFromGroup(OID groupOID)
        {
            // Refuses to remove members from the actors dictionary itself. RemoveUsers and
            // RemoveGroups both call this before taking the write lock.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, Objects.ActorsDictionaryOID))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.UnavailableRemoveGroupAll);
        }
        private void _ValidateGroupDelete(OID groupOID)
        {
            // Reads DenyRemove through the session's data manager and inspects only the first
            // returned entry. The tag comparison makes sure the flag is read only when that entry
            // really is DenyRemove.
            ObjectProperty prop = _UserSession.ObjectDataManager.GetProperties(groupOID, ObjectDataManagment.SchemaManagement.Schema.PropertyTags.DenyRemove)[0];
            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(prop.PropertyTag, ObjectDataManagment.SchemaManagement.Schema.PropertyTags.DenyRemove)
            && prop.Value.GetbVal())
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.DenyRemove, _UserSession.ObjectDataManager.GetObjectDisplayName(groupOID));
            // The administrators group and the actors dictionary can never be deleted, even when
            // no DenyRemove flag is set.
            if
                (
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, Objects.AdministratorsGroupOID) ||
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, Objects.ActorsDictionaryOID)
                )
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.UnavailabledRemoveBuilInGroup);
        }
        public void CheckGroupExists(OID groupOID)
        {
            // Answers from the assistant's cache rather than a database query, so the result
            // reflects the state as of the last Reload.
            if (!_Assistant.ActorsAssistant.GroupExists(groupOID))
                throw new ObjectDataManagment.ObjectNotExists(ObjectDataManagment.Resource.GroupWithIDNotExists);
        }

        #region Member Groups
        public OID[] GetActors(OID groupOID)
        {
            // Direct users come first, sorted by login, followed by direct subgroups sorted by
            // display name. Duplicates are not removed.
            List<OID> list = new List<OID>();
            list.AddRange(GetUsers(groupOID));
            list.AddRange(GetGroups(groupOID));
            return list.ToArray();
        }
        /// <summary>
        /// Groups input OIDs of one actor kind together and remembers where each one sat in the
        /// original array.
        /// </summary>
        private class GroupUserIdentitySet
        {
            /// <summary>
            /// OIDs and Indeces are parallel lists: entry k in both describes the same input item.
            /// </summary>
            public List<OID> OIDs;
            public List<int/*index in initial OIDs array*/> Indeces;
            public ActorIdentity ActorIdentity;
            public GroupUserIdentitySet(ActorIdentity actorIdentity)
            {
                OIDs = new List<OID>();
                Indeces = new List<int>();
                ActorIdentity = actorIdentity;
            }
            /// <summary>
            /// A handler receives the OIDs of one kind and returns one result per OID in the same
            /// order, because results are written back by position.
            /// </summary>
            public delegate bool[] Action(OID[] actorOIDs);
        }
        private GroupUserIdentitySet[] SplitAtGroupUserIdentitySets(OID[] oids)
        {
            // Keys on the kind returned by WhatIs. A set is created only when the first OID of
            // that kind appears, so no set is ever empty.
            Dictionary<ActorIdentity, GroupUserIdentitySet> dict = new Dictionary<ActorIdentity, GroupUserIdentitySet>(4);
            for (int i = 0; i < oids.Length; ++i)
            {
                OID oid = oids[i];
                // Each OID is classified individually through the actors manager.
                ActorIdentity identity = _ManagerActors.WhatIs(oid);
                GroupUserIdentitySet identitySet;
                if (!dict.TryGetValue(identity, out identitySet))
                    dict.Add(identity, identitySet = new GroupUserIdentitySet(identity));
                identitySet.OIDs.Add(oid);
                identitySet.Indeces.Add(i);
            }
            // The order of the returned sets is not relied on, because each set carries the input
            // indices of its members.
            return Dravodor.TemplateLibrary.Sets.GetValueArray(dict);
        }
        private bool[] DoActionOnGroupUserIdentitySets(OID[] usersAndGroupsOIDs,
            GroupUserIdentitySet.Action actionForUsers,
            GroupUserIdentitySet.Action actionForGroups)
        {
            // Slots default to false, so any input whose kind is neither user nor group reports
            // false.
            bool[] performResults = new bool[usersAndGroupsOIDs.Length];
            // For example, [u1, g1, u2] splits into a user set with OIDs [u1, u2] and Indeces [0,
            // 2], and a group set with [g1] and [1]. A user result of [true, false] fills slots 0
            // and 2, and slot 1 comes from the group handler.
            GroupUserIdentitySet[] idenititySets = SplitAtGroupUserIdentitySets(usersAndGroupsOIDs);
            foreach (GroupUserIdentitySet identitySet in idenititySets)
            {
                bool[] res;
                switch (identitySet.ActorIdentity)
                {
                    case ActorIdentity.Group:
                        res = actionForGroups(identitySet.OIDs.ToArray());
                        break;
                    case ActorIdentity.User:
                        res = actionForUsers(identitySet.OIDs.ToArray());
                        break;
                    // Other kinds get no handler call, and their slots stay false.
                    default:
                        res = null;
                        break;
                }
                // Each res[k] is written to the input position stored in Indeces[k].
                if (res != null)
                {
                    for (int resIndex = 0; resIndex < res.Length; ++resIndex)
                        performResults[identitySet.Indeces[resIndex]] = res[resIndex];
                }
            }
            return performResults;
        }
        /// <summary>
        /// Users go to AddUsers and groups to AddGroups, both for the same target group. Each set
        /// is non-empty, so the empty-array checks in those methods never fire from here. An empty
        /// input yields an empty result without calling either handler.
        /// </summary>
        public bool[] AddActors(OID groupOID, params OID[] usersAndGroupsOIDs)
        {
            return DoActionOnGroupUserIdentitySets(usersAndGroupsOIDs,
                (OID[] usersOIDs) => AddUsers(groupOID, usersOIDs),
                (OID[] groupsOIDs) => AddGroups(groupOID, groupsOIDs));
        }
        public void RemoveActor(OID groupOID, OID actorOID)
        {
            // Wraps the single OID in the params array and checks its only result. A false result,
            // whatever the reason, becomes an ApplicationException that names both OIDs.
            if (!RemoveActors(groupOID, actorOID)[0])
                throw new ApplicationException(string.Format(ObjectDataManagment.Resource.UnavailableRemoveActorInGroup,
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(actorOID), Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(groupOID)));
        }
        /// <summary>
        /// Users and groups are removed in separate RemoveUsers and RemoveGroups calls, each with
        /// its own validation, write lock and commit.
        /// </summary>
        public bool[] RemoveActors(OID groupOID, params OID[] usersAndGroupsOIDs)
        {
            return DoActionOnGroupUserIdentitySets(usersAndGroupsOIDs,
                (OID[] usersOIDs) => RemoveUsers(groupOID, usersOIDs),
                (OID[] groupsOIDs) => RemoveGroups(groupOID, groupsOIDs));
        }
        /// <summary>
        /// Список группп пользователяй
        /// </summary>
        public OID[] Groups
        {
            // Top-level groups are the group children of the actors dictionary, sorted by the
            // display name.
            get
            {
                OID[] groupOIDs;
                using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
                {
                    SortOrderSet sortSet = new SortOrderSet();
                    sortSet.SortOrders = new SortOrder[1];
                    sortSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                    sortSet.SortOrders[0].SortProperty.SetPropertyTag(USchema.PropertyTags.DisplayName);
                    groupOIDs = locker.Connection.GetChildObjects(new OID[] { Objects.ActorsDictionaryOID },
                        new TPropertyTag[] { PropertyTags.GroupContainer }, new TableRestriction(), sortSet);
                }
                return groupOIDs;
            }
        }

        public GroupInfo[] GroupInfos
        {
            get
            {
                GroupInfo[] groupInfos;
                using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
                {
                    // GetGroupInfos and Groups each open their own read locker inside this one.
                    // The infos come back in the display-name order produced by Groups.
                    groupInfos = GetGroupInfos(this.Groups);                    
                }
                return groupInfos;
            }
        }

        public string[] GroupNames
        {
            get
            {
                string[] groupNames;
                using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
                {
                    // Tags are converted to user property tags for the connection's user before
                    // the read.
                    ObjectProperty[][] groups = locker.Connection.GetObjectProperties(this.Groups,
                        PropertyTag.ToUserPropertyTag( new TPropertyTag[] {
                            USchema.PropertyTags.DisplayName},
                            _UserConnection.UserOID));
                    // Names line up with Groups by index. An entry stays null when its row is
                    // missing or its first property is not DisplayName.
                    groupNames = new string[groups.Length];
                    for (int i = 0; i < groups.Length; ++i)
                        if (groups[i] != null && Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(groups[i][0].PropertyTag, USchema.PropertyTags.DisplayName))
                            groupNames[i] = groups[i][0].Value.GetstrVal();
                }
                return groupNames;
            }
        }

        /// <summary>
        /// For example, GetGroupInfos(g1, g2) returns two infos in that order, and g2's entry is
        /// null if no row came back for it. Calling with no arguments passes an empty array, not
        /// null, so the fallback to Groups applies only to an explicit null.
        /// </summary>
        public GroupInfo[] GetGroupInfos(params OID[] groupOIDs)
        {
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
            {
                List<TPropertyTag> utags = new List<TPropertyTag>();
                utags.Add(USchema.PropertyTags.DisplayName);
                utags.Add(USchema.PropertyTags.Description);
                if (groupOIDs == null)
                {
                    groupOIDs = Groups;
                }
                // DisplayName is requested first and Description second, so index 0 and index 1 of
                // each row are checked against those tags before use.
                ObjectProperty[][] groups = locker.Connection.GetObjectProperties(groupOIDs,
                    PropertyTag.ToUserPropertyTag(utags.ToArray(),
                    _UserConnection.UserOID));
                GroupInfo[] groupInfos = new GroupInfo[groupOIDs.Length];
                for (int i = 0; i < groups.Length; ++i)
                    if (groups[i] != null)
                    {
                        groupInfos[i] = new GroupInfo();
                        // GroupOID is set only together with Name. A row whose first entry is not
                        // DisplayName leaves the OID at its default, while Description may still
                        // be filled.
                        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(groups[i][0].PropertyTag, USchema.PropertyTags.DisplayName))
                        {
                            groupInfos[i].GroupOID = groupOIDs[i];
                            groupInfos[i].Name = groups[i][0].Value.GetstrVal();
                        }
                        if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(groups[i][1].PropertyTag, USchema.PropertyTags.Description))
                            groupInfos[i].Description = groups[i][1].Value.GetstrVal();
                    }
                return groupInfos;
            }
        }

        public OID[] GetUsers(OID groupOID)
        {
            OID[] userOIDs;
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
            {
                // Returns direct user members only, sorted ascending by login.
                SortOrderSet sortSet = new SortOrderSet();
                sortSet.SortOrders = new SortOrder[1];
                sortSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                sortSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.UserLogin);
                userOIDs = locker.Connection.GetChildObjects(new OID[] { groupOID },
                    new TPropertyTag[] { PropertyTags.UserContainer }, new TableRestriction(), sortSet);
            }
            return userOIDs;
        }
        public OID[] GetAllUsers(OID groupOID)
        {
            // Answers from the assistant's actor data without taking a lock on the connection,
            // unlike GetUsers.
            return _Assistant.ActorsAssistant.GetGroupAllUsers(groupOID);
        }
        public OID[] GetAllGroup(OID groupOID)
        {
            // Also delegates to the assistant without a connection lock.
            return _Assistant.ActorsAssistant.GetGroupAllGroup(groupOID);
        }
        public OID[] GetGroups(OID groupOID)
        {
            OID[] groupOIDs;
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
            {
                // Returns direct subgroups sorted by display name. AddGroups and RemoveGroups use
                // this list to decide what is already a member.
                SortOrderSet sortSet = new SortOrderSet();
                sortSet.SortOrders = new SortOrder[1];
                sortSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                sortSet.SortOrders[0].SortProperty.SetPropertyTag(USchema.PropertyTags.DisplayName);
                groupOIDs = locker.Connection.GetChildObjects(new OID[] { groupOID },
                    new TPropertyTag[] { PropertyTags.GroupContainer }, new TableRestriction(), sortSet);
            }
            return groupOIDs;
        }
        #endregion
        #region Create, Change, Delete
        public void CreateEx(OID newGroupOID, string name, string description)
        {
            // Empty names are rejected as well, still with ArgumentNullException.
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            List<UserProperty> properties = new List<UserProperty>();
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // The administrator check runs inside the write lock, before the uniqueness
                // search.
                if (!_UserManagment.IsUserInGroup(this._UserConnection.UserOID, Objects.AdministratorsGroupOID))
                    throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.AdministratorPermissionNeedForGroupCreation);
                // Uniqueness uses FindGroups, which matches substrings, and then keeps only the
                // groups whose display name equals the new name, ignoring case.
                OID[] similarGroupOIDs = this.FindGroups(name);
                // The property read is skipped entirely when the search found nothing.
                ObjectProperty[][] similarGroups = similarGroupOIDs.Length == 0 ? new ObjectProperty[0][] :
                    locker.Connection.GetObjectProperties(similarGroupOIDs,
                        PropertyTag.ToUserPropertyTag(new TPropertyTag[] { USchema.PropertyTags.DisplayName },
                            _UserConnection.UserOID));
                // For example, creating "Sales" when FindGroups returns "Presales" and "SALES"
                // throws because of "SALES". "Presales" alone would not block it.
                if (similarGroups.Any(g => g != null && g.Length > 0
                    && Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(g[0].PropertyTag, USchema.PropertyTags.DisplayName)
                    && string.Equals(g[0].Value.GetstrVal(), name, StringComparison.OrdinalIgnoreCase)))
                    throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(string.Format(ObjectDataManagment.Resource.GroupAlreadyExists, name));
                // The new object gets the group category and its display name. A description is
                // added only when it is not null, so an empty string is still written.
                properties.Add(UserPropertyBuilder.Create(ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID, USchema.PropertyTags.ObjectCategoryOID));
                properties.Add(UserPropertyBuilder.Create(name, USchema.PropertyTags.DisplayName));
                if (description != null)
                    properties.Add(UserPropertyBuilder.Create(description, USchema.PropertyTags.Description));

                // Creating the group as a GroupContainer child of the actors dictionary is what
                // makes it appear in Groups and FindGroups.
                _AccessManagerInternal.CreateObject(Objects.ActorsDictionaryOID,
                    PropertyTags.GroupContainer, newGroupOID, properties);
                // Refreshes the assistant's cached actor data, which CheckGroupExists and the
                // other existence checks read, so later calls find the new group.
                _Assistant.ActorsAssistant.Reload();
                // Объект был создан удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление о создании нового объекта
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupCreated GroupCreated = new DS.Events.GroupCreated();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupCreated.GroupInfo.AgentId = newGroupOID;
                    eventObj.Info.SetaGroupCreated(GroupCreated);                  
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObj);
                }
                // Commit is the last step, so an exception anywhere above leaves the transaction
                // uncommitted.
                locker.CommitTransaction();
            }
        }
        public OID Create(string name, string description)
        {
            OID newOID;
            // The new OID is generated from the _base member of the actors dictionary OID. All
            // checks then happen in CreateEx.
            newOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(Objects.ActorsDictionaryOID._base);
            CreateEx(newOID, name, description);
            return newOID;
        }
        public void ChangeInfo(OID groupOID, string name, string description)
        {
            // Either value may be null to leave that property unchanged, but not both.
            if (name == null && description == null)
                throw new ArgumentException(ObjectDataManagment.Resource.NameDescriptionAtOnceNull);
            // properties and tagsToGet are filled in the same order, so index i of the old values,
            // the write results and tagsToGet all refer to the same property.
            List<UserProperty> properties = new List<UserProperty>(2);
            List<UserPropertyTag> tagsToGet = new List<UserPropertyTag>(2);
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                if (!_UserManagment.IsUserInGroup(this._UserConnection.UserOID, Objects.AdministratorsGroupOID))
                    throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.AdministratorPermissionNeedForChangingGroup);
                if (name != null)
                {
                    properties.Add(UserPropertyBuilder.Create(name, USchema.PropertyTags.DisplayName));
                    tagsToGet.Add(new UserPropertyTag(USchema.PropertyTags.DisplayName));
                }
                if (description != null)
                {
                    properties.Add(UserPropertyBuilder.Create(description, USchema.PropertyTags.Description));
                    tagsToGet.Add(new UserPropertyTag(USchema.PropertyTags.Description));
                }
                // Old values are read before the write so the event can report what was replaced.
                // The group's existence is not checked here, and with createObjectIfNotExist set
                // to false the write does not create the object.
                ObjectProperty[][] oldProps = locker.Connection.GetObjectProperties(new OID[] { groupOID },
                    new UserPropertyTag[][] { tagsToGet.ToArray() });
                ObjectModificationResult[] modificationResults = locker.Connection.WriteObjectProperties(new OID[] { groupOID },
                    new UserProperty[][] { properties.ToArray() }, createObjectIfNotExist: false);
                // Объект был изменен удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents && modificationResults[0].ObjectResult == ObjectResult.NoError)
                {
                    // Уведомление об изменении объекта
                    List<ObjectProperty> notNullOldPropVals = new List<ObjectProperty>(2);
                    List<TPropertyTag> affectTagsProps = new List<TPropertyTag>(2);
                    // For example, name "Ops" with a null description gives one tag. If
                    // PropertyResults[0] is zero or more, the event lists DisplayName with the
                    // previous name; otherwise no event is sent.
                    for (int i = 0; i < modificationResults[0].PropertyResults.Length; i++)
                        if (modificationResults[0].PropertyResults[i] >= 0)
                        {
                            notNullOldPropVals.Add(oldProps[0][i]);
                            affectTagsProps.Add(tagsToGet[i].Tag);
                        }
                    // An event is sent only when at least one property write reported a
                    // non-negative result.
                    if (notNullOldPropVals.Count != 0)
                    {
                        DS.Events._Event eventObj = new DS.Events._Event();
                        DS.Events.GroupModified GroupModified = new DS.Events.GroupModified();
                        eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                        eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                        eventObj.AuthorSessionID = this._USID;
                        GroupModified.GroupInfo.AgentId = groupOID;
                        GroupModified.AffectedProperties = affectTagsProps.ToArray();
                        GroupModified.OldAffectedPropertyValues = notNullOldPropVals.ToArray();
                        eventObj.Info.SetaGroupModified(GroupModified);
                        // Отпарвляем извещение
                        _EventsQueueManager.Send(eventObj);
                    }
                }
                locker.CommitTransaction();
            }
        }
        public void Delete(OID groupOID)
        {
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                // DenyRemove and the built-in check run before the administrator and existence
                // checks.
                this._ValidateGroupDelete(groupOID);
                if (!_UserManagment.IsUserInGroup(this._UserConnection.UserOID, Objects.AdministratorsGroupOID))
                    throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.AdministratorPermissionNeedForGroupDeleting);
                this.CheckGroupExists(groupOID);
                OID[] oldActorOIDs = null;
                // Direct members and parent groups are captured before the references are removed
                // and the cache is reloaded, because both lists are needed afterwards.
                oldActorOIDs = _Assistant.ActorsAssistant.GetGroupActors(groupOID);
                OID[] oldParents = _Assistant.ActorsAssistant.GetParentGroupsForGroupOriginal(groupOID);
                if (oldParents != null && oldParents.Length != 0)
                {
                    // For example, a group g with parents p1 and p2 gives referencedOIDs [[g],
                    // [g]], so g is dropped from the GroupContainer list of each parent.
                    OID[][] referencedOIDs = new OID[oldParents.Length][];
                    for (int i = 0; i < referencedOIDs.Length; ++i)
                        referencedOIDs[i] = new OID[] { groupOID };
                    _AccessManagerInternal.RemoveObjectReferences(oldParents, new TPropertyTag[] { PropertyTags.GroupContainer }, referencedOIDs, true);
                }
                _Assistant.ActorsAssistant.Reload();
                // ACLs for the former members are recalculated with a null second argument, after
                // the cache reload and before the group object itself is deleted.
                _AccessManagerInternal.ReCalculateObjectACLForActors(oldActorOIDs, null);

                _AccessManagerInternal.DeleteObjects(new OID[] { groupOID });
                // Группа была удалена удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление об удалении группы
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupRemoved GroupRemoved = new DS.Events.GroupRemoved();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupRemoved.GroupInfo.AgentId = groupOID;
                    eventObj.Info.SetaGroupRemoved(GroupRemoved);
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObj);
                }
                locker.CommitTransaction();
            }
        }
        #endregion
        #region Manage user member
        private void _CheckCanChangeGroupMembership()
        {
            // Shared by all four membership methods. Each of them calls it after taking the write
            // lock.
            if (!_UserManagment.IsUserInGroup(this._UserConnection.UserOID, Objects.AdministratorsGroupOID))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.AdministratorPermissionNeedForChangeStaffGroup);
        }

        public bool[] AddUsers(OID groupOID, params OID[] userOIDs)
        {
            if (userOIDs == null)
                throw new ArgumentNullException("userOIDs");
            if (userOIDs.Length == 0)
                throw new ArgumentException("userOIDs.Length == 0", "userOIDs");
            // The actors dictionary cannot receive users. This check runs before the lock is
            // taken.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, Objects.ActorsDictionaryOID))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.UnavailableAddingUserToGroupAll);
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                this._CheckCanChangeGroupMembership();
                this.CheckGroupExists(groupOID);
                bool[] performResults = new bool[userOIDs.Length];
                List<OID> addedUserOIDs = new List<OID>();
                // Snapshot of the current direct members, keyed by OID.
                Dictionary<OID, object> existingUsers = _Assistant.ActorsAssistant.GetGroupUsersOriginal(groupOID);
                if (existingUsers != null && existingUsers.Count > 0)
                {
                    for (int i = 0; i < userOIDs.Length; ++i)
                    {
                        OID oid = userOIDs[i];
                        // A user is added only when it is not yet a member and exists in the
                        // cache. Otherwise its slot stays false.
                        if (!existingUsers.ContainsKey(oid) && _Assistant.ActorsAssistant.UserExists(oid))
                        {
                            addedUserOIDs.Add(oid);
                            performResults[i] = true;
                        }
                    }
                }
                else
                {
                    // Все юзера существующие из входящего списка, ибо ничего раньше нету в группе
                    for (int i = 0; i < userOIDs.Length; ++i)
                        if (_Assistant.ActorsAssistant.UserExists(userOIDs[i]))
                        {
                            performResults[i] = true;
                            addedUserOIDs.Add(userOIDs[i]);
                        }
                }
                // Returns without writing or committing when no user qualified.
                if (addedUserOIDs.Count <= 0)
                    return performResults;
                OID[] uoids = addedUserOIDs.ToArray();
                // The arrays nest by target object, then by tag, then by OID list: here one group,
                // one tag and one list.
                locker.Connection.AddObjectReferences(new OID[] { groupOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.UserContainer } },
                    new OID[][][] { new OID[][] { uoids } });
                _Assistant.ActorsAssistant.Reload();
                // ACL recalculation receives the whole input list, paired with the target group.
                _AccessManagerInternal.ReCalculateObjectACLForActors(userOIDs, new OID[] { groupOID });
                // Объекты были созданы удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление о добавлении пользователей в группу
                    List<DS.Events._Event> eventObjs = new List<DS.Events._Event>(uoids.Length);
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupChildUserAdded GroupChildUserAdded = new DS.Events.GroupChildUserAdded();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupChildUserAdded.ParentGroupInfo.AgentId = groupOID;
                    foreach (OID oid in uoids)
                    {
                        GroupChildUserAdded.ChildUserInfo.AgentId = oid;
                        eventObj.Info.SetaGroupChildUserAdded(GroupChildUserAdded);
                        eventObjs.Add(eventObj);
                    }
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObjs);
                }
                locker.CommitTransaction();
                // Each slot of the returned array tells whether the user at that input position
                // was added.
                return performResults;
            }
        }
        public bool[] RemoveUsers(OID groupOID, params OID[] userOIDs)
        {
            if (userOIDs == null)
                throw new ArgumentNullException("userOIDs");
            if (userOIDs.Length == 0)
                throw new ArgumentException("userOIDs");
            // Removal from the actors dictionary is refused before the lock. Rights and existence
            // are checked inside it.
            _ValidateRemoveFromGroup(groupOID);
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                this._CheckCanChangeGroupMembership();
                this.CheckGroupExists(groupOID);
                bool[] performResults = new bool[userOIDs.Length];
                List<OID> removedUserOIDs = new List<OID>();
                Dictionary<OID, object> existingUsers = _Assistant.ActorsAssistant.GetGroupUsersOriginal(groupOID);
                // A group with no members has nothing to remove, so every result is false and
                // nothing is written.
                if (existingUsers == null || existingUsers.Count == 0)
                    return performResults;
                for (int i = 0; i < userOIDs.Length; ++i)
                {
                    OID oid = userOIDs[i];
                    // A user is removed only when it is currently a member and still exists in the
                    // cache.
                    if (existingUsers.ContainsKey(oid) && _Assistant.ActorsAssistant.UserExists(oid))
                    {
                        removedUserOIDs.Add(oid);
                        performResults[i] = true;
                    }
                }
                if (removedUserOIDs.Count <= 0)
                    return performResults;
                OID[] uoids = removedUserOIDs.ToArray();
                // References are removed through the internal access manager here, whereas
                // AddUsers adds them through the connection.
                _AccessManagerInternal.RemoveObjectReferences(new OID[] { groupOID },
                    new TPropertyTag[] { PropertyTags.UserContainer },
                    new OID[][] { uoids }, true);
                _Assistant.ActorsAssistant.Reload();
                _AccessManagerInternal.ReCalculateObjectACLForActors(userOIDs, new OID[] { groupOID });
                // Объекты были удалены удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление об изменении объекта
                    List<DS.Events._Event> eventObjs = new List<DS.Events._Event>();
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupChildUserRemoved GroupChildUserRemoved = new DS.Events.GroupChildUserRemoved();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupChildUserRemoved.ParentGroupInfo.AgentId = groupOID;
                    foreach (OID oid in uoids)
                    {
                        GroupChildUserRemoved.ChildUserInfo.AgentId = oid;
                        eventObj.Info.SetaGroupChildUserRemoved(GroupChildUserRemoved);
                        eventObjs.Add(eventObj);
                    }
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObjs);
                }
                locker.CommitTransaction();
                return performResults;
            }
        }
        #endregion
        #region Manage groups member
        public bool[] AddGroups(OID groupOID, params OID[] groupOIDs)
        {
            if (groupOIDs == null)
                throw new ArgumentNullException("groupOIDs");
            if (groupOIDs.Length == 0)
                throw new ArgumentException("groupOIDs");
            // The actors dictionary cannot receive subgroups. This check runs before the lock is
            // taken.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, Objects.ActorsDictionaryOID))
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(ObjectDataManagment.Resource.UnavailableAddingGroupToGroupAll);
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                this._CheckCanChangeGroupMembership();
                this.CheckGroupExists(groupOID);
                bool[] performResults = new bool[groupOIDs.Length];
                List<OID> filtredOIDs = new List<OID>();
                OID[] realGroups = this.GetGroups(groupOID);
                // When the group already has subgroups, candidates are filtered against them; in
                // both cases they must exist in the cache as groups.
                if (realGroups != null && realGroups.Length != 0)
                {
                    for (int i = 0; i < groupOIDs.Length; ++i)
                    {
                        // Listing the target group among the candidates throws at once, before any
                        // write, even if earlier candidates were accepted.
                        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, groupOIDs[i]))
                            _ThrowGroupCannotAppendToItSelf();
                        // A candidate is accepted when it is not already a direct subgroup, is not
                        // the actors dictionary, and is known to the cache as a group.
                        if (Array.IndexOf(realGroups, groupOIDs[i]) < 0 && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID) && _Assistant.ActorsAssistant.GroupExists(groupOIDs[i]))
                        {
                            filtredOIDs.Add(groupOIDs[i]);
                            performResults[i] = true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < groupOIDs.Length; ++i)
                    {
                        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOID, groupOIDs[i]))
                            _ThrowGroupCannotAppendToItSelf();
                        // With no existing subgroups, only the actors-dictionary and existence
                        // checks apply.
                        if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(groupOIDs[i], Objects.ActorsDictionaryOID) && _Assistant.ActorsAssistant.GroupExists(groupOIDs[i]))
                        {
                            filtredOIDs.Add(groupOIDs[i]);
                            performResults[i] = true;
                        }
                    }
                }
                if (filtredOIDs.Count <= 0)
                    return performResults;
                OID[] uoids = filtredOIDs.ToArray();
                locker.Connection.AddObjectReferences(new OID[] { groupOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.GroupContainer } },
                    new OID[][][] { new OID[][] { uoids } });
                _Assistant.ActorsAssistant.Reload();
                // ACLs are recalculated only for the groups that were actually added.
                _AccessManagerInternal.ReCalculateObjectACLForActors(uoids, new OID[] { groupOID });
                // Объекты были создан удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление о добавлении групп в группу
                    List<DS.Events._Event> eventObjs = new List<DS.Events._Event>();
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupChildGroupAdded GroupChildGroupAdded = new DS.Events.GroupChildGroupAdded();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupChildGroupAdded.ParentGroupInfo.AgentId = groupOID;
                    foreach (OID oid in uoids)
                    {
                        GroupChildGroupAdded.ChildGroupInfo.AgentId = oid;
                        eventObj.Info.SetaGroupChildGroupAdded(GroupChildGroupAdded);
                        eventObjs.Add(eventObj);
                    }
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObjs);
                }
                locker.CommitTransaction();
                return performResults;
            }
        }

        private void _ThrowGroupCannotAppendToItSelf()
        {
            // Raises ApplicationException rather than JalmeZoException, unlike the other checks in
            // this class.
            throw new ApplicationException(ObjectDataManagment.Resource.AddingGroupItself);
        }
        public bool[] RemoveGroups(OID groupOID, params OID[] groupOIDs)
        {
            if (groupOIDs == null)
                throw new ArgumentNullException("groupOIDs");
            if (groupOIDs.Length == 0)
                throw new ArgumentException("groupOIDs.Length == 0", "groupOIDs");
            _ValidateRemoveFromGroup(groupOID);
            using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
            {
                this._CheckCanChangeGroupMembership();
                this.CheckGroupExists(groupOID);
                bool[] performResults = new bool[groupOIDs.Length];
                List<OID> removedGroupsOIDs = new List<OID>();
                OID[] realGroups = this.GetGroups(groupOID);
                // No subgroups means nothing to remove: every result is false and nothing is
                // written.
                if (realGroups == null || realGroups.Length == 0)
                    return performResults;
                for (int i = 0; i < groupOIDs.Length; ++i)
                    if (Array.IndexOf(realGroups, groupOIDs[i]) >= 0 && _Assistant.ActorsAssistant.GroupExists(groupOIDs[i]))
                    {
                        removedGroupsOIDs.Add(groupOIDs[i]);
                        performResults[i] = true;
                    }
                if (removedGroupsOIDs.Count <= 0)
                    return performResults;
                OID[] uoids = removedGroupsOIDs.ToArray();
                _AccessManagerInternal.RemoveObjectReferences(new OID[] { groupOID },
                    new TPropertyTag[] { PropertyTags.GroupContainer },
                    new OID[][] { uoids }
                    , true);
                _Assistant.ActorsAssistant.Reload();
                // Recalculation covers only the removed groups, paired with their former parent.
                _AccessManagerInternal.ReCalculateObjectACLForActors(uoids, new OID[] { groupOID });
                // Объекты были удалены удачно, проверяем надо ли генерировать события
                if (Events.Manager.NeedGenerateEvents(this._EventsManager) && _EventsQueueManager.NeedGenerateEvents)
                {
                    // Уведомление об изменении объекта
                    List<DS.Events._Event> eventObjs = new List<DS.Events._Event>();
                    DS.Events._Event eventObj = new DS.Events._Event();
                    DS.Events.GroupChildGroupRemoved GroupChildGroupRemoved = new DS.Events.GroupChildGroupRemoved();
                    eventObj.AuthorInfo.AgentId = this._RoleManager.ActAsUserOID;
                    eventObj.ActingAuthorInfo.AgentId = this._RoleManager.ActingUserOID;
                    eventObj.AuthorSessionID = this._USID;
                    GroupChildGroupRemoved.ParentGroupInfo.AgentId = groupOID;
                    foreach (OID oid in uoids)
                    {
                        GroupChildGroupRemoved.ChildGroupInfo.AgentId = oid;
                        eventObj.Info.SetaGroupChildGroupRemoved(GroupChildGroupRemoved);
                        eventObjs.Add(eventObj);
                    }
                    // Отпарвляем извещение
                    _EventsQueueManager.Send(eventObjs);
                }
                locker.CommitTransaction();
                return performResults;
            }
        }
        #endregion
        #endregion
    }
}
