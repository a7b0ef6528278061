/*
 * Provides a WinForms editor for the link definitions stored on one field of a document type. Each
 * LinkInformation binds a field of the owning document type to a list of LinkInformationItem
 * entries, and each entry names another document type and one of its fields. Initialize reads the
 * stored links and caches the owner's eligible fields. From then on the left list box holds the
 * LinkInformation objects themselves, so the name box, the field combo and the linked-item list
 * write directly into the selected object. Choosing a field narrows the candidate document types
 * through _AttributeValidate, choosing a type narrows its candidate fields, and Save writes the
 * list contents back to the field holder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DS;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType.Field;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.Links
{
    /// <summary>
    /// Initialize must run before Save, because Save persists to the field holder that Initialize
    /// stores. A custom layout engine places every child control on each layout pass.
    /// </summary>
    public  class LinksEditorControl : UserControl
    {
        /// <summary>
        /// Parent of the edited field's holder, which is the document type that owns the field. Its
        /// Session supplies the categories manager used for every schema lookup here.
        /// </summary>
        private IObjectHolder _DocumentType;
        private IObjectHolder _FieldObjectHolder;
        /// <summary>
        /// Can be null. The list loader skips a null value, and Save creates a new instance in that
        /// case.
        /// </summary>
        private LinkInformations _LinkInformations;

        public LinksEditorControl()
        {
            InitializeComponent();
            // A negative padding draws the error icon over the right end of the name box instead
            // of beside it.
            _RuleNameErrorProvider.SetIconPadding(_NameTextBox, -17);
            // Makes only the Resource.LinkText part of the label clickable. The label's click
            // handler opens the help page.
            _LinkLabelInfo.LinkArea = new LinkArea(_LinkLabelInfo.Text.IndexOf(Resource.LinkText),
                                                   Resource.LinkText.Length);
        }
        
        private int _LastListIndex = -1;
        /// <summary>
        /// Reading this property has a side effect. When no link is selected, it disables the name,
        /// document type and field editors and the linked-items group, so even a plain null test
        /// locks the editor.
        /// </summary>
        private LinkInformation CurrentLinkInformation
        {
            get
            {
                var linkInformation = _LinksListBox.SelectedItem as LinkInformation;
                if (linkInformation == null)
                {
                    _FieldComboBox.Enabled = _LinksGroupBox.Enabled = _Fieldlabel.Enabled = _DocumentTypeTextBox.Enabled = _DocumentTypeLabel.Enabled = _NameTextBox.Enabled = _NameLabel.Enabled = false;
                    return null;
                }
                return linkInformation;
            }
        }

        /// <summary>
        /// The field combo holds FieldItemDescriptor entries taken from the field cache. This is
        /// null while nothing is selected.
        /// </summary>
        private FieldItemDescriptor CurrentFieldItem
        {
            get
            {
                return _FieldComboBox.SelectedItem as FieldItemDescriptor;
            }
        }

        /// <summary>
        /// Order matters here. The field cache must exist before _RefreshFieldList reads it, and
        /// the links must be loaded before the editor refresh filters fields by them. Selecting
        /// index 0 at the end raises the list box's change handler, which loads the first link into
        /// the editor.
        /// </summary>
        public void Initialize(IObjectHolder fieldObjectHolder)
        {
            _FieldObjectHolder = fieldObjectHolder;
            _DocumentType = fieldObjectHolder.Parent;
            _LinkInformations = LinkInformations.LoadFromObject(_FieldObjectHolder);
            _LoadDocumentTypeAndFieldsCache();

            _RefreshFieldList();
            _LoadLinkInformationsListBox();
            // Nothing is selected yet at this point, so this clears the linked items and leaves
            // the editors disabled until a link is selected.
            _RefreshLinkInformationEditor();
            if (_LinksListBox.Items.Count != 0)
            {
                _LinksListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The field combo index after the last accepted change. The change handler compares
        /// against it to ignore repeated events and restores it when the user declines to clear
        /// linked items.
        /// </summary>
        private int _LastFieldComboBoxIndex = -1;

        private readonly Dictionary<TPropertyTag, int> _TagToIndex = new Dictionary<TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);

        /// <summary>
        /// Rebuilds the field combo to offer each cached field that no other link uses, plus the
        /// selected link's own field, which becomes selected. Example: with cached fields A, B and
        /// C, links on A and B, and B selected, A is skipped, B is added at index 0 and selected,
        /// and C is added at index 1.
        /// </summary>
        private void _RefreshFieldList()
        {

            _FieldComboBox.Items.Clear();
            // Reset together with the items so that a stale index never points into the rebuilt
            // list.
            _LastFieldComboBoxIndex = -1;
            // Maps each tag used by a listed link to that link, with tag equality decided by the
            // PropertyTag comparer. If two links share a tag, the later one overwrites the
            // earlier.
            Dictionary<TPropertyTag, LinkInformation> tempDic = new Dictionary<TPropertyTag, LinkInformation>(PropertyTag.EqualityComparer.Instance);
            foreach (Object item in _LinksListBox.Items)
            {
                var currrentLinkInformation = item as LinkInformation;
                if (currrentLinkInformation != null)
                {
                    tempDic[currrentLinkInformation.Tag] = currrentLinkInformation;
                }                
            }
            
            int selectedIndex = -1;
           
            foreach (var fieldItemDescriptor in _CacheFieldItemDescriptor)
            {
                // True only for the field that the selected link already uses. That field stays
                // offered even though tempDic contains its tag.
                bool linkInformationExists = (CurrentLinkInformation != null && CurrentLinkInformation.Tag.IsEquals(fieldItemDescriptor.Attribute.Tag));
                if (!tempDic.ContainsKey(fieldItemDescriptor.Attribute.Tag) || linkInformationExists)
                {
                    int index = _FieldComboBox.Items.Add(fieldItemDescriptor);
                    if (linkInformationExists)
                    {
                        selectedIndex = index;
                    }
                    // Records the combo position of each offered tag.
                    _TagToIndex[fieldItemDescriptor.Attribute.Tag] = index;
                }
            }

            // The selection is set only when the selected link's field was added. Otherwise the
            // combo has no selection and _LastFieldComboBoxIndex stays at -1.
            if (selectedIndex != -1)
            {
                _FieldComboBox.SelectedIndex = selectedIndex;
                _LastFieldComboBoxIndex = _FieldComboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Holds the source fields the field combo can offer, in display-name order, with the
        /// object-ID field forced to the front. _LoadDocumentTypeAndFieldsCache fills it.
        /// </summary>
        private readonly List<FieldItemDescriptor> _CacheFieldItemDescriptor = new List<FieldItemDescriptor>();
        /// <summary>
        /// Shows the document type's name and builds the field cache. It keeps the object-ID
        /// attribute and any visible attribute that has a dictionary set.
        /// </summary>
        private void _LoadDocumentTypeAndFieldsCache()
        {
            // Uses the stored DisplayName property when it exists and falls back to the holder's
            // DisplayName otherwise.
            if (_DocumentType[PropertyTags.DisplayName].Exists)
            {
                _DocumentTypeTextBox.Text = _DocumentType[PropertyTags.DisplayName].StringValue;
            }
            else
            {
                _DocumentTypeTextBox.Text = _DocumentType.DisplayName;
            }

            // Requests one category and takes its single-container attributes. An empty result
            // leaves the cache, and therefore the field combo, empty.
            var currentFields = _DocumentType.Session.CategoriesManager.GetCategoriesDescription(new[] { _DocumentType.Id })[0].SingleContainerAttributes;
            if (currentFields.Length == 0)
            {
                return;
            }

            // Sorting must happen before the next call, because that call returns its descriptions
            // in the order of the array it is given.
            currentFields = _SortAttributesByName(currentFields);
            // The second descriptions come back in the same order as currentFields, so index i in
            // both arrays refers to the same attribute.
            var currentFields2 = _DocumentType.Session.CategoriesManager.GetAttributesDescription2(
                currentFields
                .Select(item => item.AttributeOID).ToArray());



            for (int i = 0; i < currentFields.Length; i++)
            {
                AttributeDescription current = currentFields[i];
                // The object-ID attribute stands for the current document itself. It is labelled
                // with the document type's name, skips the hidden and dictionary checks, and is
                // inserted at index 0 so it leads the combo whatever its sort position.
                if (currentFields[i].Tag.IsEquals(PropertyTags.ObjectOID))
                {
                    _CacheFieldItemDescriptor.Insert(0, new FieldItemDescriptor()
                    {
                        Name = String.Format(Resource.CurrentDocumentMessage + " ({0})", _DocumentTypeTextBox.Text),
                        Attribute = current
                    });

                }
                else
                {
                    // Other fields qualify only when they are visible and bound to a dictionary,
                    // which matches how _AttributeValidate pairs non-ID sources by dictionary.
                    if (!currentFields2[i].Hidden && current.DictionaryOID.IsEmptyOrUnspecified() == false)
                    {
                        _CacheFieldItemDescriptor.Add(new FieldItemDescriptor()
                        {
                            Name = current.DisplayName,
                            Attribute = current
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Adds the loaded LinkInformation objects themselves. Later edits made through the list
        /// box therefore change these same objects.
        /// </summary>
        private void _LoadLinkInformationsListBox()
        {
            if (_LinkInformations == null || _LinkInformations.Links == null)
            {
                return;
            }
            foreach (var linkinformation in _LinkInformations.Links)
            {
                _LinksListBox.Items.Add(linkinformation);
            }

        }
        /// <summary>
        /// On success, replaces the Links array with the list box contents in display order, writes
        /// it to the field holder and returns true. If a link has an empty name, it returns false
        /// before writing anything and selects and focuses that link.
        /// </summary>
        public bool Save()
        {
            if (_LinkInformations == null)
            {
                _LinkInformations = new LinkInformations();
            }
            var links = new List<LinkInformation>();
            for (int i = 0; i < _LinksListBox.Items.Count; i++)
            {
                var linkInformation = _LinksListBox.Items[i] as LinkInformation;
                if (string.IsNullOrEmpty(linkInformation.Name))
                {
                    // Selecting the link with the empty name loads it into the editor, so the
                    // focused name box is the one that needs filling.
                    _LinksListBox.SelectedIndex = i;
                    _NameTextBox.Focus();
                    return false;
                }
                if (linkInformation != null)
                {
                    links.Add(linkInformation);
                }
            }
            _LinkInformations.Links = links.ToArray();
            _LinkInformations.SaveToObject(_FieldObjectHolder);
            return true;

        }

        /// <summary>
        /// Shows the required-field error only while a link is selected and the name box is empty.
        /// Passing null clears any error.
        /// </summary>
        private void _ValidateName()
        {
            if (_LinksListBox.SelectedIndex != -1 && String.IsNullOrEmpty(_NameTextBox.Text))
            {
                _RuleNameErrorProvider.SetError(_NameTextBox, Resource.RequiredField);
                return;
            }
            _RuleNameErrorProvider.SetError(_NameTextBox, null);
        }

        /// <summary>
        /// Rebuilds the right-hand editor for the selected link, and the order of steps matters.
        /// The linked items load first because the linked-field list hides pairs already present.
        /// The field combo loads before the linked types because those types are filtered by the
        /// selected field.
        /// </summary>
        private void _RefreshLinkInformationEditor()
        {
            _LinksItemListBoxRefresh();
            _RefreshFieldList();
            _ReloadLinkedDocumentTypes();
            _ReloadDocumentTypeLinkedFields();
            // Re-enables the editors that CurrentLinkInformation may have disabled above. The name
            // reload below reads that property again, so with no selection the editors end up
            // disabled.
            _FieldComboBox.Enabled = _LinksGroupBox.Enabled = _Fieldlabel.Enabled = _DocumentTypeTextBox.Enabled = _DocumentTypeLabel.Enabled = _NameTextBox.Enabled = _NameLabel.Enabled = true;
            _ReloadCurrentLinkInformationName();
            _RefreshButtons();
        }

        /// <summary>
        /// Each button is enabled only while the list or combo it acts on has a selection.
        /// </summary>
        private void _RefreshButtons()
        {
            _DeleteButton.Enabled = _LinksListBox.SelectedIndex != -1;
            _RemoveLinkedDataButton.Enabled = _LinksItemListBox.SelectedIndex != -1;
            _AddLinkedDataButton.Enabled = _DocumentTypeLinkedFieldComboBox.SelectedIndex != -1;
        }
        private void _ReloadCurrentLinkInformationName()
        {
            if (CurrentLinkInformation != null)
            {
                _NameTextBox.Text = CurrentLinkInformation.Name;
            }
            else
            {
                _NameTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Fills the linked-item list from the selected link's LinkedItems. The list stays empty
        /// when no link is selected or the array is null or empty.
        /// </summary>
        private void _LinksItemListBoxRefresh()
        {
            _LinksItemListBox.Items.Clear();
            LinkInformation linkInformation = CurrentLinkInformation;
            if (linkInformation == null)
            {
                return;
            }
            if (linkInformation.LinkedItems == null || linkInformation.LinkedItems.Length == 0)
            {
                return;
            }
            foreach (var linkedItem in linkInformation.LinkedItems)
            {
                _LinksItemListBox.Items.Add(linkedItem);
            }
        }

        /// <summary>
        /// Copies the chosen field's tag into the selected link. Nothing happens unless both a
        /// field and a link are selected.
        /// </summary>
        private void _SetCurrentFieldTagToCurrentLinkInformation()
        {
            if (CurrentFieldItem == null || CurrentLinkInformation == null)
            {
                return;
            }
            CurrentLinkInformation.Tag = CurrentFieldItem.Attribute.Tag;
        }

        /// <summary>
        /// Decides whether an attribute of another document type can be linked to the source field,
        /// and a hidden candidate never qualifies. For an ordinary source, the candidate needs the
        /// same contained category and the same non-empty dictionary. For the object-ID source, the
        /// candidate's contained category must be the current document type, and no dictionary is
        /// checked.
        /// </summary>
        private bool _AttributeValidate(AttributeDescription sourceAttribute, AttributeDescription attributeToValidate, AttributeDescription2 attribute2ToValidate)
        {
            if (attribute2ToValidate.Hidden)
            {
                return false;
            }
            if (!sourceAttribute.Tag.IsEquals(PropertyTags.ObjectOID))
            {
                if (attributeToValidate.ContainedCategoryOID.IsEquals(sourceAttribute.ContainedCategoryOID) == false)
                {
                    return false;
                }

                if (attributeToValidate.DictionaryOID.IsEmptyOrUnspecified())
                {
                    return false;
                }

                if (attributeToValidate.DictionaryOID.IsEquals(sourceAttribute.DictionaryOID) == false)
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (!attributeToValidate.ContainedCategoryOID.IsEquals(_DocumentType.Id))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lists each category whose category-category is the DocumentType schema category and that
        /// has at least one attribute _AttributeValidate accepts for the selected field. The
        /// linked-field combo is cleared here and refilled when a type gets selected.
        /// </summary>
        private void _ReloadLinkedDocumentTypes()
        {
            _DocumentTypeLinkedComboBox.Items.Clear();
            _DocumentTypeLinkedFieldComboBox.Items.Clear();
            var currentField = CurrentFieldItem;
            if (currentField == null)
            {
                return;
            }
            AttributeDescription currentAttribute = currentField.Attribute;
            var documentTypesAll = _DocumentType.Session.CategoriesManager.GetCategories();

            var result = new List<ICategoryDescriptionHolder>();
            foreach (var documentTypeAll in documentTypesAll)
            {
                if (documentTypeAll.Category.CategoryCategoryOID.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID))
                {
                    var documentTypesFields = documentTypeAll.ContainerAttributes;
                    if (documentTypesFields == null || documentTypesFields.Length == 0)
                    {
                        continue;
                    }

                    // These descriptions come back in the same order as documentTypesFields, so
                    // index i pairs them.
                    var documentTypesFields2 = _FieldObjectHolder.Session.CategoriesManager.GetAttributesDescription2(
                        documentTypesFields);

                    for (int i = 0; i < documentTypesFields.Length; i++)
                    {
                        if (_AttributeValidate(currentAttribute, documentTypesFields[i].AttributeDescription, documentTypesFields2[i]))
                        {
                            result.Add(documentTypeAll);
                            // One accepted attribute is enough to list the type, so the rest of
                            // its fields are not checked.
                            break;
                        }
                    }
                }
            }

            if (result.Count != 0)
            {
                // Types are ordered by display name. Selecting the first one raises the combo's
                // change handler, which loads that type's candidate fields.
                _DocumentTypeLinkedComboBox.Items.AddRange(_SortCategoriesByName(result.ToArray()));
                _DocumentTypeLinkedComboBox.SelectedIndex = 0;
            }
            _RefreshButtons();
        }
        /// <summary>
        /// Fills the linked-field combo with the selected type's attributes that _AttributeValidate
        /// accepts for the source field. It leaves out pairs already in the linked-item list, sorts
        /// the rest by display name and selects the first.
        /// </summary>
        private void _ReloadDocumentTypeLinkedFields()
        {
            _DocumentTypeLinkedFieldComboBox.Items.Clear();
            var attributes = new List<AttributeDescription>();

            var linkedDocumentType = _DocumentTypeLinkedComboBox.SelectedItem as ICategoryDescriptionHolder;
            if (linkedDocumentType == null)
            {
                return;
            }
            var source = _FieldComboBox.SelectedItem as FieldItemDescriptor;
            if (source == null)
            {
                return;
            }

            var allAttributes = linkedDocumentType.ContainerAttributes;
            if (allAttributes != null && allAttributes.Length != 0)
            {
                var linkedDocumentTypeAllAttributes2 = linkedDocumentType.Session.CategoriesManager.GetAttributesDescription2(allAttributes);
                for (int i = 0; i < allAttributes.Length; i++)
                {
                    if (_AttributeValidate(source.Attribute, allAttributes[i].AttributeDescription, linkedDocumentTypeAllAttributes2[i]))
                    {
                        var current = allAttributes[i];
                        var linkInformationItemForValidate = new LinkInformationItem()
                        {
                            Name = linkedDocumentType.DisplayName + " - "+ current.DisplayName,
                            LinkedDocumentTypeOID = linkedDocumentType.Id,
                            LinkedTag = current.AttributeDescription.Tag
                        };
                        // A candidate counts as already linked when an existing item has the same
                        // composed name, the same type ID and the same tag. Example: with "Orders
                        // - Client" already listed for that type and tag, the Client field is not
                        // offered again.
                        bool hasDuplicate = false;
                        foreach (var linkedItem in _LinksItemListBox.Items)
                        {                            
                            var itm = (linkedItem as LinkInformationItem);
                            if (itm.Name  == (linkedDocumentType.DisplayName + " - " + current.DisplayName) && itm.LinkedDocumentTypeOID.IsEquals(linkedDocumentType.Id) && itm.LinkedTag.IsEquals(current.AttributeDescription.Tag))
                            {                                
                                hasDuplicate = true;
                                break;
                            }
                        }
                        if (!hasDuplicate)
                        {
                            attributes.Add(current.AttributeDescription);
                        }                        
                    }
                }
            }

            // The accepted attributes are sorted again because ContainerAttributes order is not
            // assumed to be by name.
            foreach(AttributeDescription attr in _SortAttributesByName(attributes.ToArray()))
            {
                _DocumentTypeLinkedFieldComboBox.Items.Add(new FieldItemDescriptor() { Name = attr.DisplayName, Attribute = attr });
            }
            
            if (_DocumentTypeLinkedFieldComboBox.Items.Count != 0)
            {
                _DocumentTypeLinkedFieldComboBox.SelectedIndex = 0;
            }        
        }

        /// <summary>
        /// Adds the chosen linked type and field as a new item of the selected link. It does
        /// nothing unless a source field, a linked type, a linked field and a link are all
        /// selected.
        /// </summary>
        private void _AddLinkInformationItem()
        {
            if (!(_FieldComboBox.SelectedItem is FieldItemDescriptor))
            {
                return;
            }
            var linkedDocumentType = _DocumentTypeLinkedComboBox.SelectedItem as ICategoryDescriptionHolder;
            if (linkedDocumentType == null)
            {
                return;
            }
            var linkedField = _DocumentTypeLinkedFieldComboBox.SelectedItem as FieldItemDescriptor;
            if (linkedField == null)
            {
                return;
            }
            
            if (CurrentLinkInformation == null)
            {
                return;
            }

            // The item's name joins the type's display name and the field's combo label with " -
            // ".
            LinkInformationItem newLinkInformationItem = new LinkInformationItem()
            {
                Name = linkedDocumentType.DisplayName + " - " + linkedField.Name,
                LinkedDocumentTypeOID = linkedDocumentType.Id,
                LinkedTag = linkedField.Attribute.Tag


            };
           _LinksItemListBox.Items.Add(newLinkInformationItem);
            // The new item must be copied into the link object, because Save persists the link and
            // not the list box.
            _ReloadLinkedItemsInCurrentLinkInformation();
            // Removing the added field from the combo stops it from being added twice, matching
            // the duplicate filter used when the combo is rebuilt.
            _DocumentTypeLinkedFieldComboBox.Items.Remove(_DocumentTypeLinkedFieldComboBox.SelectedItem);
            _DocumentTypeLinkedFieldComboBox.Refresh();
            _RefreshButtons();
        }

        /// <summary>
        /// Copies the linked-item list box into a new array on the selected link. Every add, remove
        /// or clear of that list is followed by this call.
        /// </summary>
        private void _ReloadLinkedItemsInCurrentLinkInformation()
        {
            if (CurrentLinkInformation == null)
            {
                return;
            }
            var linkInformationItems = new List<LinkInformationItem>();
            foreach (var linkedItem in _LinksItemListBox.Items)
            {
                var linkInformationItem = linkedItem as LinkInformationItem;
                if (linkInformationItem != null)
                {
                    linkInformationItems.Add(linkInformationItem);
                }
            }
            CurrentLinkInformation.LinkedItems = linkInformationItems.ToArray();
        }
        /// <summary>
        /// Removes the selected linked item, syncs the link, and rebuilds the candidate fields so
        /// the removed one can be chosen again. The selection stays at the same position, or moves
        /// to the last item when the removed one was last. Example: removing index 2 of 3 selects
        /// the new index 1.
        /// </summary>
        private void _DeleteLinkInformationItem()
        {
            int index = _LinksItemListBox.SelectedIndex;
            if (index == -1)
            {
                return;
            }

            _LinksItemListBox.Items.RemoveAt(index);

            _ReloadLinkedItemsInCurrentLinkInformation();

            _ReloadDocumentTypeLinkedFields();

            if (_LinksItemListBox.Items.Count == 0)
            {
                return;
            }
            if (_LinksItemListBox.Items.Count <= index)
            {
                _LinksItemListBox.SelectedIndex = _LinksItemListBox.Items.Count - 1;
            }
            else
            {
                _LinksItemListBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Names the new link with Resource.DefaultLinkName plus the new count, so a fourth link
        /// gets the suffix " 4". Its document type is the field's parent, and its tag is set only
        /// when a field is chosen in the combo.
        /// </summary>
        private void _AddLinkInformation()
        {
            _LinksListBox.Items.Add(
                new LinkInformation()
                {
                    Name = Resource.DefaultLinkName + " " + (_LinksListBox.Items.Count + 1).ToString(),
                    DocumentTypeOID =  _FieldObjectHolder.Parent.Id
                });
            // Selecting the new link raises the list's change handler, which loads the link into
            // the editor.
            _LinksListBox.SelectedIndex = _LinksListBox.Items.Count - 1;
            _RefreshLinkInformationEditor();
        }

        /// <summary>
        /// Removes the selected link and selects its neighbour with the same position rule as
        /// _DeleteLinkInformationItem. When the list becomes empty, no new selection is made.
        /// </summary>
        private void _DeleteLinkInformation()
        {
            int index = _LinksListBox.SelectedIndex;
            if (index == -1)
            {
                return;
            }

            _LinksListBox.Items.RemoveAt(index);

            if (_LinksListBox.Items.Count == 0)
            {
                return;
            }
            if (_LinksListBox.Items.Count <= index)
            {
                _LinksListBox.SelectedIndex = _LinksListBox.Items.Count - 1;
            }
            else
            {
                _LinksListBox.SelectedIndex = index;
            }
        }
        /// <summary>
        /// Groups holders by DisplayName in a SortedDictionary, so the output is ordered by name
        /// with the default string comparer. Holders that share a name stay together, and a
        /// repeated reference is added only once.
        /// </summary>
        private ICategoryDescriptionHolder[] _SortCategoriesByName(ICategoryDescriptionHolder[] iCategoryDescriptionHolders)
        {
            var controlCollection = new SortedDictionary<string, HashSet<ICategoryDescriptionHolder>>();
            foreach (var contr in iCategoryDescriptionHolders)
            {
                HashSet<ICategoryDescriptionHolder> newSet;
                if (!controlCollection.TryGetValue(contr.DisplayName, out newSet))
                {
                    newSet = new HashSet<ICategoryDescriptionHolder>();
                    controlCollection[contr.DisplayName] = newSet;
                }
                newSet.Add(contr);
            }
            var controlList = new List<ICategoryDescriptionHolder>();
            foreach (KeyValuePair<string, HashSet<ICategoryDescriptionHolder>> pair in controlCollection)
            {
                controlList.AddRange(pair.Value);
            }
            return controlList.ToArray();
        }

        /// <summary>
        /// Works like _SortCategoriesByName but keys each attribute by DisplayName, or by Name when
        /// DisplayName is null or empty.
        /// </summary>
        private AttributeDescription[] _SortAttributesByName(AttributeDescription[] attributes)
        {
            var controlCollection = new SortedDictionary<string, HashSet<AttributeDescription>>();
            foreach (var contr in attributes)
            {
                var name = string.IsNullOrEmpty(contr.DisplayName) ? contr.Name : contr.DisplayName;
                HashSet<AttributeDescription> newSet;
                if (!controlCollection.TryGetValue(name, out newSet))
                {
                    newSet = new HashSet<AttributeDescription>();
                    controlCollection[name] = newSet;
                }
                newSet.Add(contr);
            }
            var controlList = new List<AttributeDescription>();
            foreach (KeyValuePair<string, HashSet<AttributeDescription>> pair in controlCollection)
            {
                controlList.AddRange(pair.Value);
            }
            return controlList.ToArray();
        }


        /// <summary>
        /// Set while the editor changes the field combo's selection itself, so the combo's change
        /// handler neither prompts the user nor rewrites the link's tag.
        /// </summary>
        private bool _SilentChangeFlag = false;

        /// <summary>
        /// Handles a field choice made by the user. If the link already has linked items, which
        /// were chosen to match the old field, the user must confirm clearing them, and declining
        /// restores the previous index under _SilentChangeFlag. In both cases the link's tag is
        /// then taken from the combo and the linked types are rebuilt.
        /// </summary>
        private void _FieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_SilentChangeFlag)
            {
                return;
            }
            if (_LastFieldComboBoxIndex == _FieldComboBox.SelectedIndex)
            {
                return;
            }
            else
            {
                if (_LinksItemListBox.Items.Count != 0)
                {
                    DialogResult res = MessageBox.Show(Resource.TagChangeQuestion, Resource.TagChangeQuestionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    switch (res)
                    {
                        case DialogResult.Yes:
                            {
                                _LinksItemListBox.Items.Clear();
                                _ReloadLinkedItemsInCurrentLinkInformation();
                                break;
                            }
                        case DialogResult.No:
                            {
                                _SilentChangeFlag = true;
                                // This assignment raises the handler again, and the flag makes
                                // that nested call return at once.
                                _FieldComboBox.SelectedIndex = _LastFieldComboBoxIndex;
                                _SilentChangeFlag = false;
                                _FieldComboBox.Refresh();
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            _SetCurrentFieldTagToCurrentLinkInformation();
            _ReloadLinkedDocumentTypes();
            _LastFieldComboBoxIndex = _FieldComboBox.SelectedIndex;
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            _AddLinkInformation();
        }

        /// <summary>
        /// True while a renamed link's entry is being redrawn, so the list's change handler does
        /// not rebuild the editor in the middle of typing.
        /// </summary>
        private bool _EditName = false;
        /// <summary>
        /// Writes the typed name into the selected link on each change. An empty box stores an
        /// empty name, which Save refuses.
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            var linkInformation = _LinksListBox.SelectedItem as LinkInformation;
            if (linkInformation == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(_NameTextBox.Text))
            {
                linkInformation.Name = _NameTextBox.Text;
            }
            else
            {
                linkInformation.Name = "";
            }
            _EditName = true;
            _LinksListBox.RefreshItem(_LinksListBox.SelectedIndex);
            _EditName = false;
            _ValidateName();

        }

        /// <summary>
        /// Loads the newly selected link into the editor. The silent flag keeps the field-combo
        /// selection made during the rebuild from prompting or rewriting the link's tag.
        /// </summary>
        private void _LinksListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_EditName)
            {
                return;
            }
            _SilentChangeFlag = true;
            _RefreshLinkInformationEditor();
            _SilentChangeFlag = false;
            _LastListIndex = _LinksListBox.SelectedIndex;
            _ValidateName();
        }

        private void _LinksItemListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _RefreshButtons();
        }
        private void _DocumentTypeLinkedFieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _RefreshButtons();
        }

        /// <summary>
        /// The Delete key removes the selected link, just as the delete button does.
        /// </summary>
        private void _LinksListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
               _DeleteLinkInformation();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The Delete key removes the selected linked item, just as the remove button does.
        /// </summary>
        private void _LinksItemListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                _DeleteLinkInformationItem();
            }
            base.OnKeyDown(e);
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            _DeleteLinkInformation();
        }

        private void _AddLinkedDataButton_Click(object sender, EventArgs e)
        {
            _AddLinkInformationItem();
        }

        private void _DocumentTypeLinkedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ReloadDocumentTypeLinkedFields();
        }

        private void _RemoveLinkedDataButton_Click(object sender, EventArgs e)
        {
            _DeleteLinkInformationItem();
        }

        /// <summary>
        /// Opens one of two help pages through the system's default handler, chosen by whether the
        /// current culture name contains "ru" or "uk". Any exception from starting the page is
        /// swallowed, so a failure shows nothing to the user.
        /// </summary>
        private void _LinkLabelInfo_Click(object sender, EventArgs e)
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            if (culture.Name.Contains("ru") || culture.Name.Contains("uk"))
            {
                try
                {
                    System.Diagnostics.Process.Start("https://help-local.example/articles/how-to-related-documents/auto");
                }
                catch (Exception) { }
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start("https://help.example/articles/how-to-related-documents/auto");
                }
                catch (Exception) { }
            } 
        }

        /// <summary>
        /// Owns the error provider, so disposing it releases that provider.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// A list box whose RefreshItem is used to redraw a link after it is renamed.
        /// </summary>
        private RefreshingListBox _LinksListBox;
        private Button _DeleteButton;
        private Button _AddButton;
        private Label _Fieldlabel;
        private TextBox _DocumentTypeTextBox;
        private Label _DocumentTypeLabel;
        private TextBox _NameTextBox;
        private Label _NameLabel;
        private GroupBox _LinksGroupBox;
        private Button _AddLinkedDataButton;
        private Label _DocumentTypeLinkedLabel;
        private Label _DocumentTypeLinkedFieldLabel;
        private Button _RemoveLinkedDataButton;
        private ListBox _LinksItemListBox;
        private ComboBox _FieldComboBox;
        private ComboBox _DocumentTypeLinkedComboBox;
        private ComboBox _DocumentTypeLinkedFieldComboBox;
        private Label _InfoLabel1;
        private ErrorProvider _RuleNameErrorProvider;
        private LinkLabel _LinkLabelInfo;

        /// <summary>
        /// Disposes the components container when disposing is true. The base class then disposes
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies the localized resources and wires the event handlers. The
        /// layout engine replaces the positions set here while the control is visible, although it
        /// keeps many of the widths and heights.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(LinksEditorControl));
            _LinksListBox = new RefreshingListBox();
            _DeleteButton = new Button();
            _AddButton = new Button();
            _FieldComboBox = new ComboBox();
            _LinksGroupBox = new GroupBox();
            _RemoveLinkedDataButton = new Button();
            _LinksItemListBox = new ListBox();
            _AddLinkedDataButton = new Button();
            _DocumentTypeLinkedComboBox = new ComboBox();
            _DocumentTypeLinkedLabel = new Label();
            _DocumentTypeLinkedFieldComboBox = new ComboBox();
            _DocumentTypeLinkedFieldLabel = new Label();
            _Fieldlabel = new Label();
            _DocumentTypeTextBox = new TextBox();
            _DocumentTypeLabel = new Label();
            _NameTextBox = new TextBox();
            _NameLabel = new Label();
            _InfoLabel1 = new Label();
            _RuleNameErrorProvider = new ErrorProvider(components);
            _LinkLabelInfo = new LinkLabel();
            _LinksGroupBox.SuspendLayout();
            ((ISupportInitialize)_RuleNameErrorProvider).BeginInit();
            SuspendLayout();

            resources.ApplyResources(_LinksListBox, "_LinksListBox");
            _LinksListBox.FormattingEnabled = true;
            _LinksListBox.Name = "_LinksListBox";
            _LinksListBox.SelectedIndexChanged += _LinksListBox_SelectedIndexChanged;
            _LinksListBox.KeyDown += _LinksListBox_KeyDown;

            _DeleteButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.delete21;
            resources.ApplyResources(_DeleteButton, "_DeleteButton");
            _DeleteButton.Name = "_DeleteButton";
            _DeleteButton.Click += _DeleteButton_Click;

            _AddButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.add21;
            resources.ApplyResources(_AddButton, "_AddButton");
            _AddButton.Name = "_AddButton";
            _AddButton.UseVisualStyleBackColor = true;
            _AddButton.Click += _AddButton_Click;

            resources.ApplyResources(_FieldComboBox, "_FieldComboBox");
            _FieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _FieldComboBox.FormattingEnabled = true;
            _FieldComboBox.Name = "_FieldComboBox";
            _FieldComboBox.SelectedIndexChanged += _FieldComboBox_SelectedIndexChanged;

            resources.ApplyResources(_LinksGroupBox, "_LinksGroupBox");
            _LinksGroupBox.Controls.Add(_RemoveLinkedDataButton);
            _LinksGroupBox.Controls.Add(_LinksItemListBox);
            _LinksGroupBox.Controls.Add(_AddLinkedDataButton);
            _LinksGroupBox.Controls.Add(_DocumentTypeLinkedComboBox);
            _LinksGroupBox.Controls.Add(_DocumentTypeLinkedLabel);
            _LinksGroupBox.Controls.Add(_DocumentTypeLinkedFieldComboBox);
            _LinksGroupBox.Controls.Add(_DocumentTypeLinkedFieldLabel);
            _LinksGroupBox.Name = "_LinksGroupBox";
            _LinksGroupBox.TabStop = false;

            resources.ApplyResources(_RemoveLinkedDataButton, "_RemoveLinkedDataButton");
            _RemoveLinkedDataButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.delete21;
            _RemoveLinkedDataButton.Name = "_RemoveLinkedDataButton";
            _RemoveLinkedDataButton.UseVisualStyleBackColor = true;
            _RemoveLinkedDataButton.Click += _RemoveLinkedDataButton_Click;

            resources.ApplyResources(_LinksItemListBox, "_LinksItemListBox");
            _LinksItemListBox.FormattingEnabled = true;
            _LinksItemListBox.Name = "_LinksItemListBox";
            _LinksItemListBox.SelectedIndexChanged += _LinksItemListBox_SelectedIndexChanged;
            _LinksItemListBox.KeyDown += _LinksItemListBox_KeyDown;

            resources.ApplyResources(_AddLinkedDataButton, "_AddLinkedDataButton");
            _AddLinkedDataButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.add21;
            _AddLinkedDataButton.Name = "_AddLinkedDataButton";
            _AddLinkedDataButton.UseVisualStyleBackColor = true;
            _AddLinkedDataButton.Click += _AddLinkedDataButton_Click;

            resources.ApplyResources(_DocumentTypeLinkedComboBox, "_DocumentTypeLinkedComboBox");
            _DocumentTypeLinkedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _DocumentTypeLinkedComboBox.FormattingEnabled = true;
            _DocumentTypeLinkedComboBox.Name = "_DocumentTypeLinkedComboBox";
            _DocumentTypeLinkedComboBox.SelectedIndexChanged += _DocumentTypeLinkedComboBox_SelectedIndexChanged;

            resources.ApplyResources(_DocumentTypeLinkedLabel, "_DocumentTypeLinkedLabel");
            _DocumentTypeLinkedLabel.Name = "_DocumentTypeLinkedLabel";

            resources.ApplyResources(_DocumentTypeLinkedFieldComboBox, "_DocumentTypeLinkedFieldComboBox");
            _DocumentTypeLinkedFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _DocumentTypeLinkedFieldComboBox.FormattingEnabled = true;
            _DocumentTypeLinkedFieldComboBox.Name = "_DocumentTypeLinkedFieldComboBox";
            _DocumentTypeLinkedFieldComboBox.SelectedIndexChanged += _DocumentTypeLinkedFieldComboBox_SelectedIndexChanged;

            resources.ApplyResources(_DocumentTypeLinkedFieldLabel, "_DocumentTypeLinkedFieldLabel");
            _DocumentTypeLinkedFieldLabel.Name = "_DocumentTypeLinkedFieldLabel";

            resources.ApplyResources(_Fieldlabel, "_Fieldlabel");
            _Fieldlabel.Name = "_Fieldlabel";

            resources.ApplyResources(_DocumentTypeTextBox, "_DocumentTypeTextBox");
            _DocumentTypeTextBox.Name = "_DocumentTypeTextBox";
            _DocumentTypeTextBox.ReadOnly = true;

            resources.ApplyResources(_DocumentTypeLabel, "_DocumentTypeLabel");
            _DocumentTypeLabel.Name = "_DocumentTypeLabel";

            resources.ApplyResources(_NameTextBox, "_NameTextBox");
            _NameTextBox.Name = "_NameTextBox";
            _NameTextBox.TextChanged += _NameTextBox_TextChanged;

            resources.ApplyResources(_NameLabel, "_NameLabel");
            _NameLabel.Name = "_NameLabel";

            resources.ApplyResources(_InfoLabel1, "_InfoLabel1");
            _InfoLabel1.Name = "_InfoLabel1";

            _RuleNameErrorProvider.ContainerControl = this;

            resources.ApplyResources(_LinkLabelInfo, "_LinkLabelInfo");
            _LinkLabelInfo.Name = "_LinkLabelInfo";
            _LinkLabelInfo.Click += _LinkLabelInfo_Click;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_LinkLabelInfo);
            Controls.Add(_InfoLabel1);
            Controls.Add(_LinksListBox);
            Controls.Add(_DeleteButton);
            Controls.Add(_AddButton);
            Controls.Add(_FieldComboBox);
            Controls.Add(_LinksGroupBox);
            Controls.Add(_Fieldlabel);
            Controls.Add(_DocumentTypeTextBox);
            Controls.Add(_DocumentTypeLabel);
            Controls.Add(_NameTextBox);
            Controls.Add(_NameLabel);
            Name = "LinksEditorControl";
            _LinksGroupBox.ResumeLayout(false);
            _LinksGroupBox.PerformLayout();
            ((ISupportInitialize)_RuleNameErrorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Lays the control out top-down in one pass: header labels, the add and delete buttons,
        /// and the links list in the left quarter. To its right come the name, document type and
        /// field rows, and the linked-items group fills the rest. Some DPI adjustments apply at 120
        /// or more and others only above 120, so exactly 120 DPI gets only part of them.
        /// </summary>
        private class LinksEditorControlLayoutEngine : LayoutEngine
        {
            /// <summary>
            /// Created on first use and shared by every instance through the control's LayoutEngine
            /// override.
            /// </summary>
            private static LinksEditorControlLayoutEngine _Instance;
            public static LinksEditorControlLayoutEngine Instance
            {
                get
                {
                    if (_Instance == null)
                    {
                        _Instance = new LinksEditorControlLayoutEngine();
                    }
                    return _Instance;
                }
            }
            public LinksEditorControlLayoutEngine()
            {
            }
            /// <summary>
            /// Returns false without moving anything when the container is of another type or is
            /// hidden.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var con = container as LinksEditorControl;
                if (con == null || !(con.Visible))
                {
                    return false;
                }

                int currentDPI = 0;
                // DPI is read from a temporary Graphics on every pass and only selects between the
                // two offset sets below.
                using (Graphics g = con.CreateGraphics())
                {
                    currentDPI = (int)g.DpiX;
                }

                // Running y coordinate. Each row adds its height and a 5-pixel gap.
                int actualTop = 4;


                con._InfoLabel1.SetBounds(7,
                                     actualTop,
                                     con._InfoLabel1.Width,
                                     con._InfoLabel1.Height);
                actualTop = actualTop + con._InfoLabel1.Height;
                con._LinkLabelInfo.SetBounds(7,
                                         actualTop,
                                         con._LinkLabelInfo.Width,
                                         con._LinkLabelInfo.Height);
                actualTop = actualTop + con._LinkLabelInfo.Height + 5;


                int _ListDocumentTypesBtnTop = actualTop;

                con._AddButton.SetBounds(3,
                                        actualTop,
                                        con._AddButton.Width,
                                        con._AddButton.Height);

                // The delete button sits beside the add button at x=33, or at x=40 when DPI is 120
                // or more.
                int _ListDocumentTypesBtnLeft = 33;

                if (currentDPI >= 120)
                {
                    _ListDocumentTypesBtnLeft = 40;
                }

                con._DeleteButton.SetBounds(_ListDocumentTypesBtnLeft,
                                         actualTop,
                                         con._DeleteButton.Width,
                                         con._DeleteButton.Height);

                actualTop = actualTop + con._AddButton.Height + 5;

                // The list height takes both header labels and a 40-pixel allowance off the
                // control height, and its width is a quarter of the control. Example: a 600x400
                // control with 13-pixel labels gets a list 150 wide and 334 high, or 324 high at
                // 120 DPI or more.
                int listDocumentTypesBoxHeight = con.Height - con._InfoLabel1.Height - con._LinkLabelInfo.Height - 40;
                int listDocumentTypesBoxWidth = con.Width / 4;

                if (currentDPI >= 120)
                {
                    listDocumentTypesBoxHeight -= 10;
                }

                con._LinksListBox.SetBounds(3,
                                        actualTop,
                                        listDocumentTypesBoxWidth,
                                        listDocumentTypesBoxHeight);
                // X of the right-hand column, equal to the list width plus 20. Since the list
                // starts at x=3, the column begins 17 pixels past the list's right edge.
                int documentTypeListWidth = (int)(con._LinksListBox.Width) + 20;
                // The right-hand column starts 5 pixels below the top of the buttons.
                _ListDocumentTypesBtnTop += 5;

                con._NameLabel.SetBounds(documentTypeListWidth,
                                     _ListDocumentTypesBtnTop,
                                     con._NameLabel.Width,
                                     con._NameLabel.Height);

                // The input boxes start after the document type label's width, so all three rows
                // share one left edge, and they stretch to 5 pixels short of the control's right
                // edge.
                int _documentTypeTxtLeft = documentTypeListWidth + con._DocumentTypeLabel.Width + 5;
                int _documentTypeTxtWidth = con.Width - _documentTypeTxtLeft - 5;
                con._NameTextBox.SetBounds(_documentTypeTxtLeft,
                                                  _ListDocumentTypesBtnTop,
                                                  _documentTypeTxtWidth,
                                                  con._NameTextBox.Height);
                _ListDocumentTypesBtnTop = _ListDocumentTypesBtnTop + con._NameTextBox.Height + 5;

                con._DocumentTypeLabel.SetBounds(documentTypeListWidth,
                                     _ListDocumentTypesBtnTop,
                                     con._DocumentTypeLabel.Width,
                                     con._DocumentTypeLabel.Height);
                con._DocumentTypeTextBox.SetBounds(_documentTypeTxtLeft,
                                                  _ListDocumentTypesBtnTop,
                                                  _documentTypeTxtWidth,
                                                  con._DocumentTypeTextBox.Height);

                _ListDocumentTypesBtnTop = _ListDocumentTypesBtnTop + con._DocumentTypeTextBox.Height + 5;

                con._Fieldlabel.SetBounds(documentTypeListWidth,
                                     _ListDocumentTypesBtnTop,
                                     con._Fieldlabel.Width,
                                     con._Fieldlabel.Height);
                con._FieldComboBox.SetBounds(_documentTypeTxtLeft,
                                         _ListDocumentTypesBtnTop,
                                         _documentTypeTxtWidth,
                                         con._FieldComboBox.Height);

                _ListDocumentTypesBtnTop = _ListDocumentTypesBtnTop + con._FieldComboBox.Height + 5;

                // The group box takes the remaining width and height, less 5-pixel margins.
                int linksGpBoxWidth = con.Width - documentTypeListWidth - 5;
                int linksGpBoxHeigh = con.Height - _ListDocumentTypesBtnTop - 5;

                con._LinksGroupBox.SetBounds(documentTypeListWidth,
                                    _ListDocumentTypesBtnTop,
                                    linksGpBoxWidth,
                                    linksGpBoxHeigh);

                // Coordinates from here on are relative to the group box.
                int _documentTypeLinkedLabelTop = 15;
                if (currentDPI > 120)
                {
                    _documentTypeLinkedLabelTop += 5;
                }

                con._DocumentTypeLinkedLabel.SetBounds(7,
                                         _documentTypeLinkedLabelTop,
                                         con._DocumentTypeLinkedLabel.Width,
                                         con._DocumentTypeLinkedLabel.Height);

                // The linked-field label and combo start 10 pixels past the linked-type combo, or
                // 15 at 120 DPI or more. This uses the combo's width from before it is resized
                // below.
                int _fieldLinkedLabelLeft = con._DocumentTypeLinkedComboBox.Width + 10;
                if (currentDPI >= 120)
                {
                    _fieldLinkedLabelLeft += 5;
                }

                con._DocumentTypeLinkedFieldLabel.SetBounds(_fieldLinkedLabelLeft,
                                         _documentTypeLinkedLabelTop,
                                         con._DocumentTypeLinkedFieldLabel.Width,
                                         con._DocumentTypeLinkedFieldLabel.Height);

                _documentTypeLinkedLabelTop += con._DocumentTypeLinkedFieldLabel.Height;

                // Both combos are sized from half of the item list's width, and this pass never
                // changes that width, so it stays as loaded from resources.
                int _documentTypeLinkedComboBoxWidth = con._LinksItemListBox.Width / 2;

                int _documentTypeLinkedFieldComboBoxWidth = _documentTypeLinkedComboBoxWidth - 5;
                if (currentDPI >= 120)
                {
                    _documentTypeLinkedFieldComboBoxWidth -= 5;
                }


                con._DocumentTypeLinkedComboBox.SetBounds(5,
                                         _documentTypeLinkedLabelTop,
                                         _documentTypeLinkedComboBoxWidth,
                                         con._DocumentTypeLinkedComboBox.Height);



                // The add and remove buttons align 5 pixels inside the group's right edge, using
                // the group width set earlier in this pass.
                int _addLinkedDataBtnLeft = con._LinksGroupBox.Width - con._AddLinkedDataButton.Width - 5;

                con._DocumentTypeLinkedFieldComboBox.SetBounds(_fieldLinkedLabelLeft,
                                                     _documentTypeLinkedLabelTop,
                                                     _documentTypeLinkedFieldComboBoxWidth,
                                                     con._DocumentTypeLinkedFieldComboBox.Height);
                // Placed one pixel above the combo row.
                con._AddLinkedDataButton.SetBounds(_addLinkedDataBtnLeft,
                                         _documentTypeLinkedLabelTop - 1,
                                         con._AddLinkedDataButton.Width,
                                         con._AddLinkedDataButton.Height);


                _documentTypeLinkedLabelTop = _documentTypeLinkedLabelTop + con._AddLinkedDataButton.Height + 10;

                // The item list fills the group's height after the label, the combo and a 30-pixel
                // allowance, and loses 5 more pixels above 120 DPI.
                int _linksItemListBoxHeight = con._LinksGroupBox.Height - con._DocumentTypeLinkedComboBox.Height - con._DocumentTypeLinkedLabel.Height - 30;
                if (currentDPI > 120)
                {
                    _linksItemListBoxHeight -= 5;
                }

                con._LinksItemListBox.SetBounds(5,
                                            _documentTypeLinkedLabelTop,
                                            con._LinksItemListBox.Width,
                                            _linksItemListBoxHeight);

                con._RemoveLinkedDataButton.SetBounds(_addLinkedDataBtnLeft,
                                          _documentTypeLinkedLabelTop - 1,
                                          con._RemoveLinkedDataButton.Width,
                                          con._RemoveLinkedDataButton.Height);

                return true;
            }
        }

        /// <summary>
        /// Replaces the default layout with the shared custom engine.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get
            {
                return LinksEditorControlLayoutEngine.Instance;
            }
        }
    }
}
