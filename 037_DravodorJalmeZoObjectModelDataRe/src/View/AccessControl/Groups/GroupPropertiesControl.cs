/*
 * Edits one access-control group (its name, its description and its set of member users and
 * groups) inside a host form that drives it through InitNewObject or LoadObject, then Activate,
 * Save/SaveCompleted and Deactivate or Shutdown. Activate reads the group and its members from the
 * session's group management service and fills the text boxes and member list. Edits are not sent
 * at once: text changes and member additions or removals are tracked as dirty flags and pending
 * add/remove sets. Save then writes the name and description (creating the group first when it is
 * new) and applies the pending membership changes. Host actions named by ActionAddName and
 * ActionDeleteName arrive through ActionPerform, and the standard delete-object action is
 * relabelled while the control is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using Categories = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Groups
{
    /// <summary>
    /// This control allows to edit the properties of a group.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class GroupPropertiesControl : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Name of Add action in ActionManager.
        /// </summary>
        public static string ActionAddName = "_ActionAdd";
        /// <summary>
        /// Name of Delete action in ActionManager.
        /// </summary>
        public static string ActionDeleteName = "_ActionDelete";

        /// <summary>
        /// Group being edited; set by _Init and cleared by _ResetAll, so members that use it expect
        /// to run between those two calls.
        /// </summary>
        private IObjectHolder _Object;
        /// <summary>
        /// Host site used to save the object when the user agrees to save on shutdown.
        /// </summary>
        private IObjectSite _ObjectSite;
        /// <summary>
        /// Decides between Create and ChangeInfo on save, blocks deletion and skips loading from
        /// the server on Activate; it becomes false after SaveCompleted.
        /// </summary>
        private bool _IsNew;// means object is being created

        /// <summary>
        /// Bitwise enumeration of dialog properties.
        /// </summary>
        [Flags]
        private enum GroupProperties
        {
            /// <summary>
            /// No edits pending; Dirty is true for any other value.
            /// </summary>
            None = 0,
            /// <summary>
            /// Set while the name text differs from _SavedGroupName.
            /// </summary>
            Name = 1,
            /// <summary>
            /// Set while the description text differs from _SavedDescription.
            /// </summary>
            Description = 2,
            /// <summary>
            /// Set while either pending membership set is non-empty.
            /// </summary>
            Members = 4
        }
        /// <summary>
        /// Combination of GroupProperties flags that differ from the saved baseline; only
        /// _ChangeDirtyState and _ResetDirtyState assign it.
        /// </summary>
        private GroupProperties _DirtyState;
        /// <summary>
        /// Makes Activate load data only once per loaded object; _Init and _ResetAll reset it, and
        /// CanSave skips validation while it is false for an existing group.
        /// </summary>
        private bool _Activated = false;
        /// <summary>
        /// Text and description of the standard delete action before _RenameActions replaced them,
        /// restored on revert.
        /// </summary>
        private string _OldActionName;
        private string _OldActionDescription;

        private IContainer components;
        private TextBox _GroupTextBox;
        private Label _GroupLabel;
        private Label _DescriptionLabel;
        private TextBox _DescriptionTextBox;
        private ActorsList _MemberList;
        private Label _MembersLabel;

        /// <summary>
        /// Used as a set of actor OIDs currently shown in the member list (values are always null);
        /// it feeds the hide list of the chooser dialog.
        /// </summary>
        private Dictionary<DS.OID, object> _ActorsInGroup = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        /// <summary>
        /// Actors added in the dialog but not yet saved; AddActors receives these keys on save.
        /// </summary>
        private Dictionary<DS.OID, object> _ActorsToAdd = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        /// <summary>
        /// Actors removed in the dialog but not yet saved; an actor is never kept in both this set
        /// and _ActorsToAdd.
        /// </summary>
        private Dictionary<DS.OID, object> _ActorsToRemove = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Baseline text the name box is compared against when computing the Name dirty flag.
        /// </summary>
        private string _SavedGroupName = string.Empty;
        private string _SavedDescription = string.Empty;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public GroupPropertiesControl()
        {
            this.InitializeComponent();
            FontApplier.ApplyFont(this);
            // Selection changes in the member list enable or disable the member delete action.
            this._MemberList.SelectionChanged += new EventHandler(this._MemberList_SelectionChanged);
        }

        private void _MemberList_SelectionChanged(object sender, EventArgs e)
        {
            this._UpdateButtonsState();
        }

        private void _UpdateButtonsState()
        {
            // The member delete action is enabled only with at least one selected member and while
            // neither text box has focus, so delete keys in the text boxes do not remove members.
            IAction action = this._FindActionByName(ActionDeleteName);
            if (action != null)
            {
                action.Enabled = this._MemberList.SelectedItems.Count != 0 &&
                    !_GroupTextBox.Focused &&
                    !_DescriptionTextBox.Focused;
            }
        }

        /// <summary>
        /// Starts activation of the object in this form.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // Delete visibility is set on every activation, before the early return, because
            // Deactivate turns it off each time.
            InplaceFormCollectionContainer.ActionDeleteVisibility = true;

            // Data is loaded once; later activations only relabel nothing and refresh nothing
            // beyond the visibility flag set above.
            if (this._Activated)
            {
                return;
            }

            this._RenameActions(false);

            if (!this._IsNew)
            {
                // A single-element OID array is passed, so the reply is expected to hold this
                // group as its first entry; any other result is treated as a missing group.
                GroupInfo[] _GroupInfos = this._Object.Session.AccessControlManager.GroupManagment.GetGroupInfos(new DS.OID[] { this._Object.Id });
                if (_GroupInfos == null || _GroupInfos.Length == 0 || !OID.Equals(_GroupInfos[0].GroupOID, this._Object.Id))
                {
                    throw new ApplicationException("Group not found");
                }
                this._GroupTextBox.Text = _GroupInfos[0].Name;
                if (_GroupInfos[0].Description != null)
                {
                    this._DescriptionTextBox.Text = _GroupInfos[0].Description;
                }
                else
                {
                    // A null description is shown as empty text so that it matches the empty
                    // baseline written by _ResetDirtyState.
                    this._DescriptionTextBox.Text = "";
                }
                // Setting the text boxes above fires TextChanged; taking the baseline from them
                // afterwards clears the flags those events set, so a freshly loaded group is not
                // dirty.
                this._ResetDirtyState(false);
            }

            DS.OID[] _GroupMembers;
            DS.OID[] _UserMembers;

            if (!this._IsNew)
            {
                _GroupMembers = this._Object.Session.AccessControlManager.GroupManagment.GetGroups(this._Object.Id);
                _UserMembers = this._Object.Session.AccessControlManager.GroupManagment.GetUsers(this._Object.Id);
            }
            else
            {
                // A new group has no members on the server, so both lookups are skipped and the
                // list starts empty.
                _GroupMembers = _UserMembers = new DS.OID[0];
            }

            GroupInfo[] _MemberGroupInfos = null;
            UserInfo[] _MemberUserInfos = null;
            // Info lookups are made only for non-empty OID arrays; a null or empty reply leaves
            // the info array null and the loops below add nothing.
            if (_GroupMembers != null && _GroupMembers.Length != 0)
            {
                _MemberGroupInfos = this._Object.Session.AccessControlManager.GroupManagment.GetGroupInfos(_GroupMembers);
            }
            if (_UserMembers != null && _UserMembers.Length != 0)
            {
                _MemberUserInfos = this._Object.Session.AccessControlManager.UserManagment.GetUserInfos(_UserMembers);
            }

            if (_MemberGroupInfos != null)
            {
                // Member groups are listed by Name and member users by FullName; each OID is also
                // recorded in _ActorsInGroup so the add dialog can hide it.
                for (int i = 0; i < _MemberGroupInfos.Length; ++i)
                {
                    this._MemberList.Items.Add(new ActorsListItem(
                        _MemberGroupInfos[i].Name,
                        ActorsListItemType.Group,
                        _MemberGroupInfos[i].GroupOID));
                    this._ActorsInGroup[_MemberGroupInfos[i].GroupOID] = null;
                }
            }
            if (_MemberUserInfos != null)
            {
                for (int i = 0; i < _MemberUserInfos.Length; ++i)
                {
                    this._MemberList.Items.Add(new ActorsListItem(
                        _MemberUserInfos[i].FullName,
                        ActorsListItemType.User,
                        _MemberUserInfos[i].UserOID));
                    this._ActorsInGroup[_MemberUserInfos[i].UserOID] = null;
                }
            }

            this._Activated = true;
            // Button state is refreshed last, once the list holds its loaded items.
            this._UpdateButtonsState();

        }

        private IAction _FindActionByName(string name)
        {
            // Without an action manager no action can be found, and every caller treats null as
            // nothing to update.
            if (this._ActionManager == null)
            {
                return null;
            }
            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Substitutes delete action text and description.
        /// </summary>
        private void _RenameActions(bool revert)
        {
            // Only the standard delete-object action is relabelled; if it is absent, both renaming
            // and reverting do nothing.
            IAction actionDelete = this._FindActionByName(StandardActionNames.ActionDeleteObject);

            if (actionDelete == null)
            {
                return;
            }

            if (revert)
            {
                // Only a non-empty remembered value is restored, so reverting before any rename
                // leaves the action text as it is.
                if (!string.IsNullOrEmpty(this._OldActionName))
                {
                    actionDelete.Text = this._OldActionName;
                }
                if (!string.IsNullOrEmpty(this._OldActionDescription))
                {
                    actionDelete.Description = this._OldActionDescription;
                }
            }
            else
            {
                // Current text and description are remembered before being replaced with the
                // group-specific resources, so Deactivate and Shutdown can put them back.
                this._OldActionName = actionDelete.Text;
                actionDelete.Text = Resource.ActionDeleteGroupName;
                this._OldActionDescription = actionDelete.Description;
                actionDelete.Description = Resource.ActionDeleteGroupDescription;
            }
        }

        /// <summary>
        /// Ends activation of the object in this form.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            InplaceFormCollectionContainer.ActionDeleteVisibility = false;
            // Deactivate keeps the loaded data and _Activated, so the next Activate does not
            // reload; only the action labels and visibility are undone.
            this._RenameActions(true);
        }

        /// <summary>
        /// Gets icon for window.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resources.IconUsers;
            }
        }

        /// <summary>
        /// Determines whether object can be shutdown according to passed shutdown mode.
        /// </summary>
        /// <param name="shutdownMode">Mode of shutdown.</param>
        /// <returns>Status of the shutdown.</returns>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // A clean control, or a shutdown mode other than the two handled below, reports Done
            // without saving.
            ShutdownStatus res = ShutdownStatus.Done;
            if (this.Dirty)
            {
                if (shutdownMode == ShutdownMode.QuerySaveChanges)
                {
                    switch (MessageBox.Show(this,
                        string.Format(Resources.GroupManagementSaveChangesQuestion, this._Object.DisplayName),
                        Resources.GroupManagementMessageBoxCaption, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            // A failed save on Yes is reported as UserCancel, so the host keeps
                            // the control open instead of discarding edits.
                            if (this._ObjectSite.SaveObject() == ActionStatus.Failed)
                            {
                                return ShutdownStatus.UserCancel;
                            }
                            res = ShutdownStatus.UserWantSaveChanges;
                            break;
                        case DialogResult.No:
                            res = ShutdownStatus.UserWantForgetChanges;
                            break;
                        case DialogResult.Cancel:
                            return ShutdownStatus.UserCancel;
                    }
                }
                else if (shutdownMode == ShutdownMode.SaveChanges)
                {
                    // In SaveChanges mode no question is asked; a successful save still reports
                    // Done, and only a failed one cancels the shutdown.
                    if (this._ObjectSite.SaveObject() == ActionStatus.Failed)
                    {
                        return ShutdownStatus.UserCancel;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Gets whether object isn't created yet.
        /// </summary>
        public override bool IsNewObject
        {
            get
            {
                return this._IsNew;
            }
        }

        /// <summary>
        /// Whether data in controls differs from the initial.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return this._DirtyState != GroupProperties.None;
            }
        }

        private void _Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            this._Object = objectHolder;
            this._ObjectSite = objectSite;

            // The baseline is reset to empty strings here, since the text boxes may still hold the
            // previous object's values until Activate refills them.
            this._ResetDirtyState(true);

            this._IsNew = creation;
            // Clearing the flag makes the next Activate load the newly assigned object.
            this._Activated = false;
            // New groups get a fixed creation caption; existing ones get the caption formatted
            // with the object's display name.
            this.Text = creation ? Resources.GroupManagementNewGroupCreation : String.Format(Resources.GroupManagementGroupPropertiesCaption, this._Object.DisplayName);
        }

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            this._Init(newObject, objectSite, true);
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            // The null checks run after the base call, so the base class sees the arguments before
            // this control rejects them.
            if (loadedObject == null)
            {
                throw new ArgumentNullException("loadedObject");
            }
            if (objectSite == null)
            {
                throw new ArgumentNullException("objectSite");
            }
            this._Init(loadedObject, objectSite, false);
        }

        /// <summary>
        /// Gets whether data in controls are correct and saving can be performed.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                try
                {
                    // An existing group that was never activated has no edits in the controls, so
                    // there is nothing to validate.
                    if (!this._Activated && !this._IsNew)
                    {
                        return true;
                    }

                    // The only rule checked is a non-empty group name; the exception turns into a
                    // warning box and a false result in the catch below.
                    if (String.IsNullOrEmpty(this._GroupTextBox.Text))
                    {
                        throw new ApplicationException(Resources.GroupManagementGroupNameMustSpecified);
                    }

                    return true;
                }
                catch (Exception e)
                {
                    this._ShowWarning(e.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Save.
        /// </summary>
        public override ActionStatus Save()
        {
            // Checking, maybe Activate() is not performed.
            if (!Dirty)
            {
                // A new group with an empty name is never dirty, so saving such a group does
                // nothing and returns Ignored.
                return ActionStatus.Ignored;
            }

            try
            {
                if (this._IsNew)
                {
                    // Creation must run before _SaveMembers because it assigns the Id that the
                    // membership calls use.
                    this._Create();
                }
                else
                {
                    this._SaveChanges();
                }

                this._SaveMembers();
            }
            catch (Exception e)
            {
                // Any exception from creation, update or membership calls is shown to the user and
                // reported as Failed.
                this.ShowException(e);
                return ActionStatus.Failed;
            }
            return ActionStatus.Done;
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // After a successful save the group exists, so later saves update it, and the current
            // texts become the new baseline with no pending members.
            this._IsNew = false;
            this._ResetDirtyState(false);
        }

        public override bool DeleteAllowed
        {
            get
            {
                // A group that has not been created yet cannot be deleted.
                if (this._IsNew)
                {
                    return false;
                }
                return true;
            }
        }

        protected override ActionStatus DeleteRoutine()
        {
            try
            {
                // Any answer other than Yes ends the delete as Failed, and nothing is sent to the
                // server.
                if (MessageBox.Show(this,
                    String.Format(Resources.GroupManagementGroupDeleteConfirmation, this._Object.DisplayName),
                    Resources.GroupManagementMessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    != DialogResult.Yes)
                {
                    return ActionStatus.Failed;
                }
                this._Object.Session.AccessControlManager.GroupManagment.Delete(this._Object.Id);
            }
            catch (Exception e)
            {
                this.ShowException(e);
                return ActionStatus.Failed;
            }
            return ActionStatus.Done;
        }

        private void _ResetDirtyState(bool clearSavedState)
        {
            // Clearing the flags here does not raise DirtyChanged; callers that need listeners
            // informed must do that themselves.
            this._DirtyState = GroupProperties.None;

            // True empties the baseline (used before a new object is shown); false copies the
            // current text box contents, making what is shown count as saved.
            if (clearSavedState)
            {
                this._SavedGroupName = string.Empty;
                this._SavedDescription = string.Empty;
            }
            else
            {
                this._SavedGroupName = this._GroupTextBox.Text;
                this._SavedDescription = this._DescriptionTextBox.Text;
            }

            // Pending membership changes are dropped in both modes, but the member list and
            // _ActorsInGroup are left as they are.
            this._ActorsToAdd.Clear();
            this._ActorsToRemove.Clear();
        }

        /// <summary>
        /// Changes dirty state if something was changed in dialog.
        /// </summary>
        private void _ChangeDirtyState(GroupProperties changedProperty)
        {
            // Work is done on a local copy so DirtyChanged is raised only when the combined flags
            // actually change.
            GroupProperties _DirtyState = this._DirtyState;

            // if group is new and its name is empty, we don't change dirty state.
            if (!(this._IsNew && string.IsNullOrEmpty(this._GroupTextBox.Text)))
            {
                // Only the flag matching changedProperty is recomputed; other flags keep their
                // earlier value. For example, with a saved name of "Admins", typing "Admins2" sets
                // Name, and typing back to "Admins" clears it and raises DirtyChanged again.
                this._SetDirtyState(this._SavedGroupName,
                    this._GroupTextBox.Text, ref _DirtyState,
                    changedProperty, GroupProperties.Name);

                this._SetDirtyState(this._SavedDescription,
                    this._DescriptionTextBox.Text,
                    ref _DirtyState,
                    changedProperty, GroupProperties.Description);

                // Membership dirtiness depends only on the pending sets, so removing and then
                // re-adding the same actor clears the Members flag.
                if (changedProperty == GroupProperties.Members)
                {
                    if (this._ActorsToAdd.Count != 0 || this._ActorsToRemove.Count != 0)
                    {
                        _DirtyState |= GroupProperties.Members;
                    }
                    else
                    {
                        _DirtyState &= ~GroupProperties.Members;
                    }
                }
            }
            else
            {
                // While a new group has no name, every flag is cleared, whatever else was edited.
                _DirtyState = GroupProperties.None;
            }

            if (_DirtyState == this._DirtyState)
            {
                return;
            }

            this._DirtyState = _DirtyState;

            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _SetDirtyState(string savedState, string actualState, ref GroupProperties dirtyState, GroupProperties changedProperty, GroupProperties flag)
        {
            // The flag is recomputed only when changedProperty includes it; otherwise dirtyState
            // is left untouched.
            if ((changedProperty & flag) != flag)
            {
                return;
            }
            // Plain string comparison, so a change in letter case or in whitespace counts as a
            // change.
            if (savedState != actualState)
            {
                dirtyState = dirtyState | flag;
            }
            else
            {
                dirtyState = dirtyState & (~flag);
            }
        }

        public override void Shutdown()
        {
            // Labels are restored before the state is cleared, since _RenameActions only needs the
            // action manager and the remembered texts.
            this._RenameActions(true);
            this._ResetAll();
            base.Shutdown();
        }

        private void _ResetAll()
        {
            // Clears the object references, the list and all actor sets, but not the dirty flags
            // or the saved baseline, which the next _Init resets.
            this._IsNew = false;
            this._Object = null;
            this._ObjectSite = null;
            this._Activated = false;
            this._MemberList.Items.Clear();
            this._ActorsInGroup.Clear();
            this._ActorsToAdd.Clear();
            this._ActorsToRemove.Clear();
        }

        private void _SaveChanges()
        {
            // The current texts of both boxes are sent, whichever of them was actually changed.
            this._Object.Session.AccessControlManager.GroupManagment.ChangeInfo(
                this._Object.Id,
                this._GroupTextBox.Text,
                this._DescriptionTextBox.Text);
        }

        private void _Create()
        {
            // Create returns the new group's OID, which is stored on the object holder for the
            // membership calls that follow.
            this._Object.Id = this._Object.Session.AccessControlManager.GroupManagment.Create(
                this._GroupTextBox.Text,
                this._DescriptionTextBox.Text);
        }

        private void _SaveMembers()
        {
            // Additions are sent before removals, each as one call with the pending keys copied to
            // an array; an empty set causes no call.
            if (this._ActorsToAdd.Count != 0)
            {
                DS.OID[] oidsToAdd = new DS.OID[this._ActorsToAdd.Count];
                this._ActorsToAdd.Keys.CopyTo(oidsToAdd, 0);

                this._Object.Session.AccessControlManager.GroupManagment.AddActors(this._Object.Id, oidsToAdd);
            }
            if (this._ActorsToRemove.Count != 0)
            {
                DS.OID[] oidsToRemove = new DS.OID[this._ActorsToRemove.Count];
                this._ActorsToRemove.Keys.CopyTo(oidsToRemove, 0);

                this._Object.Session.AccessControlManager.GroupManagment.RemoveActors(this._Object.Id, oidsToRemove);
            }
        }

        protected override void ShowException(Exception e)
        {
            Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(e, Resources.GroupManagementMessageBoxCaption);
        }

        /// <summary>
        /// Virtual so a subclass can present validation messages differently; CanSave relies on it
        /// for the missing-name warning.
        /// </summary>
        protected virtual void _ShowWarning(string message)
        {
            MessageBox.Show(
                message,
                Resources.GroupManagementMessageBoxCaption,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        private void _GroupTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each text box reports only its own flag, so the other field's flag is not
            // recomputed.
            this._ChangeDirtyState(GroupProperties.Name);
        }

        private void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
        {
            this._ChangeDirtyState(GroupProperties.Description);
        }

        /// <summary>
        /// Performs add command.
        /// </summary>
        private void _ActionAdd_Perform()
        {
            // Does nothing unless an object has been assigned by _Init and not yet cleared by
            // _ResetAll.
            if (this._Object == null)
            {
                return;
            }

            using (new SystemWaitCursor())
            {
                using (ChooseActorsForm chooseForm = new ChooseActorsForm())
                {
                    chooseForm.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.AllActors;

                    // The chooser hides current members, the actors dictionary object and this
                    // group itself, so a group cannot be added to itself; two slots are appended
                    // after the member keys for the last two.
                    DS.OID[] actorsToHide = Sets.GetKeyArray(this._ActorsInGroup);
                    Array.Resize(ref actorsToHide, actorsToHide.Length + 2);
                    actorsToHide[actorsToHide.Length - 1] = Objects.ActorsDictionaryOID;
                    actorsToHide[actorsToHide.Length - 2] = this._Object.Id;

                    chooseForm.ActorsListEx.HideActors(actorsToHide);

                    // Hiding is set up before Load, so the excluded actors are never shown.
                    chooseForm.ActorsListEx.Load(this._Object.Session);

                    if (chooseForm.ShowDialog(this) == DialogResult.OK)
                    {
                        DS.OID[] selectedOids = SelectionProviderHelper.GetSelectedOIDs(chooseForm.ActorsListEx.SelectionProvider).ToArray();
                        // Index 0 of each result row is the display name and index 1 the category
                        // OID, matching the order of the tag array.
                        IPropertyValueHolder[][] actorsProperties = this._Object.Session.GetObjectsProperties(
                            selectedOids,
                            new DS.TPropertyTag[]
                            {
                                PropertyTags.DisplayName, 
                                PropertyTags.ObjectCategoryOID, 
                            });

                        // Resolving actor types.
                        DS.OID[] categories = new DS.OID[selectedOids.Length];
                        DS.OID[] baseCategories = new DS.OID[selectedOids.Length];

                        for (int i = 0; i < selectedOids.Length; ++i)
                        {
                            // Each selected actor is tested against the group category; an actor
                            // without a category property keeps the default OID in its slot.
                            baseCategories[i] = Categories.CategoryGroupOID;
                            if (actorsProperties[i][1].Exists)
                            {
                                categories[i] = actorsProperties[i][1].Property.GetoidVal();
                            }
                        }

                        // Actors whose category is or inherits from the group category are listed
                        // as groups; every other one is listed as a user.
                        bool[] isGroups = this._Object.Session.CategoriesManager.IsOrInheritedFrom(categories, baseCategories);

                        // All other are users

                        for (int i = 0; i < selectedOids.Length; ++i)
                        {
                            DS.OID actorOID = selectedOids[i];
                            this._MemberList.Items.Add(new ActorsListItem(
                                actorsProperties[i][0].Exists ? actorsProperties[i][0].Property.GetstrVal() : "Unknown",
                                isGroups[i] ? ActorsListItemType.Group : ActorsListItemType.User,
                                actorOID));
                            this._ActorsInGroup[actorOID] = null;
                            // Re-adding an actor that was removed in this session only cancels the
                            // pending removal; otherwise the actor is queued for addition.
                            if (!this._ActorsToRemove.Remove(actorOID))
                            {
                                this._ActorsToAdd[actorOID] = null;
                            }
                        }
                        // An empty selection leaves the dirty state untouched.
                        if (selectedOids.Length != 0)
                        {
                            this._ChangeDirtyState(GroupProperties.Members);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs delete command.
        /// </summary>
        private void _ActionDelete_Perform()
        {
            // Items are collected first and removed after the loop, so removal does not alter the
            // selection while it is being indexed.
            List<ActorsListItem> itemsToRemove = new List<ActorsListItem>();
            for (int i = 0; i < this._MemberList.SelectedItems.Count; ++i)
            {
                ActorsListItem listItem = this._MemberList.SelectedItems[i];
                // Each item's Tag is expected to hold the actor OID.
                DS.OID actorId = (DS.OID)listItem.Tag;
                // Removing an actor that was added in this session only cancels the pending
                // addition; otherwise its removal is queued for save.
                if (this._ActorsToAdd.ContainsKey(actorId))
                {
                    this._ActorsToAdd.Remove(actorId);
                }
                else
                {
                    this._ActorsToRemove[actorId] = null;
                }
                itemsToRemove.Add(listItem);
                // The actor is also dropped from _ActorsInGroup, so the add dialog shows it again.
                this._ActorsInGroup.Remove(actorId);
            }
            for (int i = 0; i < itemsToRemove.Count; ++i)
            {
                this._MemberList.Items.Remove(itemsToRemove[i]);
            }
            if (itemsToRemove.Count != 0)
            {
                this._ChangeDirtyState(GroupProperties.Members);
            }
        }

        private void _DescriptionTextBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking into a text box gives it focus, which disables the member delete action.
            this._UpdateButtonsState();
        }

        private void _GroupTextBox_MouseClick(object sender, MouseEventArgs e)
        {
            this._UpdateButtonsState();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles the action first; the two member actions are then dispatched
            // by name, and other names are ignored here.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionAddName)
            {
                this._ActionAdd_Perform();
                return;
            }
            if (actionUniqueName == ActionDeleteName)
            {
                this._ActionDelete_Perform();
                return;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when called from Dispose; base cleanup runs in
            // both cases.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two labelled text boxes and the member list, applying localized layout from
        /// resources. The list allows several selected members and is sorted ascending, so loaded
        /// and added members are not kept in insertion order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupPropertiesControl));
            this._GroupTextBox = new TextBox();
            this._GroupLabel = new Label();
            this._DescriptionLabel = new Label();
            this._DescriptionTextBox = new TextBox();
            this._MembersLabel = new Label();
            this._MemberList = new ActorsList();
            this.SuspendLayout();
            // 
            // _GroupTextBox
            // 
            resources.ApplyResources(this._GroupTextBox, "_GroupTextBox");
            this._GroupTextBox.Name = "_GroupTextBox";
            this._GroupTextBox.MouseClick += new MouseEventHandler(this._GroupTextBox_MouseClick);
            this._GroupTextBox.TextChanged += new EventHandler(this._GroupTextBox_TextChanged);
            // 
            // _GroupLabel
            // 
            resources.ApplyResources(this._GroupLabel, "_GroupLabel");
            this._GroupLabel.Name = "_GroupLabel";
            // 
            // _DescriptionLabel
            // 
            resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
            this._DescriptionLabel.Name = "_DescriptionLabel";
            // 
            // _DescriptionTextBox
            // 
            resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
            this._DescriptionTextBox.Name = "_DescriptionTextBox";
            this._DescriptionTextBox.MouseClick += new MouseEventHandler(this._DescriptionTextBox_MouseClick);
            this._DescriptionTextBox.TextChanged += new EventHandler(this._DescriptionTextBox_TextChanged);
            // 
            // _MembersLabel
            // 
            resources.ApplyResources(this._MembersLabel, "_MembersLabel");
            this._MembersLabel.Name = "_MembersLabel";
            // 
            // _MemberList
            // 
            resources.ApplyResources(this._MemberList, "_MemberList");
            this._MemberList.MultiSelect = true;
            this._MemberList.Name = "_MemberList";
            this._MemberList.Sorting = SortOrder.Ascending;
            // 
            // GroupPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._MemberList);
            this.Controls.Add(this._DescriptionTextBox);
            this.Controls.Add(this._GroupTextBox);
            this.Controls.Add(this._MembersLabel);
            this.Controls.Add(this._DescriptionLabel);
            this.Controls.Add(this._GroupLabel);
            this.MinimumSize = new Size(361, 321);
            this.Name = "GroupPropertiesControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
