/*
 * Shows the groups a user belongs to and lets the user stage additions and removals, which are
 * written through the user management service only on save. ActivateRoutine resets four OID-keyed
 * sets and, for an existing object, loads the current groups into the list. The add and remove
 * actions, dispatched by ActionPerform, edit the list and the pending sets and raise the dirty
 * state. SaveRoutine sends pending additions, then removals, and reloads. _GroupsInUser mirrors
 * what the list shows, while _GroupsInUserRealWhenLoad holds what the server reported at the last
 * load, so re-adding a group that was just removed only cancels its pending removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Drawing = System.Drawing;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.FUIS;
using DataResources = Dravodor.JalmeZo.ObjectModel.Properties.Resources;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
	#region Control

	/// <summary>
	/// UserMembershipInGroupsControl.
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	internal class UserMembershipInGroupsControl : BasePropertiesControl
	{
		/// <summary>
		/// Set in ActivateRoutine. The add action returns early while it is still null.
		/// </summary>
		private IObjectHolder _ObjectHolder;

		/// <summary>
		/// These dictionaries act as sets: values are always null, and keys are compared with the
		/// OID equality comparer supplied in ActivateRoutine.
		/// </summary>
		private Dictionary<OID, object> _GroupsToRemove;
		private Dictionary<OID, object> _GroupsToAdd;
		private Dictionary<OID, object> _GroupsInUser;
		private Dictionary<OID, object> _GroupsInUserRealWhenLoad;

		/// <summary>
		/// Local change flag, combined with base.Dirty in Dirty. It is cleared by a successful save
		/// and by Shutdown.
		/// </summary>
		private bool _Dirty;
		private global::System.ComponentModel.IContainer components;
		/// <summary>
		/// Both names are matched in ActionPerform. The remove name is also used to look up the
		/// action so it can be enabled or disabled.
		/// </summary>
		public static string ActionAddToGroupName = "ActionAddToGroup";
		public static string ActionRemoveFromGroupName = "ActionRemoveFromGroup";
		private ActorsList _GroupsList;
		private global::System.Windows.Forms.Label label1;


		/// <summary>
		/// Constructor.
		/// </summary>
		public UserMembershipInGroupsControl()
		{
			// Designer Method.
			InitializeComponent();
		}

		private void _ActionRemoveFromGroup_Perform()
		{
			// An empty selection changes nothing and does not raise the dirty state.
			if (_GroupsList.SelectedItems.Count == 0)
				return;

			List<ActorsListItem> delList = new List<ActorsListItem>();
			// Every selected item is checked before any change is made. A selection that includes
			// the ALL group aborts the whole removal with a warning and leaves all sets untouched.
			for (int i = 0; i < _GroupsList.SelectedItems.Count; i++)
			{
				var Item = _GroupsList.SelectedItems[i];
				GroupInfo info = (GroupInfo)Item.Tag;
				if (info.GroupOID.IsEquals(Schema.Objects.ActorsDictionaryOID))
				{
					// ЗАПРЕТ НА УДАЛЕНИЯ группы ALL!!
					MessageBox.Show(
						this,
						DataResources.CannotRemoveGroupALLFromUser,
						DataResources.UserManagmentMessageBoxCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			for (int i = 0; i < _GroupsList.SelectedItems.Count; i++)
			{
				var Item = _GroupsList.SelectedItems[i];
				GroupInfo info = (GroupInfo)Item.Tag;
				// A group staged for addition since the last load only has that staging cancelled.
				// For example, adding G and then removing G leaves G in neither pending set.
				if (_GroupsToAdd.ContainsKey(info.GroupOID))
				{
					// Если была отметка о добавлении, то снимаем её
					_GroupsToAdd.Remove(info.GroupOID);
				}
				else
					_GroupsToRemove[info.GroupOID] = null;

				// Items are collected and removed after the loop so the selection being indexed
				// does not change while it is walked.
				delList.Add(Item);
				_GroupsInUser.Remove(info.GroupOID);
			}
			for (int i = 0; i < delList.Count; i++)
				_GroupsList.Items.Remove(delList[i]);
			_Dirty = true;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Выполняется после закрытия прогрессбара
		/// (Для подготовки перед показом данных после применения)
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();
			_Dirty = false;
		}
		/// <summary>
		/// Действия выполняющиеся при выходе из элемента управления.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();
			// Restores the container's delete action, which UpdateActionsButtons hides while this
			// control is active.
			InplaceFormCollectionContainer.ActionDeleteVisibility = true;
		}

		private void _ActionAddToGroup_Perform()
		{
			if (_ObjectHolder == null)
				return;

			using (new SystemWaitCursor())
			{
				using (ChooseActorsForm form = new ChooseActorsForm())
				{
					form.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.Group;
					// The groups already shown, plus the ALL group, are hidden from the chooser.
					// For a user in 2 groups this builds a 3-element array.
					OID[] allReadedyGroups = _GroupsInUser.GetKeyArray();
					System.Array.Resize(ref allReadedyGroups, allReadedyGroups.Length + 1);
					allReadedyGroups[allReadedyGroups.Length - 1] = Schema.Objects.ActorsDictionaryOID;
					form.ActorsListEx.HideActors(allReadedyGroups);
					form.ActorsListEx.Load(_ObjectHolder.Session);

					// If the dialog is cancelled, nothing changes and the dirty state is not
					// raised.
					if (form.ShowDialog(this) != DialogResult.OK)
						return;

					OID[] selected = SelectionProviderHelper.GetSelectedOIDs(form.ActorsListEx.SelectionProvider).ToArray();
					// The outer array follows selected index by index; element [0] of each row
					// holds the DisplayName value.
					IPropertyValueHolder[][] displayNames = _ObjectHolder.Session.GetObjectsProperties(selected, PropertyTags.DisplayName);
					for (int i = 0; i < selected.Length; i++)
					{
						OID OID = selected[i];
						string itemText = "Unknown";
						if (displayNames[i][0].Exists)
							itemText = displayNames[i][0].Property.GetstrVal();
						_GroupsList.Items.Add(new ActorsListItem(itemText, ActorsListItemType.Group, new GroupInfo() { Name = itemText, GroupOID = OID }));
						_GroupsInUser[OID] = null;
						// Only groups absent at the last load are staged for addition. A loaded
						// group that is picked again just has its pending removal dropped on the
						// next line.
						if (!_GroupsInUserRealWhenLoad.ContainsKey(OID))
							_GroupsToAdd[OID] = null;
						_GroupsToRemove.Remove(OID);
					}
				}
				_Dirty = true;
				RaiseDirtyChanged(EventArgs.Empty);
			}
		}


		#region Dirty

		/// <summary>
		/// Были ли изменения внесены в вид
		/// </summary>
		public override bool Dirty
		{
			get { return base.Dirty || _Dirty; }
		}

		/// <summary>
		/// Сохранение внесенных изменений.
		/// </summary>
		protected override void SaveRoutine()
		{
			base.SaveRoutine();
			// The base save always runs first. The membership calls follow only when local changes
			// exist.
			if (!_Dirty)
				return;
			IUserManagment manager = _ObjectHolder.Session.AccessControlManager.UserManagment;
			try
			{
				// Each pending set is cleared only after its call returns. If AddToGroups throws,
				// the exception is shown and both sets and _Dirty remain, so a later save retries.
				// If RemoveFromGroups throws, only the removals remain.
				if (_GroupsToAdd.Count > 0)
					manager.AddToGroups(_ObjectHolder.Id, _GroupsToAdd.GetKeyArray());
				_GroupsToAdd.Clear();

				if (_GroupsToRemove.Count > 0)
					manager.RemoveFromGroups(_ObjectHolder.Id, _GroupsToRemove.GetKeyArray());
				_GroupsToRemove.Clear();
				// Reloading replaces the list and the loaded-state set with the server's view
				// after the changes.
				_GetUserGroups();
				_Dirty = false;
			}
			catch (Exception exc)
			{
				ShowException(exc);
			}
		}

		#endregion

		/// <summary>
		/// Иконка вида.
		/// </summary>
		public override Drawing.Icon FormIcon
		{
			get { return DataResources.IconUsers; }
			set { base.FormIcon = value; }
		}

		/// <summary>
		/// Активация внутренней логики элемента управления.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			_ObjectHolder = ObjectHolder;
			// Each activation starts with empty sets, which discards any staged but unsaved
			// changes.
			_GroupsToRemove = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			_GroupsToAdd = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			_GroupsInUser = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			_GroupsInUserRealWhenLoad = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			_GroupsList.Items.Clear();
			// A new object has no stored memberships, so the list stays empty.
			if (_ObjectHolder.IsNew)
				return;
			_GetUserGroups();
		}

		private void _GetUserGroups()
		{
			List<DS.OID> groupsOIDs = new List<DS.OID>();
			// Group OIDs come from the user management service, and names and details come from
			// the group management service.
			groupsOIDs.AddRange(_ObjectHolder.Session.AccessControlManager.UserManagment.GetUserGroups(_ObjectHolder.Id));

			GroupInfo[] groupsInfos = _ObjectHolder.Session.AccessControlManager.GroupManagment.GetGroupInfos(groupsOIDs.ToArray());

			_GroupsInUserRealWhenLoad.Clear();
			_GroupsList.Items.Clear();
			for (int i = 0; i < groupsInfos.Length; i++)
			{
				// The ALL group is labelled with a resource string rather than its stored name.
				ActorsListItem Item = new ActorsListItem(
											groupsInfos[i].GroupOID.IsEquals(Schema.Objects.ActorsDictionaryOID) ? DataResources.GroupALLName : groupsInfos[i].Name,
											ActorsListItemType.Group,
											groupsInfos[i]);
				_GroupsList.Items.Add(Item);
				_GroupsInUser[groupsInfos[i].GroupOID] = null;
				_GroupsInUserRealWhenLoad[groupsInfos[i].GroupOID] = null;
			}
		}

		/// <summary>
		/// 	Синхронизация кнопок со свойствами моделями.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			// The container's delete action is hidden here and restored in Deactivate.
			InplaceFormCollectionContainer.ActionDeleteVisibility = false;
			_RemoveActionEnabling();
		}

		private void _GroupsList_SelectionChanged(object sender, EventArgs e)
		{
			_RemoveActionEnabling();
		}

		private void _RemoveActionEnabling()
		{
			// Nothing happens if there is no action manager or no matching action. Otherwise the
			// remove action is enabled only while at least one item is selected.
			IAction action = _FindActionByName(ActionRemoveFromGroupName);
			if (action == null)
				return;
			if (_GroupsList.SelectedItems.Count == 0)
			{
				action.Enabled = false;
				return;
			}
			action.Enabled = true;
		}

		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindAction(name);
		}

		public override void ActionPerform(string actionUniqueName)
		{
			// The base class handles the name first. Only the two names defined here are
			// dispatched locally.
			base.ActionPerform(actionUniqueName);
			if (actionUniqueName == ActionAddToGroupName)
			{
				_ActionAddToGroup_Perform();
				return;
			}
			if (actionUniqueName == ActionRemoveFromGroupName)
			{
				_ActionRemoveFromGroup_Perform();
				return;
			}
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Свойства (тип-значение) элемента управления

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserMembershipInGroupsControl));
			this.label1 = new System.Windows.Forms.Label();
			this._GroupsList = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsList();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _GroupsList
			// 
			resources.ApplyResources(this._GroupsList, "_GroupsList");
			this._GroupsList.MultiSelect = true;
			this._GroupsList.Name = "_GroupsList";
			this._GroupsList.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			this._GroupsList.SelectionChanged += new global::System.EventHandler(this._GroupsList_SelectionChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._GroupsList);
			this.Controls.Add(this.label1);
			this.Name = "UserMembershipInGroupsControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

		#endregion
	}
	#endregion
}
