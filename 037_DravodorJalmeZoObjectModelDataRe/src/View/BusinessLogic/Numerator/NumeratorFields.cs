/*
 * Builds the field menu for a numerator's number-format text box and inserts a bracketed field
 * path, such as <Contract\Number>, at the caret when a nested field is picked. Initialize fills
 * the top level with a fixed number-value entry followed by the attributes of the document types
 * linked to the numerator. Plain-format attributes become ordinary items, while object references
 * become submenus, added only when the referenced category has something to show. Submenus are
 * filled lazily in DropDownOpening handlers, down to four levels. Each submenu's category is kept
 * in a dictionary keyed by the item's Name. Every level applies the same filter: a non-empty name,
 * a non-empty second description, and a tag not excluded by _IsServiceTagOrMultiTag.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using DS;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;

using ASConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using VersionAttributes = Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using String = System.String;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    /// <summary>
    /// Construct first, then call Initialize once; Initialize appends to the context menu without
    /// clearing it, so each further call adds another full set of items.
    /// </summary>
    public class NumeratorFields
    {
        private IObjectHolder _ObjectHolder;
        private TextBox _NumberFormat;
        private ToolStripTreeDropDownButton _FieldToolStripDropDownButton;
        private ContextMenuStrip _ContextMenu;
        /// <summary>
        /// Maps a submenu item's Name to the category whose attributes fill that submenu when it
        /// opens; entries are written by the _Set...NestingOfMenu methods and read by the
        /// DropDownOpening handlers.
        /// </summary>
        private Dictionary<String, CategoryDescription> _FieldsDictionary = new Dictionary<string, CategoryDescription>();

        /// <summary>
        /// Parsed once per type; read only by _IsDictionaryFormat, where a reference attribute with
        /// this dictionary OID counts as dictionary format.
        /// </summary>
        private static DS.OID KontragentDictionaryOID = ASConverters.OID.FromString("000000001BF41792DCE04348A5A4367D8BABD435");

        /// <summary>
        /// Only stores the references; the menu is neither filled nor attached to the button until
        /// Initialize runs.
        /// </summary>
        public NumeratorFields(IObjectHolder numeratorHolder, TextBox numberFormat, ToolStripTreeDropDownButton fieldToolStripDropDownButton, ContextMenuStrip contextMenu)
        {
            this._ObjectHolder = numeratorHolder;
            this._NumberFormat = numberFormat;
            this._FieldToolStripDropDownButton = fieldToolStripDropDownButton;
            this._ContextMenu = contextMenu;
        }

        public void Initialize()
        {
            using (new SystemWaitCursor())
            {
                // Значение номера

                this._ContextMenu.Items.Add(Resources.NumberValueText).Tag = "NUMBER_VALUE";

                // Атрибуты из документа 

                IObjectPropertyHolder documentTypes = _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag];

                // When the numerator has no document-types property, or it does not exist, only
                // the number-value entry is added and the separator step below is skipped.
                if (documentTypes != null && documentTypes.Exists)
                {
                    DS.OID[] typeOIDs = documentTypes.OIDs;

                    // One batched request for all document types; the field masks ask for the
                    // display name, name, format and contained category, which are the members
                    // read later on.
                    CategoryDescription[] categoryDescriptions = _ObjectHolder.Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(typeOIDs, CategoryDescription.Fields.Name | CategoryDescription.Fields.All, AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.Name | AttributeDescription.Fields.Format | AttributeDescription.Fields.ContainedCategoryOID, true);

                    if (categoryDescriptions != null && categoryDescriptions.Length > 0)
                    {

                        // Iterates over the requested OIDs and reads categoryDescriptions[i] for
                        // each one, so the result is taken to be positional with typeOIDs; a null
                        // entry skips that type.
                        for (int i = 0; i < typeOIDs.Length; i++)
                        {
                            if (categoryDescriptions[i] != null)
                            {
                                AttributeDescription[] catAttributes = categoryDescriptions[i].Attributes;

                                if (catAttributes != null && catAttributes.Length > 0)
                                {
                                    // Attributes are shown ordered by trimmed display name, not in
                                    // the category's own order.
                                    AttributeDescription[] sortedAttribute = _GetSortedAttribute(catAttributes);

                                    for (int j = 0; j < sortedAttribute.Length; j++)
                                    {
                                        if (sortedAttribute[j] != null)
                                        {
                                            // One lookup per attribute; an attribute is listed
                                            // only if this returns at least one description for
                                            // its OID.
                                            ObjectModel.Data.AttributeDescription2[] atr = _ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { sortedAttribute[j].AttributeOID });

                                            // Unnamed attributes are skipped because the name
                                            // becomes the item's Tag and part of the inserted
                                            // path.
                                            if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(sortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(sortedAttribute[j].Tag))
                                            {

                                                // Formats accepted by _GetSuitableForSelectionFormat
                                                // give a clickable item; single and multiple object
                                                // references give a submenu; any other format is
                                                // left out.
                                                if (_GetSuitableForSelectionFormat(sortedAttribute[j].Format))
                                                {
                                                    // The visible text is the display name, while the
                                                    // Tag carries the attribute's Name, which is what
                                                    // the click handlers put into the path.
                                                    this._ContextMenu.Items.Add(sortedAttribute[j].DisplayName).Tag = sortedAttribute[j].Name;
                                                }
                                                else if (sortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || sortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                                                {
                                                    // May add nothing: the submenu appears only if the
                                                    // referenced category exists and has at least one
                                                    // attribute passing the filter.
                                                    _SetSecondNestingOfMenu(this._ContextMenu, sortedAttribute[j]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Count greater than one means at least one field or submenu was added after the
                // number-value entry; inserting at index 1 puts the separator directly below that
                // entry.
                if (this._ContextMenu.Items.Count > 1)
                {
                    this._ContextMenu.Items.Insert(1, new ToolStripSeparator());
                }

                // Attaching the menu as the button's drop-down and setting OwnerItem makes the
                // button open it and lets items reach the button through their owner chain.
                this._FieldToolStripDropDownButton.DropDown = this._ContextMenu;
                this._ContextMenu.OwnerItem = this._FieldToolStripDropDownButton;
            }
        }


        /// <summary>
        /// Groups attributes by trimmed display name in a SortedDictionary, then flattens the
        /// groups in key order; within a group, the input order is kept. Example: display names
        /// "Sum", "Author", " Sum " give keys Sum, Author, Sum, and the result is Author, Sum, "
        /// Sum ". The returned array has the same length as the input.
        /// </summary>
        private AttributeDescription[] _GetSortedAttribute(AttributeDescription[] catAttributes)
        {
            // The sort uses the default string comparer of SortedDictionary.
            SortedDictionary<string, AttributeDescription[]> secondDictionary = new SortedDictionary<string, AttributeDescription[]>();

            for (int i = 0; i < catAttributes.Length; i++)
            {
                string displayAttributeName = catAttributes[i].DisplayName.Trim();

                AttributeDescription[] addintionalArray;

                // For a repeated display name, the existing group array is copied into a list, the
                // new attribute is appended, and the group is replaced with a new array, so
                // duplicates are kept rather than overwritten.
                if (secondDictionary.TryGetValue(displayAttributeName, out addintionalArray))
                {
                    List<AttributeDescription> attrList = new List<AttributeDescription>();

                    for (int j = 0; j < addintionalArray.Length; j++)
                    {
                        attrList.Add(addintionalArray[j]);
                    }

                    attrList.Add(catAttributes[i]);

                    secondDictionary[displayAttributeName] = attrList.ToArray();
                }
                else
                {
                    secondDictionary[displayAttributeName] = new AttributeDescription[] { catAttributes[i] };
                }
            }

            // Flattening in key order yields the sorted result.
            List<AttributeDescription> attributeList = new List<AttributeDescription>();

            foreach (KeyValuePair<string, AttributeDescription[]> pair in secondDictionary)
            {
                for (int i = 0; i < pair.Value.Length; i++)
                {
                    attributeList.Add(pair.Value[i]);
                }
            }

            return attributeList.ToArray();
        }

        /// <summary>
        /// Decides whether a reference attribute on the top level gets a submenu. It loads the
        /// referenced category and probes its attributes with the same filter as Initialize. If any
        /// attribute qualifies, it adds a submenu item with a placeholder child and remembers the
        /// category for lazy filling.
        /// </summary>
        private void _SetSecondNestingOfMenu(ContextMenuStrip mainMenu, AttributeDescription attribute)
        {
            // A reference without a contained category offers nothing to browse, so no item is
            // added.
            if (attribute.ContainedCategoryOID.IsEmptyOrUnspecified())
            {
                return;
            }

            CategoryDescription[] secondCategoryDescriptions = _ObjectHolder.Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { attribute.ContainedCategoryOID }, CategoryDescription.Fields.Name | CategoryDescription.Fields.All, AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.Name | AttributeDescription.Fields.Format | AttributeDescription.Fields.ContainedCategoryOID, true);

            if (secondCategoryDescriptions == null || secondCategoryDescriptions.Length == 0 || secondCategoryDescriptions[0] == null)
            {
                return;
            }

            AttributeDescription[] secondCatAttributes = secondCategoryDescriptions[0].Attributes;

            if (secondCatAttributes == null || secondCatAttributes.Length == 0)
            {
                return;
            }

            AttributeDescription[] secondSortedAttribute = _GetSortedAttribute(secondCatAttributes);

            // The probe stops at the first qualifying attribute. A nested reference counts as
            // qualifying even if its own category would turn out empty.
            bool isSecondState = false;

            for (int j = 0; j < secondSortedAttribute.Length; j++)
            {
                if (secondSortedAttribute[j] != null)
                {
                    ObjectModel.Data.AttributeDescription2[] atr = _ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { secondSortedAttribute[j].AttributeOID });

                    if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(secondSortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(secondSortedAttribute[j].Tag))
                    {
                        if (_GetSuitableForSelectionFormat(secondSortedAttribute[j].Format))
                        {
                            isSecondState = true;
                            break;
                        }
                        else if (secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                        {
                            isSecondState = true;
                            break;
                        }
                    }
                }
            }

            if (isSecondState)
            {
                ToolStripMenuItem secondDropDownItem = new ToolStripMenuItem(attribute.DisplayName);

                secondDropDownItem.Tag = attribute.Name;
                // The name is the main menu's item count at the moment of adding. For example,
                // with the number-value entry and two fields already present it is "3". Because
                // the count grows with each add, names at this level differ from one another. The
                // separator is inserted later, so the name is a lookup key rather than the item's
                // final position.
                secondDropDownItem.Name = mainMenu.Items.Count.ToString();
                // A ToolStripMenuItem shows a submenu arrow and raises DropDownOpening only when
                // it has drop-down items, so an empty placeholder is added; the opening handler
                // clears it.
                secondDropDownItem.DropDownItems.Add(string.Empty);
                secondDropDownItem.DropDownOpening += new EventHandler(this.SecondToolStripMenuItem_DropDownOpening);
                // Handles clicks on this submenu's direct items and builds a two-part path.
                secondDropDownItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this._SecondStripMenuItem_DropDownItemClicked);

                mainMenu.Items.Add(secondDropDownItem);
                // Keeps the already loaded category so the opening handler does not fetch it
                // again.
                _FieldsDictionary[secondDropDownItem.Name] = secondCategoryDescriptions[0];
            }
        }

        /// <summary>
        /// Rebuilds the second-level submenu every time it opens, applying the same filter and sort
        /// as Initialize; leaf attributes become items, and references go to
        /// _SetThirdNestingOfMenu.
        /// </summary>
        private void SecondToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                ToolStripMenuItem secondMenu = sender as ToolStripMenuItem;

                // Clearing removes the placeholder and any items from an earlier opening before
                // the list is rebuilt.
                secondMenu.DropDownItems.Clear();

                CategoryDescription secondCategoryDescription = null;
                // The category is found by the item's Name, so the Name must stay as assigned when
                // the item was created.
                _FieldsDictionary.TryGetValue(secondMenu.Name, out secondCategoryDescription);

                AttributeDescription[] catAttributes = secondCategoryDescription.Attributes;

                AttributeDescription[] sortedAttribute = _GetSortedAttribute(catAttributes);

                for (int j = 0; j < sortedAttribute.Length; j++)
                {
                    if (sortedAttribute[j] != null)
                    {
                        ObjectModel.Data.AttributeDescription2[] atr = this._ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { sortedAttribute[j].AttributeOID });

                        if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(sortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(sortedAttribute[j].Tag))
                        {
                            if (_GetSuitableForSelectionFormat(sortedAttribute[j].Format))
                            {
                                secondMenu.DropDownItems.Add(sortedAttribute[j].DisplayName).Tag = sortedAttribute[j].Name;
                            }
                            else if (sortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || sortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                            {
                                _SetThirdNestingOfMenu(secondMenu, sortedAttribute[j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same probe-and-add logic as _SetSecondNestingOfMenu, one level deeper. The new item goes
        /// under the given submenu, and its name is built from the parent's name.
        /// </summary>
        private void _SetThirdNestingOfMenu(ToolStripMenuItem menu, AttributeDescription attribute)
        {
            if (attribute.ContainedCategoryOID.IsEmptyOrUnspecified())
            {
                return;
            }

            CategoryDescription[] secondCategoryDescriptions = _ObjectHolder.Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { attribute.ContainedCategoryOID }, CategoryDescription.Fields.Name | CategoryDescription.Fields.All, AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.Name | AttributeDescription.Fields.Format | AttributeDescription.Fields.ContainedCategoryOID, true);

            if (secondCategoryDescriptions == null || secondCategoryDescriptions.Length == 0 || secondCategoryDescriptions[0] == null)
            {
                return;
            }

            AttributeDescription[] secondCatAttributes = secondCategoryDescriptions[0].Attributes;

            if (secondCatAttributes == null || secondCatAttributes.Length == 0)
            {
                return;
            }

            AttributeDescription[] secondSortedAttribute = _GetSortedAttribute(secondCatAttributes);

            bool isThirdState = false;

            for (int j = 0; j < secondSortedAttribute.Length; j++)
            {
                if (secondSortedAttribute[j] != null)
                {
                    ObjectModel.Data.AttributeDescription2[] atr = this._ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { secondSortedAttribute[j].AttributeOID });

                    if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(secondSortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(secondSortedAttribute[j].Tag))
                    {
                        if (_GetSuitableForSelectionFormat(secondSortedAttribute[j].Format))
                        {
                            isThirdState = true;
                            break;
                        }
                        else if (secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                        {
                            isThirdState = true;
                            break;
                        }
                    }
                }
            }

            if (isThirdState)
            {
                ToolStripMenuItem thirdDropDownItem = new ToolStripMenuItem(attribute.DisplayName);

                thirdDropDownItem.Tag = attribute.Name;
                // Path-style name, e.g. "3\Contract" under the item named "3"; it is unique within
                // its parent because attribute names differ, and it overwrites the dictionary
                // entry when the submenu is rebuilt.
                thirdDropDownItem.Name = menu.Name + "\\" + attribute.Name;
                thirdDropDownItem.DropDownItems.Add(string.Empty);
                thirdDropDownItem.DropDownOpening += new EventHandler(this.ThirdToolStripMenuItem_DropDownOpening);
                thirdDropDownItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this._ThirdStripMenuItem_DropDownItemClicked);

                menu.DropDownItems.Add(thirdDropDownItem);
                _FieldsDictionary[thirdDropDownItem.Name] = secondCategoryDescriptions[0];
            }
        }

        /// <summary>
        /// Rebuilds the third-level submenu on each opening, in the same way as the second-level
        /// handler; references go to _SetFourthNestingOfMenu.
        /// </summary>
        private void ThirdToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                ToolStripMenuItem thirdMenu = sender as ToolStripMenuItem;

                thirdMenu.DropDownItems.Clear();

                CategoryDescription thirdCategoryDescription = null;

                _FieldsDictionary.TryGetValue(thirdMenu.Name, out thirdCategoryDescription);
                AttributeDescription[] catAttributes = thirdCategoryDescription.Attributes;

                AttributeDescription[] sortedAttribute = _GetSortedAttribute(catAttributes);

                for (int j = 0; j < sortedAttribute.Length; j++)
                {
                    if (sortedAttribute[j] != null)
                    {
                        ObjectModel.Data.AttributeDescription2[] atr = this._ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { sortedAttribute[j].AttributeOID });

                        if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(sortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(sortedAttribute[j].Tag))
                        {
                            if (_GetSuitableForSelectionFormat(sortedAttribute[j].Format))
                            {
                                thirdMenu.DropDownItems.Add(sortedAttribute[j].DisplayName).Tag = sortedAttribute[j].Name;
                            }
                            else if (sortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || sortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                            {
                                _SetFourthNestingOfMenu(thirdMenu, sortedAttribute[j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same probe-and-add logic for the fourth level; the item it adds is the last level that
        /// opens a further submenu.
        /// </summary>
        private void _SetFourthNestingOfMenu(ToolStripMenuItem menu, AttributeDescription attribute)
        {
            if (attribute.ContainedCategoryOID.IsEmptyOrUnspecified())
            {
                return;
            }

            CategoryDescription[] secondCategoryDescriptions = _ObjectHolder.Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(new DS.OID[] { attribute.ContainedCategoryOID }, CategoryDescription.Fields.Name | CategoryDescription.Fields.All, AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.Name | AttributeDescription.Fields.Format | AttributeDescription.Fields.ContainedCategoryOID, true);

            if (secondCategoryDescriptions == null || secondCategoryDescriptions.Length == 0 || secondCategoryDescriptions[0] == null)
            {
                return;
            }

            AttributeDescription[] secondCatAttributes = secondCategoryDescriptions[0].Attributes;

            if (secondCatAttributes == null || secondCatAttributes.Length == 0)
            {
                return;
            }

            AttributeDescription[] secondSortedAttribute = _GetSortedAttribute(secondCatAttributes);

            bool isFourthState = false;

            for (int j = 0; j < secondSortedAttribute.Length; j++)
            {
                if (secondSortedAttribute[j] != null)
                {
                    ObjectModel.Data.AttributeDescription2[] atr = this._ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { secondSortedAttribute[j].AttributeOID });

                    if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(secondSortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(secondSortedAttribute[j].Tag))
                    {
                        if (_GetSuitableForSelectionFormat(secondSortedAttribute[j].Format))
                        {
                            isFourthState = true;
                            break;
                        }
                        else if (secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || secondSortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                        {
                            isFourthState = true;
                            break;
                        }
                    }
                }
            }

            if (isFourthState)
            {
                ToolStripMenuItem fourthDropDownItem = new ToolStripMenuItem(attribute.DisplayName);

                fourthDropDownItem.Tag = attribute.Name;
                // Continues the path, e.g. "3\Contract\Partner".
                fourthDropDownItem.Name = menu.Name + "\\" + attribute.Name;
                fourthDropDownItem.DropDownItems.Add(string.Empty);
                fourthDropDownItem.DropDownOpening += new EventHandler(this.FourthToolStripMenuItem_DropDownOpening);
                fourthDropDownItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this._FourthStripMenuItem_DropDownItemClicked);

                menu.DropDownItems.Add(fourthDropDownItem);
                _FieldsDictionary[fourthDropDownItem.Name] = secondCategoryDescriptions[0];
            }
        }

        /// <summary>
        /// Fills the fourth-level submenu. Here both plain-format attributes and references become
        /// ordinary items, so the menu never goes deeper than four levels.
        /// </summary>
        private void FourthToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                ToolStripMenuItem fourthMenu = sender as ToolStripMenuItem;
                fourthMenu.DropDownItems.Clear();

                CategoryDescription fourthCategoryDescription = null;

                _FieldsDictionary.TryGetValue(fourthMenu.Name, out fourthCategoryDescription);
                AttributeDescription[] catAttributes = fourthCategoryDescription.Attributes;

                AttributeDescription[] sortedAttribute = _GetSortedAttribute(catAttributes);

                for (int j = 0; j < sortedAttribute.Length; j++)
                {
                    if (sortedAttribute[j] != null)
                    {
                        ObjectModel.Data.AttributeDescription2[] atr = this._ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new DS.OID[] { sortedAttribute[j].AttributeOID });

                        if (atr != null && atr.Length > 0 && !String.IsNullOrEmpty(sortedAttribute[j].Name) && !_IsServiceTagOrMultiTag(sortedAttribute[j].Tag))
                        {
                            if (_GetSuitableForSelectionFormat(sortedAttribute[j].Format))
                            {
                                fourthMenu.DropDownItems.Add(sortedAttribute[j].DisplayName).Tag = sortedAttribute[j].Name;
                            }
                            else if (sortedAttribute[j].Format == (int)AttributeFormat.ObjectReference || sortedAttribute[j].Format == (int)AttributeFormat.ObjectReferences)
                            {
                                // A reference at this depth is listed by name only and does not
                                // get a submenu.
                                fourthMenu.DropDownItems.Add(sortedAttribute[j].DisplayName).Tag = sortedAttribute[j].Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a four-part path by walking the OwnerItem chain up from the clicked item. Each
        /// level contributes its Tag, which is the attribute Name, and the top level is the item
        /// added by _SetSecondNestingOfMenu.
        /// </summary>
        private void _FourthStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            String fourthItem = (string)e.ClickedItem.Tag;
            String thirdItem = (string)e.ClickedItem.OwnerItem.Tag;
            String secondItem = (string)e.ClickedItem.OwnerItem.OwnerItem.Tag;
            String firstItem = (string)e.ClickedItem.OwnerItem.OwnerItem.OwnerItem.Tag;

            // Tags "Contract", "Partner", "Address", "City" give
            // "<Contract\Partner\Address\City>"; the doubled backslash in the C# literal is a
            // single character.
            String newItem = string.Format("<{0}\\{1}\\{2}\\{3}>", firstItem, secondItem, thirdItem, fourthItem);

            // Inserts at the caret and then puts the caret after the insertion. Example: text
            // "N-", caret 2, inserting "<Contract\Number>" (17 characters) gives
            // "N-<Contract\Number>" with the caret at 19.
            int index = this._NumberFormat.SelectionStart;

            this._NumberFormat.Text = this._NumberFormat.Text.Insert(index, newItem);

            this._NumberFormat.SelectionStart = index + newItem.Length;

            if (this._ContextMenu != null)
            {
                // Closes the whole menu from the top, not only the submenu where the click
                // happened.
                this._ContextMenu.Close();
            }
        }

        /// <summary>
        /// Three-part variant of the click handler: the clicked item's Tag, its owner's Tag and the
        /// top submenu's Tag, joined as &lt;first\second\third&gt;.
        /// </summary>
        private void _ThirdStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            String thirdItem = (string)e.ClickedItem.Tag;
            String secondItem = (string)e.ClickedItem.OwnerItem.Tag;
            String firstItem = (string)e.ClickedItem.OwnerItem.OwnerItem.Tag;

            string newItem = string.Format("<{0}\\{1}\\{2}>", firstItem, secondItem, thirdItem);

            int index = this._NumberFormat.SelectionStart;

            this._NumberFormat.Text = this._NumberFormat.Text.Insert(index, newItem);

            this._NumberFormat.SelectionStart = index + newItem.Length;

            if (this._ContextMenu != null)
            {
                this._ContextMenu.Close();
            }
        }

        /// <summary>
        /// Two-part variant of the click handler: the owner is the top-level submenu, so a click on
        /// "Number" under "Contract" inserts "&lt;Contract\Number&gt;".
        /// </summary>
        private void _SecondStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            String secondItem = (string)e.ClickedItem.Tag;
            String firstItem = (string)e.ClickedItem.OwnerItem.Tag;

            String newItem = string.Format("<{0}\\{1}>", firstItem, secondItem);

            int index = this._NumberFormat.SelectionStart;

            this._NumberFormat.Text = this._NumberFormat.Text.Insert(index, newItem);

            this._NumberFormat.SelectionStart = index + newItem.Length;

            if (this._ContextMenu != null)
            {
                this._ContextMenu.Close();
            }
        }

        /// <summary>
        /// Returns true only for a single object reference (not ObjectReferences) that either
        /// points to a category equal to or inherited from the dictionary-document category, or
        /// whose DictionaryOID equals KontragentDictionaryOID. The category check runs first.
        /// </summary>
        private bool _IsDictionaryFormat(AttributeDescription attribute)
        {
            if (attribute.Format != (int)AttributeFormat.ObjectReference)
                return false;

            if (!attribute.ContainedCategoryOID.IsEmptyOrUnspecified())
            {
                if (_ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(attribute.ContainedCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryDocument.Category.OID))
                    return true;
            }

            if (!attribute.DictionaryOID.IsEmptyOrUnspecified())
            {
                if (attribute.DictionaryOID.IsEquals(KontragentDictionaryOID))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for the formats that can be inserted directly as a field: Binary, Text,
        /// String, StringMultiLine, Date, DateTime, Currency, Double and Int32. Every other format
        /// returns false, including the reference formats handled separately by the callers.
        /// </summary>
        private bool _GetSuitableForSelectionFormat(int format)
        {
            switch ((AttributeFormat)format)
            {
                case AttributeFormat.Binary:
                case AttributeFormat.Text:
                case AttributeFormat.String:
                case AttributeFormat.StringMultiLine:
                    return true;
            }
            if ((AttributeFormat)format == AttributeFormat.Date ||
                (AttributeFormat)format == AttributeFormat.DateTime ||
                (AttributeFormat)format == AttributeFormat.Currency ||
                (AttributeFormat)format == AttributeFormat.Double)
                return true;

            if ((AttributeFormat)format == AttributeFormat.Int32)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true for tags to be hidden from the menu: any tag whose type equals 0x1F00, or
        /// one matching a fixed list of object, access-control, message and version properties.
        /// Matching needs both Id and Type to be equal, so a tag with the same Id but a different
        /// type is kept.
        /// </summary>
        private bool _IsServiceTagOrMultiTag(DS.TPropertyTag attributeTag)
        {
            if (attributeTag.Type == 0x1F00)
                return true;

            if (attributeTag.Id == PropertyTags.DisplayName.Id && attributeTag.Type == PropertyTags.DisplayName.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.ObjectSize.Id && attributeTag.Type == PropertyTags.ObjectSize.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.ObjectOID.Id && attributeTag.Type == PropertyTags.ObjectOID.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.ObjectCategoryOID.Id && attributeTag.Type == PropertyTags.ObjectCategoryOID.Type)
            {
                return true;
            }
            if (attributeTag.Id == AccessControlPropertyTags.ObjectOwnerOID.Id && attributeTag.Type == AccessControlPropertyTags.ObjectOwnerOID.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.LockOwner.Id && attributeTag.Type == PropertyTags.LockOwner.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.ObjectCreationTime.Id && attributeTag.Type == PropertyTags.ObjectCreationTime.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.ObjectModificationTime.Id && attributeTag.Type == PropertyTags.ObjectModificationTime.Type)
            {
                return true;
            }
            if (attributeTag.Id == PropertyTags.UnlockTime.Id && attributeTag.Type == PropertyTags.UnlockTime.Type)
            {
                return true;
            }
            if (attributeTag.Id == Message.PR_FLAG_ICON.Id && attributeTag.Type == Message.PR_FLAG_ICON.Type)
            {
                return true;
            }

            // PidTagIconIndex     0x0FF40003

            DS.TPropertyTag pidTagIconIndex = ASConverters.PropertyTag.FromString("0x0FF40003");

            if (attributeTag.Id == pidTagIconIndex.Id && attributeTag.Type == pidTagIconIndex.Type)
            {
                return true;
            }

            if (attributeTag.Id == VersionAttributes.Version.Tag.Id && attributeTag.Type == VersionAttributes.Version.Tag.Type)
            {
                return true;
            }
            if (attributeTag.Id == VersionAttributes.VersionAuthor.Tag.Id && attributeTag.Type == VersionAttributes.VersionAuthor.Tag.Type)
            {
                return true;
            }

            return false;
        }


    }
}
