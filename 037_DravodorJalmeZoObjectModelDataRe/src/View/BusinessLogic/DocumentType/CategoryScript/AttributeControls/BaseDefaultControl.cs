/*
 * Lets the user pick one attribute from a two-level menu of categories and their attributes, and
 * exposes the pick as a property tag. The constructor builds a context menu from the
 * category-to-attributes dictionary, hangs it on the tool strip drop-down button and preselects
 * the attribute whose tag equals the given one. The pick is held as the read-only text box's Tag,
 * shown as "Category\Attribute", and its menu item is tracked in _SelectedItem so it can be
 * checked. Menu clicks, the clear button and the ParentFieldTag setter each update these three
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    public partial class BaseDefaultControl : UserControl
    {

        /// <summary>
        /// Kept only when non-empty; the ParentFieldTag setter walks it in the same order the
        /// constructor built the menu, so its entries must not change after construction.
        /// </summary>
        private Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> _CategoryOnHisAttributes = null;

        /// <summary>
        /// The menu item currently shown checked; null until something is picked.
        /// </summary>
        private ToolStripItem _SelectedItem = null;

        public BaseDefaultControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
        {

            InitializeComponent();
            FontApplier.ApplyFont(this);

            // With a null or empty dictionary no drop-down is attached and the field stays null,
            // so the setter can then only clear the selection.
            if (categoryOnHisAttributes != null && categoryOnHisAttributes.Count > 0)
            {
                _CategoryOnHisAttributes = categoryOnHisAttributes;
                ContextMenuStrip mainContextMenuStrip = new ContextMenuStrip();

                foreach (KeyValuePair<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> cad in categoryOnHisAttributes)
                {


                    // A category without an attribute array becomes a plain top-level item with no
                    // submenu and no click handler, but it still takes a slot in the top-level
                    // item order.
                    if (cad.Value == null)
                    {
                        mainContextMenuStrip.Items.Add(cad.Key.DisplayName);
                    }
                    else
                    {


                        ToolStripMenuItem categoryMenuItem = new ToolStripMenuItem(cad.Key.DisplayName);

                        for (int j = 0; j < cad.Value.Length; j++)
                        {

                            ToolStripItem attributeDropDownItem = categoryMenuItem.DropDownItems.Add(cad.Value[j].DisplayName);
                            attributeDropDownItem.Tag = cad.Value[j].Tag;


                            // Preselects the attribute matching the incoming tag, filling the text
                            // box and checking its menu item.
                            if (DS.TPropertyTagExtensions.IsEquals(cad.Value[j].Tag, parentFieldTag))
                            {

                                _FieldTextBox.Text = string.Format("{0}\\{1}", cad.Key.DisplayName, cad.Value[j].DisplayName);
                                _FieldTextBox.Tag = cad.Value[j].Tag;
                                _SelectedItem = attributeDropDownItem;
                                _SetCheckedState(true);

                            }
                        }
                        mainContextMenuStrip.Items.Add(categoryMenuItem);
                        // Only categories with attributes subscribe, so every click reaching the
                        // handler comes from an attribute item inside a category submenu.
                        categoryMenuItem.DropDownItemClicked += _ToolStripMenuItem_DropDownItemClicked;
                    }

                }

                _FiledToolStripDropDownButton.DropDown = mainContextMenuStrip;
                mainContextMenuStrip.OwnerItem = _FiledToolStripDropDownButton;


            }

            _ClearButton.Image = Resource.image_delete;

        }

        /// <summary>
        /// Unchecks the old item before switching, then shows and checks the new one.
        /// </summary>
        private void _ToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            _SetCheckedState(false);
            _SelectedItem = e.ClickedItem;
            string attribute = e.ClickedItem.Text;
            // The clicked item sits in its category's drop-down, so its OwnerItem is the category
            // menu item and gives the category name.
            string category = e.ClickedItem.OwnerItem.Text;
            string fieldName = string.Format("{0}\\{1}", category, attribute);

            if (e.ClickedItem.Tag != null)
            {
                try
                {
                    DS.TPropertyTag tag = (DS.TPropertyTag)e.ClickedItem.Tag;
                    _FieldTextBox.Tag = tag;
                }
                catch
                { }
            }
            _FieldTextBox.Text = fieldName;
            _SetCheckedState(true);
        }

        private void _ClearButton_Click(object sender, EventArgs e)
        {
            _FieldTextBox.Tag = null;
            _FieldTextBox.Text = string.Empty;
            _SetCheckedState(false);
        }

        /// <summary>
        /// Items added by text to a menu are ToolStripMenuItem; the catch ignores any other item
        /// type.
        /// </summary>
        private void _SetCheckedState(bool ckecked)
        {
            try
            {
                if (_SelectedItem != null)
                    ((ToolStripMenuItem)_SelectedItem).Checked = ckecked;
            }
            catch
            { }
        }

        public DS.TPropertyTag ParentFieldTag
        {
            get
            {
                // Both a missing tag and a Tag of another type yield a newly constructed
                // TPropertyTag.
                if (_FieldTextBox.Tag == null)
                    return new DS.TPropertyTag();
                try
                {
                    return (DS.TPropertyTag)_FieldTextBox.Tag;
                }
                catch
                {
                    return new DS.TPropertyTag();
                }
            }
            set
            {
                // An empty tag clears the selection just as the clear button does.
                if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(value))
                {
                    _FieldTextBox.Tag = null;
                    _FieldTextBox.Text = string.Empty;
                    _SetCheckedState(false);
                    return;
                }
                if (_CategoryOnHisAttributes != null && _CategoryOnHisAttributes.Count > 0)
                {
                    // Counts every entry, including ones without attributes, because the
                    // constructor added exactly one top-level item per entry; for example, with
                    // entries A (no attributes) and B [x, y], a value equal to y's tag gives
                    // categoryIndex 1 and j 1, selects the second item of the second submenu and
                    // shows "B\y".
                    int categoryIndex = -1;

                    foreach (KeyValuePair<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> cad in _CategoryOnHisAttributes)
                    {
                        categoryIndex++;

                        if (cad.Value != null)
                        {
                            for (int j = 0; j < cad.Value.Length; j++)
                            {


                                // There is no break, so if several attributes match, the last one
                                // ends up selected; if none match, the current selection is left
                                // as it is.
                                if (DS.TPropertyTagExtensions.IsEquals(cad.Value[j].Tag, value))
                                {

                                    _FieldTextBox.Text = string.Format("{0}\\{1}", cad.Key.DisplayName, cad.Value[j].DisplayName);
                                    _FieldTextBox.Tag = cad.Value[j].Tag;
                                    _SetCheckedState(false);
                                    _SelectedItem = ((ToolStripMenuItem)_FiledToolStripDropDownButton.DropDownItems[categoryIndex]).DropDownItems[j];
                                    _SetCheckedState(true);

                                }
                            }
                        }
                    }
                }
            }
        }


    }
}
