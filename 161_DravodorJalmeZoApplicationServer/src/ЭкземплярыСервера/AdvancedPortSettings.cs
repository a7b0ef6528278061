/*
 * Lists the caller's channels in a four-column view (name, port, bindTo, machineName) and lets the
 * user add, edit or delete them. Adding and editing go through EditChannel, which gets the same
 * list, Path and PFXfiles. Deleting removes the entry from Channels here. After each change
 * UpdateListView rebuilds every row from Channels. Buttons, double click, Enter and a right-click
 * menu all lead to the same handlers. OK and Cancel only set DialogResult, so a deletion stays in
 * Channels whichever button closes the dialog.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;

    using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
    #endregion // Using directives

    /// <summary>
    /// Dialog that works on the caller's Channels list. Channels must be set and hold at least one
    /// entry before the dialog is shown.
    /// </summary>
    public class AdvancedPortSettings : Form
    {
        public AdvancedPortSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list passed in by the caller. This dialog changes it in place and never replaces it.
        /// </summary>
        public System.Collections.Generic.List<Channel> Channels
        {
            get;
            set;
        }

        /// <summary>
        /// Only passed on to EditChannel. This dialog never reads it.
        /// </summary>
        public System.Collections.Generic.List<string> PFXfiles
        {
            get;
            set;
        }

        /// <summary>
        /// Passed on to EditChannel unchanged.
        /// </summary>
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Rows are rebuilt from scratch in Channels order, which keeps row index, Tag and list
        /// index equal. The delete enabling is checked again after each row, so the last pass sets
        /// it from the full count. With an empty Channels the loop never runs and both delete
        /// controls keep their earlier state.
        /// </summary>
        private void UpdateListView()
        {
            ChannelslistView.Items.Clear();
            for (int i = 0; i < Channels.Count; i++)
            {
                ListViewItem item = new ListViewItem(
                  new string[] { Channels[i].name, Channels[i].port.ToString(),
                                 Channels[i].bindTo, Channels[i].machineName});
                // Image 0 in imageList1 is the one keyed "lock.png". Rows without protection get
                // no image.
                if (Channels[i].protection)
                    item.ImageIndex = 0;
                // Tag keeps the index into Channels, so edit and delete map a row back to its
                // channel.
                item.Tag = i;
                ChannelslistView.Items.Add(item);
                // Delete is enabled only when at least two channels are listed.
                if (ChannelslistView.Items.Count <= 1)
                {
                    _DeleteButton.Enabled = false;
                    deleteToolStripMenuItem.Enabled = false;
                }
                else
                {
                    _DeleteButton.Enabled = true;
                    deleteToolStripMenuItem.Enabled = true;
                }
            }
        }

        private void AdvancedPortSettings_Load(object sender, EventArgs e)
        {
            // The help link is hidden when no link text is configured.
            if (string.IsNullOrEmpty(Resource.LinkHelpChannel))
            {
                this.HelpLinkLabel.Visible = false;
            }
            UpdateListView();
            // Throws if Channels is empty, since row 0 must exist.
            ChannelslistView.Items[0].Selected = true;
        }

        /// <summary>
        /// Double click edits the selected row the same way the Change button does.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            _ChangeButton_Click(sender, e);
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (EditChannel edit = new EditChannel())
            {
                // An index of -1 opens EditChannel for a new channel. After OK the last row is
                // selected, so the new channel is expected at the end of Channels.
                edit.index = -1;
                edit.Path = Path;
                edit.PFXfiles = PFXfiles;
                // EditChannel receives the same list reference. Changes are made to Channels
                // directly, and this dialog only redraws.
                edit.Channels = Channels;
                if (edit.ShowDialog(this) == DialogResult.OK)
                {
                    UpdateListView();
                    // Selects the last row, which matches the new channel only if it was appended.
                    ChannelslistView.Items[ChannelslistView.Items.Count - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Does nothing when no row is selected, so the menu and keyboard paths are harmless on an
        /// empty selection.
        /// </summary>
        private void _ChangeButton_Click(object sender, EventArgs e)
        {
            if (ChannelslistView.SelectedItems.Count > 0)
            {
                // The Tag holds a boxed int set by UpdateListView, so unboxing to int is exact.
                int index = (int)(ChannelslistView.SelectedItems[0].Tag);
                using (EditChannel edit = new EditChannel())
                {
                    edit.index = index;
                    edit.Path = Path;
                    edit.PFXfiles = PFXfiles;
                    edit.Channels = Channels;
                    if (edit.ShowDialog(this) == DialogResult.OK)
                    {
                        UpdateListView();
                        // Rows are rebuilt in Channels order, so the row index equals the edited
                        // channel's index.
                        ChannelslistView.Items[index].Selected = true;
                    }
                }
            }
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            if (ChannelslistView.SelectedItems.Count > 0)
            {
                // The last remaining channel can never be deleted.
                if (Channels.Count < 2)
                    return;
                // The user must confirm with OK. Cancel leaves Channels untouched.
                DialogResult result = MessageBox.Show(Resource.DeleteMess, Resource.DeleteTitle, MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    Channels.RemoveAt((int)(ChannelslistView.SelectedItems[0].Tag));
                    // After any removal, the first remaining channel gets status true.
                    Channels[0].status = true;
                    UpdateListView();
                    // The selection moves to the last row, not to the neighbour of the removed
                    // one.
                    ChannelslistView.Items[ChannelslistView.Items.Count - 1].Selected = true;
                }
            }
        }

        private void ChannelslistView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (char 13) edits the selected channel, like a double click.
            if (e.KeyChar == (char)13)
                _ChangeButton_Click(sender, e);
        }

        /// <summary>
        /// The menu opens at the cursor's screen position even if no row is under it. Its items
        /// rely on the selection checks in the button handlers.
        /// </summary>
        private void ChannelslistView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                contextMenuListViewItems.Show(Cursor.Position);
        }

        private void changeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ChangeButton_Click(sender, e);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _DeleteButton_Click(sender, e);
        }

        private void HelpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the configured help link through the shell. Any failure is ignored.
                System.Diagnostics.Process.Start(Resource.LinkHelpChannel);
            }
            catch
            {
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns imageList1 and the context menu, since both were created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private ColumnHeader name;
        private ColumnHeader port;
        private ColumnHeader bindTo;
        private ColumnHeader machineName;
        private Button _OKButton;
        private Button _CancelButton;
        private ImageList imageList1;
        private Button _DeleteButton;
        private Button _ChangeButton;
        private Button _AddButton;
        private Label label2;
        private LinkLabel HelpLinkLabel;
        private ContextMenuStrip contextMenuListViewItems;
        private ToolStripMenuItem changeToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private JalmeZo.ApplicationServer.Host.Configurator.Утилиты.ОтображаемыйСписокСДвойнойБуфферизацией ChannelslistView;

        /// <summary>
        /// _OKButton and _CancelButton close the dialog through their DialogResult values alone.
        /// Only Cancel is set as the form's CancelButton, so Esc cancels but Enter in the list
        /// edits instead of confirming.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedPortSettings));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._ChangeButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.HelpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.contextMenuListViewItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChannelslistView = new Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты.ОтображаемыйСписокСДвойнойБуфферизацией();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.port = new System.Windows.Forms.ColumnHeader();
            this.bindTo = new System.Windows.Forms.ColumnHeader();
            this.machineName = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuListViewItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.network_icon;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "lock.png");
            // 
            // _OKButton
            // 
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _ChangeButton
            // 
            resources.ApplyResources(this._ChangeButton, "_ChangeButton");
            this._ChangeButton.Name = "_ChangeButton";
            this._ChangeButton.UseVisualStyleBackColor = true;
            this._ChangeButton.Click += new System.EventHandler(this._ChangeButton_Click);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Name = "label2";
            // 
            // HelpLinkLabel
            // 
            resources.ApplyResources(this.HelpLinkLabel, "HelpLinkLabel");
            this.HelpLinkLabel.Name = "HelpLinkLabel";
            this.HelpLinkLabel.TabStop = true;
            this.HelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HelpLinkLabel_LinkClicked);
            // 
            // contextMenuListViewItems
            // 
            this.contextMenuListViewItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuListViewItems.Name = "contextMenuListView";
            this.contextMenuListViewItems.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuListViewItems, "contextMenuListViewItems");
            // 
            // changeToolStripMenuItem
            // 
            this.changeToolStripMenuItem.Name = "changeToolStripMenuItem";
            resources.ApplyResources(this.changeToolStripMenuItem, "changeToolStripMenuItem");
            this.changeToolStripMenuItem.Click += new System.EventHandler(this.changeToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // ChannelslistView
            // 
            this.ChannelslistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.port,
            this.bindTo,
            this.machineName});
            this.ChannelslistView.Cursor = System.Windows.Forms.Cursors.Default;
            this.ChannelslistView.FullRowSelect = true;
            this.ChannelslistView.GridLines = true;
            this.ChannelslistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ChannelslistView.HideSelection = false;
            resources.ApplyResources(this.ChannelslistView, "ChannelslistView");
            this.ChannelslistView.MultiSelect = false;
            this.ChannelslistView.Name = "ChannelslistView";
            this.ChannelslistView.ShowItemToolTips = true;
            this.ChannelslistView.SmallImageList = this.imageList1;
            this.ChannelslistView.UseCompatibleStateImageBehavior = false;
            this.ChannelslistView.View = System.Windows.Forms.View.Details;
            this.ChannelslistView.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.ChannelslistView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ChannelslistView_KeyPress);
            this.ChannelslistView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChannelslistView_MouseClick);
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            // 
            // port
            // 
            resources.ApplyResources(this.port, "port");
            // 
            // bindTo
            // 
            resources.ApplyResources(this.bindTo, "bindTo");
            // 
            // machineName
            // 
            resources.ApplyResources(this.machineName, "machineName");
            // 
            // AdvancedPortSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this.HelpLinkLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._ChangeButton);
            this.Controls.Add(this._AddButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this.ChannelslistView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AdvancedPortSettings";
            this.Load += new System.EventHandler(this.AdvancedPortSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuListViewItems.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
