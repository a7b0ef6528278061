/*
 * Lets a user choose which hideable toolbar actions are hidden, showing them as checkbox rows in a
 * grid and saving the choice into the user's settings. Initialize reads the stored hidden names,
 * then _InitializeGridData merges actions from the in-place form actions, each plugin form and
 * each commands extension into one row per action name. Clicks in the checkbox column and the
 * apply-all box set Dirty through the base class. SaveChanges writes the checked names back and,
 * when an administrator ticked apply-all, writes the same list into each other user's settings by
 * acting as that user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DS;
using System.Windows.Forms;
using System.IO;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.AllActions
{
    [ToolboxItem(false), Browsable(false)]
    public partial class AllActionsControl : BaseGlobalSettingsControl
    {
        /// <summary>
        /// Session used for settings, group checks and the apply-all writes; it is set in
        /// Initialize, before the grid is filled.
        /// </summary>
        private IJalmeZoSession _Session;
        /// <summary>
        /// Names the user had hidden when Initialize ran; it stays null when the stored list is
        /// null or empty, and _InitializeGridData treats null as nothing hidden.
        /// </summary>
        private string[] _HiddenActions;

        public AllActionsControl()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        public override Control SettingsControl
        {
            // The host shows this control itself as the page, and the base class uses its Parent
            // to place the warning helper.
            get { return this; }
        }

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            _Session = jalmeZoSession;
            string[] hiddens = _Session.UserSettingsManager.Settings.HiddenActions;
            if (hiddens != null && hiddens.Length > 0)
                _HiddenActions = hiddens;

            // The grid is filled right after _HiddenActions is read, so the initial checkbox
            // states match the stored list.
            _InitializeGridData();
            // IsUserInGroups returns one result per group passed, so index 0 is the administrators
            // group. Only administrators see the apply-all box, and SaveChanges acts on it only
            // when it is visible.
            bool userIsAdmin = _Session.IsUserInGroups(new OID[] { Objects.AdministratorsGroupOID })[0];
            _ApplyAllCheckBox.Checked = false;
            _ApplyAllCheckBox.Visible = userIsAdmin;
            base.Initialize(jalmeZoSession);
        }

        private void _InitializeGridData()
        {
            // The wait cursor stays up while plugin metadata is gathered and the grid is filled.
            using (new SystemWaitCursor())
            {
                IFormInfo[] fis = PluginManagment.GetFormInfo(FormContext.All, null, null);
                Dictionary<string, object[]> dicData = new Dictionary<string, object[]>();
                
                // Three sources are scanned in a fixed order: these in-place actions, then each
                // plugin form's actions, then each commands extension's actions. Because of the
                // ContainsKey test, the first source that lists a name wins. For example, if an
                // action named A comes from the in-place list and again from a form, only the
                // in-place row is kept.
                IActionInfo[] actionInfos = InplaceFormCollectionContainerControlActions.ActionInfos;
                if (actionInfos != null && actionInfos.Length > 0)
                {
                    for (int i = 0; i < actionInfos.Length; i++)
                    {
                        // An action gets a row only if it is visible in the toolbar, may be
                        // hidden, has a non-empty menu path and its name has not been seen yet.
                        if (!actionInfos[i].VisibleInToolbar || dicData.ContainsKey(actionInfos[i].Name) || !actionInfos[i].CanHideCommand || string.IsNullOrEmpty(actionInfos[i].ActionMenuPath))
                            continue;

                        List<object> rowData = new List<object>();
                        // An action whose name is in _HiddenActions starts checked; all others
                        // start unchecked.
                        CheckState isHidden = CheckState.Unchecked;
                        if (_HiddenActions != null && _HiddenActions.Contains(actionInfos[i].Name))
                            isHidden = CheckState.Checked;

                        // Values are added in the grid's column order: hidden state, icon, display
                        // text, description, unique name. Row tagging below reads the name at
                        // index 4.
                        rowData.Add(isHidden);
                        rowData.Add(actionInfos[i].Image);
                        rowData.Add(actionInfos[i].Text);
                        rowData.Add(actionInfos[i].Description);
                        rowData.Add(actionInfos[i].Name);
                        dicData[actionInfos[i].Name] = rowData.ToArray();
                    }
                }

                if (fis != null && fis.Length > 0)
                {
                    for (int i = 0; i < fis.Length; i++)
                    {
                        // Forms without actions are skipped, and each action passes the same
                        // filter as the in-place loop.
                        if (fis[i].ActionInfos == null || fis[i].ActionInfos.Length == 0)
                            continue;

                        foreach (IActionInfo ai in fis[i].ActionInfos)
                        {
                            if (!ai.VisibleInToolbar || dicData.ContainsKey(ai.Name) || !ai.CanHideCommand || string.IsNullOrEmpty(ai.ActionMenuPath))
                                continue;

                            List<object> rowData = new List<object>();
                            CheckState isHidden = CheckState.Unchecked;
                            if (_HiddenActions != null && _HiddenActions.Contains(ai.Name))
                                isHidden = CheckState.Checked;
                            rowData.Add(isHidden);
                            rowData.Add(ai.Image);
                            rowData.Add(ai.Text);
                            rowData.Add(ai.Description);
                            rowData.Add(ai.Name);
                            dicData[ai.Name] = rowData.ToArray();
                        }
                    }
                }
                
                // Commands extensions are scanned last, so they add only names not already taken
                // by in-place or form actions.
                ICommandsExtensionInfo[] coExtensions = PluginManagment.GetCommandsExtensionInfo(null, null);
                if (coExtensions != null && coExtensions.Length > 0)
                {
                    for (int i = 0; i < coExtensions.Length; i++)
                    {
                        if (coExtensions[i].ActionInfos == null || coExtensions[i].ActionInfos.Length == 0)
                            continue;

                        foreach (IActionInfo ai in coExtensions[i].ActionInfos)
                        {
                            if (!ai.VisibleInToolbar || dicData.ContainsKey(ai.Name) || !ai.CanHideCommand || string.IsNullOrEmpty(ai.ActionMenuPath))
                                continue;

                            List<object> rowData = new List<object>();
                            CheckState isHidden = CheckState.Unchecked;
                            if (_HiddenActions != null && _HiddenActions.Contains(ai.Name))
                                isHidden = CheckState.Checked;
                            rowData.Add(isHidden);
                            rowData.Add(ai.Image);
                            rowData.Add(ai.Text);
                            rowData.Add(ai.Description);
                            rowData.Add(ai.Name);
                            dicData[ai.Name] = rowData.ToArray();
                        }
                    }
                }

                // With no eligible actions the grid stays empty and is neither sorted nor cleared
                // of selection.
                if (dicData.Count == 0)
                    return;

                foreach (KeyValuePair<string, object[]> kvp in dicData)
                {
                    // Rows.Add returns the new row's index. That row is tagged with the unique
                    // name so SaveChanges can read it back after sorting reorders the rows.
                    int index = _ActionsGridView.Rows.Add(kvp.Value);
                    _ActionsGridView.Rows[index].Tag = kvp.Value[4];
                }

                // Column 2 is the display name column, so rows appear alphabetically by their
                // visible text rather than in dictionary order. ClearSelection then leaves no row
                // highlighted.
                _ActionsGridView.Sort(_ActionsGridView.Columns[2], ListSortDirection.Ascending);
                _ActionsGridView.ClearSelection();               
            }
        }

        public override void ResetToDefault()
        {
            for (int i = 0; i < _ActionsGridView.RowCount; i++)
            {
                // Column 0 is the hidden checkbox, so every row ends unchecked, and a save
                // afterwards stores null.
                _ActionsGridView.Rows[i].Cells[0].Value = false;
            }

            // The page is marked as changed even though no cell was clicked.
            this.Dirty = true;

            base.ResetToDefault();
        }

        public override void SaveChanges()
        {
            using (new SystemWaitCursor())
            {
                List<string> hiddens = new List<string>();

                for (int i = 0; i < _ActionsGridView.Rows.Count; i++)
                {
                    // Convert.ToBoolean handles both value kinds set in this class: CheckState
                    // from _InitializeGridData (Unchecked is 0 and gives false, Checked is 1 and
                    // gives true) and the bool false written by ResetToDefault.
                    if (!Convert.ToBoolean(_ActionsGridView.Rows[i].Cells[0].Value))
                        continue;

                    // The row's Tag, set when the rows were added, holds the action's unique name.
                    hiddens.Add(_ActionsGridView.Rows[i].Tag as string);
                }

                // An empty selection is stored as null, which Initialize reads back as nothing
                // hidden.
                if (hiddens.Count > 0)
                    _Session.UserSettingsManager.Settings.HiddenActions = hiddens.ToArray();
                else
                    _Session.UserSettingsManager.Settings.HiddenActions = null;

                // The current user's settings are saved before any other user is touched.
                _Session.UserSettingsManager.SaveSettings();

                // Visible is set only for administrators in Initialize, so this branch runs only
                // when an administrator ticked the box.
                if (_ApplyAllCheckBox.Visible && _ApplyAllCheckBox.Checked)
                {
                    // The children of the actors dictionary under the user container property tag
                    // are taken as the list of users.
                    OID[] users = _Session.ObjectDataManager.GetChildren(
                        new OID[] { Objects.ActorsDictionaryOID },
                        new TPropertyTag[] { PropertyTags.UserContainer },
                        default(TableRestriction), true, true);
                    if (users != null && users.Length > 0)
                    {
                        for (int i = 0; i < users.Length; i++)
                        {
                            // The current user is skipped because their settings were saved above.
                            if (_Session.AccessControlManager.CurrentUserOID.IsEquals(users[i]))
                                continue;

                            // Each user is handled in a cloned session that is disposed at the end
                            // of the iteration. Acting as the user is done on the clone, not on
                            // _Session.Session.
                            using (ISession session = _Session.Session.Clone())
                            {
                                try
                                {
                                    // The finally block calls EndActAs even when reading or
                                    // writing throws.
                                    session.AccessControlManager.RoleManager.BeginActAs(users[i]);

                                    UserSettingsData settings = null;

                                    try
                                    {
                                        // Loading the user's stored data keeps their other
                                        // settings, because only HiddenActions is replaced below.
                                        using (Stream stream = session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.Read).WrapStream())
                                        {
                                            settings = UserSettingsData.LoadFromStream(stream);
                                        }
                                    }
                                    catch
                                    {
                                        // If loading throws for any reason, freshly initialized
                                        // settings are used and the stored copy is removed before
                                        // the rewrite below.
                                        settings = new UserSettingsData();
                                        settings.Initialize();
                                        session.UserSettings.Remove();
                                    }

                                    if (hiddens.Count > 0)
                                        settings.HiddenActions = hiddens.ToArray();
                                    else
                                        settings.HiddenActions = null;

                                    using (Stream stream = session.UserSettings.UpdateUserSettings(BinaryStreamAccessMode.ReadAndWrite).WrapStream())
                                    {
                                        UserSettingsData.SaveToStream(settings, stream);
                                        // Truncating at the written position drops leftover bytes
                                        // when the new data is shorter than what the stream held
                                        // before.
                                        stream.SetLength(stream.Position);
                                    }
                                }
                                finally
                                {
                                    session.AccessControlManager.RoleManager.EndActAs();
                                }
                            }
                        }
                    }
                }              
            }

            // base.SaveChanges clears Dirty only after all writes, so an exception earlier leaves
            // the page dirty.
            base.SaveChanges();
        }

        private void _ActionsGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks in the hidden checkbox column mark the page dirty.
            if (e.ColumnIndex != this.HiddenColumn.Index)
                return;

            if (_ActionsGridView.Rows == null || _ActionsGridView.Rows.Count == 0)
                return;

            this.Dirty = true;
        }

        private void _ApplyAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Any change of the apply-all box, to checked or to unchecked, counts as an unsaved
            // change.
            this.Dirty = true;
        }

        private void _ActionsGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Any text editor the grid opens is made read-only, so text cells can be entered but
            // not changed.
            if (e.Control is TextBox)
                ((TextBox)e.Control).ReadOnly = true;
        }
    }
}
