/*
 * A list control showing a document's selectable source files. Init fills it from an
 * IFilesSelector, and SelectedFile reads the DocumentFileInfo stored in the selected row's Tag.
 * Selection changes are re-raised as SelectedFileChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    internal partial class SourceFilesControl : UserControl
    {
        private IFilesSelector _FilesSelector;

        public SourceFilesControl()
        {
            InitializeComponent();
        }

        public void Init(DS.OID documentID, IFilesSelector filesSelector)
        {
            _FilesSelector = filesSelector
                ?? throw new ArgumentNullException(nameof(filesSelector));

            Dictionary<string, object> allFilesInDocument;
            // When the selector returns no files, the method returns early: AllFilesInDocument
            // stays unset and no selection handler is attached.
            DocumentFileInfo[] allFilesSrc = _FilesSelector.GetSourceFiles(documentID, out allFilesInDocument);
            if (allFilesSrc == null || allFilesSrc.Length == 0)
                return;

            // Ordering by name fixes which item becomes the fallback selection: the alphabetically
            // first file.
            var allFiles = allFilesSrc.OrderBy(f => f.FileName);
            this.AllFilesInDocument = allFilesInDocument;

            ListViewItem preferredItem = null;
            ListViewItem oneItem = null;
            foreach (DocumentFileInfo d in allFiles)
            {
                var itm = new ListViewItem(d.FileName) { Tag = d };
                if (oneItem == null)
                    oneItem = itm;
                // If several files are preferred, the last one in name order wins.
                if (d.Preffered)
                    preferredItem = itm;

                if (d.TemplateID.IsEmptyOrUnspecified())
                    _FilesListView.Items.Add(itm);
                else
                    _FilesListView.Items.Add(itm);
            }

            // Subscribed before the initial selection is made, so setting Selected below already
            // raises SelectedFileChanged once.
            this._FilesListView.SelectedIndexChanged += this._FilesListView_SelectedIndexChanged;

            // oneItem cannot be null here, because the early return guarantees at least one file.
            if (preferredItem != null)
                preferredItem.Selected = true;
            else
                oneItem.Selected = true;
        }

        public event SelectedFileChangedDelegate SelectedFileChanged;

        private void _FilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedFileChanged != null)
                SelectedFileChanged(sender, e);
        }

        public Dictionary<string, object> AllFilesInDocument { get; private set; }
        public DocumentFileInfo SelectedFile
        {
            get
            {
                var sel = _FilesListView.SelectedItems;
                if (sel == null || sel.Count == 0)
                    return null;
                var file = (DocumentFileInfo)sel[0].Tag;
                return file;
            }
        }

        private void SourceFilesControl_Resize(object sender, EventArgs e)
        {
            // Keeps the single name column almost as wide as the list, leaving 20 pixels of room.
            _FilesListView.Columns[0].Width = _FilesListView.Width - 20;
        }
    }
}
