/*
 * Provides a properties page for the attachments-saver trigger that edits a save-folder path and
 * the set of users whose inboxes feed the trigger. On activation the page reads the path property
 * and rebuilds the user list from the owners of folders linked to the trigger under its
 * EventsSource attribute, keeping that list as the baseline. Path edits go through
 * ProcessValueChanged, while list edits only set a flag in ModifiedProperties. On save the current
 * list is diffed against the baseline, and each added or removed user's inbox folder is linked to
 * or unlinked from the trigger before the base save runs. SaveCompleted then reloads the baseline,
 * and AttachmentsSaverTriggerFormInfo registers the page for the trigger's category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.AttachmentsSaverTrigger.Plugin
{
    /// <summary>
    /// Identifiers the page works with: ID is the trigger object whose EventsSource children are
    /// edited, and Attributes holds the tag under which the save path is read and written.
    /// </summary>
    public static class AttachmentsTrigger
    {
        public static OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000007972E3710B464187B466C5386C8D3EA8");

        public static class Category
        {
            /// <summary>
            /// Returned by AttachmentsSaverTriggerFormInfo.CategoryNames, which ties the page to
            /// objects of this category.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Triggers.Attachments saver";

            public static OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000422AF3F2B0F0842318F76AD7FCF08BC2E");
        }

        public static class Attributes
        {
            public static class PathToSaveAttachments
            {
                public const string Name = "Path to save attachments";
                /// <summary>
                /// Read in ActivateRoutine and passed to ProcessValueChanged whenever the path text
                /// changes.
                /// </summary>
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4200001E);
                public static readonly OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044626FF6079554B3AB1DE831C91F60EC0");
            }
        }
    }

    [ToolboxItem(false), Browsable(false)]
    public class AttachmentsSaverTriggerForm : BasePropertiesControl
    {

        #region Consts

        public static string ActionSetupTriggerName = "SetupAttachmentsSaverTrigger";

        #endregion Consts

        #region Members
        /// <summary>
        /// A string key in ModifiedProperties, unlike the property tags used for the path; only its
        /// presence matters.
        /// </summary>
        private const string PROP_LIST_CHANGED = "AttachmentsSaverTriggerListUsers";

        /// <summary>
        /// The last loaded or saved path, passed as the old value to ProcessValueChanged; refreshed
        /// in ActivateRoutine and SaveCompleted.
        /// </summary>
        private string _PathToSaveAttachments;

        private IContainer components;
        private GroupBox _GroupBoxAttachmentsSaverOptions;
        private TextBox _TextBoxAttachmentsSaverPath;
        private GroupBox _GroupBoxAttachmentsSaverListUsers;
        private ActorsList _actorsListSelectedUsers;
        private Button _ButtonRemoveEmployees;
        private Button _ButtonAddEmployees;
        private Button _ButtonSelectPath;
        private ErrorProvider _ErrorProvider;

        /// <summary>
        /// The flag lives in the shared ModifiedProperties dictionary; setting it false removes the
        /// entry, so the dictionary lists only pending changes.
        /// </summary>
        private bool _DirtyList
        {
            get { return ModifiedProperties.ContainsKey(PROP_LIST_CHANGED); }
            set
            {
                if (value) ModifiedProperties[PROP_LIST_CHANGED] = true;
                else if (ModifiedProperties.ContainsKey(PROP_LIST_CHANGED))
                    ModifiedProperties.Remove(PROP_LIST_CHANGED);
            }
        }

        /// <summary>
        /// Owner OIDs loaded from the server, in the order returned; SaveRoutine diffs against them
        /// and _IsChangedList compares them position by position.
        /// </summary>
        private List<OID> _initialSelectedUserOids = new List<OID>();

        /// <summary>
        /// User property pointing to the private entry-point folder, from which
        /// _AddOrRemoveFolderInEventsSources reaches the inbox.
        /// </summary>
        private TPropertyTag _PrivateFolderTag = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint;

        #endregion Members

        public AttachmentsSaverTriggerForm()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Reset first so a missing or nonexistent property shows as an empty box instead of an
            // earlier value.
            _PathToSaveAttachments = "";

            var pathProp = ObjectHolder[AttachmentsTrigger.Attributes.PathToSaveAttachments.Tag];
            if (pathProp != null && pathProp.Exists)
            {
                _PathToSaveAttachments = pathProp.StringValue;
            }

            _TextBoxAttachmentsSaverPath.Text = _PathToSaveAttachments;
            // Stays disabled until the list's SelectionChanged reports a selection.
            _ButtonRemoveEmployees.Enabled = false;
            _ReloadUsersList();

            // Handlers are attached only after the text box is filled, so loading the stored path
            // does not fire ProcessValueChanged or validation.
            _AdviceEvents();
        }

        /// <summary>
        /// Rebuilds the baseline and the visible list from the server: each EventsSource child of
        /// the trigger is asked for its ObjectOwnerOID, and those owners become the listed users.
        /// Both are cleared first so they stay in step on repeated calls.
        /// </summary>
        private void _ReloadUsersList()
        {
            _initialSelectedUserOids.Clear();
            _actorsListSelectedUsers.Items.Clear();

            OID[] foldersOid = Session.ObjectDataManager
                .GetChildren(AttachmentsTrigger.ID, Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag);
            if (foldersOid != null && foldersOid.Length > 0)
            {
                for (int i = 0; i < foldersOid.Length; i++)
                {
                    var prop = ObjectHolder.Session.ObjectDataManager.GetProperties(foldersOid[i], new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID });
                    // Children whose first returned property is not the owner tag are skipped, so
                    // the list can be shorter than the child count.
                    if (prop != null && Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(prop[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
                    {
                        OID folderOID = prop[0].Value.GetoidVal();
                        _initialSelectedUserOids.Add(folderOID);
                    }
                }

                // One call fetches all names; displayDicts is indexed in parallel with
                // _initialSelectedUserOids.
                var displayDicts = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(_initialSelectedUserOids.ToArray());
                for (int i = 0; i < _initialSelectedUserOids.Count; i++)
                {
                    _actorsListSelectedUsers.Items.Add(new ActorsListItem(
                            displayDicts[i],
                            ActorsListItemType.User,
                            _initialSelectedUserOids[i]));
                }
            }
        }

        /// <summary>
        /// Maps users to inbox folders in two hops, from user to private entry-point folder and
        /// from that folder to PR_IPM_INBOX_OID. It then links or unlinks those folders as
        /// EventsSource children of the trigger, depending on addChildren. Results are matched to
        /// inputs by index, and nothing is sent when no inbox is found.
        /// </summary>
        private void _AddOrRemoveFolderInEventsSources(OID[] usersOID, bool addChildren)
        {
            var session = Session.ObjectDataManager;

            var userPrivateFolderProps = session.GetProperties(usersOID, new[] { _PrivateFolderTag });
            if (userPrivateFolderProps != null)
            {
                List<OID> privateFolderOIDs = new List<OID>();
                for (int i = 0; i < usersOID.Length; i++)
                {
                    // Assumes one result row per user in input order, with the requested property
                    // first.
                    privateFolderOIDs.Add(userPrivateFolderProps[i][0].Value.GetoidVal());
                }

                if (privateFolderOIDs != null && privateFolderOIDs.Count > 0)
                {
                    var incomingFolderOIDs = session.GetProperties(privateFolderOIDs.ToArray(), new[] { RootMessagesFolder.PR_IPM_INBOX_OID });
                    if (incomingFolderOIDs != null)
                    {
                        List<OID> incomingFolderOIDList = new List<OID>();
                        for (int i = 0; i < privateFolderOIDs.Count; i++)
                        {
                            // Folders whose first returned property is not the inbox tag are left
                            // out; with three folders and one missing inbox, two OIDs are sent.
                            if (incomingFolderOIDs[i][0].PropertyTag.IsEquals(RootMessagesFolder.PR_IPM_INBOX_OID))
                            {
                                incomingFolderOIDList.Add(incomingFolderOIDs[i][0].Value.GetoidVal());
                            }
                        }

                        if (incomingFolderOIDList != null && incomingFolderOIDList.Count > 0)
                        {
                            if (addChildren)
                            {
                                session.AddChildren(AttachmentsTrigger.ID, Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag, incomingFolderOIDList.ToArray());
                            }
                            else
                            {
                                session.RemoveChildren(AttachmentsTrigger.ID, Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag, incomingFolderOIDList.ToArray());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs with _UnadviceEvents, which Shutdown calls to detach the same handlers.
        /// </summary>
        private void _AdviceEvents()
        {
            _TextBoxAttachmentsSaverPath.TextChanged += _TextBoxAttachmentsSaverPath_TextChanged;
            _ButtonAddEmployees.Click += _ButtonAddEmployees_Click;
            _ButtonRemoveEmployees.Click += _ButtonRemoveEmployees_Click;
            _ButtonSelectPath.Click += _ButtonSelectPath_Click;

            _actorsListSelectedUsers.SelectionChanged += _actorsListSelectedUsers_SelectionChanged;
        }

        private void _UnadviceEvents()
        {
            _TextBoxAttachmentsSaverPath.TextChanged -= _TextBoxAttachmentsSaverPath_TextChanged;
            _ButtonAddEmployees.Click -= _ButtonAddEmployees_Click;
            _ButtonRemoveEmployees.Click -= _ButtonRemoveEmployees_Click;
            _ButtonSelectPath.Click -= _ButtonSelectPath_Click;

            _actorsListSelectedUsers.SelectionChanged -= _actorsListSelectedUsers_SelectionChanged;
        }

        private void _Validate_TextBoxAttachmentsSaverPath()
        {
            // Fails for empty or whitespace text and for a path that does not exist as a directory
            // on the machine running the page.
            if (string.IsNullOrWhiteSpace(_TextBoxAttachmentsSaverPath.Text) || !System.IO.Directory.Exists(_TextBoxAttachmentsSaverPath.Text))
            {
                // Negative padding draws the icon over the right end of the text box instead of
                // beside it.
                _ErrorProvider.SetIconPadding(_TextBoxAttachmentsSaverPath, -16);
                // The message reuses the group box caption, with colons turned into periods.
                _ErrorProvider.SetError(_TextBoxAttachmentsSaverPath, _GroupBoxAttachmentsSaverOptions.Text.Replace(':', '.'));
            }
            else
            {
                _ErrorProvider.SetError(_TextBoxAttachmentsSaverPath, null);
            }
        }

        private void _TextBoxAttachmentsSaverPath_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(AttachmentsTrigger.Attributes.PathToSaveAttachments.Tag, _PathToSaveAttachments,
               _TextBoxAttachmentsSaverPath.Text);

            // Validation runs after the change is reported, so an invalid path is still passed on
            // and is only flagged in the UI.
            _Validate_TextBoxAttachmentsSaverPath();
        }

        /// <summary>
        /// List changes are written here, before base.SaveRoutine. The flag is cleared up front, so
        /// it does not stay set after this pass.
        /// </summary>
        protected override void SaveRoutine()
        {
            if (_DirtyList)
            {
                _DirtyList = false;
                List<OID> _UsersToAdd = new List<OID>();
                List<OID> _UsersToRemove = new List<OID>();

                List<OID> _currentSelectedOids = new List<OID>();
                for (int i = 0; i < _actorsListSelectedUsers.Items.Count; i++)
                {
                    _currentSelectedOids.Add(((OID)_actorsListSelectedUsers.Items[i].Tag));
                }

                // Users in the current list but not in the baseline are added, and users in the
                // baseline but no longer listed are removed. For example, baseline {A,B} and list
                // {B,C} give add {C} and remove {A}.
                if (_currentSelectedOids.Count != 0)
                {
                    for (int i = 0; i < _currentSelectedOids.Count; i++)
                    {
                        if (!_initialSelectedUserOids.Contains(_currentSelectedOids[i]))
                        {
                            _UsersToAdd.Add(_currentSelectedOids[i]);
                        }
                    }
                }

                if (_initialSelectedUserOids.Count != 0)
                {
                    for (int i = 0; i < _initialSelectedUserOids.Count; i++)
                    {
                        if (!_currentSelectedOids.Contains(_initialSelectedUserOids[i]))
                        {
                            _UsersToRemove.Add(_initialSelectedUserOids[i]);
                        }
                    }
                }

                // Each direction makes its own two rounds of property reads before the link or
                // unlink call.
                if (_UsersToAdd.Count > 0)
                {
                    _AddOrRemoveFolderInEventsSources(_UsersToAdd.ToArray(), true);
                }

                if (_UsersToRemove != null && _UsersToRemove.Count > 0)
                {
                    _AddOrRemoveFolderInEventsSources(_UsersToRemove.ToArray(), false);
                }
            }

            base.SaveRoutine();
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved text becomes the new old value for ProcessValueChanged. The list is
            // reloaded from the server so the baseline reflects what was actually linked.
            _PathToSaveAttachments = _TextBoxAttachmentsSaverPath.Text;
            _ReloadUsersList();
        }

        public override void Shutdown()
        {
            _UnadviceEvents();
            base.Shutdown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Event Handling

        private void _ButtonSelectPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = true;
                dlg.Description = _GroupBoxAttachmentsSaverOptions.Text;
                // With an empty box the dialog opens at its default start folder.
                if (!string.IsNullOrWhiteSpace(_TextBoxAttachmentsSaverPath.Text))
                {
                    dlg.SelectedPath = _TextBoxAttachmentsSaverPath.Text;
                }
                if (dlg.ShowDialog(Control) != DialogResult.OK)
                {
                    return;
                }

                _TextBoxAttachmentsSaverPath.Text = dlg.SelectedPath;
            }

            // Setting Text raises TextChanged only when the text differs, so the handler is called
            // directly to report and validate even when the same folder is picked again.
            _TextBoxAttachmentsSaverPath_TextChanged(sender, e);
        }

        private void _ButtonRemoveEmployees_Click(object sender, EventArgs e)
        {
            ActorsList.SelectedActorsListItemCollection coll = _actorsListSelectedUsers.SelectedItems;

            // The loop relies on SelectedItems shrinking as each item is removed from Items.
            while (coll.Count > 0)
            {
                _actorsListSelectedUsers.Items.Remove(coll[0]);
            }

            // Dirty state comes from comparing with the baseline, so removing users that were just
            // added can clear the flag again.
            _DirtyList = _IsChangedList();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _ButtonAddEmployees_Click(object sender, EventArgs e)
        {
            List<OID> exOids = new List<OID>();

            using (ChooseActorsForm dlg = new ChooseActorsForm())
            {
                for (int i = 0; i < _actorsListSelectedUsers.Items.Count; i++)
                {
                    exOids.Add((OID)_actorsListSelectedUsers.Items[i].Tag);
                }
                // Users already listed are hidden so they cannot be chosen twice.
                dlg.ActorsListEx.HideActors(exOids.ToArray());
                dlg.ActorsListEx.ActorsVisibility = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx.ActorsVisibilityEnum.User;
                dlg.ActorsListEx.FilterCategoryOID = Employee.Category.OID;
                dlg.ActorsListEx.Load(ObjectHolder.Session);
                dlg.ActorsListEx.HideAdministrator = false;

                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                OID[] oids = SelectionProviderHelper.GetSelectedOIDs(dlg.ActorsListEx.SelectionProvider).ToArray();

                if (oids.Length == 0)
                {
                    return;
                }

                // One call fetches display names for all chosen actors, indexed like oids.
                var props = ObjectHolder.Session.GetObjectsProperties(oids, new[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

                for (int i = 0; i < oids.Length; ++i)
                {
                    OID actorOID = oids[i];
                    exOids.Add(actorOID);
                    // The OID text is the fallback name when the actor has no display name.
                    string name = actorOID.ToStringRepresentation();

                    if (props[i][0].Exists)
                    {
                        name = props[i][0].Property.GetstrVal();
                    }

                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListItem item =
                        new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListItem(
                            name,
                            ActorsListItemType.User,
                            actorOID);
                    _actorsListSelectedUsers.Items.Add(item);
                }
            }

            _DirtyList = _IsChangedList();
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Returns true when the counts differ or any position holds a different OID, so the same
        /// users in another order count as changed. Two empty lists count as unchanged.
        /// </summary>
        public bool _IsChangedList()
        {
            if (_initialSelectedUserOids.Count != _actorsListSelectedUsers.Items.Count)
            {
                return true;
            }
            else if (_initialSelectedUserOids.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < _initialSelectedUserOids.Count; i++)
            {
                OID listOID = (OID)_actorsListSelectedUsers.Items[i].Tag;
                if (!_initialSelectedUserOids[i].IsEquals(listOID))
                {
                    return true;
                }
            }
            return false;
        }

        private void _actorsListSelectedUsers_SelectionChanged(object sender, EventArgs e)
        {
            _ButtonRemoveEmployees.Enabled = _actorsListSelectedUsers.SelectedItems.Count > 0;
        }


        #endregion Event Handling

        #region Component Designer generated code

        /// <summary>
        /// Texts, sizes and positions come from the form's resource file through ApplyResources;
        /// the code sets only names, parents and a few flags.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AttachmentsSaverTriggerForm));
            _GroupBoxAttachmentsSaverOptions = new GroupBox();
            _ButtonSelectPath = new Button();
            _TextBoxAttachmentsSaverPath = new TextBox();
            _GroupBoxAttachmentsSaverListUsers = new GroupBox();
            _ButtonRemoveEmployees = new Button();
            _ButtonAddEmployees = new Button();
            _actorsListSelectedUsers = new ActorsList();
            _ErrorProvider = new ErrorProvider(components);
            _GroupBoxAttachmentsSaverOptions.SuspendLayout();
            _GroupBoxAttachmentsSaverListUsers.SuspendLayout();
            ((ISupportInitialize)_ErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // _GroupBoxAttachmentsSaverOptions
            // 
            resources.ApplyResources(_GroupBoxAttachmentsSaverOptions, "_GroupBoxAttachmentsSaverOptions");
            _GroupBoxAttachmentsSaverOptions.Controls.Add(_ButtonSelectPath);
            _GroupBoxAttachmentsSaverOptions.Controls.Add(_TextBoxAttachmentsSaverPath);
            _GroupBoxAttachmentsSaverOptions.Name = "_GroupBoxAttachmentsSaverOptions";
            _GroupBoxAttachmentsSaverOptions.TabStop = false;
            // 
            // _ButtonSelectPath
            // 
            resources.ApplyResources(_ButtonSelectPath, "_ButtonSelectPath");
            _ButtonSelectPath.Name = "_ButtonSelectPath";
            _ButtonSelectPath.UseVisualStyleBackColor = true;
            // 
            // _TextBoxAttachmentsSaverPath
            // 
            resources.ApplyResources(_TextBoxAttachmentsSaverPath, "_TextBoxAttachmentsSaverPath");
            _TextBoxAttachmentsSaverPath.Name = "_TextBoxAttachmentsSaverPath";
            // 
            // _GroupBoxAttachmentsSaverListUsers
            // 
            resources.ApplyResources(_GroupBoxAttachmentsSaverListUsers, "_GroupBoxAttachmentsSaverListUsers");
            _GroupBoxAttachmentsSaverListUsers.Controls.Add(_ButtonRemoveEmployees);
            _GroupBoxAttachmentsSaverListUsers.Controls.Add(_ButtonAddEmployees);
            _GroupBoxAttachmentsSaverListUsers.Controls.Add(_actorsListSelectedUsers);
            _GroupBoxAttachmentsSaverListUsers.Name = "_GroupBoxAttachmentsSaverListUsers";
            _GroupBoxAttachmentsSaverListUsers.TabStop = false;
            // 
            // _ButtonRemoveEmployees
            // 
            resources.ApplyResources(_ButtonRemoveEmployees, "_ButtonRemoveEmployees");
            _ButtonRemoveEmployees.Name = "_ButtonRemoveEmployees";
            _ButtonRemoveEmployees.UseVisualStyleBackColor = true;
            // 
            // _ButtonAddEmployees
            // 
            resources.ApplyResources(_ButtonAddEmployees, "_ButtonAddEmployees");
            _ButtonAddEmployees.Name = "_ButtonAddEmployees";
            _ButtonAddEmployees.UseVisualStyleBackColor = true;
            // 
            // _actorsListSelectedUsers
            // 
            resources.ApplyResources(_actorsListSelectedUsers, "_actorsListSelectedUsers");
            ((Control)_actorsListSelectedUsers).Name = "_actorsListSelectedUsers";
            // 
            // _ErrorProvider
            // 
            _ErrorProvider.ContainerControl = this;
            // 
            // AttachmentsSaverTriggerForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_GroupBoxAttachmentsSaverListUsers);
            Controls.Add(_GroupBoxAttachmentsSaverOptions);
            Name = "AttachmentsSaverTriggerForm";
            _GroupBoxAttachmentsSaverOptions.ResumeLayout(false);
            _GroupBoxAttachmentsSaverOptions.PerformLayout();
            _GroupBoxAttachmentsSaverListUsers.ResumeLayout(false);
            ((ISupportInitialize)_ErrorProvider).EndInit();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }

    /// <summary>
    /// Registers the page with the plugin host for the trigger category; CreateInstance returns a
    /// new form on each call.
    /// </summary>
    public class AttachmentsSaverTriggerFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region Members
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            // High priority puts this page ahead of the default properties page for objects
            // in the trigger's category.
            get { return FormPriority.High; }
        }
        #endregion Members

        public IForm CreateInstance()
        {
            return new AttachmentsSaverTriggerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #region IExtensionContextInfo Members
        public Image Icon
        {
            get { return null; }
        }

        public string Description
        {
            get { return Resources.AttachmentsSaverTriggerFormName; }
        }

        /// <summary>
        /// Full type name of the form, also exposed through the explicit
        /// IExtensionContextInfo.UniqueName.
        /// </summary>
        public readonly static string UniqueName = typeof(AttachmentsSaverTriggerForm).FullName;
        public string[] CategoryNames
        {
            // The single category name, taken from AttachmentsTrigger, which limits the page to
            // that category's objects.
            get { return new string[] { AttachmentsTrigger.Category.Name }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resources.AttachmentsSaverTriggerFormName; }
        }

        public string[] OverridenFromsUniqueNames
        {
            get { return null; }
        }
        #endregion

        public ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // Builds a fresh array on each read, holding only the base properties-control
                // actions.
                List<IActionInfo> list = new List<IActionInfo>();
                list.AddRange(BasePropertiesControlActions.ActionInfos);
                return list.ToArray();
            }
        }
    }
}
