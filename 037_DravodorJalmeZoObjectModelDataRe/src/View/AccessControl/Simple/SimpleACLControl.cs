/*
 * Edits the access rights of one object as a grid of actors (users and groups), each with a
 * permission level. The list can be changed by adding actors through the embedded selection
 * control, picking a preset level from a context menu or the embedded permission control, and
 * removing rows. Initialize must be called before Load. Load fills _ActorOIDToActorACLData with
 * the current entries and records the same actors as a baseline in _LoadActorOIDToInherited. Edits
 * change only the first dictionary and set Dirty flags. Save compares the two dictionaries to work
 * out which actors to remove and which ACLs to set, writes both through the session's access
 * control manager, and then makes the saved state the new baseline.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.TemplateLibrary;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple
{
    /// <summary>
    /// Simple ACL controll. Represents security informations.
    /// </summary>
    public class SimpleACLControl : UserControl
    {
        #region Public Methods

        /// <summary>
        /// Constructor.
        /// Don't call any virtual methods in constructor.
        /// </summary>
        public SimpleACLControl()
        {
            // InitializeComponent has to run first, because the lines below read
            // _PermissionControl.Height and subscribe to events of child controls that exist only
            // after it.
            InitializeComponent();
            FontApplier.ApplyFont(this);

            // The height is captured once, after the font has been applied, plus 3 pixels of
            // spacing. The layout engine reads it through FixedSizePermissionControl, so the
            // permission control keeps this height whatever the size of the control; for example,
            // a height of 120 becomes 123.
            _FixedHeightPermissionControl = _PermissionControl.Height + 3;

            _PermissionControl.ValueChanged += new EventHandler(_PermissionControl_ValueChanged);
            _ActorsSelectionControl.OnActorsSelected += new ActorsSelectionEventHandler(_ActorsSelectionControl_OnActorSelected);
        }

        /// <summary>
        /// The holder is cast to ISessionHolder, so a holder that does not implement it throws
        /// InvalidCastException here. Call this before Load, which does nothing while no object is
        /// set.
        /// </summary>
        public void Initialize(IObjectHolder objectHolder)
        {
            _JalmeZoSession = ((ISessionHolder)objectHolder).Session;
            _ObjectToSetupALC = objectHolder;
        }

        /// <summary>
        /// Occurs after change some value.
        /// </summary>
        public event EventHandler OnValueChanged;

        /// <summary>
        /// Load values from database to control.
        /// </summary>
        public virtual void Load()
        {

            // Before Initialize or after Shutdown there is no object, so Load returns without
            // touching the grid or the dictionaries.
            if (_ObjectToSetupALC == null)
                return;

            // While this flag is set, _PermissionControl_ValueChanged ignores changes, so values
            // pushed into controls during loading are not taken as user edits.
            _InitilizeSimpleACLControl = true;

            // Actors are reloaded before ReadOnly is decided and before the grid is rebuilt.
            // _ReloadGrid then clears the rows that _ReloadActors added and re-adds them from the
            // dictionary, sorted by name.
            _ReloadActors();
            ReadOnly = !CurrentUserCanModifyRights;
            _ReloadGrid();

            _ActorsSelectionControl.Initialize(_JalmeZoSession, new OID[] { });
            // This must run after ReadOnly is set, because it returns early in read-only mode;
            // otherwise it excludes the administrator and every listed actor from the selection
            // control.
            _UpdateComboBoxContents();

            _InitilizeSimpleACLControl = false;
        }

        /// <summary>
        /// Reload actors from management code.
        /// </summary>
        protected virtual void _ReloadActors()
        {
            // The inherited actors go into a dictionary that uses the OID comparer, and it serves
            // only for key lookups in the loop below.
            OID[] inheritedActorsOIDs = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetInheritedActors(_ObjectToSetupALC.Id);
            var inheritedActorsOIDsDictionary = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            inheritedActorsOIDsDictionary.FillDictionary(inheritedActorsOIDs);

            OID[] realActorsOIDs = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetEffectiveActors(_ObjectToSetupALC.Id);
            // The ACLs are requested for the same actor array, and the loop relies on
            // realACLs[iii] belonging to realActorsOIDs[iii].
            ACL[] realACLs = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetEffectiveACLs(_ObjectToSetupALC.Id, realActorsOIDs);
            // Clear empties the grid, the ACL data and the baseline, so a repeated Load keeps no
            // stale actors; the actor info cache is kept.
            Clear();
            // When the object has no effective actors, the empty array makes _LoadActorsInfo load
            // every group and user once and mark the cache as complete.
            _LoadActorsInfo(realActorsOIDs);
            for (int iii = 0; iii < realActorsOIDs.Length; iii++)
            {
                OID actorOID = realActorsOIDs[iii];
                // Actors that got no info, such as the administrator user, which _LoadActorsInfo
                // skips, go into neither the grid nor the baseline, so Save never removes them
                // either.
                if (_ActorOIDToActorInfo.ContainsKey(actorOID))
                {
                    bool inherited = inheritedActorsOIDsDictionary.ContainsKey(actorOID);
                    // A key in the baseline means the actor was stored on the object when loaded,
                    // and the value records whether it was inherited; Save relies on both.
                    _LoadActorOIDToInherited[actorOID] = inherited;
                    _AddActotrToGrid(actorOID, ActorACLData.FromACL(realACLs[iii], inherited));
                }
            }
        }

        /// <summary>
        /// Clear all actors and etc.
        /// You can't save after call this method.
        /// </summary>
        public void Clear()
        {
            // The actor info cache is left intact, so later additions reuse the names already
            // loaded.
            _DataGridViewActors.Rows.Clear();
            _ActorOIDToActorACLData.Clear();
            _LoadActorOIDToInherited.Clear();
            _WasGroupAllInGrid = false;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Shutdown()
        {
            // Only the object reference is dropped; the session stays, and any later Load returns
            // at once.
            _ObjectToSetupALC = null;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Sends a one-element array to the manager and returns the first answer.
        /// </summary>
        public bool CurrentUserCanModifyRights
        {
            get
            {
                try
                {
                    // Any exception, including one caused by a missing session or object, makes
                    // the property return false, so Load then puts the control into read-only
                    // mode.
                    return _JalmeZoSession.ObjectDataManager.AccessControlManager.CanIModifyAccessRights(new OID[] { _ObjectToSetupALC.Id })[0];
                }
                catch { };
                return false;
            }
        }

        /// <summary>
        /// The getter reports only the selection control's state, while the setter applies the
        /// value to both child controls; the grid's click handler and _UpdateComboBoxContents check
        /// this property too.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _ActorsSelectionControl.ReadOnly;
            }
            set
            {
                _ActorsSelectionControl.ReadOnly = value;
                _PermissionControl.ReadOnly = value;
            }
        }

        /// <summary>
        /// Height of the permission control.
        /// </summary>
        public int FixedSizePermissionControl
        {
            get
            {
                return _FixedHeightPermissionControl;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Call this method when value chaned.
        /// It calls OnValueChanged event.
        /// </summary>
        protected virtual void _FireOnValueChanged()
        {
            if (OnValueChanged != null)
                OnValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each picked actor is added with the default Read entry, which is flagged dirty. The
        /// exclusion list is then refreshed so the same actors cannot be picked again, and
        /// OnValueChanged is raised. Both steps run even when the event carries no actors.
        /// </summary>
        void _ActorsSelectionControl_OnActorSelected(object sender, ActorsSelectionEventArgs e)
        {
            if (e.ActorsOIDs != null)
                foreach (OID actorOID in e.ActorsOIDs)
                {
                    _AddActotrToGrid(actorOID);
                }
            _UpdateComboBoxContents();
            _FireOnValueChanged();
        }


        /// <summary>
        /// Call this method when you what to add new actor to control.
        /// New ActorAcl will be read only (no modify access).
        /// </summary>
        /// <param name="actorOID"></param>
        private void _AddActotrToGrid(OID actorOID)
        {
            // New entries start from the Read template and are flagged dirty so that Save sends
            // them through SetACLs; they are not marked as inherited.
            ActorACLData actorACLData = ActorACLData.Read;
            actorACLData.Dirty = true;
            actorACLData.WithInherited = false;
            _AddActotrToGrid(actorOID, actorACLData);
        }

        /// <summary>
        /// Loads info for the actor if the cache lacks it, stores its ACL data (replacing any entry
        /// under the same OID) and appends a row. The actor must have info after loading, otherwise
        /// the _ActorOIDToActorInfo indexer throws KeyNotFoundException.
        /// </summary>
        private void _AddActotrToGrid(OID actorOID, ActorACLData actorACLData)
        {
            _LoadActorsInfo(actorOID);
            _ActorOIDToActorACLData[actorOID] = actorACLData;
            _AddActorInfoToGrid(_ActorOIDToActorInfo[actorOID]);
        }



        /// <summary>
        /// Reload grid.
        /// </summary>
        protected void _ReloadGrid()
        {
            // Every key in _ActorOIDToActorACLData must have cached info, because the indexer
            // below throws for a missing one.
            _DataGridViewActors.Rows.Clear();
            foreach (OID actorOID in _ActorOIDToActorACLData.GetKeyArray())
            {
                ActorInfo actorInfo = _ActorOIDToActorInfo[actorOID];
                _AddActorInfoToGrid(actorInfo);
            }
            // Each row is inserted at index 0, so the order of insertion is irrelevant once the
            // grid is sorted ascending by the name column.
            _DataGridViewActors.Sort(_ColumnName, ListSortDirection.Ascending);
        }

        /// <summary>
        /// Add actor info to grid.
        /// </summary>
        /// <param name="actorInfo"></param>
        private void _AddActorInfoToGrid(ActorInfo actorInfo)
        {
            // Cells are added in the designer's column order: icon, name, level. Other handlers
            // read the level from Cells[2] and the actor OID from the row Tag.
            DataGridViewRow dataGridViewRow = new DataGridViewRow();

            DataGridViewImageCell dataGridViewImageCell = new DataGridViewImageCell();
            dataGridViewImageCell.ImageLayout = DataGridViewImageCellLayout.Zoom;
            if (actorInfo.Type == ActorInfo.ActorType.User)
                dataGridViewImageCell.Value = Dravodor.JalmeZo.ObjectModel.Properties.Resources.IconUser;
            else
                dataGridViewImageCell.Value = Dravodor.JalmeZo.ObjectModel.Properties.Resources.IconUsers;
            dataGridViewRow.Cells.Add(dataGridViewImageCell);

            DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
            dataGridViewTextBoxCell.Value = actorInfo.DisplayName;
            dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

            dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
            // An actor without an ACL entry is shown as Reviewer.
            PermissionLevel permissionLevel = PermissionLevel.Reviewer;
            if (_ActorOIDToActorACLData.ContainsKey(actorInfo.OID))
            {
                permissionLevel = _GetPermissionLevel(_ActorOIDToActorACLData[actorInfo.OID]);
            }
            dataGridViewTextBoxCell.Value = _GetPermisionLevelDisplayName(permissionLevel);
            // The cell Tag keeps the enum value so _InitializeMenu can check the current level;
            // after an edit in the permission control the Tag is set to null.
            dataGridViewTextBoxCell.Tag = permissionLevel;
            dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

            dataGridViewRow.Tag = actorInfo.OID;
            // Inserting at the top and selecting the row moves the single selection to the new
            // actor, and the SelectionChanged handler then loads it into the permission control
            // when Extended is set.
            _DataGridViewActors.Rows.Insert(0, dataGridViewRow);

            dataGridViewRow.Selected = true;
        }

        /// <summary>
        /// Update current ACL data.
        /// </summary>
        private void _UpdateSimpleACLControl()
        {
            // The permission control is fed only while it is shown.
            if (this.Extended == false)
                return;

            OID selectedActorOID = this.SelectedActorOID;
            if (selectedActorOID.IsEmptyOrUnspecified())
                return;

            // The flag stops this assignment from coming back through
            // _PermissionControl_ValueChanged as a user edit.
            _InitilizeSimpleACLControl = true;

            // Every row is created together with its dictionary entry, so the selected OID
            // normally has one.
            _PermissionControl.ActorACLData = _ActorOIDToActorACLData[selectedActorOID];

            _InitilizeSimpleACLControl = false;
        }

        /// <summary>
        /// Return unspecified OID if actor not selected.
        /// </summary>
        public OID SelectedActorOID
        {
            get
            {
                // Callers tell "nothing selected" apart by calling IsEmptyOrUnspecified on the
                // result.
                if (_DataGridViewActors.SelectedRows.Count == 0)
                    return Converters.OID.Unspecified;
                return (OID)_DataGridViewActors.SelectedRows[0].Tag;
            }
        }

        /// <summary>
        /// Handles edits made in the permission control. Updates are skipped while they are
        /// programmatic or when no row is selected. Otherwise the level text of the selected row is
        /// updated, the control's ACL data is stored for the actor, and OnValueChanged is raised.
        /// </summary>
        private void _PermissionControl_ValueChanged(object sender, EventArgs e)
        {
            if (_InitilizeSimpleACLControl)
                return;

            OID selectedActorOID = this.SelectedActorOID;

            if (selectedActorOID.IsEmptyOrUnspecified())
                return;

            DataGridViewTextBoxCell dataGridViewTextBoxCell = _DataGridViewActors.SelectedRows[0].Cells[2] as DataGridViewTextBoxCell;
            if(dataGridViewTextBoxCell != null)
            {
                dataGridViewTextBoxCell.Value = _GetPermisionLevelDisplayName(_GetPermissionLevel(_PermissionControl.ActorACLData));
                // Clearing the Tag means the context menu afterwards shows no level checked, even
                // when the text matches a preset.
                dataGridViewTextBoxCell.Tag = null;
            }

            _ActorOIDToActorACLData[selectedActorOID] = _PermissionControl.ActorACLData;

            _FireOnValueChanged();
        }

        /// <summary>
        /// Return FullAccess, PublishingEditor, Editor, PublishingAuthor, Author, NonEditingAuthor or Reviewer 
        /// if ActorAclData equals to PermissionLevels consts, otherwise return Custom.
        /// </summary>
        /// <param name="actorACLData"></param>
        /// <returns></returns>
        protected virtual PermissionLevel _GetPermissionLevel(ActorACLData actorACLData)
        {
            // Derived classes can override this to classify entries differently; here it delegates
            // to ActorACLData.GetPermissionLevel.
            return ActorACLData.GetPermissionLevel(actorACLData);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            _ScaleFactorHeight = factor.Height;
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Fills the _ActorOIDToActorInfo cache. With no session or a null array it does nothing.
        /// An empty array loads every user and marks the cache complete, after which every later
        /// call returns at once. A non-empty array is reduced to the OIDs not yet cached; for
        /// example, {A, B} with A cached asks the user manager only for B. Groups are reloaded in
        /// full on every call that gets past these checks.
        /// </summary>
        private void _LoadActorsInfo(params OID[] actorsOIDs)
        {
            if (_JalmeZoSession == null)
                return;

            if (_LoadActorsInfoAllActorsLoaded)
                return;

            if(actorsOIDs == null)
                return;

            if (actorsOIDs.Length == 0)
            {
                _LoadActorsInfoAllActorsLoaded = true;
                _ActorOIDToActorInfo.Clear();
            }
            else
            {
                List<OID> noInfoOIDs = new List<OID>();
                foreach (OID actorOID in actorsOIDs)
                {
                    if (!_ActorOIDToActorInfo.ContainsKey(actorOID))
                    {
                        noInfoOIDs.Add(actorOID);
                    }
                }
                if (noInfoOIDs.Count == 0)
                    return;
                actorsOIDs = noInfoOIDs.ToArray();
            }


            // The root actors dictionary group is fetched separately and shown under the localized
            // "all" name.
            GroupInfo[] loadedGroupInfos = _JalmeZoSession.AccessControlManager.GroupManagment.GetGroupInfos(new OID[] { Schema.Objects.ActorsDictionaryOID });
            loadedGroupInfos[0].Name = Properties.Resources.GroupALLName;

            GroupInfo[] groupInfos = _JalmeZoSession.AccessControlManager.GroupManagment.GroupInfos;

            // The result has one slot per group plus one per root entry; the ordinary groups are
            // copied to the front and the root group goes into the last slot, so three groups give
            // four slots, with the root at index 3.
            GroupInfo[] resultGroupInfos = new GroupInfo[loadedGroupInfos.Length + groupInfos.Length];
            Array.Copy(groupInfos, resultGroupInfos, groupInfos.Length);
            resultGroupInfos[resultGroupInfos.Length - 1] = loadedGroupInfos[0];

            foreach (GroupInfo groupInfo in resultGroupInfos)
            {
                // Later entries overwrite earlier ones, so the renamed root group, which comes
                // last, wins over any entry with the same OID.
                _ActorOIDToActorInfo[groupInfo.GroupOID] = new ActorInfo(groupInfo.GroupOID, groupInfo.Name, ActorInfo.ActorType.Group);
            }


            UserInfo[] usersInfo;
            // A length of zero is possible here only when the caller passed an empty array,
            // because a filtered list that ends up empty returns earlier.
            if (actorsOIDs.Length == 0)
                usersInfo = _JalmeZoSession.AccessControlManager.UserManagment.UserInfos;
            else
                usersInfo = _JalmeZoSession.AccessControlManager.UserManagment.GetUserInfos(actorsOIDs);
            foreach (UserInfo userInfo in usersInfo)
            {
                // Empty OIDs and the administrator never get cached info, which keeps the
                // administrator out of the grid.
                if (!userInfo.UserOID.IsEmptyOrUnspecified() && !userInfo.UserOID.IsEquals(Schema.Objects.AdministratorUserOID))
                {
                    // Users are shown as "FullName (Login)".
                    _ActorOIDToActorInfo[userInfo.UserOID] = new ActorInfo(userInfo.UserOID, String.Format("{0} ({1})", userInfo.FullName, userInfo.Login), ActorInfo.ActorType.User);
                }
            }
        }

        /// <summary>
        /// Builds the list that the selection control must not offer: the administrator, plus every
        /// actor currently listed that has cached info. It does nothing in read-only mode.
        /// </summary>
        private void _UpdateComboBoxContents()
        {
            if (this.ReadOnly)
                return;

            List<OID> excludeActorsOIDs = new List<OID>();
            excludeActorsOIDs.Add(Schema.Objects.AdministratorUserOID);

            if (_ActorOIDToActorACLData.Count != 0)
            {
                foreach (OID actorOID in _ActorOIDToActorACLData.GetKeyArray())
                {
                    ActorInfo actorInfo;
                    if (_ActorOIDToActorInfo.TryGetValue(actorOID, out actorInfo))
                    {
                        excludeActorsOIDs.Add(actorOID);
                    }
                }
            }

            _ActorsSelectionControl.ExcludeActorsOIDs = excludeActorsOIDs.ToArray();
        }

        /// <summary>
        /// Maps each preset level to its localized name; any other value, such as a custom level,
        /// is shown with Resource.Custom.
        /// </summary>
        private string _GetPermisionLevelDisplayName(PermissionLevel permisionLevel)
        {
            switch (permisionLevel)
            {
                case PermissionLevel.Reviewer:
                    return Resource.Reviewer;
                case PermissionLevel.FullAccess:
                    return Resource.FullAccess;
                case PermissionLevel.PublishingEditor:
                    return Resource.PublishingEditor;
                case PermissionLevel.Editor:
                    return Resource.Editor;
                case PermissionLevel.PublishingAuthor:
                    return Resource.PublishingAuthor;
                case PermissionLevel.Author:
                    return Resource.Author;
                case PermissionLevel.NonEditingAuthor:
                    return Resource.NonEditingAuthor;
                default:
                    return Resource.Custom;
            }
        }
        #endregion

        #region Public Overridable Properties

        /// <summary>
        /// Reports whether the current set of actors differs from the baseline. Different counts
        /// mean a change; with equal counts, any current key missing from the baseline means a
        /// change. For example, baseline {A, B} and current {A, C} have equal counts, but C is
        /// missing, so the result is true.
        /// </summary>
        private bool ChanedActorList
        {
            get
            {
                if (_LoadActorOIDToInherited.Count != _ActorOIDToActorACLData.Count)
                    return true;

                OID[] actorsOIDs = _ActorOIDToActorACLData.GetKeyArray();
                for (int iii = 0; iii < actorsOIDs.Length; iii++)
                {
                    if (!_LoadActorOIDToInherited.ContainsKey(actorsOIDs[iii]))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Return true if value changed.
        /// </summary>
        public virtual bool Dirty
        {
            // Removing an actor shows up through the count check in ChanedActorList, and an edited
            // level through the per-entry Dirty flags.
            get
            {
                return ChanedActorList || ACLsDataDirty;
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// True when any current entry has its Dirty flag set; with no entries it is false.
        /// </summary>
        private bool ACLsDataDirty
        {
            get
            {
                ActorACLData[] actorsACLData = _ActorOIDToActorACLData.GetValueArray();

                if (actorsACLData == null || actorsACLData.Length == 0)
                    return false;

                for (int iii = 0; iii < actorsACLData.Length; ++iii)
                {
                    if (actorsACLData[iii].Dirty)
                        return true;
                }

                return false;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Removes the selected rows and their ACL data but leaves the baseline alone, so Save
        /// later sees these actors as deletions. The exclusion list is refreshed so that removed
        /// actors can be picked again.
        /// </summary>
        public void RemoveSelectedActors()
        {
            if (_DataGridViewActors.SelectedRows.Count < 1)
                return;

            foreach (DataGridViewRow dataGridViewRow in _DataGridViewActors.SelectedRows)
            {
                OID actorOID = (OID)dataGridViewRow.Tag;

                _DataGridViewActors.Rows.Remove(dataGridViewRow);

                if (Converters.OID.Equals(actorOID, Schema.Objects.ActorsDictionaryOID))
                {
                    // This flag records that the root "all" group was removed; Clear resets it.
                    _WasGroupAllInGrid = true;
                }

                _ActorOIDToActorACLData.Remove(actorOID);
            }
            _UpdateComboBoxContents();
            _FireOnValueChanged();
        }

        public virtual void Save()
        {
            // The wait cursor stays up for the whole save and is also removed on the early return.
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                if (this.Dirty == false)
                    return;

                bool removeRootACL = false;

                // Baseline actors that are no longer listed are deleted. If any of them was
                // inherited, inheritance is reset and copied first; for example, baseline {A:
                // false, B: true} with current {A} deletes B and sets removeRootACL.
                List<OID> actorsOIDsForDelete = new List<OID>();
                OID[] actorsOIDs = _LoadActorOIDToInherited.GetKeyArray();
                foreach (OID actorOID in actorsOIDs)
                {
                    if (!_ActorOIDToActorACLData.ContainsKey(actorOID))
                    {
                        if (_LoadActorOIDToInherited[actorOID])
                            removeRootACL = true;
                        actorsOIDsForDelete.Add(actorOID);
                    }
                }

                List<OID> actorsOIDsForSetACLs = new List<OID>();
                List<ACL> ACLs = new List<ACL>();
                List<ACL.Fields> ACLsFields = new List<ACL.Fields>();

                // Only dirty entries are sent. The three lists stay parallel, with one ACL and one
                // field mask per actor, which _AddActors checks before calling SetACLs.
                foreach (OID actorOID in _ActorOIDToActorACLData.GetKeyArray())
                {
                    ActorACLData actorACLData = _ActorOIDToActorACLData[actorOID];
                    if (actorACLData.Dirty)
                    {
                        actorsOIDsForSetACLs.Add(actorOID);

                        // An entry with no rights at all is sent as an ACL with every right explicitly Denied instead of
                        // going through _ActorACLDataToACL.
                        if (actorACLData.Equals(default(ActorACLData)))
                        {
                            ACL emptyAcl = new ACL();
                            emptyAcl.Read = PermissionState.Denied;
                            emptyAcl.Modify = PermissionState.Denied;
                            emptyAcl.CreateChildren = PermissionState.Denied;
                            emptyAcl.Delete = PermissionState.Denied;
                            emptyAcl.DeleteChildren = PermissionState.Denied;
                            emptyAcl.ChangeOwner = PermissionState.Denied;
                            emptyAcl.ModifyAccessRights = PermissionState.Denied;
                            emptyAcl.Delegate = PermissionState.Denied;
                            ACLs.Add(emptyAcl);
                        }
                        else
                        {
                            ACLs.Add(_ActorACLDataToACL(actorACLData));
                        }
                        // The bitwise complement of the zero value gives a field mask with every
                        // bit set.
                        ACLsFields.Add(~default(ACL.Fields));
                    }
                }
                // The order is fixed: inheritance is changed first, then actors are removed, then
                // ACLs are set, and finally the baseline is rebuilt.
                if (removeRootACL)
                    _JalmeZoSession.ObjectDataManager.AccessControlManager.ChangeInheritance(
                        _ObjectToSetupALC.Id, InheritanceModificationFlags.ResetAndCopy);
                _RemoveActors(actorsOIDsForDelete.ToArray());
                _AddActors(actorsOIDsForSetACLs.ToArray(), ACLs.ToArray(), ACLsFields.ToArray());
                // Rebuilding the baseline from the saved state makes Dirty false until the next
                // edit.
                _ResetDirty();
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Convert ActorACLData to ACL.
        /// </summary>
        /// <param name="actorACLData"></param>
        /// <returns></returns>
        protected virtual ACL _ActorACLDataToACL(ActorACLData actorACLData)
        {
            // Overridable hook that turns an entry into the ACL sent by Save.
            return actorACLData.ToACL();
        }

        protected virtual void _AddActors(OID[] actorsOIDsForSetACLs, ACL[] ACLs, ACL.Fields[] ACLsFields)
        {
            // SetACLs takes parallel arrays, so an empty call or arrays of unequal length send
            // nothing.
            if (actorsOIDsForSetACLs == null || actorsOIDsForSetACLs.Length == 0 ||
                ACLs == null || ACLsFields == null ||
                actorsOIDsForSetACLs.Length != ACLs.Length || actorsOIDsForSetACLs.Length != ACLsFields.Length)
                return;

            _JalmeZoSession.ObjectDataManager.AccessControlManager.SetACLs(
                _ObjectToSetupALC.Id, actorsOIDsForSetACLs.ToArray(), ACLs.ToArray(), ACLsFields.ToArray());

        }

        protected virtual void _RemoveActors(params OID[] actorsOIDsForDelete)
        {
            // An empty deletion list makes no call to the manager.
            if (actorsOIDsForDelete == null || actorsOIDsForDelete.Length == 0)
                return;

            _JalmeZoSession.ObjectDataManager.AccessControlManager.RemoveActors(
                _ObjectToSetupALC.Id, actorsOIDsForDelete.ToArray());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the baseline, then clears Dirty on every current entry and stores each back under
        /// its key. Each actor's inherited flag is taken from a fresh GetInheritedActors query made
        /// after the save.
        /// </summary>
        protected void _ResetDirty()
        {
            _LoadActorOIDToInherited.Clear();

            OID[] actorsOIDs = _ActorOIDToActorACLData.GetKeyArray();
            // With no actors listed, the baseline stays empty and no query is made.
            if (actorsOIDs == null || actorsOIDs.Length == 0)
                return;

            OID[] inheritedActorsOIDs = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetInheritedActors(_ObjectToSetupALC.Id);
            var inheritedActorsOIDsDictionary = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            inheritedActorsOIDsDictionary.FillDictionary(inheritedActorsOIDs);

            foreach (OID actorOID in actorsOIDs)
            {
                ActorACLData newActorACLData = _ActorOIDToActorACLData[actorOID];
                newActorACLData.Dirty = false;
                _ActorOIDToActorACLData[actorOID] = newActorACLData;
                _LoadActorOIDToInherited[actorOID] = inheritedActorsOIDsDictionary.ContainsKey(actorOID);
            }
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Shows or hides the permission control; setting the current value does nothing. On a
        /// change, the selected actor is loaded into the permission control, and the layout engine
        /// reads this property to split the height.
        /// </summary>
        public bool Extended
        {
            get
            {
                return _Extended;
            }
            set
            {
                if (_Extended == value)
                    return;

                _Extended = value;
                _PermissionControl.Visible = _Extended;

                _UpdateSimpleACLControl();
            }
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// Filed for save actor OID to actor ACL data.
        /// Map from OID of actor to ActorAclData.
        /// </summary>
        protected Dictionary<OID, ActorACLData> _ActorOIDToActorACLData = new Dictionary<OID, ActorACLData>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Use actorAclData instead!!!
        /// </summary>
        protected Dictionary<OID, ActorInfo> _ActorOIDToActorInfo = new Dictionary<OID, ActorInfo>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Baseline of the actors as loaded or last saved, mapped to whether each was inherited.
        /// Only _ReloadActors, Clear and _ResetDirty change it, and Save and ChanedActorList
        /// compare the current entries against it.
        /// </summary>
        protected Dictionary<OID, bool> _LoadActorOIDToInherited = new Dictionary<OID, bool>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Reference to session.
        /// </summary>
        protected IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// The object whose rights are edited; it is null before Initialize and after Shutdown.
        /// </summary>
        protected IObjectHolder _ObjectToSetupALC;

        protected bool _WasGroupAllInGrid = false;
        #endregion

        #region Private Members

        /// <summary>
        /// Set once in the constructor and exposed as FixedSizePermissionControl for the layout
        /// engine.
        /// </summary>
        private int _FixedHeightPermissionControl;

        /// <summary>
        /// Guard flag checked by _PermissionControl_ValueChanged; Load and _UpdateSimpleACLControl
        /// set it around programmatic updates.
        /// </summary>
        private bool _InitilizeSimpleACLControl = false;

        private float _ScaleFactorHeight = 0;

        /// <summary>
        /// Once true, _LoadActorsInfo makes no further calls to the manager for this instance;
        /// Clear does not reset it.
        /// </summary>
        private bool _LoadActorsInfoAllActorsLoaded = false;

        private bool _Extended = false;

        /// <summary>
        /// A single menu is reused, and _InitializeMenu rebuilds its items before each showing.
        /// </summary>
        private readonly ContextMenu _ContextMenuForPermisionLevel = new ContextMenu();


        #endregion

        #region LayoutManager
        /// <summary>
        /// WinForms calls the returned engine's Layout for this control instead of the default
        /// layout.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                return SimpleACLControlLayoutEngine.Instance;
            }
        }

        private class SimpleACLControlLayoutEngine : LayoutEngine
        {
            /// <summary>
            /// Created on first access and shared by every instance; it keeps no per-control state.
            /// </summary>
            private static SimpleACLControlLayoutEngine _Instance = null;
            public static SimpleACLControlLayoutEngine Instance
            {
                get
                {
                    if (_Instance == null)
                    {
                        _Instance = new SimpleACLControlLayoutEngine();
                    }

                    return _Instance;
                }
            }

            /// <summary>
            /// Computes bounds from the container's size. With Extended set, Height 400 and a
            /// permission control 123 high, the group box gets 400 - 123 - 2 = 275 pixels. Without
            /// it, the group box gets the full height. Returning true tells WinForms that the
            /// parent should lay out again.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                SimpleACLControl ctrl = container as SimpleACLControl;

                // top offset
                int top = 12;
                // left offset
                int left = 3;

                int gridHeight = 0;
                int gridWidth = 0;

                int headerHeight = 2; // border


                if (ctrl.Extended)
                {
                    // The space reserved uses the current height of the permission control, which
                    // is then set to the fixed height further down.
                    gridHeight = ctrl.Height - ctrl._PermissionControl.Height - headerHeight;
                }
                else
                {
                    gridHeight = ctrl.Height;
                }

                ctrl._GroupBox_Actors.SetBounds(ctrl.DisplayRectangle.X, ctrl.DisplayRectangle.Y,
                                                ctrl.Width, gridHeight);
                // update grid size
                gridWidth = ctrl._GroupBox_Actors.Width - 10;
                ctrl._GroupBox_Actors.SendToBack();


                int dpiX = 0;
                // A Graphics object is created only to read the horizontal DPI and is disposed at
                // once.
                using (Graphics graph = ctrl.CreateGraphics())
                {
                    dpiX = (int)graph.DpiX;
                }
                int UITextSize = ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;

                // The selection control moves down by 4 pixels, from 12 to 16, on screens of 120
                // DPI or more or when the configured text size is 10 or larger.
                if (dpiX >= 120 || UITextSize >= 10)
                //96 is 100%, 120 is 125%, 144 is 150%
                {
                    top = top + 4;
                }

                ctrl._ActorsSelectionControl.SetBounds(left, top, gridWidth, ctrl._ActorsSelectionControl.Height);
                // The grid's top is measured from the selection control's height, not from the
                // adjusted top; for example, a height of 30 puts the grid at 45.
                top = ctrl._ActorsSelectionControl.Height + 15;

                // The grid fills what is left of the group box below the selection control:
                // gridHeight minus the selection height minus 20.
                int dataGridViewHeight = gridHeight - ctrl._ActorsSelectionControl.Height - 20;
                ctrl._DataGridViewActors.SetBounds(left + 3, top, gridWidth - 4, dataGridViewHeight);

                // reset top
                top = gridHeight;

                if (ctrl.Extended)
                {
                    // The permission control starts right where the group box ends and is 2 pixels
                    // wider than the control.
                    ctrl._PermissionControl.SetBounds(0, top, ctrl.Width + 2, ctrl.FixedSizePermissionControl);
                }

                return true;
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Clicks on header cells (index -1) are ignored, and so is every click in read-only mode.
        /// Only the level column, index 2, opens the menu at the cell's top-left corner.
        /// </summary>
        private void _DataGridViewActors_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1 || ReadOnly)
                return;


            if (e.ColumnIndex == 2)
            {
                _InitializeMenu(e.RowIndex);

                Point point = _DataGridViewActors.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true).Location;
                _ContextMenuForPermisionLevel.Show(_DataGridViewActors, point);
            }

        }

        /// <summary>
        /// Rebuilds the menu for a row. The current level is read from the cell Tag, with Reviewer
        /// as the fallback. When the cell holds no level Tag, as after a custom edit, Reviewer is
        /// unchecked too, so no item is checked. Items: Reviewer, FullAccess, separator, five
        /// presets, separator, Remove.
        /// </summary>
        private void _InitializeMenu(int rowIndex)
        {
            if (rowIndex == -1)
                return;

            _ContextMenuForPermisionLevel.MenuItems.Clear();

            DataGridViewTextBoxCell dataGridViewCell = _DataGridViewActors.Rows[rowIndex].Cells[2] as DataGridViewTextBoxCell;

            PermissionLevel permissionLevel = PermissionLevel.Reviewer;
            if (dataGridViewCell != null && dataGridViewCell.Tag is PermissionLevel)
            {
                permissionLevel = (PermissionLevel)dataGridViewCell.Tag;
            }

            MenuItem menuItemReview = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.Reviewer));
            menuItemReview.Click += menuItemRead_Click;
            menuItemReview.Checked = permissionLevel == PermissionLevel.Reviewer;

            MenuItem menuItemFullAccess = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.FullAccess));
            menuItemFullAccess.Click += menuItemFullAccess_Click;
            menuItemFullAccess.Checked = permissionLevel == PermissionLevel.FullAccess;


            if (dataGridViewCell != null && !(dataGridViewCell.Tag is PermissionLevel))
            {
                menuItemReview.Checked = false;
            }

            _ContextMenuForPermisionLevel.MenuItems.Add("-");

            MenuItem menuItemPublishingEditor = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.PublishingEditor));
            menuItemPublishingEditor.Click += menuItemPublishingEditor_Click;
            menuItemPublishingEditor.Checked = permissionLevel == PermissionLevel.PublishingEditor;

            MenuItem menuItemEditor = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.Editor));
            menuItemEditor.Click += menuItemEditor_Click;
            menuItemEditor.Checked = permissionLevel == PermissionLevel.Editor;

            MenuItem menuItemPublishingAuthor = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.PublishingAuthor));
            menuItemPublishingAuthor.Click += menuItemPublishingAuthor_Click;
            menuItemPublishingAuthor.Checked = permissionLevel == PermissionLevel.PublishingAuthor;

            MenuItem menuItemAuthor = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.Author));
            menuItemAuthor.Click += menuItemAuthor_Click;
            menuItemAuthor.Checked = permissionLevel == PermissionLevel.Author;

            MenuItem menuItemNonEditingAuthor = _ContextMenuForPermisionLevel.MenuItems.Add(_GetPermisionLevelDisplayName(PermissionLevel.NonEditingAuthor));
            menuItemNonEditingAuthor.Click += menuItemNonEditingAuthor_Click;
            menuItemNonEditingAuthor.Checked = permissionLevel == PermissionLevel.NonEditingAuthor;

            _ContextMenuForPermisionLevel.MenuItems.Add("-");

            // Remove and the level items act on the selected row, not on the row index passed in.
            MenuItem menuItemRemove = _ContextMenuForPermisionLevel.MenuItems.Add(Resource.Remove);
            menuItemRemove.Click += menuItemRemove_Click;
        }

        /// <summary>
        /// Each level item applies one preset through _SetSelectedRowPermisionLevel.
        /// </summary>
        private void menuItemRead_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.Reviewer);
        }

        private void menuItemFullAccess_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.FullAccess);
        }
        private void menuItemPublishingEditor_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.PublishingEditor);
        }
        private void menuItemEditor_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.Editor);
        }

        private void menuItemPublishingAuthor_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.PublishingAuthor);
        }

        private void menuItemAuthor_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.Author);
        }
        private void menuItemNonEditingAuthor_Click(object sender, EventArgs e)
        {
            _SetSelectedRowPermisionLevel(PermissionLevel.NonEditingAuthor);
        }

        private void menuItemRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedActors();
        }

        /// <summary>
        /// Updates the level text and Tag of the selected row and replaces the actor's entry with
        /// the preset template, flagged dirty so Save sends it. It then refreshes the permission
        /// control when Extended is set and raises OnValueChanged. The level cell must be a text
        /// box cell, otherwise the assignments below throw NullReferenceException.
        /// </summary>
        private void _SetSelectedRowPermisionLevel(PermissionLevel permisionLevel)
        {
            if (_DataGridViewActors.SelectedRows == null || _DataGridViewActors.SelectedRows.Count == 0)
                return;

            OID actorOID = (OID)_DataGridViewActors.SelectedRows[0].Tag;

            DataGridViewTextBoxCell dataGridViewCell = _DataGridViewActors.SelectedRows[0].Cells[2] as DataGridViewTextBoxCell;

            dataGridViewCell.Value = _GetPermisionLevelDisplayName(permisionLevel);
            dataGridViewCell.Tag = permisionLevel;

            ActorACLData tempAct = ActorACLData.FromActorACLTemplate(permisionLevel);
            tempAct.Dirty = true;
            _ActorOIDToActorACLData[actorOID] = tempAct;
            _UpdateSimpleACLControl();
            _FireOnValueChanged();
        }


        /// <summary>
        /// Each selection change loads the selected actor's entry into the permission control while
        /// it is shown.
        /// </summary>
        private void _DataGridViewActors_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateSimpleACLControl();
        }

        /// <summary>
        /// Only the Delete key removes rows, and only when a row is selected.
        /// </summary>
        private void _DataGridViewActors_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            if (_DataGridViewActors.SelectedRows == null || _DataGridViewActors.SelectedRows.Count == 0)
                return;

            RemoveSelectedActors();
        }

        #endregion

        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleACLControl));
            this._GroupBox_Actors = new System.Windows.Forms.GroupBox();
            this._DataGridViewActors = new System.Windows.Forms.DataGridView();
            this._ColumnIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._PermissionControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple.PermissionControl();
            this._ActorsSelectionControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionControl();
            this._ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnPermisionLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._GroupBox_Actors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridViewActors)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBox_Actors
            // 
            this._GroupBox_Actors.Controls.Add(this._ActorsSelectionControl);
            this._GroupBox_Actors.Controls.Add(this._DataGridViewActors);
            resources.ApplyResources(this._GroupBox_Actors, "_GroupBox_Actors");
            this._GroupBox_Actors.Name = "_GroupBox_Actors";
            this._GroupBox_Actors.TabStop = false;
            // 
            // _DataGridViewActors
            // 
            this._DataGridViewActors.AllowUserToAddRows = false;
            this._DataGridViewActors.AllowUserToDeleteRows = false;
            this._DataGridViewActors.AllowUserToResizeRows = false;
            resources.ApplyResources(this._DataGridViewActors, "_DataGridViewActors");
            this._DataGridViewActors.BackgroundColor = System.Drawing.SystemColors.Window;
            this._DataGridViewActors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGridViewActors.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._DataGridViewActors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DataGridViewActors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._ColumnIcon,
            this._ColumnName,
            this._ColumnPermisionLevel});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGridViewActors.DefaultCellStyle = dataGridViewCellStyle2;
            this._DataGridViewActors.GridColor = System.Drawing.SystemColors.Control;
            this._DataGridViewActors.MultiSelect = false;
            this._DataGridViewActors.Name = "_DataGridViewActors";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGridViewActors.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._DataGridViewActors.RowHeadersVisible = false;
            this._DataGridViewActors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGridViewActors.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._DataGridViewActors_CellMouseClick);
            this._DataGridViewActors.SelectionChanged += new System.EventHandler(this._DataGridViewActors_SelectionChanged);
            this._DataGridViewActors.KeyDown += new System.Windows.Forms.KeyEventHandler(this._DataGridViewActors_KeyDown);
            // 
            // _ColumnIcon
            // 
            resources.ApplyResources(this._ColumnIcon, "_ColumnIcon");
            this._ColumnIcon.Name = "_ColumnIcon";
            this._ColumnIcon.ReadOnly = true;
            this._ColumnIcon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // _PermissionControl
            // 
            resources.ApplyResources(this._PermissionControl, "_PermissionControl");
            this._PermissionControl.Name = "_PermissionControl";
            this._PermissionControl.ReadOnly = false;
            // 
            // _ActorsSelectionControl
            // 
            resources.ApplyResources(this._ActorsSelectionControl, "_ActorsSelectionControl");
            this._ActorsSelectionControl.ExcludeActorsOIDs = null;
            this._ActorsSelectionControl.Name = "_ActorsSelectionControl";
            this._ActorsSelectionControl.ReadOnly = false;
            // 
            // _ColumnName
            // 
            this._ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this._ColumnName, "_ColumnName");
            this._ColumnName.Name = "_ColumnName";
            this._ColumnName.ReadOnly = true;
            this._ColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // _ColumnPermisionLevel
            // 
            resources.ApplyResources(this._ColumnPermisionLevel, "_ColumnPermisionLevel");
            this._ColumnPermisionLevel.Name = "_ColumnPermisionLevel";
            this._ColumnPermisionLevel.ReadOnly = true;
            this._ColumnPermisionLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._ColumnPermisionLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._PermissionControl);
            this.Controls.Add(this._GroupBox_Actors);
            this.Name = "SimpleACLControl";
            this._GroupBox_Actors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DataGridViewActors)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _GroupBox_Actors;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionControl _ActorsSelectionControl;
        /// <summary>
        /// Protected, so derived controls can reach the actor rows directly.
        /// </summary>
        protected System.Windows.Forms.DataGridView _DataGridViewActors;
        private System.Windows.Forms.DataGridViewImageColumn _ColumnIcon;
        /// <summary>
        /// _ReloadGrid sorts the rows by this column.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn _ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _ColumnPermisionLevel;
        /// <summary>
        /// Visible only while Extended is set; it edits the selected actor's entry in detail.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple.PermissionControl _PermissionControl;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        #endregion
    }
}
