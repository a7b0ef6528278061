using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    /// <summary>
    /// Recipient box: the text lists the items, each followed by the separator ("Ann; Bob; "), and
    /// resolved items are underlined. Editing the text changes the items only when
    /// <see cref="SyncTextToItems"/> runs; changing the items shows in the text when
    /// <see cref="SyncItemsToText"/> runs or when the box is resumed.
    /// </summary>
    public class RichTextBox2 : RichTextBox, IRichTextBox
    {
        private readonly RichEditItemCollection _Items = new RichEditItemCollection();
        private int _SuspendCount;
        private bool _Syncing;
        private RichEditItem _SelectedItem;
        private string _Separator = ";";

        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemMouseDownEventHandler MouseRightButtonDown;
        public event EventHandler SelectedItemChanged;

        public string Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

        public bool Dirty { get; set; }

        /// <summary>
        /// The recipients container the box belongs to.
        /// </summary>
        public IMailRecipientsContainer MailRecipientsContainer { get; set; }

        RichTextBox IRichTextBox.RichTextBox
        {
            get { return this; }
        }

        public IList<RichEditItem> Items
        {
            get { return _Items; }
        }

        /// <summary>
        /// The item the caret is in, or null.
        /// </summary>
        public RichEditItem SelectedItem
        {
            get { return _SelectedItem; }
        }

        #region Suspend

        public void Suspend()
        {
            _SuspendCount++;
        }

        /// <summary>
        /// The last Resume shows the items in the text.
        /// </summary>
        public void Resume()
        {
            if (_SuspendCount == 0)
                return;
            _SuspendCount--;
            if (_SuspendCount == 0)
                SyncItemsToText();
        }

        public bool Suspended
        {
            get { return _SuspendCount > 0; }
        }

        #endregion

        #region Items and text

        public void SyncItemsToText()
        {
            _Syncing = true;
            try
            {
                RichEditItem[] items = new RichEditItem[_Items.Count];
                _Items.CopyTo(items, 0);
                Text = new RichEditItemDataObject(_Separator, items).GetText(false);

                foreach (ItemDescriptor descriptor in _GetItemDescriptors())
                {
                    Select(descriptor.IndexStart, descriptor.IndexEnd - descriptor.IndexStart);
                    SelectionFont = new Font(Font, descriptor.Item.IsUnderlined ? FontStyle.Underline : FontStyle.Regular);
                }
                Select(TextLength, 0);
            }
            finally
            {
                _Syncing = false;
            }
        }

        /// <summary>
        /// Each name between separators becomes an item. An item whose name is still there keeps
        /// its data; a new or changed name becomes an unresolved item holding the text.
        /// </summary>
        public void SyncTextToItems()
        {
            List<RichEditItem> oldItems = new List<RichEditItem>(_Items);
            List<RichEditItem> newItems = new List<RichEditItem>();
            foreach (string name in Text.Split(new[] { _Separator }, StringSplitOptions.None))
            {
                string trimmed = name.Trim();
                if (trimmed.Length == 0)
                    continue;
                RichEditItem item = oldItems.Find(old => old.DisplayName == trimmed);
                if (item != null)
                    oldItems.Remove(item);
                else
                    item = new RichEditItem { Tag = trimmed };
                newItems.Add(item);
            }

            _Items.InternalClear();
            foreach (RichEditItem item in newItems)
                _Items.InternalAdd(item);
        }

        /// <summary>
        /// Where each item stands in the text, reading the text as SyncItemsToText writes it.
        /// </summary>
        private List<ItemDescriptor> _GetItemDescriptors()
        {
            List<ItemDescriptor> result = new List<ItemDescriptor>();
            string text = Text;
            int position = 0;
            foreach (RichEditItem item in _Items)
            {
                string name = item.DisplayName;
                int start = name.Length == 0 ? -1 : text.IndexOf(name, position, StringComparison.Ordinal);
                if (start < 0)
                    continue;
                result.Add(new ItemDescriptor(start, start + name.Length, item));
                position = start + name.Length;
            }
            return result;
        }

        private RichEditItem _GetItemAt(int charIndex)
        {
            if (!_Syncing)
                SyncTextToItems();
            foreach (ItemDescriptor descriptor in _GetItemDescriptors())
            {
                if (charIndex >= descriptor.IndexStart && charIndex <= descriptor.IndexEnd)
                    return descriptor.Item;
            }
            return null;
        }

        #endregion

        #region Selection and clipboard

        public CHARRANGEEx GetSelection()
        {
            return new CHARRANGEEx(SelectionStart, SelectionStart + SelectionLength);
        }

        public void SetSelection(CHARRANGEEx range)
        {
            Select(range.cpMin, range.cpMax - range.cpMin);
        }

        /// <summary>
        /// Recipients copied from a recipient box come back as items; other text is pasted as text.
        /// </summary>
        public void PasteFromClipBoard()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data == null)
                return;
            RichEditItemDataObject itemsData = data.GetData(RichEditItemDataObject.Format.Name) as RichEditItemDataObject;
            if (itemsData != null)
            {
                SyncTextToItems();
                foreach (RichEditItem item in itemsData.Items)
                    _Items.Add(item);
                SyncItemsToText();
                Dirty = true;
                return;
            }
            if (data.GetDataPresent(DataFormats.UnicodeText))
                SelectedText = (string)data.GetData(DataFormats.UnicodeText);
        }

        /// <summary>
        /// Puts the selected recipients on the clipboard both as items and as text.
        /// </summary>
        public void CopyToClipboard()
        {
            if (SelectionLength == 0)
                return;
            SyncTextToItems();
            int selectionEnd = SelectionStart + SelectionLength;
            List<RichEditItem> selected = new List<RichEditItem>();
            foreach (ItemDescriptor descriptor in _GetItemDescriptors())
            {
                if (descriptor.IndexEnd > SelectionStart && descriptor.IndexStart < selectionEnd)
                    selected.Add(descriptor.Item);
            }

            DataObject data = new DataObject();
            data.SetData(DataFormats.UnicodeText, SelectedText);
            if (selected.Count != 0)
                data.SetData(RichEditItemDataObject.Format.Name, new RichEditItemDataObject(_Separator, selected.ToArray()));
            Clipboard.SetDataObject(data);
        }

        public new void Cut()
        {
            CopyToClipboard();
            SelectedText = string.Empty;
        }

        #endregion

        #region Events

        protected override void OnTextChanged(EventArgs e)
        {
            if (!_Syncing && !Suspended)
                Dirty = true;
            base.OnTextChanged(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (_Syncing || Suspended)
                return;
            RichEditItem item = _GetItemAt(SelectionStart);
            if (item == _SelectedItem)
                return;
            _SelectedItem = item;
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, EventArgs.Empty);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RichEditItem item = _GetItemAt(GetCharIndexFromPosition(e.Location));
            if (item != null && ItemDoubleClick != null)
                ItemDoubleClick(this, new ItemDoubleClickEventArgs(item));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Right)
                return;
            RichEditItem item = _GetItemAt(GetCharIndexFromPosition(e.Location));
            if (MouseRightButtonDown != null)
                MouseRightButtonDown(this, new ItemMouseDownEventArgs(item));
        }

        #endregion
    }
}
