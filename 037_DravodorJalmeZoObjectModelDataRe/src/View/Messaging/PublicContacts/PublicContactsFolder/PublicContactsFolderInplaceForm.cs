/*
 * Provides the property page for a public contacts folder: a name box and a list of the users the
 * folder is published to. On activation the list is filled from the server's folder actors,
 * labeled by display name with the login as fallback. The Add and Remove actions change only the
 * list and two pending sets, _UsersToAdd and _UsersToRemove, and mark the page dirty. After a
 * successful save to the server, the AfterSave handler publishes or unpublishes the folder for
 * those users. SaveCompleted or Shutdown then empties the pending state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.TemplateLibrary;

using MessagingLibWS = Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.PublicContactsFolder
{
    /// <summary>
    /// Hosts the actors list inside a group box. The list allows several items to be selected at
    /// once and sorts them in ascending order.
    /// </summary>
    internal class PublicContactsFolderControl : System.Windows.Forms.UserControl
    {
        #region Fields

        private ActorsList _ActorsList;
        private System.Windows.Forms.GroupBox groupBox1;

        #endregion

        #region .Ctors

        public PublicContactsFolderControl()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        public ActorsList ActorsList
        {
            get
            {
                return _ActorsList;
            }
        }
        #endregion

        #region Implementation
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PublicContactsFolderControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ActorsList = new ActorsList();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._ActorsList);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ActorsList
            // 
            resources.ApplyResources(this._ActorsList, "_ActorsList");
            this._ActorsList.MultiSelect = true;
            this._ActorsList.Name = "_ActorsList";
            this._ActorsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            // 
            // PublicContactsFolderControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "PublicContactsFolderControl";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }
        #endregion
    }

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    internal class PublicContactsFolderInplaceForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Inner control whose ActorsList holds one item per user shown as having the folder
        /// published, each item tagged with that user's OID.
        /// </summary>
        private PublicContactsFolderControl _Control;
        private LinkLabel linkLabel1;
        private Label label1;
        private PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private TextBox _NameTextBox;

        /// <summary>
        /// Set by the Add and Remove actions, so that Dirty also reports list edits that the base
        /// class does not track.
        /// </summary>
        private bool _Dirty = false;
        /// <summary>
        /// Used as a set of OIDs to publish on save, with every value left null. The OID comparer
        /// makes keys compare by value. An OID is never in both this set and _UsersToRemove,
        /// because each action first takes it out of the opposite set.
        /// </summary>
        private Dictionary<DS.OID, object> _UsersToAdd = new Dictionary<DS.OID, object>(
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// OIDs to unpublish on save, kept as a set in the same way.
        /// </summary>
        private Dictionary<DS.OID, object> _UsersToRemove = new Dictionary<DS.OID, object>(
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        #endregion

        #region .Ctors

        public PublicContactsFolderInplaceForm()
        {
            InitializeComponent();
            // Keeps the Remove action's enabled state in step with the list selection.
            _Control.ActorsList.SelectionChanged += new EventHandler(ActorsList_SelectionChanged);
        }

        private void ActorsList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        #endregion

        #region Properties

        public static readonly string UniqueName = typeof(PublicContactsFolderInplaceForm).FullName;

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        #endregion

        /// <summary>
        /// Detaches the save handler added in ActivateRoutine and drops all pending edits and list
        /// items, so a later activation starts again from server data.
        /// </summary>
        public override void Shutdown()
        {
            if (ObjectHolder != null)
            {
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            }
            _Dirty = false;
            _UsersToAdd.Clear();
            _UsersToRemove.Clear();
            _Control.ActorsList.Items.Clear();

            base.Shutdown();
        }

        #region Overrides

        /// <summary>
        /// Hooks the save handler, shows the object's display name and loads the folder's actors.
        /// When there are no actors, the early return leaves the list empty but still exits the
        /// using block, so the wait cursor is restored.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            using (new SystemWaitCursor())
            {
                ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
                _NameTextBox.Text = ObjectHolder.DisplayName;

                DS.OID[] actors = ((ISessionHolder)ObjectHolder).Session.MessagingManager.PublicContacts.GetFolderActors(ObjectHolder.Id);
                if (actors == null || actors.Length == 0)
                {
                    return;
                }

                _AddActors(_Control.ActorsList, actors, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin);
            }
        }

        /// <summary>
        /// Fetches, in one call, the display name and the property given by tag for every OID. The
        /// order of the tag array fixes index 0 as the display name and index 1 as tag for
        /// _AddActorsInternal.
        /// </summary>
        private void _AddActors(ActorsList actorsList, DS.OID[] realUsersOIDs, DS.TPropertyTag tag)
        {
            IPropertyValueHolder[][] pLogins = ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(
                realUsersOIDs,
                new DS.TPropertyTag[]
                {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    tag
                });
            _AddActorsInternal(actorsList, realUsersOIDs, pLogins);
        }

        /// <summary>
        /// Expects pLogins to line up with realUsersOIDs by index. Each row adds a user item
        /// labeled with the display name, or with the second property when the name is missing.
        /// Rows that are null or have neither value are skipped, so the list can end up shorter
        /// than the input; for example, a row with no name but a login adds an item labeled with
        /// the login.
        /// </summary>
        private void _AddActorsInternal(ActorsList actorsList, DS.OID[] realUsersOIDs, Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder[][] pLogins)
        {
            for (int i = 0; i < pLogins.Length; i++)
            {
                if (pLogins[i] == null)
                {
                    continue;
                }

                if (!pLogins[i][0].Exists && !pLogins[i][1].Exists)
                {
                    continue;
                }

                actorsList.Items.Add(
                    new ActorsListItem(
                        (pLogins[i][0].Exists)
                            ? pLogins[i][0].Property.GetstrVal()
                            : pLogins[i][1].Property.GetstrVal(),
                        ActorsListItemType.User,
                        realUsersOIDs[i]));
            }
        }

        /// <summary>
        /// Remove is enabled only while at least one list item is selected; if the action cannot be
        /// found, this step is skipped.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            IAction action = _FindActionByName(Actions.PublicContactsFolderInplaceForm.ActionRemove);
            if (action != null)
            {
                action.Enabled = (_Control.ActorsList.SelectedItems.Count != 0);
            }
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Returns null rather than throwing when no action manager is attached.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// True when either the base-tracked properties or the membership list have unsaved
        /// changes.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return (base.Dirty || _Dirty);
            }
        }

        private void _ActionRemove_Perform()
        {
            // The selection is copied first, so the loop below walks a fixed set of items while
            // they leave the list.
            ActorsListItem[] items = new ActorsListItem[_Control.ActorsList.SelectedItems.Count];
            for (int i = 0; i < _Control.ActorsList.SelectedItems.Count; i++)
            {
                items[i] = _Control.ActorsList.SelectedItems[i];
            }

            for (int i = 0; i < items.Length; i++)
            {
                ActorsListItem item =
                    items[i];

                DS.OID contactOID = (DS.OID)item.Tag;
                _Control.ActorsList.Items.Remove(item);

                // A user added since the last save only needs its pending add undone; any other
                // user came from the server and must be unpublished. For example, adding user A
                // and then removing A before saving leaves A in neither set.
                if (!_UsersToAdd.Remove(contactOID))
                {
                    _UsersToRemove[contactOID] = null;
                }
            }
            UpdateActionsButtons();
            _Dirty = true;
            RaiseDirtyChanged( EventArgs.Empty );
        }

        public override bool DeleteAllowed
        {
            get
            {
                // Recipients in the folder do not block deletion; the base check decides.
                return base.DeleteAllowed;
            }
        }

        /// <summary>
        /// Lets the user pick users or groups, expands each group into its actors, and appends
        /// anyone not already listed to both the list and the pending add set. Cancel, an empty
        /// selection, or picks that are all listed already return before the page is marked dirty.
        /// </summary>
        private void _ActionAdd_Perform()
        {
            using (ChooseActorsForm chooseContactsForm = new ChooseActorsForm())
            {
                #region Hide contacts in the address book

                // Set of OIDs already in the list. It hides them in the dialog, and as picks are
                // added it stops the same user being added twice, for example once directly and
                // once through a group.
                Dictionary<DS.OID, object> contactsInFolder =
                            new Dictionary<DS.OID, object>(
                                Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                for (int i = 0; i < _Control.ActorsList.Items.Count; i++)
                {
                    contactsInFolder[(DS.OID)_Control.ActorsList.Items[i].Tag] = null;
                }

                chooseContactsForm.ActorsListEx.HideActors(Sets.GetKeyArray(contactsInFolder));
                #endregion
                chooseContactsForm.ActorsListEx.Load(((ISessionHolder)ObjectHolder).Session);

                DialogResult result =
                    chooseContactsForm.ShowDialog(this);

                if (result != DialogResult.OK)
                {
                    return;
                }

                DS.OID[] selectedOIDs =
                    SelectionProviderHelper.GetSelectedOIDs(chooseContactsForm.ActorsListEx.SelectionProvider)
                        .ToArray();

                if (selectedOIDs.Length == 0)
                {
                    return;
                }

                ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(
                    selectedOIDs,
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

                List<DS.OID> newActors = new List<DS.OID>();

                for (int j = 0; j < selectedOIDs.Length; j++)
                {
                    DS.OID oid = selectedOIDs[j];

                    // Anything not in the user category is treated as a group.
                    ActorsListItemType actorsListItemType = ActorsListItemType.Group;

                    if (((ISessionHolder)ObjectHolder).Session.CategoriesManager.IsObjectBelongToCategory(
                        oid,
                        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        actorsListItemType = ActorsListItemType.User;
                    }

                    switch (actorsListItemType)
                    {
                        case ActorsListItemType.User:

                            if (contactsInFolder.ContainsKey(oid))
                            {
                                continue;
                            }

                            contactsInFolder[oid] = null;
                            // Re-adding a user who was removed earlier cancels the pending removal
                            // and also queues a publish.
                            _UsersToRemove.Remove(oid);
                            _UsersToAdd[oid] = null;

                            newActors.Add(oid);
                            break;

                        case ActorsListItemType.Group:
                            // Group members are added as returned, without a category check; a
                            // null result adds nothing.
                            DS.OID[] actors = ((ISessionHolder)ObjectHolder).Session.AccessControlManager.GroupManagment.GetActors(oid);

                            if (actors != null)
                            {
                                for (int i = 0; i < actors.Length; i++)
                                {
                                    if (!contactsInFolder.ContainsKey(actors[i]))
                                    {
                                        contactsInFolder[actors[i]] = null;
                                        _UsersToRemove.Remove(actors[i]);
                                        _UsersToAdd[actors[i]] = null;

                                        newActors.Add(actors[i]);
                                    }
                                }
                            }
                            break;
                    }
                }

                if (newActors.Count == 0)
                {
                    return;
                }

                DS.OID[] newActorsArray =
                    newActors.ToArray();

                // Only the newly added OIDs are fetched and appended; existing items stay as they
                // are.
                this._AddActors(_Control.ActorsList, newActorsArray, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin);
            }
            UpdateActionsButtons();
            _Dirty = true;
            RaiseDirtyChanged( EventArgs.Empty );
        }

        private DS.OID[] _GetValidUsers()
        {
            DS.OID[] users =
                ((ISessionHolder)ObjectHolder).Session.AccessControlManager.UserManagment.Users;

            DS.OID[] folders =
                ((ISessionHolder)ObjectHolder).Session.MessagingManager.PublicContacts.GetUsersContactsFolder(users);

            List<DS.OID> result = new List<DS.OID>();

            for (int i = 0; i < folders.Length; i++)
            {
                if (!OID.IsEmptyOrUnspecified(folders[i]))
                {
                    result.Add( users[i] );
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// For a new folder only, adds a default PR_CONTAINER_CLASS of IPF.Contact, the container
        /// class for contact items.
        /// </summary>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            if (IsNew)
            {
                DefaultProperties.Add(
                    TagToName(MessagingLibWS.Schema.MessagesFolder.PR_CONTAINER_CLASS),
                    "IPF.Contact");
            }
        }

        /// <summary>
        /// Applies pending membership changes only after a successful save to the server, using the
        /// saved folder's Id. SaveCompleted clears both sets, so the changes must still be pending
        /// when this event fires, or nothing is sent.
        /// </summary>
        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (!e.Succeeded || !e.SavingToServer)
            {
                return;
            }

            if (_UsersToAdd.Count != 0)
            {
                ((ISessionHolder)ObjectHolder).Session.MessagingManager.PublicContacts.PublishFolder(
                    ObjectHolder.Id,
                    Sets.GetKeyArray(_UsersToAdd));
            }

            if (_UsersToRemove.Count != 0)
            {
                ((ISessionHolder)ObjectHolder).Session.MessagingManager.PublicContacts.UnPublishFolder(
                    ObjectHolder.Id,
                    Sets.GetKeyArray(_UsersToRemove));
            }
        }

        /// <summary>
        /// Drops the pending membership state once a save finishes, before the base completion
        /// runs.
        /// </summary>
        public override void SaveCompleted()
        {
            _Dirty = false;
            _UsersToAdd.Clear();
            _UsersToRemove.Clear();

            base.SaveCompleted();
        }

        #endregion

        #region Implementation

        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager( typeof( PublicContactsFolderInplaceForm ) );

            this._Control = new PublicContactsFolderControl();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Control
            // 
            resources.ApplyResources( this._Control, "_Control" );
            this._Control.Name = "_Control";
            // 
            // linkLabel1
            // 
            resources.ApplyResources( this.linkLabel1, "linkLabel1" );
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources( this.pictureBox1, "pictureBox1" );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Controls.Add( this._NameTextBox );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _NameTextBox
            // 
            resources.ApplyResources( this._NameTextBox, "_NameTextBox" );
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // PublicContactsFolderInplaceForm
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._Control);
            this.Name = "PublicContactsFolderInplaceForm";
            resources.ApplyResources( this, "$this" );
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Opens the form for the PublicContactsFolderAddedOID notification as a modal dialog
        /// centered on its parent. Any exception is shown in an error dialog instead of
        /// propagating.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                using (new SystemWaitCursor())
                {
                    using (IWindowForm contactsSelectForm = FormManager.OpenForm(((ISessionHolder)ObjectHolder).Session, null, Notifications.PublicContactsFolderAddedOID, this, false))
                    {
                        contactsSelectForm.Form.StartPosition = FormStartPosition.CenterParent;
                        contactsSelectForm.ShowModal();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, MessageBoxCaption);
            }
        }

        /// <summary>
        /// Text changes made while the page is not activated are not reported as display-name
        /// edits.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (!Activated)
            {
                return;
            }
            ProcessStringValueChanged(_NameTextBox, TagToName(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
        }
        #endregion

        #region ISupportManagedActions Members

        /// <summary>
        /// The base handler sees every action first. Add and Remove then run their own routine, and
        /// any other name does nothing more here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == Actions.PublicContactsFolderInplaceForm.ActionAdd)
            {
                _ActionAdd_Perform();
                return;
            }

            if (actionUniqueName == Actions.PublicContactsFolderInplaceForm.ActionRemove)
            {
                _ActionRemove_Perform();
                return;
            }
        }
        #endregion
    }
}
