/*
 * A user control that lists folder paths in a single-column ListView. Its buttons add a folder
 * chosen in a folder browser, delete the selected row, or browse again for the selected row;
 * activating a row also browses again. The ListView rows are the real state. The Paths getter
 * rebuilds the internal list from the rows on every read, while add and delete also update that
 * list directly, and re-browsing changes only the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public class MultipleFilePathChooser : UserControl
    {
        #region Member Variables
        private List<string> _Paths;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvPaths;
        private System.Windows.Forms.ColumnHeader chdPath;
        private System.Windows.Forms.Button btnAddItem;
        private System.Windows.Forms.Button btnDeleteItem;
        private System.Windows.Forms.Button btnSelectPath;
        #endregion

        #region Constructors
        public MultipleFilePathChooser()
        {
            InitializeComponent();
            _Paths = new List<string>();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The getter clears and refills the same List instance each time, so a reference kept by a
        /// caller changes on the next read and any edits to it are lost. After a set, the caller's
        /// own list becomes the internal one and is refilled on later reads. Setting null throws
        /// when Count is read.
        /// </summary>
        public List<string> Paths
        {
            get
            {
                _Paths.Clear();
                for (int i = 0; i < lvPaths.Items.Count; i++)
                { _Paths.Add(lvPaths.Items[i].Text); }
                return _Paths;
            }
            set
            {
                _Paths = value;
                lvPaths.Items.Clear();
                if (_Paths.Count > 0)
                {
                    for (int i = 0; i < _Paths.Count; i++)
                    { lvPaths.Items.Add(new ListViewItem(_Paths[i])); }
                }
            }
        }
        #endregion

        #region Event Handlers
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            ListViewItem newItem = new ListViewItem();
            string browsedPath = ShowBrowseToFolderDialog();
            // A cancelled dialog yields an empty string, so nothing is added.
            if (browsedPath.Length > 0)
            {
                newItem.Text = browsedPath;
                lvPaths.Items.Add(newItem);
                _Paths.Add(browsedPath);
            }
        }
        private void btnDeleteItem_Click(object sender, EventArgs e)
        { DeletePath(); }
        private void btnSelectPath_Click(object sender, EventArgs e)
        { SelectPath(); }
        private void lvPaths_ItemActivate(object sender, EventArgs e)
        { SelectPath(); }
        private void lvPaths_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        { }
        #endregion

        #region Protected Member Functions
        protected string ShowBrowseToFolderDialog()
        {
            // The empty string means cancel. Callers check this through Length.
            string result = "";
            using (FolderBrowserDialog browseToFolderDialog = new FolderBrowserDialog())
            if (browseToFolderDialog.ShowDialog() == DialogResult.OK)
            {
                result = browseToFolderDialog.SelectedPath;
            }
            return result;
        }
        protected void DeletePath()
        {
            // MultiSelect is false, so at most one row is selected. With no selection nothing
            // happens.
            if (lvPaths.SelectedItems.Count > 0)
            {
                string path = lvPaths.SelectedItems[0].Text;
                // Only the first equal string is removed from _Paths. The next Paths read rebuilds
                // the list from the rows anyway.
                if (_Paths.Contains(path))
                { _Paths.Remove(path); }
                lvPaths.Items.Remove(lvPaths.SelectedItems[0]);
            }
        }
        /// <summary>
        /// Replaces the selected row's text with a newly browsed folder and leaves _Paths
        /// unchanged. The next Paths read picks up the new text.
        /// </summary>
        protected void SelectPath()
        {
            if (lvPaths.SelectedItems.Count > 0)
            {
                string path = ShowBrowseToFolderDialog();
                if (path.Length > 0)
                { lvPaths.SelectedItems[0].Text = path; }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleFilePathChooser));
            this.lvPaths = new System.Windows.Forms.ListView();
            this.chdPath = new System.Windows.Forms.ColumnHeader();
            this.btnAddItem = new System.Windows.Forms.Button();
            this.btnDeleteItem = new System.Windows.Forms.Button();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvPaths
            // 
            resources.ApplyResources(this.lvPaths, "lvPaths");
            this.lvPaths.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPaths.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdPath});
            this.lvPaths.FullRowSelect = true;
            this.lvPaths.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvPaths.MultiSelect = false;
            this.lvPaths.Name = "lvPaths";
            this.lvPaths.UseCompatibleStateImageBehavior = false;
            this.lvPaths.View = System.Windows.Forms.View.Details;
            this.lvPaths.ItemActivate += new System.EventHandler(this.lvPaths_ItemActivate);
            this.lvPaths.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvPaths_ItemMouseHover);
            // 
            // chdPath
            // 
            resources.ApplyResources(this.chdPath, "chdPath");
            // 
            // btnAddItem
            // 
            resources.ApplyResources(this.btnAddItem, "btnAddItem");
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
            // 
            // btnDeleteItem
            // 
            resources.ApplyResources(this.btnDeleteItem, "btnDeleteItem");
            this.btnDeleteItem.Name = "btnDeleteItem";
            this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItem_Click);
            // 
            // btnSelectPath
            // 
            resources.ApplyResources(this.btnSelectPath, "btnSelectPath");
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // MultipleFilePathChooser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAddItem);
            this.Controls.Add(this.btnDeleteItem);
            this.Controls.Add(this.btnSelectPath);
            this.Controls.Add(this.lvPaths);
            this.Name = "MultipleFilePathChooser";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
