/*
 * Shows the user's archive-server list on a global settings page and keeps two views of it in
 * step: the _ArchiveServers array, which SaveChanges writes back to user settings, and the list
 * view items, whose Tag holds each entry's connection string. Initialize must run first. It stores
 * the session, loads the array, tries a throwaway session per server to label unreachable ones,
 * and builds the context menu whose items the selection handler enables. Add and Delete, from
 * buttons or the menu, rebuild the array and the items together and set Dirty. Nothing reaches
 * user settings until SaveChanges.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ArchiveServers;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings
{
	[Browsable(false)]
	[ToolboxItem(false)]
    public class DocumentArchiveSettingsControl : BaseGlobalSettingsControl
	{
        private ImageList _ImageList;
        private ContextMenu _ContextMenu;
        private MenuItem _AddMenuItem;
        private MenuItem _DeleteMenuItem;
        /// <summary>
        /// Null when no servers are configured or after ResetToDefault; _Add handles null, and
        /// SaveChanges writes it back as it is.
        /// </summary>
        private ArchiveServer[] _ArchiveServers;
        private IJalmeZoSession _CurrentSession;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _ArchiveServersGroupBox;
		private System.Windows.Forms.Label _InfoLabel;
		public DocumentArchiveSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(_ImageList != null)
				{
					_ImageList.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentArchiveSettingsControl));
            this._ArchiveServersGroupBox = new System.Windows.Forms.GroupBox();
            this._ArchiveServersListView = new System.Windows.Forms.ListView();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._ArchiveServersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ArchiveServersGroupBox
            // 
            resources.ApplyResources(this._ArchiveServersGroupBox, "_ArchiveServersGroupBox");
            this._ArchiveServersGroupBox.Controls.Add(this._ArchiveServersListView);
            this._ArchiveServersGroupBox.Controls.Add(this._DeleteButton);
            this._ArchiveServersGroupBox.Controls.Add(this._AddButton);
            this._ArchiveServersGroupBox.Controls.Add(this._InfoLabel);
            this._ArchiveServersGroupBox.Name = "_ArchiveServersGroupBox";
            this._ArchiveServersGroupBox.TabStop = false;
            // 
            // _ArchiveServersListView
            // 
            resources.ApplyResources(this._ArchiveServersListView, "_ArchiveServersListView");
            this._ArchiveServersListView.Name = "_ArchiveServersListView";
            this._ArchiveServersListView.UseCompatibleStateImageBehavior = false;
            this._ArchiveServersListView.View = System.Windows.Forms.View.List;
            this._ArchiveServersListView.SelectedIndexChanged += new System.EventHandler(this._ArchiveServersListView_SelectedIndexChanged);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // DocumentArchiveSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ArchiveServersGroupBox);
            this.Name = "DocumentArchiveSettingsControl";
            this._ArchiveServersGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private ListView _ArchiveServersListView;
        private Button _DeleteButton;
        private Button _AddButton;
        #region IGlobalSettingsControl members
        /// <summary>
        /// Can run more than once: it clears the list and the array and reloads them from settings,
        /// so earlier unsaved edits are dropped.
        /// </summary>
        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            _CurrentSession = jalmeZoSession;
            // The image list is created once and holds a single icon, so every item uses
            // ImageIndex 0.
            if (_ImageList == null)
            {
                _ImageList = new ImageList();
                _ImageList.Images.Add(Resources.connect_ico);
            }

            _ArchiveServersListView.SmallImageList = _ImageList;

            _ArchiveServersListView.Items.Clear();
            _ArchiveServers = null;

            ArchiveServer[] archiveServers = jalmeZoSession.UserSettingsManager.Settings.ArchiveServers;
            if (archiveServers != null &&
                archiveServers.Length > 0)
            {
                _ArchiveServers = archiveServers;

                for (int i = 0; i < archiveServers.Length; i++)
                {
                    string serverURL = archiveServers[i].ServerURL;

                    System.Collections.Specialized.StringDictionary sc = ApplicationServer.Connection.ConnectionString.Parse(serverURL);
                    string sdn = sc["ServerDisplayName"];
                    string login = sc["Login"];

                    JalmeZoSession archiveServerSession = null;
                    try
                    {
                        // Each probe session gets a fresh GUID-based name so probes of different
                        // servers do not share a name. The using block closes the session once the
                        // probe is done.
                        using (archiveServerSession = new JalmeZoSession(string.Format("ArchiveSession_{0}", Guid.NewGuid().ToString()), serverURL))
                        {
                            // A session whose UserId is empty or unspecified is shown as
                            // unavailable. For example, display name Main with login admin appears
                            // as "Main (admin)", or as "Main (admin) - " followed by the
                            // not-available text.
                            if (archiveServerSession.UserId.IsEmptyOrUnspecified() == false)
                            {
                                ListViewItem archiveLVI = new ListViewItem(string.Format("{0} ({1})", sdn, login));
                                archiveLVI.ImageIndex = 0;
                                archiveLVI.Tag = serverURL;
                                _ArchiveServersListView.Items.Add(archiveLVI);
                            }
                            else
                            {
                                ListViewItem archiveLVI = new ListViewItem(string.Format("{0} ({1}) - {2}", sdn, login, Resources.NotAvailableText));
                                archiveLVI.ImageIndex = 0;
                                archiveLVI.Tag = serverURL;
                                _ArchiveServersListView.Items.Add(archiveLVI);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A server that throws while the session is opened or checked is still
                        // listed with its URL as Tag, so it can still be deleted and is kept on
                        // save.
                        ListViewItem archiveLVI = new ListViewItem(string.Format("{0} ({1}) - {2}", sdn, login, Resources.NotAvailableText));
                        archiveLVI.ImageIndex = 0;
                        archiveLVI.Tag = serverURL;
                        _ArchiveServersListView.Items.Add(archiveLVI);

                        if (archiveServerSession != null)
                        {
                            // Exceptions from Dispose are swallowed so one failing server does not
                            // stop the loop over the rest.
                            try
                            {
                                archiveServerSession.Dispose();
                            }
                            catch
                            {
                            }
                            finally
                            {
                                archiveServerSession = null;
                            }
                        }
                    }
                }
            }

            if (_ContextMenu == null)
            {
                _ContextMenu = new ContextMenu();
            }

            // Clearing before adding keeps repeated Initialize calls from stacking duplicate
            // Add/Delete entries. The new MenuItem objects receive the Click handlers exactly
            // once.
            if (_ContextMenu.MenuItems != null &&
                _ContextMenu.MenuItems.Count > 0)
            {
                _ContextMenu.MenuItems.Clear();
            }

            _AddMenuItem = new MenuItem(Resources.AddText);
            _ContextMenu.MenuItems.Add(_AddMenuItem);

            _DeleteMenuItem = new MenuItem(Resources.DeleteText);
            _ContextMenu.MenuItems.Add(_DeleteMenuItem);

            _ArchiveServersListView.ContextMenu = _ContextMenu;
            // Delete starts disabled because the list was just reloaded with nothing selected; the
            // selection handler enables it again.
            _DeleteButton.Enabled  = _DeleteMenuItem.Enabled = false;
            _AddMenuItem.Click += _AddMenuItem_Click;
            _DeleteMenuItem.Click += _DeleteMenuItem_Click;
        }

        private void _DeleteMenuItem_Click(object sender, EventArgs e)
        {
            _Delete();
        }

        private void _AddMenuItem_Click(object sender, EventArgs e)
        {
            _Add();
        }

        #region Overrides
        public override Control SettingsControl
        {
            get { return this; }
        }

        public override void SaveChanges()
        {
            base.SaveChanges();

            // Assigns the array reference itself, which may be null, for example after
            // ResetToDefault.
            _CurrentSession.UserSettingsManager.Settings.ArchiveServers = _ArchiveServers; 
        }

        /// <summary>
        /// Empties the list and the array but only marks the page dirty; settings change only when
        /// SaveChanges runs.
        /// </summary>
        public override void ResetToDefault()
        {
            _ArchiveServers = null;
            
            if (_ArchiveServersListView.Items != null &&
                _ArchiveServersListView.Items.Count > 0)
            {
                _ArchiveServersListView.Clear();
            }

            _DeleteButton.Enabled = false;
            this.Dirty = true;
        }

        #endregion
        #endregion

        #region Add button handler
        private void _AddButton_Click(object sender, System.EventArgs e)
        {
            _Add();
        }

        private void _Add()
        {
            // The current array is passed so the dialog can reject a server and login pair that is
            // already listed.
            using (AddNewConnectionForm dlg = new AddNewConnectionForm(_CurrentSession.Session, _ArchiveServers))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                string serverURL = dlg.ServerURL;

                System.Collections.Specialized.StringDictionary nsc = Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.Parse(serverURL);
                string sdn = nsc["ServerDisplayName"];
                string login = nsc["Login"];

                // The item text uses the same "display name (login)" form as Initialize, and the
                // Tag carries the URL that _Delete matches against.
                ListViewItem archiveServerLVI = new ListViewItem(string.Format("{0} ({1})", sdn, login));
                archiveServerLVI.Tag = serverURL;
                archiveServerLVI.ImageIndex = 0;

                _ArchiveServersListView.Items.Add(archiveServerLVI);
                
                if (_ArchiveServers == null)
                {
                    ArchiveServer archiveServerSetting = new ArchiveServer();
                    archiveServerSetting.ServerURL = dlg.ServerURL;
                    archiveServerSetting.PublicFolderOID = dlg.PublicFolderOID;
                    archiveServerSetting.PrivateFolderOID = dlg.PrivateFolderOID;
                    _ArchiveServers = new ArchiveServer[] { archiveServerSetting };
                }
                else
                {
                    // Arrays are fixed size, so the entries are copied into a list, the new one is
                    // appended, and a fresh array replaces the field.
                    System.Collections.Generic.List<ArchiveServer> archiveServers = new System.Collections.Generic.List<ArchiveServer>();

                    for (int i = 0; i < _ArchiveServers.Length; i++)
                    {
                        archiveServers.Add(_ArchiveServers[i]);
                    }

                    ArchiveServer archiveServerSetting = new ArchiveServer();
                    archiveServerSetting.ServerURL = dlg.ServerURL;
                    archiveServerSetting.PublicFolderOID = dlg.PublicFolderOID;
                    archiveServerSetting.PrivateFolderOID = dlg.PrivateFolderOID;
                    archiveServers.Add(archiveServerSetting);

                    _ArchiveServers = archiveServers.ToArray();
                }

                this.Dirty = true;
            }
        }
        #endregion

        #region Delete button event handler
        private void _DeleteButton_Click(object sender, System.EventArgs e)
        {
            _Delete();
        }

        private void _Delete()
        {
            // Returns before touching _ArchiveServers when nothing is selected.
            if (_ArchiveServersListView.SelectedItems == null ||
                _ArchiveServersListView.SelectedItems.Count == 0)
            {
                return;
            }

            System.Collections.Generic.List<ArchiveServer> serverSettings = new System.Collections.Generic.List<ArchiveServer>();
            // Used as a set of the selected connection strings; a repeated URL just overwrites the
            // same key.
            System.Collections.Generic.Dictionary<string, object> selectedServerSettings = new System.Collections.Generic.Dictionary<string, object>();
            // The selected items are copied first because removing entries from Items changes
            // SelectedItems during the loop.
            System.Collections.Generic.List<ListViewItem> serversToRemove = new System.Collections.Generic.List<ListViewItem>();

            for (int i = 0; i < _ArchiveServersListView.SelectedItems.Count; i++)
            {
                serversToRemove.Add(_ArchiveServersListView.SelectedItems[i]);

                string serverURL = (string)_ArchiveServersListView.SelectedItems[i].Tag;

                selectedServerSettings[serverURL] = null;
            }

            // Matching is by exact ServerURL, so every array entry with a selected URL is dropped.
            // For example, entries [A, B, C] with B selected leave [A, C].
            for (int i = 0; i < _ArchiveServers.Length; i++)
            {
                if (selectedServerSettings.ContainsKey(_ArchiveServers[i].ServerURL) == false)
                {
                    serverSettings.Add(_ArchiveServers[i]);
                }
            }

            _ArchiveServers = serverSettings.ToArray();

            for (int g = 0; g < serversToRemove.Count; g++)
            {
                _ArchiveServersListView.Items.Remove(serversToRemove[g]);
            }

            this.Dirty = true;
        }
        #endregion

        /// <summary>
        /// Delete is enabled only while at least one item is selected.
        /// </summary>
        private void _ArchiveServersListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _DeleteButton.Enabled = _DeleteMenuItem.Enabled = false;

            if (_ArchiveServersListView.SelectedItems != null &&
                _ArchiveServersListView.SelectedItems.Count > 0)
            {
                _DeleteButton.Enabled = _DeleteMenuItem.Enabled = true;
            }
        }
	}
}
