using System;
using System.Collections.Generic;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Templates = Dravodor.TemplateLibrary;
using AccessControlApi = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using ServerEvents = Dravodor.JalmeZo.ApplicationServer.Events;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
	{
	#region internal class Group: ActorBase, GroupManagment

	/// <summary>
	/// Реализация инетрфейса работы с группами GroupManagment.
	/// </summary>
	/// <remarks>
	/// Класс потокобезопасен.
	/// </remarks>
	internal class Group: ActorBase, AccessControlApi.IGroupManagment
		{
		#region public Group(DatabaseProviderGlue.UserSession session, Manager manager)

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		/// <param name="session">
		/// Сессия пользователя DocFlow системы.
		/// </param>
		/// <param name="manager">
		/// Менеджер хранилища.
		/// </param>
		public
		Group(
		DatabaseProviderGlue.UserConnection session,
		Manager manager
		): base(session, manager)
			{
			} // Group(DatabaseProviderGlue.UserSession session, Manager manager)

		#endregion // public Group(DatabaseProviderGlue.UserSession session, Manager manager)



		#region public DS.OID[] FindGroups(string name)


		public
		DS.OID[]
		FindGroups(
		string name
		)
			{
			if(name == null)
				throw new ArgumentNullException("name");

			DS.PropertyRestriction restGroupName;
			DS.TableRestriction restrictions;
			DS.OID[] groupsOIDs;

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
				{
				restGroupName = new DS.PropertyRestriction();
				restGroupName.PropertyTag = ObjectDataManagment.Schema.PropertyTags.DisplayName;
				// The match on DisplayName ignores letter case. It is used by CreateEx to reject
				// duplicate names.
				restGroupName.Parameters.SetStringFuzzyLevel(DS.FuzzyLevel.flCaseInsensitive, Converters.PropertyTag.TypeRemoveFlags(restGroupName.PropertyTag.Type));
				restGroupName.PropertyValue = Converters.Properties.ObjectPropertyBuilder.Create(name, restGroupName.PropertyTag);
				restrictions = new DS.TableRestriction();
				restrictions.RestrictionType = DS.resProperty.ConstVal;
				restrictions.Restriction = new object[]{restGroupName};

				// Only groups that are direct GroupContainer children of ActorsDictionaryOID are
				// searched.
				groupsOIDs = lck.Connection.GetChildObjects(
					new DS.OID[]{AccessControlApi.Schema.Objects.ActorsDictionaryOID},
					new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer},
					restrictions,
					new DS.SortOrderSet()
					);
				} // using

			return groupsOIDs;
			} // FindGroups


		#endregion // FindGroups


		#region public void CheckGroupExists(DS.OID groupOID)


		/// <summary>
		/// Applied before any locker is taken, so removing members from ActorsDictionaryOID is
		/// rejected without touching the database.
		/// </summary>
		private
		void
		_ValidateRemoveFromGroup(DS.OID groupOID)
			{
			// Нельзя удалить пользователя из группы _Everybody.
			if(Converters.OID.Equals(groupOID, AccessControlApi.Schema.Objects.ActorsDictionaryOID))
				throw new JalmeZoException(Resource.UnavailableRemoveGroupAll);
			} // _ValidateRemoveFromGroup


		private
		void
		_ValidateGroupDelete(DS.OID groupOID)
			{
			#region DenyRemove


			// The first returned property is taken as the DenyRemove result for the single
			// requested tag.
			var denyRemove = _Manager.UserSession.ObjectDataManager.GetProperties(
				groupOID,
				new DS.TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.PropertyTags.DenyRemove}
				)[0];

			// The property is acted on only when the returned tag matches DenyRemove, so a group
			// whose first returned property carries another tag passes this check. When the value
			// is true, deletion is refused.
			if(Converters.PropertyTag.Equals(
				denyRemove.PropertyTag,
				ObjectDataManagment.SchemaManagement.Schema.PropertyTags.DenyRemove
				))
				{
				var doesAllowedRemove = denyRemove.Value.GetbVal();
				if(doesAllowedRemove)
					throw new JalmeZoException(
						Resource.DenyRemove,
						_Manager.UserSession.ObjectDataManager.GetObjectDisplayName(groupOID) // name
						);
				} // if

			#endregion DenyRemove


			// Нельзя удалить встроенную группу Administrators
			//  и группу содержащую всех пользователей _Everybody
			if(
			Converters.OID.Equals(groupOID, AccessControlApi.Schema.Objects.AdministratorsGroupOID)
				||
			Converters.OID.Equals(groupOID, AccessControlApi.Schema.Objects.ActorsDictionaryOID)
			)
				throw new JalmeZoException(Resource.UnavailabledRemoveBuilInGroup);
			} // _ValidateGroupDelete


		/// <summary>
		/// Проверка существования группы.
		/// </summary>
		/// <param name="groupOID">
		/// OID проверяемой группы.
		/// </param>
		/// <remarks>
		///	Генерирует исключение ObjectNotExists если группа <paramref name="groupOID"/> не существует.
		/// </remarks>
		public
		void
		CheckGroupExists(DS.OID groupOID)
			{
			bool lockTaken = false;
			try
				{
				// Because Enter takes lockTaken by reference, Exit runs only when the monitor was
				// actually acquired. An exception thrown by Enter itself therefore never releases
				// a lock this thread does not hold.
				System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
				// Existence is judged from the cached group dictionary, not from the database.
				if(!_Manager.ActorsAssistant.Groups.ContainsKey(groupOID))
					throw new ObjectNotExists(Resource.GroupWithIDNotExists);
				}
			finally
				{
				if(lockTaken)
					System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
				} // try-finally
			} // CheckGroupExists


		#endregion // CheckGroupExists


		#region public DS.OID[] GetUsers(DS.OID groupOID)

		/// <summary>
		/// Returns direct users first, then direct groups. Each part is sorted on its own and read
		/// under its own shared locker.
		/// </summary>
		public
		DS.OID[]
		GetActors(DS.OID groupOID)
			{
			List<DS.OID> oids = new List<DS.OID>();
			oids.AddRange(GetUsers(groupOID));
			oids.AddRange(GetGroups(groupOID));
			return oids.ToArray();
			} // GetActors


		/// <summary>
		/// Buckets the OIDs by _Manager.WhatIs while keeping the input order inside each bucket. A
		/// repeated OID is kept once per occurrence, and an empty input gives an empty result.
		/// </summary>
		private
		GroupUserIdentitySet[]
		SplitAtGroupUserIdentitySets(DS.OID[] oids)
			{
			Dictionary<AccessControlApi.ActorIdentity, GroupUserIdentitySet> classsifiedActors;
			// Capacity 4 reflects the small number of actor kinds WhatIs can return.
			classsifiedActors = new Dictionary<AccessControlApi.ActorIdentity, GroupUserIdentitySet>(4);
			for(var index = 0; index < oids.Length; index++)
				{
				var oid = oids[index];
				var actorType = _Manager.WhatIs(oid);

				GroupUserIdentitySet actors;
				if(!classsifiedActors.TryGetValue(actorType, out actors))
					classsifiedActors.Add(actorType, actors = new GroupUserIdentitySet(actorType));

				actors.OIDs.Add(oid);
				actors.Indeces.Add(index);
				} // for

			return Templates.Sets.GetValueArray(classsifiedActors);
			} // SplitAtGroupUserIdentitySets


		/// <summary>
		/// Runs one batch action per actor kind and writes each returned flag back at the caller's
		/// original position. Input [u1, g1, u2] gives a user set with OIDs [u1, u2] and Indeces
		/// [0, 2], and a group set with [g1] and [1]. If the user action returns [true, false],
		/// then ok[0] = true and ok[2] = false. Positions whose OID is neither a user nor a group
		/// are never touched and stay false.
		/// </summary>
		private
		bool[]
		DoActionOnGroupUserIdentitySets(
			DS.OID[] usersAndGroupsOIDs,
			GroupUserIdentitySet.Action actionForUsers,
			GroupUserIdentitySet.Action actionForGroups
			)
			{
			var ok = new bool[usersAndGroupsOIDs.Length];
			var sets = SplitAtGroupUserIdentitySets(usersAndGroupsOIDs);
			foreach(var set in sets)
				{
				bool[] addOks;
				switch(set.ActorIdentity)
					{
					case AccessControlApi.ActorIdentity.Group:
						addOks = actionForGroups(set.OIDs.ToArray());
						break;

					case AccessControlApi.ActorIdentity.User:
						addOks = actionForUsers(set.OIDs.ToArray());
						break;

					default:
						addOks = null;
						break;
					} // switch
				
				if(addOks != null)
					{
					// Each action must return one flag per OID it was given, in the same order,
					// because addOkIndex is used directly to index set.Indeces.
					for(int addOkIndex = 0; addOkIndex < addOks.Length; addOkIndex++)
						ok[set.Indeces[addOkIndex]] = addOks[addOkIndex];
					}
				} // foreach

			return ok;
			} // DoActionOnGroupUserIdentitySets


		/// <summary>
		/// Users and groups go through separate AddUsers and AddGroups calls, and each opens its
		/// own exclusive transaction locker. One kind can therefore already be committed when the
		/// call for the other kind throws.
		/// </summary>
		public
		bool[]
		AddActors(DS.OID groupOID, params DS.OID[] usersAndGroupsOIDs)
			{
			return DoActionOnGroupUserIdentitySets(
				usersAndGroupsOIDs,
				(usersOIDs) => AddUsers(groupOID, usersOIDs),
				(groupsOIDs) => AddGroups(groupOID, groupsOIDs)
				);
			} // AddActors


		public
		void
		RemoveActor(DS.OID groupOID, DS.OID actorOID)
			{
			// Only the single flag is looked at. False, for an actor not in the group or of an
			// unknown kind, becomes an exception.
			if(!RemoveActors(groupOID, actorOID)[0])
				throw new ApplicationException(string.Format(Resource.UnavailableRemoveActorInGroup, Converters.OID.ToString(actorOID), Converters.OID.ToString(groupOID)));
			} // RemoveActor


		public
		bool[]
		RemoveActors(DS.OID groupOID, params DS.OID[] usersAndGroupsOIDs)
			{
			return DoActionOnGroupUserIdentitySets(
				usersAndGroupsOIDs,
				(usersOIDs) => RemoveUsers(groupOID, usersOIDs),
				(groupsOIDs) => RemoveGroups(groupOID, groupsOIDs)
				);
			} // RemoveActors


		#endregion // GetUsers(DS.OID groupOID)


		#region public DS.OID[] Groups

		/// <summary>
		/// Список групп в системе.
		/// </summary>
		/// <value>
		/// OID-ы групп в системе.
		/// Сформированный список уникален (в нем не содержится повторяющихся элементов),
		/// содержит только существующие группы, в т. ч. содержит встроенную группу "Administrators".
		/// </value>
		public
		DS.OID[]
		Groups
			{
			get
				{
				DS.OID[] groupOIDs;
				DS.SortOrderSet sortOrder = new DS.SortOrderSet();

				using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
					{
					sortOrder.SortOrders = new DS.SortOrder[1];
					sortOrder.SortOrders[0].Order = DS.SortOrderType.soAscending;
					// The list is sorted ascending by the UserLogin tag.
					sortOrder.SortOrders[0].SortProperty.SetPropertyTag(AccessControlApi.Schema.PropertyTags.UserLogin);

					groupOIDs = lck.Connection.GetChildObjects(
						new DS.OID[]{AccessControlApi.Schema.Objects.ActorsDictionaryOID},
						new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer},
						new DS.TableRestriction(),
						sortOrder
						);
					} // using
				
				return groupOIDs;
				} // get
			} // Groups

		#endregion // Groups


		public
		AccessControlApi.GroupInfo[]
		GroupInfos
			{
			get
				{
				// The outer shared locker spans both listing the groups and reading their
				// properties.
				using(var tlck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
					return GetGroupInfos(Groups);
				} // get
			} // GroupInfos


		public
		string[]
		GroupNames
			{
			get
				{
				using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
					{
					var properties = lck.Connection.GetObjectProperties(
						Groups,
						Converters.PropertyTag.ToUserPropertyTag(
							new DS.TPropertyTag[]{ObjectDataManagment.Schema.PropertyTags.DisplayName},
							Session.UserOID
							)
						);

					// Names are positional to Groups. An entry stays null when the object has no
					// properties or its first property is not DisplayName.
					var names = new string[properties.Length];
					for(var i = 0; i < properties.Length; i++)
						{
						if((properties[i] != null)
						&& (Converters.PropertyTag.Equals(properties[i][0].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
						)
							names[i] = properties[i][0].Value.GetstrVal();
						} // for

					return names;
					} // using
				} // get
			} // GroupNames


		public
		AccessControlApi.GroupInfo[]
		GetGroupInfos(params DS.OID[] groupOIDs)
			{
			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
				{
				List<DS.TPropertyTag> propTags;
				propTags = new List<DS.TPropertyTag>();
				propTags.Add(ObjectDataManagment.Schema.PropertyTags.DisplayName);
				propTags.Add(ObjectDataManagment.Schema.PropertyTags.Description);

				// Only an explicit null lists all groups. Calling with no arguments passes an
				// empty params array and returns an empty result.
				if(groupOIDs == null)
					groupOIDs = Groups;
				var properties =
				lck.Connection.GetObjectProperties(
					groupOIDs,
					Converters.PropertyTag.ToUserPropertyTag(
						propTags.ToArray(),
						Session.UserOID
						)
					);

				// The result is positional to groupOIDs. An entry stays null when the object
				// returned no properties. GroupOID is set only when the first property is
				// DisplayName.
				var groups = new AccessControlApi.GroupInfo[groupOIDs.Length];
				for(int i = 0; i < properties.Length; i++)
					{
					if(properties[i] != null)
						{
						groups[i] = new AccessControlApi.GroupInfo();

						if(Converters.PropertyTag.Equals(properties[i][0].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
							{
							groups[i].GroupOID = groupOIDs[i];
							groups[i].Name = properties[i][0].Value.GetstrVal();
							} // if

						// Each returned row is expected to hold two entries in the requested
						// order: DisplayName, then Description.
						if(Converters.PropertyTag.Equals(properties[i][1].PropertyTag, ObjectDataManagment.Schema.PropertyTags.Description))
							groups[i].Description = properties[i][1].Value.GetstrVal();
						} // if
					} // for

				return groups;
				} // using
			} // GetGroupInfos


		#region public DS.OID[] GetUsers(DS.OID groupOID)

		/// <summary>
		/// Получение списка пользователей в группы.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы в которой получается список содержащихся в ней пользователей.
		/// </param>
		/// <returns>
		/// Список пользователей в группе.
		/// </returns>
		/// <remarks>
		/// Если указанна группа не содержит пользователей, возвращается пустой массив.
		/// Если указанная группа не существует, также возвращается пустой массив.
		/// </remarks>
		public
		DS.OID[]
		GetUsers(DS.OID groupOID)
			{
			DS.OID[] userOIDs;
			DS.SortOrderSet sortOrder = new DS.SortOrderSet();

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
				{
				sortOrder.SortOrders = new DS.SortOrder[1];
				sortOrder.SortOrders[0].Order = DS.SortOrderType.soAscending;
				sortOrder.SortOrders[0].SortProperty.SetPropertyTag(AccessControlApi.Schema.PropertyTags.UserLogin);

				// Only direct UserContainer children are returned, sorted ascending by UserLogin.
				userOIDs = lck.Connection.GetChildObjects(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.UserContainer},
					new DS.TableRestriction(),
					sortOrder
					);
				} // using
			
			return userOIDs;
			} // GetUsers

		#endregion // public DS.OID[] GetUsers(DS.OID groupOID)


		public
		DS.OID[]
		GetAllUsers(DS.OID groupOID)
			{
			bool lockTaken = false;
			try
				{
				System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
				Dictionary<DS.OID, object> allGroupUsers;
				// This reads the GroupsToUsers cache map rather than the per-tag
				// GroupsToUsersOriginal map. A group missing from it yields an empty array, and
				// the order follows the dictionary keys.
				if(!_Manager.ActorsAssistant.GroupsToUsers.TryGetValue(groupOID, out allGroupUsers))
					return new DS.OID[0];

				return Templates.Sets.GetKeyArray(allGroupUsers);
				}
			finally
				{
				if(lockTaken)
					System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
				} // try-finally

			} // GetAllUsers


		/// <summary>
		/// Получение списка вложенных групп.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы, для которой определяются все ее подгруппы.
		/// </param>
		/// <returns>
		/// OID-ы всех вложенных групп.
		/// </returns>
		/// <remarks>
		/// Данный метод не показывает все группы в которых находится группа groupOID,
		///  только те группы, которые находятся в группе groupOID.
		/// 
		/// Поиск происходит во всех иерархиях, т. е. будут определены не только те группы,
		///  которые содержит группа groupOID напрямую, но и те группы, которые содержат группы,
		///  находящиеся в группе groupOID и т. д.
		/// </remarks>
		public
		DS.OID[]
		GetAllGroup(DS.OID groupOID)
			{
			bool lockTaken = false;
			try
				{
				System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
				Dictionary<DS.OID, object> allGroups;
				// A group missing from SubGroupsToGroups yields an empty array, not an exception.
				if(!_Manager.ActorsAssistant.SubGroupsToGroups.TryGetValue(groupOID, out allGroups))
					return new DS.OID[0];

				return Templates.Sets.GetKeyArray(allGroups);
				}
			finally
				{
				if(lockTaken)
					System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
				} // try-finally

			} // GetAllGroup


		#region public DS.OID[] GetGroups(DS.OID groupOID)
			
		/// <summary>
		/// Получение списка групп.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы, для которой определяются, содержащиеся в ней подгруппы.
		/// </param>
		/// <returns>
		/// Список групп, содержащихся в группе.
		/// </returns>
		/// <remarks>
		/// Если указанна группа не содержит дочерних групп, метод возвращает пустой массив группы.
		/// Если указанная группа не существует, также возвращается пустой массив.
		/// </remarks>
		public
		DS.OID[]
		GetGroups(DS.OID groupOID)
			{
			DS.OID[] groupOIDs;
			DS.SortOrderSet sortOrder = new DS.SortOrderSet();

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Read))
				{
				sortOrder.SortOrders = new DS.SortOrder[1];
				sortOrder.SortOrders[0].Order = DS.SortOrderType.soAscending;
				// Only direct GroupContainer children are returned, sorted ascending by
				// DisplayName.
				sortOrder.SortOrders[0].SortProperty.SetPropertyTag(ObjectDataManagment.Schema.PropertyTags.DisplayName);

				groupOIDs = lck.Connection.GetChildObjects(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer},
					new DS.TableRestriction(),
					sortOrder
					);
				} // using
			
			return groupOIDs;
			} // GetGroups

		#endregion // public DS.OID[] GetGroups(DS.OID groupOID)


		#region public DS.OID Create(string name, string descriotion)

		public
		void
		CreateEx(
		DS.OID newGroupOID,
		string name,
		string description
		)
			{
			if(name == null)
				throw new ArgumentNullException("name");

			// --=== Только для пользователя, имеющего
			// --===  права в группе "Administrators",
			// --=== разрешено создавать новую группу.

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				// Проверка наличия прав у пользователя на создание новой группы
				// только пользователям в группе "Administarators" разрешается
				// создавать новые группы.
				if(!_Manager.UserManager.IsUserInGroup(Session.UserOID, AccessControlApi.Schema.Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.AdministratorPermissionNeedForGroupCreation);

				// FindGroups matches DisplayName case-insensitively, so a name that differs from
				// an existing group only in letter case is rejected too.
				DS.OID[] group = FindGroups(name);
				if(group.Length >= 1)
					throw new JalmeZoException(string.Format(
						Resource.GroupAlreadyExists,
						name
						));

				// The category property marks the new object as a group. Description is written
				// only when it is not null.
				var properties = new List<ObjectDataManagment.UserProperty>();
				properties.Add(Converters.Properties.UserPropertyBuilder.Create(
					AccessControlApi.Schema.Categories.CategoryGroupOID,
					ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID
					));
				properties.Add(Converters.Properties.UserPropertyBuilder.Create(
					name,
					ObjectDataManagment.Schema.PropertyTags.DisplayName
					));
				if(description != null)
					properties.Add(Converters.Properties.UserPropertyBuilder.Create(
						description,
						ObjectDataManagment.Schema.PropertyTags.Description
						));
				_Manager.CreateObject(AccessControlApi.Schema.Objects.ActorsDictionaryOID, AccessControlApi.Schema.PropertyTags.GroupContainer, newGroupOID, properties);

				// Создание в кэшированных данных информации о созданной группе.
				_Manager.ApportionGroupsToUsers(Session);

				// An event is built only when the events manager and the queue manager both ask
				// for events.
				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupCreated();
					eventInfo.GroupInfo.AgentId = newGroupOID;

					_event.Info.SetaGroupCreated(eventInfo);
					_EventsQueueManager.Send(_event);
					} // if

				lck.CommitTransaction();
				} // using
			} // Create


		/// <summary>
		/// The OID is generated on the actors dictionary base and returned only after CreateEx has
		/// committed. If CreateEx throws, the caller gets the exception instead.
		/// </summary>
		public
		DS.OID
		Create(
		string name,
		string description
		)
			{
			// Проверка используемости OID идентификаторов будет проводится при записи
			//  свойств и объекта в базу, так что нет необходимости проверять генерируемый
			//  объект.
			var newGroupOID = Converters.OID.NewOID(AccessControlApi.Schema.Objects.ActorsDictionaryOID._base);
			CreateEx(newGroupOID, name, description);
			return newGroupOID;
			} // Create

		#endregion // public DS.OID Create(string name, string descriotion)


		public
		void
		ChangeInfo(
		DS.OID groupOID,
		string name,
		string description)
			{
			// At least one of name and description must be given. A null argument leaves that
			// property untouched.
			if(
				(name == null)
					&&
				(description == null)
			)
				throw new ArgumentException(Resource.NameDescriptionAtOnceNull);

			// --=== Только для пользователя, имеющего
			// --===  права в группе "Administrators",
			// --=== разрешено изменять группу.

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				if(!_Manager.UserManager.IsUserInGroup(Session.UserOID, AccessControlApi.Schema.Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.AdministratorPermissionNeedForChangingGroup);

				List<UserProperty> properties;

				properties = new List<ObjectDataManagment.UserProperty>(2);
				List<ObjectDataManagment.UserPropertyTag> oldPropertiesTags;
				oldPropertiesTags = new List<ObjectDataManagment.UserPropertyTag>(2);


				if(name != null)
					{
					properties.Add(Converters.Properties.UserPropertyBuilder.Create(
						name,
						ObjectDataManagment.Schema.PropertyTags.DisplayName
						));

					oldPropertiesTags.Add(new ObjectDataManagment.UserPropertyTag(
						ObjectDataManagment.Schema.PropertyTags.DisplayName
						));
					}; // if

				if(description != null)
					{
					properties.Add(Converters.Properties.UserPropertyBuilder.Create(
						description,
						ObjectDataManagment.Schema.PropertyTags.Description
						));

					oldPropertiesTags.Add(new ObjectDataManagment.UserPropertyTag(
						ObjectDataManagment.Schema.PropertyTags.Description
						));
					} // if

				var oldValues = lck.Connection.GetObjectProperties(
					new DS.OID[]{groupOID},
					new ObjectDataManagment.UserPropertyTag[][]{oldPropertiesTags.ToArray()}
					);

				var writeResult = lck.Connection.WriteObjectProperties(
					new DS.OID[]{groupOID},
					new ObjectDataManagment.UserProperty[][]{properties.ToArray()},
					false
					);
				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					&& (writeResult[0].ObjectResult == DS.ObjectResult.orSucceeded)
					)
					{
					var changedOld = new List<DS.ObjectProperty>(2);
					var changedPropertyTags = new List<DS.TPropertyTag>(2);

					// PropertyResults, oldValues[0] and oldPropertiesTags are indexed in step
					// because the requested tags were built in the same order as the written
					// properties. If only a description is given, index 0 is Description in all
					// three.
					for(int index = 0; index < writeResult[0].PropertyResults.Length; index++)
						{
						// Any result at or above prSucceeded counts as a change, so this relies on
						// the ordering of the PropertyResult values.
						if(writeResult[0].PropertyResults[index] >= DS.PropertyResult.prSucceeded)
							{
							changedOld.Add(oldValues[0][index]);
							changedPropertyTags.Add(oldPropertiesTags[index].Tag);
							} // if
						} // for

					// A GroupModified event is sent only when the object write succeeded and at
					// least one property was reported as written. It carries the values that were
					// read before the write.
					if(changedOld.Count > 0)
						{
						var _event = new DS.Events._Event();
						_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
						_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
						_event.AuthorSessionID = _USID;

						var eventInfo = new DS.Events.GroupModified();

						eventInfo.GroupInfo.AgentId = groupOID;
						eventInfo.AffectedProperties = changedPropertyTags.ToArray();
						eventInfo.OldAffectedPropertyValues = changedOld.ToArray();

						_event.Info.SetaGroupModified(eventInfo);
						_EventsQueueManager.Send(_event);
						} // if
					} // if

				lck.CommitTransaction();
				} // using

			} // ChangeInfo


		#region public void Delete(DS.OID groupOID)

		/// <summary>
		/// Удаление группы.
		/// </summary>
		/// <param name="groupOID">
		/// OID удаляемой группы.
		/// </param>
		/// <remarks>
		/// Генерирует исключение, если указанная группа не существует.
		/// </remarks>
		public
		void
		Delete(DS.OID groupOID)
			{
			// --=== Только для пользователя, имеющего
			// --===  права в группе "Administrators",
			// --=== разрешено удалять группу.

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
                // The DenyRemove and built-in group checks run before the administrator check. For
                // those groups a caller gets the built-in error whatever their rights.
                _ValidateGroupDelete(groupOID);

				if(!_Manager.UserManager.IsUserInGroup(Session.UserOID, AccessControlApi.Schema.Objects.AdministratorsGroupOID))
					throw new JalmeZoException(Resource.AdministratorPermissionNeedForGroupDeleting);

				// Проверка, что группа существует
				CheckGroupExists(groupOID);


				// Список актоов который входят в группу, для того чтобы
				// знать объекты, которым нужно бует перевычислить контроли
				// доступа.
				DS.OID[] editingObjects = null;
				
				List<DS.OID> parentGroups=null;
				
				// The affected actors and the direct parent groups are read from the cache before
				// any reference is removed and before ApportionGroupsToUsers rebuilds it. After
				// the rebuild this group's entries would no longer describe what it was part of.
				bool lockTaken = false;
				try
					{
					System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
					Dictionary<DS.OID, object> allGroupObjects;
					if(_Manager.ActorsAssistant.GroupsToActors.TryGetValue(groupOID, out allGroupObjects))
						editingObjects = Templates.Sets.GetKeyArray(allGroupObjects);

					Dictionary<DS.TPropertyTag, List<DS.OID>> _allParentGroups;
					if(_Manager.ActorsAssistant.SubGroupsToGroupsOriginal.TryGetValue(groupOID, out _allParentGroups))
						_allParentGroups.TryGetValue(AccessControlApi.Schema.PropertyTags.GroupContainer, out parentGroups);
					}
				finally
					{
					if(lockTaken)
						System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
					} // try-finally

				if( (parentGroups != null) && (parentGroups.Count > 0) )
					{
					// There is one value array per parent, and each holds only groupOID. Two
					// parents give [[groupOID], [groupOID]], so the group is detached from the
					// GroupContainer of every parent in one call.
					var containerValues = new DS.OID[parentGroups.Count][];
					for(var i = 0; i < containerValues.Length; i++)
						containerValues[i] = new DS.OID[]{groupOID};

					_Manager.RemoveObjectReferences(
						parentGroups.ToArray(),
						new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer},
						containerValues,
						true
						);
					} // if
				
				// The order is: detach from parents, rebuild the membership cache, recalculate
				// rights for the captured actors, then delete the object. editingObjects is still
				// null when the cache had no entry for the group.
				_Manager.ApportionGroupsToUsers(Session);
				_Manager.ReCalculateObjectACLForActors(
					editingObjects,
					null// затрачивается зря вычислительная мощность, для пересчета
						// неопознанной группы, эти группы все-равно будут в дальнейшем
						// удалены.
					);
				_Manager.DeleteObjects(new DS.OID[]{groupOID});

				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupRemoved();
					eventInfo.GroupInfo.AgentId = groupOID;

					_event.Info.SetaGroupRemoved(eventInfo);
					_EventsQueueManager.Send(_event);
					} // if

				lck.CommitTransaction();
			} // using
		} // Delete

		#endregion // public void Delete(DS.OID groupOID)


		private
		void
		_CheckCanChangeGroupMembership()
			{
			// Callers run this inside their exclusive locker, so the rights check and the write
			// happen in the same transaction.
			if(!_Manager.UserManager.IsUserInGroup(Session.UserOID, AccessControlApi.Schema.Objects.AdministratorsGroupOID))
				throw new JalmeZoException(Resource.AdministratorPermissionNeedForChangeStaffGroup);
			} // _CheckCanChangeGroupMembership


		#region public void AddUsers(DS.OID groupID, params DS.OID[] userIDS)

		/// <summary>
		/// Добавление пользователей в группу.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы в которую происходит добавление новых пользователей.
		/// </param>
		/// <param name="userOIDs">
		/// OID пользователей, которые добавляются в группу.
		/// </param>
		/// <remarks>
		/// Пользователь может находится в нескольких группах одновременно.
		/// </remarks>
		public
		bool[]
		AddUsers(
		DS.OID groupOID,
		params DS.OID[] userOIDs
		)
			{
			if(userOIDs == null)
				throw new ArgumentNullException("userOIDs");
			if(userOIDs.Length == 0)
				throw new ArgumentException("userOIDs");

			// Нельзя менять список пользователей в группе _Everybody.
			if(Converters.OID.Equals(groupOID, AccessControlApi.Schema.Objects.ActorsDictionaryOID))
				throw new JalmeZoException(Resource.UnavailableAddingUserToGroupAll);

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				// Проверка доступа пользователя на модификацию указанной группы.
				_CheckCanChangeGroupMembership();
				CheckGroupExists(groupOID);

				#region проверка вхождения пользователей в группу
								
				bool[] usersInGroupOks = new bool[userOIDs.Length];
				var usersToAdd = new List<DS.OID>();

				bool lockTaken = false;
				try
					{
					System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
					Dictionary<DS.TPropertyTag, List<DS.OID>> _allGroups;
					// If the cache has no entry for the group, every known user is added.
					// Otherwise a user already listed under UserContainer is skipped and flagged
					// false. A repeated OID in userOIDs is not checked against usersToAdd, so each
					// occurrence is flagged and passed on.
					if(_Manager.ActorsAssistant.GroupsToUsersOriginal.TryGetValue(groupOID, out _allGroups))
						{
						// The cached entry is expected to hold a UserContainer list; the indexer
						// throws when the key is absent.
						var groupUsers = _allGroups[AccessControlApi.Schema.PropertyTags.UserContainer];
						for(var i = 0; i < userOIDs.Length; i++)
							{
							// OIDs not present in the cached user dictionary are never added and
							// keep false in the result.
							if((!groupUsers.Contains(userOIDs[i]))&&(_Manager.ActorsAssistant.Users.ContainsKey(userOIDs[i])))
								{
								usersToAdd.Add(userOIDs[i]);
								usersInGroupOks[i] = true;
								} // if
							} // for
						} // if
					else
						{
						for(var i = 0; i < userOIDs.Length; i++)
							{
							if(_Manager.ActorsAssistant.Users.ContainsKey(userOIDs[i]))
								{
								usersInGroupOks[i] = true;
								usersToAdd.Add(userOIDs[i]);
								} // if
							} // for
						} // if
					} // try
				finally
					{
					if(lockTaken)
						System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
					} // try-finally

				#endregion проверка вхождения пользователей в группу

				// When nothing qualifies, the method returns before any write, so
				// CommitTransaction is not reached and no event is sent.
				if(usersToAdd.Count <= 0)
					return usersInGroupOks;

				var usersToAddArray = usersToAdd.ToArray();
				lck.Connection.AddObjectReferences(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[][]{new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.UserContainer}},
					new DS.OID[][][]{new DS.OID[][]{usersToAddArray}}
					);

				_Manager.ApportionGroupsToUsers(Session);
				// The recalculation is given every OID the caller passed, not only usersToAdd.
				_Manager.ReCalculateObjectACLForActors(userOIDs, new DS.OID[]{groupOID});

				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var eventsToSend = new List<DS.Events._Event>(usersToAddArray.Length);

					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupChildUserAdded();
					eventInfo.ParentGroupInfo.AgentId = groupOID;

					for(int i = 0; i < usersToAddArray.Length; i++)
						{
						eventInfo.ChildUserInfo.AgentId = usersToAddArray[i];
						_event.Info.SetaGroupChildUserAdded(eventInfo);

						eventsToSend.Add(_event);
						} // for

					_EventsQueueManager.Send(eventsToSend);
					} // if

				// Перед тем как завершить транзакцию стоит обновить кешированные
				//  данные.
				lck.CommitTransaction();
				return usersInGroupOks;
				} // using
			} // AddUsers


		#endregion // public void AddUsers(DS.OID groupID, params DS.OID[] userIDS)


		#region public void RemoveUsers(DS.OID groupOID, params DS.OID[] OIDs)

		/// <summary>
		/// Удаляет пользователей из указанной группы.
		/// </summary>
		/// <param name="groupOID">
		/// OID групыы, в которой удаяются пользователи.
		/// </param>
		/// <param name="userOIDs">
		/// OID удаляемых пользователей.
		/// </param>
		/// <remarks>
		/// Пользователь может состоять в нескольких группах одновременно.
		/// Если удаляемых пользователей, что не состоят в указанной группе <paramref name="groupOID"/>,
		///  то метод выполняется корректно и пользователь остается в указанной группе <paramref name="groupOID"/>.
		/// </remarks>
		public
		bool[]
		RemoveUsers(
		DS.OID groupOID,
		params DS.OID[] userOIDs
		)
			{
			if(userOIDs == null)
				throw new ArgumentNullException("userOIDs");
			if(userOIDs.Length == 0)
				throw new ArgumentException("userOIDs");

			_ValidateRemoveFromGroup(groupOID);

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				// Проверка доступа пользователя на модификацию указанной группы.
				_CheckCanChangeGroupMembership();
				CheckGroupExists(groupOID);

				bool[] usersInGroupOks = new bool[userOIDs.Length];
				var usersToRemove = new List<DS.OID>();

				#region поиск среди пользователей в группе

				bool lockTaken = false;
				try
					{
					System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
					Dictionary<DS.TPropertyTag, List<DS.OID>> _allGroups;
					// With no cached entry for the group nothing can be removed, so every flag
					// stays false. The finally block still releases the monitor on this early
					// return.
					if(!_Manager.ActorsAssistant.GroupsToUsersOriginal.TryGetValue(groupOID, out _allGroups))
						return usersInGroupOks;

					var groupUsers = _allGroups[AccessControlApi.Schema.PropertyTags.UserContainer];
					
					for(var i = 0; i < userOIDs.Length; i++)
						{
						// Only users that are direct UserContainer members and are also known in
						// the cached user dictionary are removed. Every other position reports
						// false.
						if((groupUsers.Contains(userOIDs[i]))&&(_Manager.ActorsAssistant.Users.ContainsKey(userOIDs[i])))
							{
							usersToRemove.Add(userOIDs[i]);
							usersInGroupOks[i] = true;
							} // if
						} // for
					} // try
				finally
					{
					if(lockTaken)
						System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
					} // try-finally
				#endregion поиск среди пользователей в группе


				if(usersToRemove.Count <= 0)
					return usersInGroupOks;

				var usersToRemoveArray = usersToRemove.ToArray();
				_Manager.RemoveObjectReferences(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.UserContainer},
					new DS.OID[][]{usersToRemoveArray},
					true
					);

				_Manager.ApportionGroupsToUsers(Session);
				_Manager.ReCalculateObjectACLForActors(userOIDs, new DS.OID[]{groupOID});

				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var eventsForSend = new List<DS.Events._Event>();
					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupChildUserRemoved();
					eventInfo.ParentGroupInfo.AgentId = groupOID;

					for(int i = 0; i < usersToRemoveArray.Length; i++)
						{
						eventInfo.ChildUserInfo.AgentId = usersToRemoveArray[i];

						_event.Info.SetaGroupChildUserRemoved(eventInfo);
						eventsForSend.Add(_event);
						} // foreach

					_EventsQueueManager.Send(eventsForSend);
					} // if

				// Перед тем как завершить транзакцию стоит обновить кешированные
				//  данные.
				lck.CommitTransaction();
				return usersInGroupOks;
				} // using
			} // RemoveUsers

		#endregion // public void RemoveUsers(DS.OID groupOID, params DS.OID[] OIDs)


		#region public void AddGroups(DS.OID groupOID, params DS.OID[] groupOIDs)

		/// <summary>
		/// Добавление групп в группу.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы, в которую добавляются группы.
		/// </param>
		/// <param name="groupOIDs">
		/// OID групп, которые добавляются в группу.
		/// </param>
		/// <remarks>
		/// Если группу не удается аттачить к группе groupOID, метод игнорирует к ней препятствие и выполняет работу над следующими группами.
		/// Если группа уже содержится в указанной группе groupID, метод также игнорирует ее и неиспользует в дальнейшей работе.
		/// </remarks>
		/// <exception cref="System.ApplicationException">
		/// Если группу groupOID пытаются добавить в саму себя.
		/// </exception>
		public
		bool[]
		AddGroups(
		DS.OID groupOID,
		params DS.OID[] groupOIDs
		)
			{
			if(groupOIDs == null)
				throw new ArgumentNullException("groupOIDs");
			if(groupOIDs.Length == 0)
				throw new ArgumentException("groupOIDs");

			// Нельзя менять список подгрупп в группе _Everybody.
			if(Converters.OID.Equals(groupOID, AccessControlApi.Schema.Objects.ActorsDictionaryOID))
				throw new JalmeZoException(Resource.UnavailableAddingGroupToGroupAll);
			
			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				// Проверка доступа пользователя на модификацию указанной группы.
				_CheckCanChangeGroupMembership();
				CheckGroupExists(groupOID);

				bool[] groupInGroupOks = new bool[groupOIDs.Length];

				#region поиск среди групп

				List<DS.OID> groups = new List<DS.OID>();

				// Existing direct subgroups are read from the database, while the existence checks
				// use the cache.
				DS.OID[] alreadyContainsGroups = GetGroups(groupOID);
				// When the group has no subgroups yet, candidates are not looked up in the cached
				// group dictionary. Only self-inclusion and ActorsDictionaryOID are filtered out.
				if((alreadyContainsGroups == null) || (alreadyContainsGroups.Length <= 0))
					{
					// Фильтрация групп, что не содержали групп.
					for(var i = 0; i < groupOIDs.Length; i++)
						{
						// Проверка на попытку включить в саму себя.
						if(Converters.OID.Equals(groupOID, groupOIDs[i]))
							_ThrowGroupCannotAppendToItSelf();

						// ActorsDictionaryOID is never added as a child, and its position reports
						// false.
						if(
							(!Converters.OID.Equals(groupOIDs[i], AccessControlApi.Schema.Objects.ActorsDictionaryOID))
						)
							{
							groups.Add(groupOIDs[i]);
							groupInGroupOks[i] = true;
							} // if
						} // foreach
					} // if
				else
					{
					bool lockTaken = false;
					try
						{
						System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
						// Фильтрация групп, что уже содержали внутренние группы.
						for(var i = 0; i < groupOIDs.Length; i++)
							{
							// Проверка на попытку включить в саму себя.
							if(Converters.OID.Equals(groupOID, groupOIDs[i]))
								_ThrowGroupCannotAppendToItSelf();

							// A candidate is added only if it is not already a direct child, is
							// not ActorsDictionaryOID, and exists in the cache.
							if(
								(Array.IndexOf(alreadyContainsGroups, groupOIDs[i])<0)
									&&
								(!Converters.OID.Equals(groupOIDs[i], AccessControlApi.Schema.Objects.ActorsDictionaryOID))
									&&
								_Manager.ActorsAssistant.Groups.ContainsKey(groupOIDs[i])
							)
							{
							groups.Add(groupOIDs[i]);
							groupInGroupOks[i] = true;
							} // if
						} // foreach
						} // try
					finally
						{
						if(lockTaken)
							System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
						} // try-finally
					} // if
				#endregion поиск среди групп


				if(groups.Count <= 0)
					return groupInGroupOks;

				var actualGroups = groups.ToArray();
				lck.Connection.AddObjectReferences(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[][]{new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer}},
					new DS.OID[][][] {new DS.OID[][]{actualGroups}}
					);

				_Manager.ApportionGroupsToUsers(Session);
				// Rights are recalculated for the groups that were actually attached, scoped to
				// groupOID.
				_Manager.ReCalculateObjectACLForActors(actualGroups, new DS.OID[]{groupOID});

				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var eventsForSend = new List<DS.Events._Event>();
					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupChildGroupAdded();
					eventInfo.ParentGroupInfo.AgentId = groupOID;

					for(int i = 0; i < actualGroups.Length; i++)
						{
						eventInfo.ChildGroupInfo.AgentId = actualGroups[i];

						_event.Info.SetaGroupChildGroupAdded(eventInfo);
						eventsForSend.Add(_event);
						} // foreach

					_EventsQueueManager.Send(eventsForSend);
					} // if

				// Перед тем как завершить транзакцию стоит обновить кешированные
				//  данные.
				lck.CommitTransaction();
				return groupInGroupOks;
				} // using
			} // AddGroups


		private
		void
		_ThrowGroupCannotAppendToItSelf()
			{
			// This always throws; AddGroups calls it from inside its filtering loops.
			throw new ApplicationException(Resource.AddingGroupItself);
			} // _ThrowGroupCannotAppendToItSelf


		#endregion // AddGroups


		#region public void RemoveGroups(DS.OID groupOID, params DS.OID[] groupOIDs)

		/// <summary>
		/// Удаление групп из группы.
		/// </summary>
		/// <param name="groupOID">
		/// OID группы, из которой удаляются группы.
		/// </param>
		/// <param name="groupOIDs">
		/// OID групп, которые удалаяются из группы.
		/// </param>
		/// <returns>
		/// Массив результатов отклика на удаления групп.
		/// Массив содержит значение true в соответствующей позиции, если
		///  удаление прошло успешно, в обратном случае - false.
		/// </returns>
		/// <remarks>
		/// Данный метод не удаляет сами группы.
		/// Удаление несуществующих групп также не вызывает ошибок и
		///  метод для такой группы для соответствующей
		///  позиции (соответствующей позиции в массиве параметре groupOIDs
		///  и возвращаемом массиве результата),
		///  будет установлено значение false.
		/// </remarks>
		public
		bool[]
		RemoveGroups(
		DS.OID groupOID,
		params DS.OID[] groupOIDs
		)
			{
			if(groupOIDs == null)
				throw new ArgumentNullException("groupOIDs");
			if(groupOIDs.Length == 0)
				throw new ArgumentException("groupOIDs");

			_ValidateRemoveFromGroup(groupOID);

			using(var lck = new DatabaseProviderGlue.UserConnection.TransactionLocker(Session, DatabaseProvider.Transactions.LockType.Write))
				{
				// Проверка доступа пользователя на модификацию указанной группы.
				_CheckCanChangeGroupMembership();
				CheckGroupExists(groupOID);

				bool[] groupInGroupOks = new bool[groupOIDs.Length];

				#region поиск среди групп

				List<DS.OID> groups = new List<DS.OID>();

				DS.OID[] alreadyContainsGroups = GetGroups(groupOID);
				// A group without direct subgroups has nothing to detach, so all flags are false.
				// Only membership references are removed; the groups themselves remain.
				if((alreadyContainsGroups == null) || (alreadyContainsGroups.Length <= 0))
					return groupInGroupOks;
				
				bool lockTaken = false;
				try
					{
					System.Threading.Monitor.Enter(_Manager.ActorsAssistantSyncRoot, ref lockTaken);
					// Фильтрация групп, что уже содержали внутренние группы.
					for(var i = 0; i < groupOIDs.Length; i++)
							{
							// Only candidates that are direct children and exist in the cached
							// group dictionary are detached.
							if( (Array.IndexOf(alreadyContainsGroups, groupOIDs[i])>=0) && (_Manager.ActorsAssistant.Groups.ContainsKey(groupOIDs[i])))
								{
								groups.Add(groupOIDs[i]);
								groupInGroupOks[i] = true;
								} // if
							} // foreach
					} // try
				finally
					{
					if(lockTaken)
						System.Threading.Monitor.Exit(_Manager.ActorsAssistantSyncRoot);
					} // try-finally
				#endregion поиск среди групп


				if(groups.Count <= 0)
					return groupInGroupOks;

				var actualGroups = groups.ToArray();
				_Manager.RemoveObjectReferences(
					new DS.OID[]{groupOID},
					new DS.TPropertyTag[]{AccessControlApi.Schema.PropertyTags.GroupContainer},
					new DS.OID[][]{actualGroups},
					true
					);

				_Manager.ApportionGroupsToUsers(Session);
				_Manager.ReCalculateObjectACLForActors(actualGroups, new DS.OID[]{groupOID});

				if(
					ServerEvents.Manager.NeedGenerateEvents(_EventsManager)
					&& _EventsQueueManager.NeedGenerateEvents
					)
					{
					var eventsToSend = new List<DS.Events._Event>();
					var _event = new DS.Events._Event();
					_event.AuthorInfo.AgentId = _Manager.RoleManager.ActAsUserOID;
					_event.ActingAuthorInfo.AgentId = _Manager.RoleManager.ActingUserOID;
					_event.AuthorSessionID = _USID;

					var eventInfo = new DS.Events.GroupChildGroupRemoved();
					eventInfo.ParentGroupInfo.AgentId = groupOID;

					for(int i = 0; i < actualGroups.Length; i++)
						{
						eventInfo.ChildGroupInfo.AgentId = actualGroups[i];
						_event.Info.SetaGroupChildGroupRemoved(eventInfo);

						eventsToSend.Add(_event);
						} // foreach

					_EventsQueueManager.Send(eventsToSend);
					} // if

				// Перед тем как завершить транзакцию стоит обновить кешированные
				//  данные.
				lck.CommitTransaction();
				return groupInGroupOks;
				} // using
			} // RemoveGroups

		#endregion // RemoveGroups


		#region private class GroupUserIdentitySet
		
		/// <summary>
		/// Holds the OIDs of one actor kind together with their positions in the caller's array.
		/// OIDs[k] came from position Indeces[k], so both lists must always grow together.
		/// </summary>
		private
		class
		GroupUserIdentitySet
			{
			/// <summary>
			/// An implementation must return an array as long as actorOIDs, with flag k belonging
			/// to actorOIDs[k].
			/// </summary>
			public
			delegate
			bool[]
			Action(DS.OID[] actorOIDs);
			public
			List<DS.OID>
			OIDs;

			public
			List<int>
			Indeces;

			public
			AccessControlApi.ActorIdentity
			ActorIdentity;

			public
			GroupUserIdentitySet(AccessControlApi.ActorIdentity actorIdentity)
				{
				OIDs = new List<DS.OID>();
				Indeces = new List<int>();
				ActorIdentity = actorIdentity;
				} // GroupUserIdentitySet
			} // class GroupUserIdentitySet

		#endregion // class GroupUserIdentitySet
		} // class Group

	#endregion // internal class Group: ActorBase, GroupManagment
	} // namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
