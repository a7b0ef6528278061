/*
 * Sets up an editor for a formula. The constructor shows the formula in the text box and fills the
 * field drop-down from the attributes dictionary. Keys with no values become plain items, and keys
 * with values become submenus. Both click handlers insert quoted text at the caret, then move the
 * caret past it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Controls
{
    internal partial class CalculatedFieldControl : UserControl
    {
        #region Members

        public CalculatedFieldControl(string formula,  SortedDictionary<string, string[]> attributes)
        {
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            _FormulaTextBox.Text = formula;
            if (attributes != null &&
                attributes.Count > 0)
            {
                ContextMenuStrip contextMenu = new ContextMenuStrip();
                foreach (KeyValuePair<string, string[]> keyValuePair in attributes)
                {
                    // A null value array gives a plain entry, so clicking it reaches
                    // _FiledToolStripDropDownButton_DropDownItemClicked, which inserts the key
                    // alone.
                    if (keyValuePair.Value == null)
                    {
                        contextMenu.Items.Add(keyValuePair.Key);
                    }
                    else
                    {
                        ToolStripMenuItem item =
                            new ToolStripMenuItem(keyValuePair.Key);
                        for (int i = 0; i < keyValuePair.Value.Length; ++i)
                        {
                            item.DropDownItems.Add(keyValuePair.Value[i]);
                        }
                        contextMenu.Items.Add(item);
                        // Clicks on submenu entries are handled here and insert the attribute
                        // together with the value, not through the button's handler.
                        item.DropDownItemClicked +=
                            _ToolStripMenuItem_DropDownItemClicked;
                    }
                }
                _FiledToolStripDropDownButton.DropDown = contextMenu;
                contextMenu.OwnerItem = _FiledToolStripDropDownButton;
            }
            _ClearFormulaButton.Image = Resources.image_delete;
        }

        void _ToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string value = e.ClickedItem.Text;
            string attribute = e.ClickedItem.OwnerItem.Text;
            // For example, attribute Color and value Red insert "Color\Red" with the quotes, which
            // is 11 characters, so the caret moves forward by 11.
            string insert = string.Format("\"{0}\\{1}\"", attribute, value);
            // The caret position is read before Text is replaced and then restored after the
            // inserted text, because setting Text moves the caret.
            int idx = _FormulaTextBox.SelectionStart;
            _FormulaTextBox.Text = _FormulaTextBox.Text.Insert(idx, insert);
            _FormulaTextBox.SelectionStart = idx + insert.Length;
        }

        void _FiledToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem clickedItem = e.ClickedItem as ToolStripMenuItem;
            // A submenu parent has nothing to insert, so clicking it inserts nothing and its child
            // clicks go to _ToolStripMenuItem_DropDownItemClicked.
            if (clickedItem != null &&
                clickedItem.DropDownItems != null &&
                clickedItem.DropDownItems.Count > 0)
            {
                return;
            }
            string insert = string.Format("\"{0}\"", e.ClickedItem.Text);
            int idx = _FormulaTextBox.SelectionStart;
            _FormulaTextBox.Text = _FormulaTextBox.Text.Insert(idx, insert);
            _FormulaTextBox.SelectionStart = idx + insert.Length;
        }
        #endregion Members
    }
}
