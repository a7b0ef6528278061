/*
 * Keeps users' entry points in step with shared publication folders by linking or unlinking those
 * folders under each user's own root folders. On added or deleted rows it builds one map from each
 * user to the folders whose reach changed for them. A folder is collected when a user or group
 * enters or leaves a publication's Access list, or when a user or group enters or leaves a group
 * that has publications. That map is then turned into target containers per folder and applied
 * with AddChild or RemoveChild. On deletion, folders the user can still reach another way are
 * dropped from the map first, and deleted users are stripped from every Access list.
 * RepublishingFolders recomputes the links of every publication for all users, and the only shared
 * state is the session holder, which Dispose clears.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Published
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DS;
    using DS.Events;

    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.Utilities;
    using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources;
    using Dravodor.TemplateLibrary;

    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using BasePublication = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Publication.BasePublication;
    using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    ///     Проверка на публикации папок
    /// </summary>
    internal class PublishedFolderController : IObjectContainerNotifierEx, System.IDisposable
    {
        #region Fields
        /// <summary>
        /// Gives access to every manager the handlers use: categories, object data and access
        /// control. It is set once in the constructor and set to null by Dispose, so all handlers
        /// and RepublishingFolders must run before Dispose.
        /// </summary>
        private SessionHolder _SessionHolder;
        #endregion

        #region Constructor
        /// <summary>
        ///     Инициализирует новый экземпляр класса <see cref="PublishedFolderController" />.
        /// </summary>
        public PublishedFolderController(SessionHolder sessionHolder)
        {
            _SessionHolder = sessionHolder;
        }
        #endregion

        #region IObjectContainerNotifier Members
        /// <summary>
        ///     Подписчик на событие добавления
        /// </summary>
        /// <param name="parentOIDs">Запись, в которую добавляют. Может быть, папкой, подпапкой, или таблицей</param>
        /// <param name="parentCategoryOIDs">кАТЕГОРИЯ Родителя</param>
        /// <param name="containerTags">Контейнер, в который добавляется.  Это таблица или рапапка</param>
        /// <param name="newObjectOIDs">Добавляемый объект</param>
        /// <param name="newObjectCategoryOIDs">Категория добавляемого объекта</param>
        /// <param name="events">События.  не для внешнего использования</param>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, 
            OID[] newObjectCategoryOIDs, _Event[] events)
        {
            // Any exception is only traced, so a failure here never reaches the code that raised
            // the add notification. Links already added before the failure stay in place.
            try
            {
                // Maps each user to a set of folder OIDs to link, with inner dictionaries used as
                // sets whose values are always null. Both collectors write into this one map, so a
                // user reached both through an Access change and through a membership change gets
                // one merged set.
                Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
                // Covers rows where a user or group was added to a publication's Access list. All
                // argument arrays are parallel, and index i describes one added row.
                _FillUserOIDToFoldersOIDsModifySharedFolder(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, 
                    newObjectCategoryOIDs, userOIDToFoldersOIDs);

                // Covers rows where a user or group joined a group. The affected users gain every
                // folder published to that group or to the groups listed for it.
                _FillUserOIDToFoldersOIDsModifyGroups(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, 
                    newObjectCategoryOIDs, userOIDToFoldersOIDs);

                // Must run after both collectors, because it turns the finished user-to-folders
                // map into AddChild calls.
                _PublishFolderstoUsers(userOIDToFoldersOIDs);
            }
            catch (Exception ex)
            {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError("PublishedFolderController.OnRowsAdded: " + ex);
            }
        }

        /// <summary>Наполняет словарь пользователе к которым есть доступ из групп в которые он попал или попала группы в нем</summary>
        /// <param name="groupOIDs">Изменение списка групп</param>
        /// <param name="groupCategoryOIDs">Категории добавленного и измененного объекта</param>
        /// <param name="containerTags">Контейнер, в который добавляется.  Это таблица или рапапка</param>
        /// <param name="actorOIDs">Изменение списка группк котороый вошел в группу. !!!!Может быть пользователь или группа!!!! Нужно обязательно проверять.</param>
        /// <param name="actorCategoryOIDs">Категории добавленного и измене нного объекта</param>
        /// <param name="userOIDToFoldersOIDs">Словарь к пользователю приклеиваются папки</param>
        private void _FillUserOIDToFoldersOIDsModifyGroups(OID[] groupOIDs, OID[] groupCategoryOIDs, TPropertyTag[] containerTags, 
            OID[] actorOIDs, OID[] actorCategoryOIDs, Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs)
        {
            // Maps each group to the publications that list it in Access. Groups are first added
            // as keys with null values, and _FillGroupsOIDsToFoldersOIDs fills in the folders
            // later in one batched query.
            Dictionary<OID, Dictionary<OID, object>> groupOIDsToFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // Maps each user to the set of groups through which publications can now reach that
            // user.
            Dictionary<OID, Dictionary<OID, object>> userOIDToGroupOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // Row i means that actorOIDs[i] entered groupOIDs[i] through containerTags[i]. The
            // loop bound is containerTags.Length, so the other four arrays must be at least that
            // long.
            for (int i = 0; i < containerTags.Length; i++)
            {
                // Only membership containers matter here. Rows in a publication's Access container
                // are handled by _FillUserOIDToFoldersOIDsModifySharedFolder instead.
                if (!containerTags[i].IsEquals(AccessControl.Schema.PropertyTags.UserContainer) &&
                    !containerTags[i].IsEquals(AccessControl.Schema.PropertyTags.GroupContainer))
                {
                    continue;
                } 

                // Первая группа и актор
                if (!_SessionHolder.CategoryManager.IsOrInheritedFrom(groupCategoryOIDs[i], AccessControl.Schema.Categories.CategoryGroupOID) && 
                    !_SessionHolder.CategoryManager.IsOrInheritedFrom(groupCategoryOIDs[i], AccessControl.Schema.Categories.CategoryActorsDictionaryOID))
                {
                    // The parent must be a group or the actors dictionary, or a category inherited
                    // from them. Otherwise the row is not a membership change.
                    continue;
                }

                // Пользователь добавлен или удален из группы или группа в группе.
                if (_SessionHolder.CategoryManager.IsOrInheritedFrom(actorCategoryOIDs[i], AccessControl.Schema.Categories.CategoryUserOID))
                {
                    // A user joined. The user now sits under the parent group and under every
                    // group GetAllGroup returns for that parent, so publications on any of them
                    // must reach the user.
                    Dictionary<OID, object> allGroupsOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    allGroupsOIDs.FillDictionary(_SessionHolder.Session.AccessControlManager.GroupManagment.GetAllGroup(groupOIDs[i]));
                    // The parent is set explicitly, so it is covered whether or not GetAllGroup
                    // includes it. Setting it through the indexer never adds a duplicate key.
                    allGroupsOIDs[groupOIDs[i]] = null;
                    // Registers these groups as keys whose folders are still unknown, ready for
                    // the batched lookup after the loop.
                    groupOIDsToFoldersOIDs.FillDictionary(allGroupsOIDs.GetKeyArray());

                    // Adds all these groups to the user's set, merged with groups the user got
                    // from earlier rows.
                    _FillUserOIDToGroupsOIDs(userOIDToGroupOIDs, actorOIDs[i], allGroupsOIDs.GetKeyArray());

                }
                else if (_SessionHolder.CategoryManager.IsOrInheritedFrom(actorCategoryOIDs[i], AccessControl.Schema.Categories.CategoryGroupOID) ||
                    _SessionHolder.CategoryManager.IsOrInheritedFrom(groupCategoryOIDs[i], AccessControl.Schema.Categories.CategoryActorsDictionaryOID))
                {
                    // This branch takes a group actor, or any non-user actor whose parent is the
                    // actors dictionary. The second condition tests the parent category, not the
                    // actor category.
                    Dictionary<OID, object> allGroupsOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    allGroupsOIDs.FillDictionary(_SessionHolder.Session.AccessControlManager.GroupManagment.GetAllGroup(groupOIDs[i]));
                    allGroupsOIDs[groupOIDs[i]] = null;
                    groupOIDsToFoldersOIDs.FillDictionary(allGroupsOIDs.GetKeyArray());

                    // A nested group brings all of its users, so each user returned for the added
                    // actor gets linked to the same chain of groups.
                    OID[] userOIDs = _SessionHolder.Session.AccessControlManager.GroupManagment.GetAllUsers(actorOIDs[i]);
                    foreach (OID userOID in userOIDs)
                    {
                        _FillUserOIDToGroupsOIDs(userOIDToGroupOIDs, userOID, allGroupsOIDs.GetKeyArray());
                    }
                }
            }

            // With no groups or no users nothing can be published. Returning here also avoids a
            // GetParents query with an empty key set.
            if (groupOIDsToFoldersOIDs.Count == 0 || userOIDToGroupOIDs.Count == 0)
            {
                return;
            }

            // After this call, each group key holds the publications whose Access list contains
            // that group.
            _FillGroupsOIDsToFoldersOIDs(groupOIDsToFoldersOIDs);
            // Each user gets the folders of all their groups combined. For example, if user U is
            // in G1 with folder F1 and in G2 with F1 and F2, publishedOIDs becomes [F1, F1, F2]
            // before it is merged into U's folder set.
            foreach (KeyValuePair<OID, Dictionary<OID, object>> kvp in userOIDToGroupOIDs)
            {
                OID userOID = kvp.Key;
                List<OID> publishedOIDs = new List<OID>();

                OID[] groups = kvp.Value.GetKeyArray();
                foreach (OID groupOID in groups)
                {
                    Dictionary<OID, object> publishedFolders;
                    if (!groupOIDsToFoldersOIDs.TryGetValue(groupOID, out publishedFolders) ||
                        publishedFolders == null || publishedFolders.Count == 0)
                    {
                        // Groups with no publication add nothing. Their value may still be the
                        // null placeholder from the seeding step.
                        continue;
                    }

                    publishedOIDs.AddRange(publishedFolders.GetKeyArray());
                }

                if (publishedOIDs.Count == 0)
                {
                    // A user whose groups publish nothing gets no entry, so no empty set is left
                    // for the publish step to skip.
                    continue;
                }

                Dictionary<OID, object> userOIDs;
                // Reuses the set the shared-folder collector may already have made for this user,
                // so both sources merge into it.
                if (!userOIDToFoldersOIDs.TryGetValue(userOID, out userOIDs))
                {
                    userOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                }

                userOIDs.FillDictionary(publishedOIDs);
                // Writing back is needed when a new set was created above, and it is harmless when
                // the set already existed.
                userOIDToFoldersOIDs[userOID] = userOIDs;
            }
        }

        /// <summary>
        ///     На входе найденые группы куда добавлена или удалена папка
        ///     Заполнить GroupsOIDs можно как угодно. Предварительно смотреть есть ли у них входная группа
        ///     Логика не поправлена.  Поэтому входная группа проверяется не здесь.
        /// </summary>
        /// <param name="groupsOIDsToFoldersOIDs">группы куда вошел актор добавления или удаления или модификации</param>
        private void _FillGroupsOIDsToFoldersOIDs(Dictionary<OID, Dictionary<OID, object>> groupsOIDsToFoldersOIDs)
        {
            // A null or empty map means no query is made and the map is left unchanged.
            if (groupsOIDsToFoldersOIDs == null || groupsOIDsToFoldersOIDs.Count == 0)
            {
                return;
            }

            // Asks, for all groups at once, which objects hold each group in their Access
            // container. Each result's ParentOID is read as the group and its child OIDs under the
            // Access tag as the publications.
            IEnumerable<ParentAndChildren> parentAndChildrens = _SessionHolder.ObjectDataManager.GetParents(groupsOIDsToFoldersOIDs.GetKeyArray(), 
                new[] { BasePublication.Attributes.Access.Tag }, true);

            foreach (ParentAndChildren parentAndChildren in parentAndChildrens)
            {
                OID groupOID = parentAndChildren.ParentOID;
                ParentAndChildren.ContainerTagsAndChildren[] children = parentAndChildren.Children;
                if (children == null || children.Length == 0)
                {
                    // A group that no publication lists keeps its null placeholder.
                    continue;
                }

                foreach (ParentAndChildren.ContainerTagsAndChildren child in children)
                {
                    // Only entries under the Access tag count. Entries with no OIDs would add
                    // nothing.
                    if (!child.ContainerTag.IsEquals(BasePublication.Attributes.Access.Tag) || child.OIDs.Length == 0)
                    {
                        continue;
                    }

                    Dictionary<OID, object> publishedFolders;
                    // The lookup result is ignored on purpose: seeded keys hold null, so a null
                    // value here means no set exists yet.
                    groupsOIDsToFoldersOIDs.TryGetValue(groupOID, out publishedFolders);
                    if (publishedFolders == null)
                    {
                        publishedFolders = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    }
                    publishedFolders.FillDictionary(child.OIDs);
                    // Stores the set back, replacing the null placeholder on first use.
                    groupsOIDsToFoldersOIDs[groupOID] = publishedFolders;
                }
            }
        }

        /// <summary>Заполнить словарь пользователей и групп в которые они входят</summary>
        /// <param name="usersOIDsToGroupsOIDs">Выходные данные</param>
        /// <param name="userOID">Пользователь которого нужно добавить</param>
        /// <param name="groupOIDs">Групп с которыми нужно связать</param>
        private void _FillUserOIDToGroupsOIDs(Dictionary<OID, Dictionary<OID, object>> usersOIDsToGroupsOIDs, OID userOID, OID[] groupOIDs)
        {
            Dictionary<OID, object> publishedGroups;
            // Uses a get-or-create pattern. A new set has to be stored back, and an existing one
            // is only extended.
            if (!usersOIDsToGroupsOIDs.TryGetValue(userOID, out publishedGroups))
            {
                publishedGroups = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            }

            publishedGroups.FillDictionary(groupOIDs);
            // The user's group set only grows here. Adding a group that is already present changes
            // nothing, because the groups are dictionary keys.
            usersOIDsToGroupsOIDs[userOID] = publishedGroups;
        }

        /// <summary>
        ///     Получить словарь пользователей к которым прикреплены папки
        /// </summary>
        private void _FillUserOIDToFoldersOIDsModifySharedFolder(OID[] folderOIDs, OID[] folderCategoryOIDs, TPropertyTag[] containerTags, 
            OID[] actorOIDs, OID[] actorCategoryOIDs, Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs)
        {
            // When there are no parent rows, nothing was shared and the map stays unchanged.
            // Otherwise the loop runs over containerTags, whose indices must match folderOIDs and
            // both category arrays.
            if (folderOIDs == null || folderOIDs.Length == 0)
            {
                return;
            }

            // Список папок к которым добавляется пользователь
            for (int i = 0; i < containerTags.Length; i++)
            {
                // Это не доступ в папку. Это вырезание
                if (!containerTags[i].IsEquals(BasePublication.Attributes.Access.Tag))
                {
                    continue;
                }

                // Only publications count, meaning the parent's category is BasePublication or
                // inherited from it.
                if (!_SessionHolder.CategoryManager.IsOrInheritedFrom(folderCategoryOIDs[i], BasePublication.Category.OID))
                {
                    continue;
                }
                
                // Stays null for an actor that is neither a user, a group nor an actors
                // dictionary, so such rows are skipped below.
                OID[] userOIDs = null;
                if (_SessionHolder.CategoryManager.IsOrInheritedFrom(actorCategoryOIDs[i], AccessControl.Schema.Categories.CategoryUserOID))
                {
                    // Пользователь. Просто добавляем.
                    userOIDs = new[] { actorOIDs[i] };
                    
                }
                else if (_SessionHolder.CategoryManager.IsOrInheritedFrom(actorCategoryOIDs[i], AccessControl.Schema.Categories.CategoryGroupOID) ||
                    _SessionHolder.CategoryManager.IsOrInheritedFrom(actorCategoryOIDs[i], AccessControl.Schema.Categories.CategoryActorsDictionaryOID))
                {
                    // Группу. Добавляем к каждому пользователю
                    userOIDs = _SessionHolder.Session.AccessControlManager.GroupManagment.GetAllUsers(actorOIDs[i]);
                }

                // Covers unknown actor kinds and groups that currently have no users.
                if (userOIDs == null || userOIDs.Length == 0)
                {
                    continue;
                }

                foreach (OID userOID in userOIDs)
                {
                    Dictionary<OID, object> publishedFolders;
                    if (!userOIDToFoldersOIDs.TryGetValue(userOID, out publishedFolders))
                    {
                        publishedFolders = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    }

                    // Marks the folder for each affected user. Setting the key again when a group
                    // and a direct grant overlap still leaves one entry.
                    publishedFolders[folderOIDs[i]] = null;
                    // Stored back because a new set may have been created for this user.
                    userOIDToFoldersOIDs[userOID] = publishedFolders;
                }
            }
        }

        /// <summary>Доклеить к пользователям папки на которые есть доступ</summary>
        /// <param name="folderOIDs">Папки на которые есть доступ</param>
        /// <param name="realUserOIDToFoldersOIDs">Словарь, в котором ключи - пользователи, значения - папки на которые есть доступ.  
        /// Скорее всего не пустой словарь</param>
        private void _FillRealUserOIDsToFolderOIDs(OID[] folderOIDs, Dictionary<OID, Dictionary<OID, object>> realUserOIDToFoldersOIDs)
        {
            // Works out, from the stored Access lists, every user who can currently reach any of
            // folderOIDs, either directly or through a group. The result is merged into
            // realUserOIDToFoldersOIDs and is used both by the deletion filter and by
            // republishing.
            Dictionary<OID, Dictionary<OID, object>> folderOIDToActorsOIDs;
            Dictionary<OID, object> allActorsOIDs;
            // Returns each folder's actor set and the union of all actors across the folders.
            _GetLinksFoldersToActors(folderOIDs, out folderOIDToActorsOIDs, out allActorsOIDs);
            if (allActorsOIDs == null || allActorsOIDs.Count == 0)
            {
                // If no folder has any actor, no user gets access and the dictionary is left as it
                // was.
                return;
            }

            Dictionary<OID, Dictionary<OID, object>> groupOIDToUsersOIDs;
            Dictionary<OID, object> usersOIDs;
            // Classifies every distinct actor once and expands each group once, rather than once
            // per folder.
            _GetUsersAndGroupToUsersFromActors(allActorsOIDs.GetKeyArray(), out groupOIDToUsersOIDs, out usersOIDs);
            
            foreach (OID folderOID in folderOIDs)
            {
                Dictionary<OID, object> actorsOIDs;
                if (!folderOIDToActorsOIDs.TryGetValue(folderOID, out actorsOIDs))
                {
                    // Folders whose Access property was missing or not a multi-value OID list are
                    // absent from the map and grant nothing.
                    continue;
                }

                foreach (KeyValuePair<OID, object> kvpActorOIDs in actorsOIDs)
                {
                    OID actorOID = kvpActorOIDs.Key;

                    // Example: folder F has Access {U1, G} and G has users {U2, U3}. U1 matches
                    // here, and the group branch gives F to U2 and U3.
                    if (usersOIDs.ContainsKey(actorOID))
                    {
                        // Пользователь.  Всек кайф
                        _AddLinkUserToFolder(realUserOIDToFoldersOIDs, folderOID, actorOID);
                    }
                    else
                    {
                        // Группа.  Всех пользователей к папке.  Ну или к группе.  Неважно.
                        Dictionary<OID, object> userOIDs;
                        // An actor that was classed neither as a user nor as a group is in neither
                        // map, so it is skipped here.
                        if (!groupOIDToUsersOIDs.TryGetValue(actorOID, out userOIDs))
                        {
                            continue;
                        }

                        foreach (KeyValuePair<OID, object> userOID in userOIDs)
                        {
                            _AddLinkUserToFolder(realUserOIDToFoldersOIDs, folderOID, userOID.Key);
                        }
                    }
                }
            }
        }

        /// <summary>Доклеить к пользователю папку</summary>
        /// <param name="realUserOIDToFoldersOIDs">Словарь к пользователям папки</param>
        private void _AddLinkUserToFolder(Dictionary<OID, Dictionary<OID, object>> realUserOIDToFoldersOIDs, OID folderOID, OID userOID)
        {
            // Uses get-or-create and then sets the folder with a null value, so linking the same
            // user and folder twice leaves one entry.
            Dictionary<OID, object> folderOIDs;
            if (!realUserOIDToFoldersOIDs.TryGetValue(userOID, out folderOIDs))
            {
                folderOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            }

            folderOIDs[folderOID] = null;
            realUserOIDToFoldersOIDs[userOID] = folderOIDs;
        }

        /// <summary>
        /// Reads the Access property of all folders in one call. properies[i] lines up with
        /// folderOIDs[i], and only its first property is inspected.
        /// </summary>
        private void _GetLinksFoldersToActors(OID[] folderOIDs, out Dictionary<OID, Dictionary<OID, object>> folderOIDToActorsOIDs, 
            out Dictionary<OID, object> allActorsOIDs)
        {
            folderOIDToActorsOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);

            ObjectProperty[][] properies = _SessionHolder.ObjectDataManager.GetProperties(folderOIDs, new[] { BasePublication.Attributes.Access.Tag });
            allActorsOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < folderOIDs.Length; i++)
            {
                // Only a multi-value OID Access value can be used. Anything else, or no property
                // at all, leaves the folder out of both outputs.
                if (properies[i] == null || properies[i].Length == 0 || properies[i][0].Value.Discriminator != DS.ptmvOID.ConstVal)
                {
                    continue;
                }

                OID[] actorOIDs = properies[i][0].Value.GetMVoidVal();
                // Collects every actor across all folders so the caller can classify them in one
                // WhatAre call.
                allActorsOIDs.FillDictionary(actorOIDs);

                Dictionary<OID, object> currentActorOIDs;
                // Merges instead of overwriting, so a folder listed twice in folderOIDs keeps the
                // actors of both entries.
                if (!folderOIDToActorsOIDs.TryGetValue(folderOIDs[i], out currentActorOIDs))
                {
                    currentActorOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                }
                currentActorOIDs.FillDictionary(actorOIDs);
                folderOIDToActorsOIDs[folderOIDs[i]] = currentActorOIDs;
            }
        }

        /// <summary>
        /// Splits the actors into direct users and groups. Each group is expanded to its users
        /// through GetAllUsers.
        /// </summary>
        private void _GetUsersAndGroupToUsersFromActors(OID[] allActorsOIDs, out Dictionary<OID, Dictionary<OID, object>> groupOIDToUsersOIDs, 
            out Dictionary<OID, object> usersOIDs)
        {
            // whatAre[i] describes allActorsOIDs[i]. Any identity other than User or Group is
            // ignored.
            AccessControl.ActorIdentity[] whatAre = _SessionHolder.Session.AccessControlManager.WhatAre(allActorsOIDs);
            groupOIDToUsersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            usersOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < allActorsOIDs.Length; i++)
            {
                if (whatAre[i] == AccessControl.ActorIdentity.User)
                {
                    usersOIDs[allActorsOIDs[i]] = null;
                }
                else if (whatAre[i] == AccessControl.ActorIdentity.Group && !groupOIDToUsersOIDs.ContainsKey(allActorsOIDs[i]))
                {
                    Dictionary<OID, object> allUsersInGroup = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
                    allUsersInGroup.FillDictionary(_SessionHolder.Session.AccessControlManager.GroupManagment.GetAllUsers(allActorsOIDs[i]));
                    groupOIDToUsersOIDs[allActorsOIDs[i]] = allUsersInGroup;
                }
            }
        }

        /// <summary>Публикует папки пользователей</summary>
        /// <param name="userOIDToFoldersOIDs">Ключ - пользователь. Значения - папки</param>
        private void _PublishFolderstoUsers(Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs)
        {
            // An empty map means there is nothing to link.
            if (userOIDToFoldersOIDs == null || userOIDToFoldersOIDs.Count == 0)
            {
                return;
            }

            // Flattens the map into parallel arrays in which usersOIDs[k] goes with
            // foldersOIDs[k]. Users with empty sets are left out of both, which keeps the pairs
            // aligned.
            var usersOIDs = new List<OID>();
            var foldersOIDs = new List<OID[]>();
            foreach (KeyValuePair<OID, Dictionary<OID, object>> userOIDToFolderOIDs in userOIDToFoldersOIDs)
            {
                if (userOIDToFolderOIDs.Value == null || userOIDToFolderOIDs.Value.Count == 0)
                {
                    continue;
                }

                usersOIDs.Add(userOIDToFolderOIDs.Key);
                foldersOIDs.Add(userOIDToFolderOIDs.Value.Keys.ToArray());
            }

            _PublishFolderstoUsers(usersOIDs.ToArray(), foldersOIDs.ToArray());
        }
        
        /// <summary>Подцепляет папку к пользовательскому "Входу в систему"</summary>
        /// <param name="usersOIDs">Пользователи</param>
        /// <param name="foldersOIDs">Подцепляемые папки</param>
        private void _PublishFolderstoUsers(OID[] usersOIDs, OID[][] foldersOIDs)
        {
            // The two arrays must have the same length because they are paired by index. Any
            // mismatch or empty input means nothing is linked.
            if (usersOIDs == null || foldersOIDs == null || usersOIDs.Length == 0 || usersOIDs.Length != foldersOIDs.Length)
            {
                return;
            }

            Dictionary<OID, OID[]> folderToFolders = null;
            // With isStop false, each folder is placed only in the one container chosen per user,
            // either the named sub-folder or the first root.
            _GetFolderToFolders(usersOIDs, foldersOIDs, false, out folderToFolders);

            if (folderToFolders != null && folderToFolders.Count > 0)
            {
                // Each key is a shared folder and its value holds every target container collected
                // across all users. The folder is added into the Folders container of each target.
                foreach (KeyValuePair<OID, OID[]> folderToFolder in folderToFolders)
                {
                    if (folderToFolder.Value == null || folderToFolder.Value.Length == 0)
                    {
                        continue;
                    }

                    for (int i = 0; i < folderToFolder.Value.Length; i++)
                    {
                        _SessionHolder.ObjectDataManager.AddChild(folderToFolder.Value[i], Folder.Attributes.Folders.Tag, 
                            folderToFolder.Key);
                    }
                }
            }
        }

        /// <summary>
        /// For every pair of user i and folder foldersOIDs[i][j], this picks the user's containers
        /// the folder belongs in and merges the results per folder. If the folder has a unique
        /// sharing name, both roots are searched for a sub-folder with that UniqueName, and the
        /// first hit is used, or else the first root. Without a name, the entry point is used, or
        /// else the private folder. With isStop, both roots are added as well, so removal also
        /// reaches wherever the link might sit.
        /// </summary>
        private void _GetFolderToFolders(OID[] usersOIDs, OID[][] foldersOIDs, bool isStop, out Dictionary<OID, OID[]> folderOIDToFolerOIDs)
        {
            OID[] userEntryPointOIDs;
            OID[] privateFolderOIDs;
            // Returns arrays that line up with usersOIDs, so index i picks the roots of user i.
            _GetUsersEntryPointAndPrivateFolders(usersOIDs, out userEntryPointOIDs, out privateFolderOIDs);

            folderOIDToFolerOIDs = new Dictionary<OID, OID[]>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < foldersOIDs.Length; i++)
            {
                // The sharing name is read per user, because each user has a different list of
                // folders.
                TPropertyTag[][] propertyTagArray = new[] { new[] { Folder.Attributes.UniqueFolderNameForSharing.Tag } };
                ObjectProperty[][] folderProps = _SessionHolder.ObjectDataManager.GetProperties(foldersOIDs[i], propertyTagArray);
                
                // Unspecified means that the user has no such root. The checks below test both
                // roots with IsEmptyOrUnspecified before using them.
                OID rootFolderOID = Converters.OID.Unspecified;
                OID privateFolderOID = Converters.OID.Unspecified;

                if (!OIDExtensions.IsEmptyOrUnspecified(userEntryPointOIDs[i]))
                {
                    rootFolderOID = userEntryPointOIDs[i];  
                }

                if (!OIDExtensions.IsEmptyOrUnspecified(privateFolderOIDs[i]))
                {
                    privateFolderOID = privateFolderOIDs[i];
                }

                for (int j = 0; j < foldersOIDs[i].Length; j++)
                {
                    string folderShortName = string.Empty;
                    // The name is read only when the returned property really carries the
                    // sharing-name tag. Any other property leaves the name empty, so the folder
                    // takes the no-name path.
                    if (folderProps[j][0].PropertyTag.IsEquals(Folder.Attributes.UniqueFolderNameForSharing.Tag))
                    {
                        folderShortName = folderProps[j][0].Value.GetstrVal();
                    }

                    var folders = new HashSet<OID>();
                    if (!string.IsNullOrEmpty(folderShortName))
                    {
                        // Название файла под который выделяем пользователю отдельную папку
                        PropertyRestrictionHelper nameRestriction = new PropertyRestrictionHelper(CategoryPropertyTags.UniqueName, folderShortName,
                            DS.relopEQ.ConstVal);
                        // Limits the child search to objects whose UniqueName equals the folder's
                        // sharing name.
                        TableRestrictionHelper tableRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, nameRestriction);

                        // The entry point is added first, so containers[0] and the fallback prefer
                        // it over the private folder.
                        List<OID> containers = new List<OID>();
                        if (!OIDExtensions.IsEmptyOrUnspecified(rootFolderOID))
                        {
                            containers.Add(rootFolderOID);
                        }
                        if (!OIDExtensions.IsEmptyOrUnspecified(privateFolderOID))
                        {
                            containers.Add(privateFolderOID);
                        }

                        if (containers.Count > 0)
                        {
                            // Searches the folder contents of both roots in one call for a
                            // sub-folder carrying the sharing name.
                            OID[] foundFolderOIDs = _SessionHolder.ObjectDataManager.GetChildren(containers.ToArray(),
                                new[] { Messaging.Schema.MessagesFolder.PR_FOLDER_CONTENTS }, tableRestriction);

                            if (foundFolderOIDs != null && foundFolderOIDs.Length > 0)
                            {
                                // Only the first match is used, in whatever order GetChildren
                                // returns the results.
                                folders.Add(foundFolderOIDs[0]);
                            }
                            else
                            {
                                // When no named sub-folder exists, the folder is placed directly
                                // in the preferred root.
                                folders.Add(containers[0]);
                            }

                            // When unlinking, both roots are added too, so a link placed in a root
                            // earlier is also removed.
                            if (isStop)
                            {
                                for (int n = 0; n < containers.Count; n++)
                                {
                                    folders.Add(containers[n]);
                                }
                            }

                            OID[] addedFolderOIDs = null;
                            // The map is keyed by folder, so the targets of earlier users are
                            // kept. For example, if users A and B both get unnamed folder F with
                            // entry points EA and EB, F maps to {EA} after A and to {EA, EB} after
                            // B.
                            if (folderOIDToFolerOIDs.TryGetValue(foldersOIDs[i][j], out addedFolderOIDs))
                            {
                                for (int n = 0; n < addedFolderOIDs.Length; n++)
                                {
                                    folders.Add(addedFolderOIDs[n]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // No sharing name. Earlier targets are kept, and this user's entry point
                        // is added, or the private folder only if there is no entry point.
                        OID[] addedFolderOIDs = null;
                        if (folderOIDToFolerOIDs.TryGetValue(foldersOIDs[i][j], out addedFolderOIDs))
                        {
                            for (int n = 0; n < addedFolderOIDs.Length; n++)
                            {
                                folders.Add(addedFolderOIDs[n]);
                            }

                            if (!OIDExtensions.IsEmptyOrUnspecified(rootFolderOID))
                            {
                                folders.Add(rootFolderOID);
                            }
                            else if (!OIDExtensions.IsEmptyOrUnspecified(privateFolderOID))
                            {
                                folders.Add(privateFolderOID);
                            }
                        }
                        else if (!OIDExtensions.IsEmptyOrUnspecified(rootFolderOID))
                        {
                            folders.Add(rootFolderOID);
                        }
                        else if (!OIDExtensions.IsEmptyOrUnspecified(privateFolderOID))
                        {
                            folders.Add(privateFolderOID);
                        }
                    }

                    // If the user has neither root and no earlier targets exist, the folder gets
                    // no entry, so nothing is linked for it.
                    if (folders.Count > 0)
                    {
                        folderOIDToFolerOIDs[foldersOIDs[i][j]] = folders.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Reads each user's entry point and private entry point in one call. Both output arrays
        /// line up with usersOIDs, and a slot stays at the array default when its property is
        /// missing or not a single OID.
        /// </summary>
        private void _GetUsersEntryPointAndPrivateFolders(OID[] usersOIDs, out OID[] userEntryPointOIDs, out OID[] privateFolderOIDs)
        {
            // For null or empty input, both outputs are empty arrays, which matches a zero-length
            // user list.
            if (usersOIDs == null || usersOIDs.Count() == 0)
            {
                userEntryPointOIDs = new OID[0];
                privateFolderOIDs = new OID[0];
                return;
            }

            ObjectProperty[][] folderOIDsProps = _SessionHolder.ObjectDataManager.GetProperties(usersOIDs.ToArray(),
                new[] { AccessControl.Schema.PropertyTags.UserEntryPoint, AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });
            userEntryPointOIDs = new OID[usersOIDs.Count()];
            privateFolderOIDs = new OID[usersOIDs.Count()];

            for (int i = 0; i < folderOIDsProps.Length; i++)
            {
                // Both properties must come back. If only one does, both slots for that user keep
                // their default value.
                if (folderOIDsProps[i] == null || folderOIDsProps[i].Length != 2)
                {
                    continue;
                }

                // Only a single-OID value is taken. Any other value type leaves the slot at its
                // default.
                if (folderOIDsProps[i][0].Value.Discriminator == DS.ptOID.ConstVal)
                {
                    userEntryPointOIDs[i] = folderOIDsProps[i][0].Value.GetoidVal();
                }

                if (folderOIDsProps[i][1].Value.Discriminator == DS.ptOID.ConstVal)
                {
                    privateFolderOIDs[i] = folderOIDsProps[i][1].Value.GetoidVal();
                }
            }
        }
        #endregion

        #region IObjectContainerNotifier Delete Members
        /// <summary>Обработка события удаления актора из группы и удаления пользователя</summary>
        /// <param name="parentOIDs">Запись, из которой удаляют из контейнера.</param>
        /// <param name="parentCategoryOIDs">кАТЕГОРИЯ Родителя</param>
        /// <param name="containerTags">Контейнер, из которого удаляется.  Это таблица или папка</param>
        /// <param name="objectOIDs">Удаляемый объект</param>
        /// <param name="objectCategoryOIDs">objectCategoryOIDs</param>
        /// <param name="events">События.  не для внешнего использования</param>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, 
            OID[] objectCategoryOIDs, _Event[] events)
        {
            // Exceptions are traced in the same way as in OnRowsAdded. Unlinks done before a
            // failure stay done, and user cleanup does not run after a failure.
            try
            {
                // The same two collectors run on the deleted rows. Here they produce, for each
                // user, the folders the user may have lost.
                Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
                _FillUserOIDToFoldersOIDsModifySharedFolder(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, 
                    objectCategoryOIDs, userOIDToFoldersOIDs);

                _FillUserOIDToFoldersOIDsModifyGroups(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, 
                    userOIDToFoldersOIDs);

                // Unlinks only the folders the user can no longer reach through any other Access
                // entry or group.
                _StopPublishFolderstoUsers(userOIDToFoldersOIDs);

                // Runs after unlinking and only for deleted users, removing them from every
                // publication's Access list.
                _CleaningUsers(parentOIDs, containerTags, objectOIDs);
            }
            catch (Exception e)
            {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceError("PublishedFolderController.OnRowsDeleted: " + e);
            }
        }

        /// <summary>Удалить пользователей из таблиц.  Иначе будут бегать ошибки</summary>
        private void _CleaningUsers(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs)
        {
            // A row counts as a user deletion only when the parent is the actors dictionary itself
            // and the container is the user container. Removing a user from an ordinary group does
            // not count.
            Dictionary<OID, object> usersOIDsToRemove = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < parentOIDs.Length; i++)
            {
                if (parentOIDs[i].IsEquals(AccessControl.Schema.Objects.ActorsDictionaryOID) && 
                    containerTags[i].IsEquals(AccessControl.Schema.PropertyTags.UserContainer))
                {
                    // Setting the key through the indexer merges repeated rows for the same user.
                    usersOIDsToRemove[objectOIDs[i]] = null;
                }
            }

            if (usersOIDsToRemove.Count == 0)
            {
                return;
            }

            _RemoveUsersFromPublication(usersOIDsToRemove.GetKeyArray());
        }

        /// <summary>Очистить от публикаций удаленных пользователей</summary>
        private void _RemoveUsersFromPublication(OID[] usersOIDs)
        {
            if (usersOIDs == null || usersOIDs.Length == 0)
            {
                return;
            }

            // Finds every object that holds any of these users in its Access container.
            OID[] OIDsToRemove = _SessionHolder.ObjectDataManager.GetParents(usersOIDs, new[] { BasePublication.Attributes.Access.Tag }, 
                default(TableRestriction), true, true);

            List<OID[][]> toRemove = new List<OID[][]>();
            List<TPropertyTag[]> tags = new List<TPropertyTag[]>();

            // Builds parallel arrays for RemoveChildren. Publication k gets the Access tag and the
            // full usersOIDs array, whichever of those users it actually lists.
            foreach (OID OIDToRemove in OIDsToRemove)
            {
                toRemove.Add(new[] { usersOIDs });
                tags.Add(new[] { BasePublication.Attributes.Access.Tag });
            }

            // RemoveChildren is called only when some publication lists these users.
            if (OIDsToRemove.Length != 0)
            {
                _SessionHolder.ObjectDataManager.RemoveChildren(OIDsToRemove, tags.ToArray(), toRemove.ToArray());
            }
        }

        private void _StopPublishFolderstoUsers(Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs)
        {
            if (userOIDToFoldersOIDs == null || userOIDToFoldersOIDs.Count == 0)
            {
                return;
            }

            // Changes the map in place, removing folders and users that still have access, so only
            // real losses remain.
            _FiltredFolderToStopPublish(userOIDToFoldersOIDs);

            // Flattens the map into pairs aligned by index, in the same way as the publish path,
            // skipping users with empty sets.
            var usersOIDs = new List<OID>();
            var foldersOIDs = new List<OID[]>();
            foreach (KeyValuePair<OID, Dictionary<OID, object>> userOIDToFolderOIDs in userOIDToFoldersOIDs)
            {
                if (userOIDToFolderOIDs.Value == null || userOIDToFolderOIDs.Value.Count == 0)
                {
                    continue;
                }

                usersOIDs.Add(userOIDToFolderOIDs.Key);
                foldersOIDs.Add(userOIDToFolderOIDs.Value.Keys.ToArray());
            }

            _StopPublishFolderstoUsers(usersOIDs.ToArray(), foldersOIDs.ToArray());
        }

        /// <summary>Фильтрует удаляемые папки.  Если у пользователя еще есть доступ, то он не удаляется</summary>
        private void _FiltredFolderToStopPublish(Dictionary<OID, Dictionary<OID, object>> userOIDToFoldersOIDs)
        {
            // Collects every candidate folder once, so the Access lists of all of them are read in
            // one pass.
            Dictionary<OID, object> allFolder = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            foreach (KeyValuePair<OID, Dictionary<OID, object>> userOIDToFolderOIDs in userOIDToFoldersOIDs)
            {
                if (userOIDToFolderOIDs.Value == null || userOIDToFolderOIDs.Value.Count == 0)
                {
                    continue;
                }

                allFolder.FillDictionary(userOIDToFolderOIDs.Value.Keys.ToArray());
            }

            Dictionary<OID, Dictionary<OID, object>> realUserOIDToFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // Works out who still reaches each of these folders after the deletion, directly or
            // through a group.
            _FillRealUserOIDsToFolderOIDs(allFolder.GetKeyArray(), realUserOIDToFoldersOIDs);
            // Collects users whose candidate folders are all still reachable. They are removed
            // after the loop so the map is not changed while it is being enumerated.
            var publishesUsersOIDToFoldersOIDs = new List<OID>();

            Dictionary<OID, Dictionary<OID, object>> originalUserOIDToFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
            // Copies the outer map so the loop can walk the copy while writing entries back into
            // userOIDToFoldersOIDs.
            originalUserOIDToFoldersOIDs.FillDictionary(userOIDToFoldersOIDs.GetKeyArray(), userOIDToFoldersOIDs.GetValueArray());
            foreach (KeyValuePair<OID, Dictionary<OID, object>> userOIDToFolderOIDs in originalUserOIDToFoldersOIDs)
            {
                OID userOID = userOIDToFolderOIDs.Key;

                Dictionary<OID, object> foldersOIDs;
                if (!realUserOIDToFoldersOIDs.TryGetValue(userOID, out foldersOIDs))
                {
                    // A user with no remaining access keeps every candidate folder, so all of them
                    // are unlinked.
                    continue;
                }

                foreach (KeyValuePair<OID, object> realFolderOIDs in foldersOIDs)
                {
                    // For example, if U's candidates are {F1, F2} and U still reaches F1 through
                    // another group, the candidates become {F2}.
                    userOIDToFolderOIDs.Value.Remove(realFolderOIDs.Key);
                }

                if (userOIDToFolderOIDs.Value.Count == 0)
                {
                    // Nothing is left to unlink for this user, so the whole entry is dropped.
                    publishesUsersOIDToFoldersOIDs.Add(userOID);
                }
                else
                {
                    userOIDToFoldersOIDs[userOID] = userOIDToFolderOIDs.Value;
                }
            }

            foreach (OID userOID in publishesUsersOIDToFoldersOIDs)
            {
                userOIDToFoldersOIDs.Remove(userOID);
            }
        }

        /// <summary>Убрать папку из входа пользователя</summary>
        /// <param name="usersOIDs">Пользователи</param>
        /// <param name="foldersOIDs">Папки</param>
        private void _StopPublishFolderstoUsers(OID[] usersOIDs, OID[][] foldersOIDs)
        {
            // Requires parallel arrays of equal length, in the same way as the publish path.
            // Otherwise nothing is removed.
            if (usersOIDs == null || foldersOIDs == null || usersOIDs.Length == 0 || usersOIDs.Length != foldersOIDs.Length)
            {
                return;
            }

            Dictionary<OID, OID[]> folderToFolders = null;
            // With isStop true, the targets include both user roots as well as any named
            // sub-folder, so the link is removed wherever it could be.
            _GetFolderToFolders(usersOIDs, foldersOIDs, true, out folderToFolders);
            if (folderToFolders != null && folderToFolders.Count > 0)
            {
                foreach (KeyValuePair<OID, OID[]> folderToFolder in folderToFolders)
                {
                    if (folderToFolder.Value == null || folderToFolder.Value.Length == 0)
                    {
                        continue;
                    }

                    for (int i = 0; i < folderToFolder.Value.Length; i++)
                    {
                        // Removes the shared folder from the Folders container of each target
                        // collected across all users.
                        _SessionHolder.ObjectDataManager.RemoveChild(folderToFolder.Value[i], Folder.Attributes.Folders.Tag, folderToFolder.Key);
                    }
                }
            }
        }
        #endregion

        #region IObjectContainerNotifier Members
        /// <summary>обработка события модификации</summary>
        /// <param name="objectOIDs">Обрабатываемый объект</param>
        /// <param name="objectCategoryOIDs">Категория обрабатываемого объекта</param>
        /// <param name="modifiedTags">Тег изменяемого объекта</param>
        /// <param name="events">События.  Не для внешнего использования</param>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
        }
        #endregion

        #region IDisposable Members & Methods
        /// <summary>
        /// Only drops the reference and does not dispose the session holder.
        /// </summary>
        public void Dispose()
        {
            _SessionHolder = null;
        }
        #endregion

        #region Methods
        /// <summary>Перепубликует папки</summary>
        internal void RepublishingFolders()
        {
            // Covers all publication objects of BasePublication or any category derived from it.
            OID[] publishedFolderOIDs = _GetAllPublishedFoldersOIDs();
            foreach (OID publishedFolderOID in publishedFolderOIDs)
            {
                // Each folder has its own try block, so one failing folder is traced and the
                // others are still republished.
                try
                {
                    _RepublishingFolder(publishedFolderOID);
                }
                catch (Exception e)
                {

                    TraceSources.Main.Instance.TraceError(e.ToString());
                }
            }
        }

        /// <summary>
        /// Rebuilds the links of one folder from its current Access list. Every user who can reach
        /// it gets the folder linked, and every other user gets it unlinked from all of their
        /// possible locations.
        /// </summary>
        private void _RepublishingFolder(OID folderOID)
        {
            Dictionary<OID, Dictionary<OID, object>> userOIDToPublishedFoldersOIDs = new Dictionary<OID, Dictionary<OID, object>>(
                Converters.OID.EqualityComparer.Instance);
            // Finds the users who currently have access to this folder, directly or through a
            // group.
            _FillRealUserOIDsToFolderOIDs(new[] { folderOID }, userOIDToPublishedFoldersOIDs);

            // Every user is visited, so each call does one link or unlink pass for all users.
            OID[] usersOIDs = _SessionHolder.Session.AccessControlManager.UserManagment.Users;
            var publihesUsersOIDs = new List<OID>();
            var publihesFolderOIDs = new List<OID[]>();
            var unpublishesUsersOIDs = new List<OID>();
            var unpublishesFolderOIDs = new List<OID[]>();

            foreach (OID userOID in usersOIDs)
            {
                if (userOIDToPublishedFoldersOIDs.ContainsKey(userOID))
                {
                    publihesUsersOIDs.Add(userOID);
                    // Each user is paired with a one-element folder array, which keeps the user
                    // and folder arrays aligned by index.
                    publihesFolderOIDs.Add(new[] { folderOID });
                }
                else
                {
                    unpublishesUsersOIDs.Add(userOID);
                    unpublishesFolderOIDs.Add(new[] { folderOID });
                }
            }

            // The publish and unpublish calls are made only when they have users, because an empty
            // array would do nothing anyway.
            if (publihesUsersOIDs.Count != 0)
            {
                _PublishFolderstoUsers(publihesUsersOIDs.ToArray(), publihesFolderOIDs.ToArray());
            }

            if (unpublishesUsersOIDs.Count != 0)
            {
                // Unlinking runs with isStop, so it also clears links that might sit directly in
                // either root of users without access.
                _StopPublishFolderstoUsers(unpublishesUsersOIDs.ToArray(), unpublishesFolderOIDs.ToArray());
            }
        }

        #region Получение деволтного набора перекинутых папок

        /// <summary>
        /// Returns every object whose category is BasePublication or one of the categories found
        /// through their ParentCategories link to it.
        /// </summary>
        private OID[] _GetAllPublishedFoldersOIDs()
        {
            // Это категория для которой создавалась таблица
            Dictionary<OID, object> ourCategoriesOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            // Кинуть сюда головной обобщенной категории
            OID[] childrenOIDs = _SessionHolder.ObjectDataManager.GetParents(new[] { Schema.Publication.BasePublication.Category.OID }, 
                new[] { CategoryPropertyTags.ParentCategories }, default(TableRestriction), false, true);
            // Adds the categories that list BasePublication's category in their ParentCategories.
            ourCategoriesOIDs.FillDictionary(childrenOIDs);
            // The base category is added as well, so objects created directly in it are found too.
            ourCategoriesOIDs[Schema.Publication.BasePublication.Category.OID] = null;

            ObjectProperty categoryOIDsProp = new ObjectProperty();
            categoryOIDsProp.PropertyTag = ObjectPropertyTags.ObjectCategoryOID;
            // The tag type is set to multi-value OID to match the value set below, which holds all
            // collected categories.
            categoryOIDsProp.PropertyTag.Type = DS.ptmvOID.ConstVal;
            categoryOIDsProp.Value.SetMVoidVal(ourCategoriesOIDs.GetKeyArray());

            PropertyRestriction restriction = new PropertyRestriction();
            restriction.PropertyTag = ObjectPropertyTags.ObjectCategoryOID;
            // Compares ObjectCategoryOID with the multi-value list of categories collected above.
            restriction.PropertyValue = categoryOIDsProp;
            restriction.relop = DS.relopEQ.ConstVal;

            TableRestriction tableRestriction = new TableRestriction();
            tableRestriction.RestrictionType = DS.resProperty.ConstVal;
            tableRestriction.Restriction = new object[] { restriction };

            // Runs the restriction across containers with no sort order, and returns the matching
            // objects' OIDs as the publications to republish.
            return _SessionHolder.ObjectDataManager.GetObjectsInContainers(null, tableRestriction, default(SortOrderSet));
        }
        #endregion
        #endregion
    }
}
