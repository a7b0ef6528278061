/*
 * Lets the user edit which users and groups may read a document-type field and which of those may
 * also modify it, shown as a three-column grid. Activation clears the caches, loads group names,
 * reads the current readers from server ACLs (taken from the parent object when the field is new),
 * layers the modifiers from the ModificationActors property on top, rebuilds the grid and attaches
 * handlers. The selection control adds actors as Editor, and the permission column's context menu
 * switches a row between Reviewer and Editor or removes it. All edits go to
 * _ActorOIDToPermissionLevel, which Dirty and save compare against the _Initialized* baselines
 * taken at load. Saving writes read-right changes as ACLs and modifiers as the ModificationActors
 * and ReadOnly properties.
 */
using DS;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.ACL
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple;
    using Dravodor.JalmeZo.ObjectModel.Properties;
    using Dravodor.TemplateLibrary;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

    /// <page includeResourcesOf="DataRepresentation/View/BusinessLogic/DocumentType/DocumentTypeField/ACL/DocumentTypeFieldACLForm.cs" />
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class DocumentTypeFieldACLForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Уникальное имя элемента управления.
        /// </summary>
        public static string UniqueName = typeof(DocumentTypeFieldACLForm).FullName;

        /// <summary>
        /// Инициализированные ли объекты только для чтения.
        /// </summary>
        private bool _InitialiedReadOnly;

        /// <summary>
        /// Загружена ли информация обо всех субъектах доступа.
        /// </summary>
        private bool _LoadActorsInfoAllActorsLoaded;

        /// <summary>
        /// Могут ли читать субъекты доступа с этим OID.
        /// </summary>
        private readonly Dictionary<DS.OID, object> _InitializedActorsOIDsCanRead = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Наследованные субъекты доступа с этими OID.
        /// </summary>
        private readonly Dictionary<DS.OID, object> _InitializedInheritedActorOIDs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Могут ли модифицировать субъекты доступа с этим OID.
        /// </summary>
        private readonly Dictionary<DS.OID, object> _InitializedActorsOIDsCanModify = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Соответствие между OID'ом субъекта и информацией о доступе.
        /// </summary>
        private readonly Dictionary<DS.OID, ActorInfo> _ActorOIDToActorInfo = new Dictionary<DS.OID, ActorInfo>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Соответствие между OID'ом субъекта и информацией об уровне доступа.
        /// </summary>
        private readonly Dictionary<DS.OID, PermissionLevel> _ActorOIDToPermissionLevel = new Dictionary<DS.OID, PermissionLevel>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Контекстное меню для уровней доступа отдельного субъекта.
        /// </summary>
        private readonly ContextMenu _ContextMenuForPermisionLevel = new ContextMenu();
        #endregion

        #region .CTOR

        /// <summary>
        /// Инициализировать экземпляр класса <see cref="DocumentTypeFieldACLForm"/>.
        /// </summary>
        public DocumentTypeFieldACLForm()
        {
            InitializeComponent();
        }
        #endregion

        #region IPersonalControl Members

        /// <summary>
        /// Возвращает значение, показывающее, что значение элемента controla менялось.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                // DirtyActors rebuilds its comparison lists on every read, so this property costs
                // a full pass over the permission map each time it is queried.
                return base.Dirty || DirtyActors;
            }
        }

        #endregion

        /// <summary>
        /// Активировать связанный элемент управления.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Everything after this reads ObjectHolder and its Session.
            base.ActivateRoutine();

            // The caches are cleared so that a second activation starts from server state and not
            // from earlier edits.
            _ActorOIDToActorInfo.Clear();
            _ActorOIDToPermissionLevel.Clear();
            // Without this reset, an earlier load-all call would make _LoadActorsInfo return at
            // once and no user names would be fetched.
            _LoadActorsInfoAllActorsLoaded = false;
                                                
            // The exclusion list starts empty and is filled by _UpdateExcludeActorsOIDs once
            // _ReloadGrid has run.
            _ActorsSelectionControl.Initialize(ObjectHolder.Session, new DS.OID[0]);
            // Groups must be in _ActorOIDToActorInfo before readers are loaded: _LoadActorsInfo
            // creates only User entries, and _LoadReaderActors drops any actor that has no cached
            // entry.
            _ReloadGroupInfos();

            // load inherited information
            _LoadReaderActors();
            // Must run after _LoadReaderActors, because it reads _InitializedActorsOIDsCanRead and
            // raises existing Reviewer entries to Editor.
            _LoadModificationActors();
            _ReloadGrid();

            // Handlers are attached on every activation and removed only in Shutdown, so each
            // activation needs a Shutdown before the next one.
            _AdviceEvents();
        }

        /// <summary>
        /// Загрузить пользователей которые могут читать.
        /// </summary>
        private void _LoadReaderActors()
        {
            // The inherited set is rebuilt here; _SaveActorsCanRead later uses it to decide
            // whether inheritance must be reset.
            _InitializedInheritedActorOIDs.Clear();

            DS.OID[] actorsOID;
            ACL[] inheritedACL;

            if (IsNew)
            {
                // A new field has no server object yet, so its rights are predicted from the
                // parent.
                DS.OID parentID = ObjectHolder.Parent.Id;

                if (ObjectHolder.Session.ObjectDataManager.GetExistance(parentID) == false)
                {
                    // When the parent is not on the server either, the categories storage object
                    // stands in as the source of rights.
                    parentID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID;
                }

                DS.OID[] inheritedActorsOID = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetEffectiveActors(parentID);
                // For a new field every effective actor of the parent counts as inherited, so
                // removing any of them later triggers an inheritance reset.
                _InitializedInheritedActorOIDs.FillDictionary(inheritedActorsOID);
                actorsOID = inheritedActorsOID;
                inheritedACL = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetEffectiveACLs(parentID, actorsOID);
            }
            else
            {
                // For an existing field the inherited actors are recorded on their own, while the
                // effective actors and their ACLs come from the field itself.
                var inheritedActorsOID = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetInheritedActors(ObjectHolder.Id);
                _InitializedInheritedActorOIDs.FillDictionary(inheritedActorsOID);

                actorsOID = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetEffectiveActors(ObjectHolder.Id);
                inheritedACL = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetEffectiveACLs(ObjectHolder.Id, actorsOID);
            }

            // Actors with no cache entry after this call are skipped in the loop below; the
            // Administrator user and Administrators group never get entries.
            _LoadActorsInfo(actorsOID);

            List<DS.OID> canReadActors = new List<DS.OID>();
            for (Int32 i = 0; i < actorsOID.Length; i++)
            {
                DS.OID actorOID = actorsOID[i];
                // inheritedACL is indexed in step with actorsOID. For actors [A, B] with Read =
                // Allowed for A and not Allowed for B, only A is kept.
                if (_ActorOIDToActorInfo.ContainsKey(actorOID) && (inheritedACL[i].Read == PermissionState.Allowed))
                {
                    canReadActors.Add(actorOID);
                }
            }

            _InitializedActorsOIDsCanRead.Clear();
            _InitializedActorsOIDsCanRead.FillDictionary(canReadActors);

            // Every reader starts as Reviewer; _LoadModificationActors may raise some of them to
            // Editor.
            foreach (var item in _InitializedActorsOIDsCanRead)
            {
                _ActorOIDToPermissionLevel[item.Key] = PermissionLevel.Reviewer;
            }
        }

        /// <summary>
        /// Загрузить пользователей которые могут модифицировать.
        /// </summary>
        private void _LoadModificationActors()
        {
            _InitializedActorsOIDsCanModify.Clear();

            // ReadOnly counts as true only when the property exists and is set.
            _InitialiedReadOnly = ObjectHolder[PropertyTags.ReadOnly].Exists && ObjectHolder[PropertyTags.ReadOnly].BoolValue;

            // A missing or empty modifier list means one of two things. If ReadOnly is set, nobody
            // may modify and every reader stays Reviewer. Otherwise every reader is an Editor.
            // _SaveActorsCanModify writes exactly these two forms.
            if (ObjectHolder[PropertyTags.ModificationActors].Exists == false ||
                ObjectHolder[PropertyTags.ModificationActors].OIDs.Length == 0)
            {
                if (_InitialiedReadOnly)
                {
                    return;
                }

                // The loop walks a key array instead of the dictionary itself because its body
                // writes into that same dictionary.
                foreach (DS.OID actorOID in _ActorOIDToPermissionLevel.GetKeyArray())
                {
                    _ActorOIDToPermissionLevel[actorOID] = PermissionLevel.Editor;
                    _InitializedActorsOIDsCanModify[actorOID] = null;
                }

                return;
            }

            DS.OID[] readOnlyOIDs = ObjectHolder[PropertyTags.ModificationActors].OIDs;

            // Only OIDs from the property that are also current readers enter the modify baseline.
            foreach (DS.OID readOnlyOID in readOnlyOIDs)
            {
                // only readers can modify here
                if (_InitializedActorsOIDsCanRead.ContainsKey(readOnlyOID))
                {
                    _InitializedActorsOIDsCanModify[readOnlyOID] = null;
                }
            }

            // No listed modifier is a reader, so every reader stays Reviewer.
            if (_InitializedActorsOIDsCanModify.Count == 0)
            {
                return;
            }

            // Groups are split from the rest; an actor without a cache entry counts as a non-group
            // here.
            List<DS.OID> actorsOIDWithoutGroups = new List<DS.OID>();
            List<DS.OID> groupsOID = new List<DS.OID>();
            foreach (var keyValue in _InitializedActorsOIDsCanModify)
            {
                DS.OID actorOID = keyValue.Key;
                ActorInfo actorInfo;
                if (_ActorOIDToActorInfo.TryGetValue(actorOID, out actorInfo) && actorInfo.Type == ActorInfo.ActorType.Group)
                {
                    groupsOID.Add(actorOID);
                }
                else
                {
                    actorsOIDWithoutGroups.Add(actorOID);
                }
            }

            // Fetches cache entries for any listed OIDs not cached yet.
            _LoadActorsInfo(readOnlyOIDs);

            if (actorsOIDWithoutGroups.Count != 0)
            {
                // exclude users - not reader
                var canReads = ObjectHolder.Session.ObjectDataManager.AccessControlManager.CanUsersReadObjects(actorsOIDWithoutGroups.ToArray(), new DS.OID[] { ObjectHolder.Id });
                for (Int32 i = 0; i < actorsOIDWithoutGroups.Count; ++i)
                {
                    if (canReads[i][0])
                    {
                        _ActorOIDToPermissionLevel[actorsOIDWithoutGroups[i]] = PermissionLevel.Editor;
                    }
                }
            }

            foreach (DS.OID actorOID in groupsOID)
            {
                // The guard keeps a group from being added to the map if it has no reader entry.
                if (_ActorOIDToPermissionLevel.ContainsKey(actorOID))
                {
                    _ActorOIDToPermissionLevel[actorOID] = PermissionLevel.Editor;
                }
            }
        }

        /// <summary>
        /// Перегрузить таблицу.
        /// </summary>
        private void _ReloadGrid()
        {
            // The grid is rebuilt from the permission map alone. Every key is expected to have an
            // info entry, otherwise the indexer on the next lines throws KeyNotFoundException.
            _DataGridViewActors.Rows.Clear();
            foreach (var keyValue in _ActorOIDToPermissionLevel)
            {
                ActorInfo actorInfo = _ActorOIDToActorInfo[keyValue.Key];
                _AddActorInfoToGrid(actorInfo, keyValue.Value);
            }

            // _AddActorInfoToGrid inserts each row at the top, so the rows are sorted by name once
            // they have all been added.
            _DataGridViewActors.Sort(_ColumnName, ListSortDirection.Ascending);
            // Refreshes the exclusion list so the selection control cannot offer actors that are
            // already listed.
            _UpdateExcludeActorsOIDs();
        }
        #region IPersonalControl Members

        /// <summary>
        /// Деактивировать элемент управления.
        /// </summary>
        public override void Shutdown()
        {
            // Handlers are detached before the base shutdown runs.
            _UnadviceEvents();
            base.Shutdown();
        }

        /// <summary>
        /// Присоединиться к обработчикам собыий.
        /// </summary>
        private void _AdviceEvents()
        {
            // Added here and removed in _UnadviceEvents with freshly created delegates; removal
            // still works because delegates compare equal when their target and method are the
            // same.
            _ActorsSelectionControl.OnActorsSelected += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionEventHandler(_ActorsSelectionControl_OnActorsSelected);
            _DataGridViewActors.CellMouseClick += new DataGridViewCellMouseEventHandler(_DataGridViewActors_CellMouseClick);
        }

        #endregion

        #region GridView event handlers

        /// <summary>
        /// Обработчик события нажатия на ячейку таблицы.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы, характерные для события.</param>
        private void _DataGridViewActors_CellMouseClick(object sender,
            DataGridViewCellMouseEventArgs e)
        {
            // DataGridView reports -1 for a click on a header row or header column.
            if ((e.RowIndex == -1) || (e.ColumnIndex == -1))
            {
                return;
            }

            // Index 2 is the third column, _ColumnPermisionLevel. The menu items act on the
            // selected row; the designer sets full-row selection with MultiSelect off, so a cell
            // click selects its row.
            if (e.ColumnIndex == 2)  // Permission column
            {
                _InitializeMenu(e.RowIndex);
                // The menu opens at the top-left corner of the clicked cell, in grid coordinates.
                Point loc = _DataGridViewActors.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true).Location;
                _ContextMenuForPermisionLevel.Show(_DataGridViewActors, loc);
            }
        }

        #endregion

        /// <summary>
        /// Отсоединиться от обработчиков событий.
        /// </summary>
        private void _UnadviceEvents()
        {
            _ActorsSelectionControl.OnActorsSelected -= new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionEventHandler(_ActorsSelectionControl_OnActorsSelected);
            _DataGridViewActors.CellMouseClick -= new DataGridViewCellMouseEventHandler(_DataGridViewActors_CellMouseClick);
        }

        #region Adding actors

        /// <summary>
        /// Обработчик события выбора субъектов доступа.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы, характерные для события.</param>
        private void _ActorsSelectionControl_OnActorsSelected(object sender,
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionEventArgs e)
        {
            // The OIDs from the selection control become the params array; a null value is ignored
            // there.
            _AddActotrToGrid(e.ActorsOIDs);
        }

        /// <summary>
        /// Adds the actotr to grid.
        /// </summary>
        private void _AddActotrToGrid(params DS.OID[] actorsOIDs)
        {
            // An empty array is not stopped here. It reaches _LoadActorsInfo, which treats an
            // empty array as a request to load every user.
            if (actorsOIDs == null)
            {
                return;
            }

            _LoadActorsInfo(actorsOIDs);

            foreach (DS.OID actorOID in actorsOIDs)
            {
                // A newly picked actor always starts as Editor. Duplicates are kept out only by
                // the exclusion list, since a repeated OID would get a second grid row.
                _ActorOIDToPermissionLevel[actorOID] = PermissionLevel.Editor;
                _AddActorInfoToGrid(_ActorOIDToActorInfo[actorOID], PermissionLevel.Editor);
            }

            // The new actors are excluded from further selection.
            _UpdateExcludeActorsOIDs();

            // Tells listeners that Dirty may have changed; Dirty itself is worked out lazily.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Загрузить информацию субъектов доступа с этими <see cref="DS.OID"/>
        /// </summary>
        private void _LoadActorsInfo(params DS.OID[] actorsOIDs)
        {
            // Once every user has been loaded, later calls have nothing to fetch and return at
            // once.
            if (ObjectHolder == null || _LoadActorsInfoAllActorsLoaded)
            {
                return;
            }

            AccessControl.UserInfo[] userInfos;

            // An empty array means "load all users". The cache is cleared first, and the group
            // entries are loaded again.
            if (actorsOIDs.Length == 0)
            {
                // The group entries must be reloaded because the whole cache was just cleared.
                _LoadActorsInfoAllActorsLoaded = true;
                _ActorOIDToActorInfo.Clear();
                _ReloadGroupInfos();
            }
            else
            {
                // Only OIDs missing from the cache are requested. If all of them are cached, no
                // server call is made.
                List<DS.OID> actorOIDsToLoad = new List<DS.OID>();
                foreach (DS.OID actorOID in actorsOIDs)
                {
                    if (_ActorOIDToActorInfo.ContainsKey(actorOID) == false)
                    {
                        actorOIDsToLoad.Add(actorOID);
                    }
                }

                if (actorOIDsToLoad.Count == 0)
                {
                    return;
                }

                actorsOIDs = actorOIDsToLoad.ToArray();
            }

            // After the branch above the array is empty only in the load-all case.
            if (actorsOIDs.Length == 0)
            {
                userInfos = ObjectHolder.Session.AccessControlManager.UserManagment.UserInfos;
            }
            else
            {
                userInfos = ObjectHolder.Session.AccessControlManager.UserManagment.GetUserInfos(actorsOIDs);
            }

            foreach (AccessControl.UserInfo userInfo in userInfos)
            {
                // Empty or unspecified OIDs and the Administrator user get no entry, so they
                // cannot appear in the grid. An existing entry is overwritten.
                if (userInfo.UserOID.IsEmptyOrUnspecified() == false &&
                    DS.OIDExtensions.IsEquals(userInfo.UserOID, AccessControl.Schema.Objects.AdministratorUserOID) == false)
                {
                    // The display name uses the form "FullName (Login)", for example "Full Name
                    // (login)".
                    _ActorOIDToActorInfo[userInfo.UserOID] =
                        new ActorInfo(userInfo.UserOID,
                            string.Format("{0} ({1})", userInfo.FullName, userInfo.Login),
                            ActorInfo.ActorType.User);
                }
            }
        }

        /// <summary>
        /// Загрузить или обновить информацию о группах.
        /// </summary>
        private void _ReloadGroupInfos()
        {
            // get ALL name
            AccessControl.GroupInfo[] groupInfoALL =
                ObjectHolder.Session.AccessControlManager.GroupManagment.GetGroupInfos(
                    new DS.OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID });
            // The actors-dictionary group is renamed to the localized "all" name. The code expects
            // at least one result for the one OID it requested.
            groupInfoALL[0].Name = Resources.GroupALLName;

            AccessControl.GroupInfo[] groupInfos = ObjectHolder.Session.AccessControlManager.GroupManagment.GroupInfos;
            // The array gets one slot per group plus one. With 3 groups it has 4 slots: indices 0
            // to 2 hold the groups and index 3 holds the ALL group.
            var fullGroupInfos = new AccessControl.GroupInfo[groupInfoALL.Length + groupInfos.Length];

            Array.Copy(groupInfos, fullGroupInfos, groupInfos.Length);
            fullGroupInfos[fullGroupInfos.Length - 1] = groupInfoALL[0];

            foreach (AccessControl.GroupInfo groupInfo in fullGroupInfos)
            {
                // The Administrators group is skipped. Every other group is stored, or
                // overwritten, as a Group entry, so renamed groups get their new names.
                if (DS.OIDExtensions.IsEquals(groupInfo.GroupOID, AccessControl.Schema.Objects.AdministratorsGroupOID) == false)
                {
                    _ActorOIDToActorInfo[groupInfo.GroupOID] =
                        new ActorInfo(groupInfo.GroupOID, groupInfo.Name, ActorInfo.ActorType.Group);
                }
            }
        }
        #endregion

        #region Grid support

        /// <summary>
        /// Добавляет информацию объекта доступа 
        /// </summary>
        private void _AddActorInfoToGrid(ActorInfo actorInfo,
            PermissionLevel permissionLevel)
        {
            // The cells are added in column order: icon, name, level. The level cell's Tag holds
            // the enum that _InitializeMenu reads back, and the row Tag holds the OID used by
            // removal and by level changes.
            System.Windows.Forms.DataGridViewRow row = new DataGridViewRow();

            DataGridViewImageCell imageCell = new DataGridViewImageCell();
            imageCell.ImageLayout = DataGridViewImageCellLayout.Zoom;
            // Users get the single-user icon; groups, including the ALL group, get the multi-user
            // icon.
            imageCell.Value = (actorInfo.Type == ActorInfo.ActorType.User) ? Resources.IconUser : Resources.IconUsers;
            row.Cells.Add(imageCell);

            DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell();
            textCell.Value = actorInfo.DisplayName;
            row.Cells.Add(textCell);

            textCell = new DataGridViewTextBoxCell();
            textCell.Value = _GetPermisionLevelDisplayName(permissionLevel);
            textCell.Tag = permissionLevel;
            row.Cells.Add(textCell);

            row.Tag = actorInfo.OID;

            // New rows go to the top and are selected. When actors are added after load no sort
            // follows, so they stay at the top; with MultiSelect off, selecting one row clears the
            // previous selection.
            _DataGridViewActors.Rows.Insert(0, row); // insert row
            row.Selected = true;
        }

        /// <summary>
        /// Отобразить уровень доступа.
        /// </summary>
        /// <param name="permisionLevel">Уровень доступа.</param>
        private string _GetPermisionLevelDisplayName(PermissionLevel permisionLevel)
        {
            // Only Reviewer and Editor have labels; any other value shows as an empty string.
            switch (permisionLevel)
            {
                case PermissionLevel.Reviewer:
                    return Resources.Read;
                case PermissionLevel.Editor:
                    return Resources.ReadAndWrite;
                default:
                    return string.Empty;
            }
        }

        #endregion

        #region Menu support

        /// <summary>
        /// Инициализировать меню.
        /// </summary>
        /// <param name="rowIndex">Индекс строки, содержащей информации об уровне доступа.</param>
        private void _InitializeMenu(Int32 rowIndex)
        {
            if (rowIndex == -1)
            {
                return;
            }

            // The menu is rebuilt on every open, so its check marks always match the row that was
            // clicked.
            _ContextMenuForPermisionLevel.MenuItems.Clear();

            DataGridViewTextBoxCell textCell = _DataGridViewActors.Rows[rowIndex].Cells[2] as DataGridViewTextBoxCell;

            // A row whose level cell has no PermissionLevel tag is treated as Reviewer.
            PermissionLevel currentLevel = PermissionLevel.Reviewer;
            if (textCell != null && textCell.Tag is PermissionLevel)
            {
                currentLevel = (PermissionLevel)textCell.Tag;
            }

            MenuItem iReadOnly = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.Reviewer));
            iReadOnly.Click += new EventHandler(menuItemRead_Click);
            iReadOnly.Checked = currentLevel == PermissionLevel.Reviewer;

            MenuItem iReadAndWrite = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.Editor));
            iReadAndWrite.Click += new EventHandler(menuItemReadAndWrite_Click);
            iReadAndWrite.Checked = currentLevel == PermissionLevel.Editor;

            // In a WinForms ContextMenu an item with the text "-" is drawn as a separator line.
            _ContextMenuForPermisionLevel.MenuItems.Add("-");

            MenuItem iRemove = _ContextMenuForPermisionLevel.MenuItems.Add(Resources.Remove);
            iRemove.Click += new EventHandler(menuItemRemove_Click);
        }

        /// <summary>
        /// Обработчик события нажатия на "Удалить"
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы, характерные для события.</param>
        private void menuItemRemove_Click(object sender, EventArgs e)
        {
            // Removal changes only the in-memory map. The server is updated at save, through the
            // difference against the baseline.
            _RemoveSelectedActors();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Удалить выделенные субъекты доступа.
        /// </summary>
        private void _RemoveSelectedActors()
        {
            // With MultiSelect off, at most one row is selected, so the loop removes one actor.
            if (_DataGridViewActors.SelectedRows.Count == 0)
            {
                return;
            }

            foreach (DataGridViewRow dataGridViewRow in _DataGridViewActors.SelectedRows)
            {
                DS.OID actorOID = (DS.OID)dataGridViewRow.Tag;
                _DataGridViewActors.Rows.Remove(dataGridViewRow);
                // The cached actor info is kept so that the actor can be re-added without another
                // fetch.
                _ActorOIDToPermissionLevel.Remove(actorOID);
            }

            // Removed actors become selectable again.
            _UpdateExcludeActorsOIDs();
        }

        /// <summary>
        /// Обработчик события нажатия на "Чтение и запись"
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы, характерные для события.</param>
        private void menuItemReadAndWrite_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.Editor);
            // Dirty listeners are notified even when the chosen level equals the current one;
            // DirtyActors then reports no change.
            RaiseDirtyChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Обработчик события нажатия на "Только чтение"
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы, характерные для события.</param>
        private void menuItemRead_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.Reviewer);
            RaiseDirtyChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Установить выбранный уровень доступа на выделенную строку.
        /// </summary>
        /// <param name="permisionLevel">Устанавливаемый уровень доступа.</param>
        private void _SetSelectedRowPermisionLevel(PermissionLevel permisionLevel)
        {
            // Does nothing when no row is selected.
            if (_DataGridViewActors.SelectedRows.Count == 0)
            {
                return;
            }

            DS.OID actorOID = (DS.OID)_DataGridViewActors.SelectedRows[0].Tag; // здесь Tag строки таблицы - OID

            DataGridViewTextBoxCell textCell = _DataGridViewActors.SelectedRows[0].Cells[2] as DataGridViewTextBoxCell;
            if (textCell != null)
            {
                // The cell text and Tag are both updated so that the grid and the next menu's
                // check mark agree with the map.
                textCell.Value = _GetPermisionLevelDisplayName(permisionLevel);
                textCell.Tag = permisionLevel;
            }

            // Only this map is read at save time; the grid is display only.
            _ActorOIDToPermissionLevel[actorOID] = permisionLevel;
        }
        #endregion

        #region Modification of Exclude Actors

        /// <summary>
        /// Обновить исключенные субъекты доступа.
        /// </summary>
        private void _UpdateExcludeActorsOIDs()
        {
            // The exclusion list holds every listed actor plus the Administrator user and the
            // Administrators group, which never appear in the grid.
            List<DS.OID> excludeActorsOIDs = new List<DS.OID>(_ActorOIDToPermissionLevel.GetKeyArray());

            // Add excludes
            excludeActorsOIDs.Add(AccessControl.Schema.Objects.AdministratorUserOID);
            excludeActorsOIDs.Add(AccessControl.Schema.Objects.AdministratorsGroupOID);

            _ActorsSelectionControl.ExcludeActorsOIDs = excludeActorsOIDs.ToArray();
        }
        #endregion

        #region Save permisions

        /// <summary>
        /// Проверить на установку флага грязности свойств.
        /// </summary>
        private bool DirtyActors
        {
            get
            {
                // These lists are filled only so that the change flags can be computed.
                List<DS.OID> actorsCanReadOIDs = new List<DS.OID>();
                List<DS.OID> actorsCanModifyOIDs = new List<DS.OID>();

                Boolean actorsReadOIDsChanged;
                Boolean actorsModifyOIDsChanged;

                _GetActorsByAccessType(out actorsReadOIDsChanged, out actorsModifyOIDsChanged, actorsCanReadOIDs, actorsCanModifyOIDs);

                return (actorsReadOIDsChanged || actorsModifyOIDsChanged);
            }
        }

        /// <summary>
        /// Переопределение к сохранению факультативной панели.
        /// </summary>
        protected override void SaveRoutine()
        {
            // The base save runs first, then the field's own ACL and property changes.
            base.SaveRoutine();
            _Save();
        }

        /// <summary>
        /// Сохранить.
        /// </summary>
        private void _Save()
        {
            List<DS.OID> actorsCanReadOIDs = new List<DS.OID>();
            List<DS.OID> actorsCanModifyOIDs = new List<DS.OID>();

            Boolean actorsReadOIDsChanged;
            Boolean actorsModifyOIDsChanged;

            // Every actor in the map lands in the read list, and Editors land in the modify list
            // as well.
            _GetActorsByAccessType(out actorsReadOIDsChanged, out actorsModifyOIDsChanged, actorsCanReadOIDs, actorsCanModifyOIDs);

            // save acl
            if (actorsReadOIDsChanged)
            {
                _SaveActorsCanRead(actorsCanReadOIDs);

                // After saving, the baseline is replaced by the saved lists, so Dirty reads false
                // until the next edit.
                _InitializedActorsOIDsCanRead.Clear();
                _InitializedActorsOIDsCanRead.FillDictionary(actorsCanReadOIDs);
            }

            // save readonly array
            if (actorsModifyOIDsChanged)
            {
                Boolean readOnly;
                // The read list is passed too, because the count comparison inside decides which
                // form of the modifier list is stored.
                _SaveActorsCanModify(actorsCanReadOIDs, actorsCanModifyOIDs, out readOnly);
                _InitialiedReadOnly = readOnly;

                _InitializedActorsOIDsCanModify.Clear();
                _InitializedActorsOIDsCanModify.FillDictionary(actorsCanModifyOIDs);
            }
        }

        /// <summary>
        /// Save actors with READ right.
        /// </summary>
        private void _SaveActorsCanRead(List<DS.OID> actorsCanReadOIDs)
        {
            // Add = current readers missing from the baseline; remove = baseline minus current.
            // Example: baseline {A, B} and current {B, C} give add [C] and remove [A].
            List<DS.OID> actorsOIDToAdd = new List<DS.OID>();
            foreach (DS.OID actorOID in actorsCanReadOIDs)
            {
                if (_InitializedActorsOIDsCanRead.ContainsKey(actorOID) == false)
                {
                    actorsOIDToAdd.Add(actorOID);
                }
            }

            DS.OID[] actorsOIDToRemove = _InitializedActorsOIDsCanRead.GetKeyArray().Subtract(actorsCanReadOIDs, OID.EqualityComparer.Instance);

            // A reset is needed if at least one removed actor came from the inherited set; one
            // match is enough, so the loop stops there.
            Boolean needResetInherited = false;
            foreach (DS.OID removedOID in actorsOIDToRemove)
            {
                if (_InitializedInheritedActorOIDs.ContainsKey(removedOID))
                {
                    needResetInherited = true;
                    break;
                }
            }

            if (IsNew)
            {
                // A new field has no server id yet, so the ACL change is deferred until the holder
                // has been saved to the server, and it runs only if that save succeeded.
                // The handler detaches itself once it has run, so a later save does not apply
                // this change again.
                Data.AfterSaveObjectHolderEventHandler afterSave = null;
                // afterSave is declared as null first so that the delegate can refer to itself and
                // detach. The add and remove lists are fixed at this point, and the session comes
                // from the holder that raised the event.
                afterSave = delegate(object sender, Data.AfterSaveObjectHolderEventArgs e)
                {
                    Data.IObjectHolder objectHolder = (Data.IObjectHolder)sender;
                    if (e.SavingToServer && e.Succeeded)
                    {
                        objectHolder.AfterSave -= afterSave;
                        _SetACL(objectHolder.Id, objectHolder.Session, needResetInherited, actorsOIDToAdd.ToArray(), actorsOIDToRemove);
                    }
                };
                ObjectHolder.AfterSave += afterSave;
            }
            else
            {
                // An existing field already has a server id, so the ACL change is applied at once.
                _SetACL(ObjectHolder.Id, ObjectHolder.Session, needResetInherited, actorsOIDToAdd.ToArray(), actorsOIDToRemove);
            }
        }

        /// <summary>
        /// Правильно установить права на объект.
        /// </summary>
        /// <param name="fieldID">OID объекта для которого устанавливать права.</param>
        /// <param name="session">Сессия для установки прав.</param>
        /// <param name="needResetInherited">Нужна ли повторная установка прав.</param>
        /// <param name="actorsOIDToAdd">Субъекты доступа OID которых надо добавит.</param>
        /// <param name="actorsOIDToRemove">Субъекты доступа OID которых надо удалить.</param>
        private void _SetACL(DS.OID fieldID, Data.IJalmeZoSession session, Boolean needResetInherited, DS.OID[] actorsOIDToAdd, DS.OID[] actorsOIDToRemove)
        {
            // set acles
            if (needResetInherited)
            {
                // The steps run in a fixed order: reset inheritance, then remove actors, then add
                // readers.
                session.Session.ObjectDataManager.AccessControlManager.ChangeInheritance(fieldID, InheritanceModificationFlags.Reset);
            }

            if (actorsOIDToRemove.Length != 0)
            {
                session.Session.ObjectDataManager.AccessControlManager.RemoveActors(fieldID, actorsOIDToRemove);
            }

            if (actorsOIDToAdd.Length != 0)
            {
                // One shared ACL with Read set to Allowed is paired with each added actor,
                // together with the Read field flag. For two actors the arrays are [acl, acl] and
                // [Read, Read], in step with actorsOIDToAdd.
                List<ACL> acl = new List<ACL>();
                List<ACL.Fields> fields = new List<ACL.Fields>();
                ACL _ACL = new ACL();

                _ACL.Read = PermissionState.Allowed;
                foreach (DS.OID actorID in actorsOIDToAdd)
                {
                    acl.Add(_ACL);
                    fields.Add(ACL.Fields.Read);
                }

                session.Session.ObjectDataManager.AccessControlManager.SetACLs(fieldID,
                    actorsOIDToAdd, acl.ToArray(), fields.ToArray());
            }
        }

        /// <summary>
        /// Сохранить субъектов доступа которые могут модифицировать.
        /// </summary>
        private void _SaveActorsCanModify(
            List<DS.OID> actorsCanReadOIDs, List<DS.OID> actorsCanModifyOIDs, out Boolean readOnly)
        {
            // The modify list is always a subset of the read list, so equal counts mean every
            // reader is an Editor. This is stored as an empty list with ReadOnly false, the form
            // _LoadModificationActors reads as "all readers edit". With no actors at all, 0 equals
            // 0 and the same form is stored.
            if (actorsCanReadOIDs.Count == actorsCanModifyOIDs.Count)
            {
                ObjectHolder[PropertyTags.ModificationActors].OIDs = new DS.OID[] { };
                readOnly = false;
            }
            else
            {
                // Example: readers {A, B, C} with Editors {A} store [A] with ReadOnly false; with
                // no Editors the list is empty and ReadOnly is true.
                ObjectHolder[PropertyTags.ModificationActors].OIDs = actorsCanModifyOIDs.ToArray();
                readOnly = actorsCanModifyOIDs.Count == 0;
            }

            ObjectHolder[PropertyTags.ReadOnly].BoolValue = readOnly;
        }

        /// <summary>
        /// Получить субъекты доступа по типу их доступа.
        /// </summary>
        private void _GetActorsByAccessType(
            out Boolean actorsReadOIDsChanged, out Boolean actorsModifyOIDsChanged,
            List<DS.OID> actorsCanReadOIDs, List<DS.OID> actorsCanModifyOIDs)
        {
            actorsReadOIDsChanged = false;
            actorsModifyOIDsChanged = false;
            // Each pass flags any actor missing from the baseline, which catches additions and
            // upgrades to Editor.
            foreach (KeyValuePair<DS.OID, PermissionLevel> actorOIDtoPermission in _ActorOIDToPermissionLevel)
            {
                if (_InitializedActorsOIDsCanRead.ContainsKey(actorOIDtoPermission.Key) == false)
                {
                    actorsReadOIDsChanged = true;
                }
                actorsCanReadOIDs.Add(actorOIDtoPermission.Key);
                if (actorOIDtoPermission.Value == PermissionLevel.Editor)
                {
                    actorsCanModifyOIDs.Add(actorOIDtoPermission.Key);
                    if (_InitializedActorsOIDsCanModify.ContainsKey(actorOIDtoPermission.Key) == false)
                    {
                        actorsModifyOIDsChanged = true;
                    }
                }
            }

            // Removals and downgrades add no new key, so the counts are compared as well. Example:
            // baseline readers {A, B} against current {A} gives 1 against 2, which counts as
            // changed.
            if (actorsReadOIDsChanged == false)
            {
                actorsReadOIDsChanged = actorsCanReadOIDs.Count != _InitializedActorsOIDsCanRead.Count;
            }
            if (actorsModifyOIDsChanged == false)
            {
                actorsModifyOIDsChanged = actorsCanModifyOIDs.Count != _InitializedActorsOIDsCanModify.Count;
            }
        }
        #endregion
    }
}
