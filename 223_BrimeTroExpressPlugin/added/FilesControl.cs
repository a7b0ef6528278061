// Not in the first commit: the plug-in's forms (DocumentControl, CreateXMLForm) use this control, which no part holds.
// Written from those callers: Initialize, AddFiles, Files, FilesCount, AllowAddRemoveFiles.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// The files of a document (name, size, modification date). While AllowAddRemoveFiles is set, the Delete key removes the
    /// selected files.
    /// </summary>
    public class FilesControl : UserControl
    {
        private ListView _ListViewFiles;

        public FilesControl()
        {
            _ListViewFiles = new ListView();
            _ListViewFiles.Columns.Add(new ColumnHeader() { Width = 250 });
            _ListViewFiles.Columns.Add(new ColumnHeader() { Width = 80, TextAlign = HorizontalAlignment.Right });
            _ListViewFiles.Columns.Add(new ColumnHeader() { Width = 120 });
            _ListViewFiles.Dock = DockStyle.Fill;
            _ListViewFiles.FullRowSelect = true;
            _ListViewFiles.HideSelection = false;
            _ListViewFiles.HeaderStyle = ColumnHeaderStyle.None;
            _ListViewFiles.View = View.Details;
            _ListViewFiles.Name = "_ListViewFiles";
            _ListViewFiles.KeyDown += new KeyEventHandler(_ListViewFiles_KeyDown);
            Controls.Add(_ListViewFiles);
            Name = "FilesControl";
        }

        public bool AllowAddRemoveFiles { get; set; }

        internal DocumentFile[] Files
        {
            get
            {
                List<DocumentFile> files = new List<DocumentFile>();
                foreach (ListViewItem item in _ListViewFiles.Items)
                    files.Add((DocumentFile)item.Tag);
                return files.ToArray();
            }
        }

        public int FilesCount
        {
            get { return _ListViewFiles.Items.Count; }
        }

        /// <summary>Shows the given files in place of the ones shown; null clears the list.</summary>
        internal void Initialize(DocumentFile[] files)
        {
            _ListViewFiles.Items.Clear();
            AddFiles(files);
        }

        /// <summary>Appends the files; a file already in the list (same full name) is not added twice.</summary>
        internal void AddFiles(DocumentFile[] files)
        {
            if (files == null)
                return;

            _ListViewFiles.BeginUpdate();
            foreach (DocumentFile file in files)
            {
                if (_Contains(file.FullFileName))
                    continue;
                ListViewItem item = new ListViewItem(file.FileName) { Tag = file, ToolTipText = file.FullFileName };
                item.SubItems.Add(file.Size.ToString("N0"));
                item.SubItems.Add(file.ModificationDate.ToString("g"));
                _ListViewFiles.Items.Add(item);
            }
            _ListViewFiles.EndUpdate();
        }

        private bool _Contains(string fullFileName)
        {
            foreach (ListViewItem item in _ListViewFiles.Items)
                if (string.Equals(((DocumentFile)item.Tag).FullFileName, fullFileName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        private void _ListViewFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (!AllowAddRemoveFiles || e.KeyCode != Keys.Delete)
                return;
            foreach (ListViewItem item in _ListViewFiles.SelectedItems)
                _ListViewFiles.Items.Remove(item);
        }
    }
}
