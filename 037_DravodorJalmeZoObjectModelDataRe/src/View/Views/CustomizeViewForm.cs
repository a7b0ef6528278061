/*
 * Lets a user build a stored column view for an object container. The user picks the container
 * attribute, ticks categories, ticks attributes (including nested ones) in a tree, and arranges
 * the resulting columns in a desktop or a mobile preview grid. Activation runs a fixed sequence:
 * resolve the container attribute, load the saved view from the server, fill the category list,
 * rebuild the attribute tree, then build the preview. Each step relies on the state left by the
 * one before it. Ticking tree nodes adds or removes grid columns, and removing a grid column
 * unticks the matching tree nodes; the flags _Activating, _UpdatingAttributeList, _ChangeTab and
 * _CategoryesLoading keep these handlers from feeding back into each other. On save, the columns
 * are ordered by display index and written through the session's view manager together with name,
 * default flag, filter expression and size mode, and user views under related folders can
 * optionally be deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using FDV = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Properties;
using FieldAttributes = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx.FieldAttributes;
using String = System.String;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CustomizeViewForm
        : BasePropertiesControl,
        IAdjusterViewsForm
    {
        /// <summary>
        /// Static, so every instance of the form shares it. The context menu's Opening handler
        /// stores here the grid column under the right-clicked tree node, and the menu item's Click
        /// handler then edits that column.
        /// </summary>
        public static IFieldSettings Field = null;
        public static string UniqueName = typeof(CustomizeViewForm).FullName;

        /// <summary>
        /// Attribute of the parent object whose contents the view describes. It is set by
        /// _SetHeader or by the attribute combo, and SaveRoutine writes its tag. While it is null,
        /// _LoadSettingsFromServer and _ReloadCategoryesLV do nothing.
        /// </summary>
        private Data.IAttributeDescriptionHolder _ViewContainerAttibute;
        /// <summary>
        /// Set in Init when the parent's category is or inherits the ObjectWithViews category. It
        /// turns _SetHeader and _ReloadCategoryesLV away from their folder and Documents handling.
        /// </summary>
        private bool _IsAttributedMode;
        /// <summary>
        /// Default-view flag as loaded at activation or as of the last save. The checkbox handler
        /// compares against it to decide dirtiness, and the Default Settings button restores it.
        /// </summary>
        private bool _LoadedDefaultViewValue;
        /// <summary>
        /// Held for the whole of ActivateRoutine so that change events raised while controls are
        /// filled do not mark the form dirty or rebuild lists.
        /// </summary>
        private bool _Activating;
        /// <summary>
        /// Created lazily by CanSave the first time a name error has to be shown.
        /// </summary>
        private ErrorProvider _ErrorProvider;
        /// <summary>
        /// Form-level dirty flag, combined with base.Dirty and _DeleteAllUserViewsDirty in the
        /// Dirty property. It is cleared in SaveCompleted and Shutdown.
        /// </summary>
        private bool _Dirty;
        private bool _DeleteAllUserViewsDirty;
        /// <summary>
        /// View data read from the server: columns, mobile columns, filter expression and column
        /// size mode. SaveRoutine creates one when nothing was loaded and replaces both of its
        /// column arrays.
        /// </summary>
        private ViewInformation _ViewInformation;
        /// <summary>
        /// Selects which extra category set _ReloadCategoryesLV merges into the list. It is picked
        /// from the drop-down whose item Tags are assigned at the end of ActivateRoutine.
        /// </summary>
        private CategoryesViewListContent _CategoryesViewListContent;
        /// <summary>
        /// Makes _CategoryesListView_ItemChecked ignore check events while items are added by code.
        /// </summary>
        private bool _CategoryesLoading;
        /// <summary>
        /// Set while the tree or a grid is changed by code, so that TreeView_AfterCheck and
        /// Columns_CollectionChanged ignore the events this raises.
        /// </summary>
        private bool _UpdatingAttributeList;
        /// <summary>
        /// Backing value for ContainedTag. For existing views it is resolved lazily and then
        /// cached.
        /// </summary>
        private DS.TPropertyTag _ContainedTag;
        /// <summary>
        /// Cached result of ObjectWithView. Shutdown disposes it only when it was created inside
        /// the waste basket folder.
        /// </summary>
        private Data.IObjectHolder _ObjectWithView;
        /// <summary>
        /// Folder opened by ObjectWithView to host a temporary object. When it is non-null,
        /// Shutdown knows that it must dispose both of these references.
        /// </summary>
        private Data.IObjectHolder _WasteBasket;
        /// <summary>
        /// Set while switching tabs so that column events raised by rebuilding a grid do not mark
        /// the form dirty.
        /// </summary>
        private bool _ChangeTab;

        /// <summary>
        /// Maps each preview grid column to the IFieldSettings it was built from. Later edits to
        /// the column in the grid can then be copied back into those settings by
        /// _UpdateFieldSettings.
        /// </summary>
        private readonly Dictionary<FDV.ObjectContainer.IDataGridViewFieldSettings, IFieldSettings> _AllSettings
            = new Dictionary<FDV.ObjectContainer.IDataGridViewFieldSettings, IFieldSettings>();
        /// <summary>
        /// Caches behind AllCategories, DocumentsAndDictionaryes, Dictionaryes and Documents, each
        /// filled on first use. They are keyed by category OID with an OID comparer, so equal ids
        /// coming from different arrays match the same entry.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> _AllCategories = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, CategoryLVitem> _DocumentsAndDictionaryes = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, CategoryLVitem> _Dictionaryes = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
        private Dictionary<DS.OID, CategoryLVitem> _Documents = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
        /// <summary>
        /// Categories of the columns found in the loaded view, each created already ticked.
        /// _ReloadCategoryesLV merges them into the list so that those categories appear ticked
        /// after a reload.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> _LoadedCategories = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
        /// <summary>
        /// Column settings per attribute for the desktop tab. They are loaded from the server and
        /// then kept in step with tree checks; the Attributes property returns this map while tab 0
        /// is selected.
        /// </summary>
        private Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> _LoadedAttributes2
            = new Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings>(AttributeDescriptionHolderEqualityComparer.Instance);
        /// <summary>
        /// The same for the mobile tab. It stays empty until it is loaded from the view's mobile
        /// columns or seeded from the desktop settings on a tab switch.
        /// </summary>
        private Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> _LoadedMoblieAttributes
            = new Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings>(AttributeDescriptionHolderEqualityComparer.Instance);
        /// <summary>
        /// Scratch values written by _GetSequenceFieldNames and read right afterwards in
        /// TreeView_AfterCheck. Both are reset to empty before and after each use.
        /// </summary>
        private string _SequenceFieldNames = string.Empty;
        private string _ParentCategoryName = string.Empty;

        /// <summary>
        /// Builds the designer controls, applies the shared font and the icon list, then wires the
        /// control events. Dispose removes the same handlers; the tab control and restriction
        /// button handlers are wired in InitializeComponent instead.
        /// </summary>
        public CustomizeViewForm()
        {
            InitializeComponent();
            FDV.FontApplier.ApplyFont(this);
            _CategoryesListView.SmallImageList = IconManager.ImageList;
            _ToolStripMenuItem.Click += new EventHandler(toolStripMenuItem1_Click);
            _ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStrip1_Opening);

            _ClearButton.Click += new EventHandler(_ClearButton_Click);
            _DefaultSettingsButton.Click += new EventHandler(_DefaultSettingsButton_Click);
            _DefaultViewCheckBox.CheckedChanged += new EventHandler(_DefaultViewCheckBox_CheckedChanged);
            _AttributesComboBox.SelectedIndexChanged += new EventHandler(_AttributesComboBox_SelectedIndexChanged);
            _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
            _FiledToolStripDropDownButton.DropDownItemClicked += new ToolStripItemClickedEventHandler(_FiledToolStripDropDownButton_DropDownItemClicked);
            _CategoryesListView.ItemChecked += new ItemCheckedEventHandler(_CategoryesListView_ItemChecked);
            _ShowHiddenAttributesCheckBox.CheckedChanged += new EventHandler(_ShowHiddenAttributesCheckBox_CheckedChanged);
            _ColumnAutosizeModeCheckBox.CheckedChanged += new EventHandler(_ColumnAutosizeModeCheckBox_CheckedChanged);
            _AttributeTreeViewControl.TreeView.AfterCheck += new TreeViewEventHandler(TreeView_AfterCheck);
            _AttributeTreeViewControl.TreeView.MouseDown += new MouseEventHandler(TreeView_MouseDown);
            _DeleteAllUserViewsCheckBox.CheckedChanged += new EventHandler(_DeleteAllUserViewsCheckBox_CheckedChanged);
        }

        /// <summary>
        /// Tab index 0 is the desktop tab and any other index is the mobile tab. Most column
        /// operations go through this property so they act on whichever grid is visible.
        /// </summary>
        private ObjectContainer.ObjectContainerControl ActivePreviewContainerControl
        {
            get
            {
                if (_TabControl.SelectedIndex == 0)
                    return _PreviewContainerControl;
                else
                    return _MobilePreviewContainerControl;
            }
        }

        /// <summary>
        /// The getter returns the resource icon whatever value the setter passed on to the base.
        /// </summary>
        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return Resource.IconForm;
            }

            set
            {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Caption shared by FormText and CreationFormText. For a new view it names the parent: if
        /// the parent holds the property read by the fixed tag string, that property's attribute
        /// display name is used, otherwise the parent's own display name. An existing view uses its
        /// own display name, and with no bound object the caption is empty.
        /// </summary>
        private string FormCaptionText
        {
            get
            {
                if (this.ObjectHolder != null)
                {
                    if (this.ObjectHolder.IsNew)
                    {
                        Data.IObjectPropertyHolder categoryPropertyHolder = this.ObjectHolder.Parent[PropertyTag.FromString("0x360F1F00")];
                        if (categoryPropertyHolder != null && categoryPropertyHolder.Exists)
                            return String.Format(Resource.FormCaptionText, categoryPropertyHolder.Attribute.DisplayName);
                        else
                            return String.Format(Resource.FormCaptionText, this.ObjectHolder.Parent.DisplayName);
                    }
                    else
                        return String.Format(Resource.FormCaptionText, this.ObjectHolder.DisplayName);
                }
                return String.Empty;
            }
        }

        protected override string FormText
        {
            get { return FormCaptionText; }
        }

        protected override string CreationFormText
        {
            get { return FormCaptionText; }
        }

        protected override string MessageBoxCaption
        {
            get { return ApplicationServer.ProductName.Name; }
        }

        /// <summary>
        /// Loads every category under the categories storage on first use; an empty
        /// TableRestriction applies no filter. Because an empty map is what triggers the load, a
        /// query that returns nothing is repeated on the next access.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> AllCategories
        {
            get
            {
                if (this._AllCategories.Count == 0)
                {
                    _LoadCategoriesLists(this._AllCategories, new DS.TableRestriction());
                }
                return this._AllCategories;
            }
        }

        /// <summary>
        /// Categories that have any SearchPriority value at all, selected with an exists
        /// restriction on that tag.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> DocumentsAndDictionaryes
        {
            get
            {
                if (this._DocumentsAndDictionaryes.Count == 0)
                {
                    ExistRestrictionHelper searchPriority = new ExistRestrictionHelper(JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.SearchPriority.Tag);
                    this._LoadCategoriesLists(this._DocumentsAndDictionaryes, new DS.TableRestriction(0, new object[] { searchPriority.GetRestriction() }));
                }
                return this._DocumentsAndDictionaryes;
            }
        }

        /// <summary>
        /// Categories whose SearchPriority equals the Dictionary value.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> Dictionaryes
        {
            get
            {
                if (this._Dictionaryes.Count == 0)
                {
                    PropertyRestrictionHelper opProperty = new PropertyRestrictionHelper(JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.SearchPriority.Tag, (Int32)Dravodor.JalmeZo.ObjectModel.Data.Library.SearchPriority.Dictionary, DS.relopEQ.ConstVal);
                    this._LoadCategoriesLists(this._Dictionaryes, new DS.TableRestriction(0, new object[] { opProperty.GetRestriction() }));
                }
                return this._Dictionaryes;
            }
        }

        /// <summary>
        /// Categories whose SearchPriority equals the DocumentType value.
        /// </summary>
        private Dictionary<DS.OID, CategoryLVitem> Documents
        {
            get
            {
                if (this._Documents.Count == 0)
                {
                    PropertyRestrictionHelper opProperty = new PropertyRestrictionHelper(JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.SearchPriority.Tag, (Int32)Dravodor.JalmeZo.ObjectModel.Data.Library.SearchPriority.DocumentType, DS.relopEQ.ConstVal);
                    this._LoadCategoriesLists(this._Documents, new DS.TableRestriction(0, new object[] { opProperty.GetRestriction() }));
                }
                return this._Documents;
            }
        }

        /// <summary>
        /// The base init runs first so ObjectHolder is set. The mode flag depends only on the
        /// parent's category and is computed once here.
        /// </summary>
        protected override void Init(Data.IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, Boolean creation)
        {
            base.Init(objectHolder, objectSite, creation);
            this._IsAttributedMode = objectHolder.Parent.Category.IsOrInheritedFrom(ObjectWithViews.Category.OID);
        }

        /// <summary>
        /// Resolves _ViewContainerAttibute and shows or hides the attribute combo. The stored
        /// ContainerTag is the starting point, and for a new view a ContainedTag set by the caller
        /// overrides it. Views under a Views or UserViews container in non-attributed mode take the
        /// folder branch. Any other view must hang under an attribute description, and its
        /// container is found by that attribute's UniqueName in the category two levels up.
        /// </summary>
        private void _SetHeader(Data.IObjectHolder objectHolder)
        {
            Int32 containerTag = (ObjectHolder[StoredView.Attributes.ContainerTag.Tag].Exists) ? ObjectHolder[StoredView.Attributes.ContainerTag.Tag].IntValue : 0;
            // Example: a new view opened with ContainedTag already set skips the combo and goes
            // straight to the attribute with that tag.
            if (objectHolder.IsNew && !PropertyTag.IsEmpty(this.ContainedTag))
            {
                containerTag = PropertyTag.ToInt32(this.ContainedTag);
            }

            // 1.Определяем режим работы дефольного окна
            if ((PropertyTag.Equals(objectHolder.ParentContainerAttribute.Tag, ObjectWithViews.Attributes.Views.Tag)
                || PropertyTag.Equals(objectHolder.ParentContainerAttribute.Tag, ObjectWithViews.Attributes.UserViews.Tag)))
            {
                if (!this._IsAttributedMode)
                {
                    // 1.1.Режим работы дефольного окна.
                    if (objectHolder.IsNew && PropertyTag.IsEmpty(this.ContainedTag))
                    {
                        // A new view with no preset tag lets the user choose the container from a
                        // combo of the parent category's OID-typed attributes.
                        this._AttributesComboBox.Enabled = true;
                        this._AttributesComboBox.Visible = true;
                        //1.1.1.Кидаем в комбо катерии атрибутов для работы
                        Int32 docIndex = 0;
                        AttributeComboItem docCombo = null;
                        foreach (Data.IAttributeDescriptionHolder attrDescr in ObjectHolder.Parent.Category.Attributes)
                        {
                            if (attrDescr != null && attrDescr.Tag.Type == DS.ptOID.ConstVal)
                            {
                                // The folder's Documents attribute is remembered so that it can be
                                // preselected.
                                if (PropertyTag.Equals(attrDescr.Tag, JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                                {
                                    docIndex = this._AttributesComboBox.Items.Count;
                                    docCombo = new AttributeComboItem(attrDescr);
                                    this._AttributesComboBox.Items.Add(docCombo);
                                    continue;
                                }
                                this._AttributesComboBox.Items.Add(new AttributeComboItem(attrDescr));
                            }

                        }

                        //1.1.3.Устанавливаем активный элемент
                        if (this._AttributesComboBox.Items.Count > 0)
                        {
                            // Setting the selection raises SelectedIndexChanged. That handler sets
                            // _ViewContainerAttibute, copies the name and reloads the categories;
                            // during activation it does not mark the form dirty. When no Documents
                            // attribute was found, docIndex is still 0, so the first item is
                            // selected.
                            if (docCombo != null)
                            {
                                this._AttributesComboBox.SelectedItem = docCombo;
                            }
                            else
                            {
                                this._AttributesComboBox.SelectedIndex = docIndex;
                            }
                        }
                        return;
                    }
                    else if (containerTag == 0)
                    {
                        // 1.2.Режим настройки ПУСТОГО контейнера
                        ObjectHolder[StoredView.Attributes.ContainerTag.Tag].IntValue = PropertyTag.ToInt32(JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag);
                        // An existing view with no stored tag gets the Documents tag written and
                        // saved at once, and the Documents attribute becomes its container. The
                        // local containerTag stays 0, so the next block is skipped.
                        objectHolder.SaveChanges();
                        this._ViewContainerAttibute = objectHolder.Parent.Category[JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
                    }
                    // A stored or preset tag is turned back into a property tag and looked up in
                    // the parent category.
                    if (containerTag != 0)
                    {
                        // 1.3.Режим настройки конкретного атрибута
                        DS.TPropertyTag prTag = PropertyTag.FromInt32(containerTag);
                        this._ViewContainerAttibute = objectHolder.Parent.Category[prTag];
                    }

                    this._AttributesComboBox.Enabled = false;
                    this._AttributesComboBox.Visible = false;
                    return;
                }
            }
            // Attributed mode, and views outside Views or UserViews, reach this point; here the
            // parent object must be an attribute description.
            if (!ObjectHolder.Parent.Category.IsOrInheritedFrom(Categories.CategoryAttributeOID))
            {
                throw new Exception("Attribute view object is not in attribute");
            }

            // 2.Записываем ссылку на режим редактирования контейнера
            Data.IObjectPropertyHolder propertyNamePropHolder = ObjectHolder.Parent[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName];
            // The parent attribute's UniqueName names the container attribute inside the category
            // object two levels up. If that property is missing, or the name is not found in the
            // category, _ViewContainerAttibute keeps its previous value.
            if (propertyNamePropHolder != null && propertyNamePropHolder.Exists)
            {
                if (!ObjectHolder.Parent.Parent.Category.IsOrInheritedFrom(Categories.CategoryCategoryOID))
                {
                    throw new Exception("Attribete is not in category");
                }
                // GetCategories returns one entry per requested id, so index 0 is the
                // grandparent's category.
                Data.ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.GetCategories(new[] { ObjectHolder.Parent.Parent.Id });
                if (categories == null || categories.Length == 0 || categories[0] == null)
                {
                    throw new ArgumentException("Can't finde category");
                }
                if (categories[0][propertyNamePropHolder.StringValue] != null)
                {
                    this._ViewContainerAttibute = categories[0][propertyNamePropHolder.StringValue];
                }
            }

            this._AttributesComboBox.Enabled = false;
            this._AttributesComboBox.Visible = false;
        }

        /// <summary>
        /// The steps must run in this order. _SetHeader comes first because loading settings and
        /// categories returns early while _ViewContainerAttibute is null. Settings must be loaded
        /// before _ReloadCategoryesLV so that loaded categories and attributes get merged into the
        /// lists. The preview grid is then built from the tree that this reload produced.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            try
            {
                // Held for the whole routine so the many control events raised below leave the
                // dirty state and the lists alone.
                this._Activating = true;
                this._AttributeTreeViewControl.Session = this.ObjectHolder.Session;
                this._AttributeTreeViewControl.TreeView.CheckBoxes = true;

                this._SetHeader(ObjectHolder);  // 1.Определяем режим работы дефольного окна
                this._AdviseOnEvents();         // 2.Subscribe для событий для контейнера
                this._LoadSettingsFromServer(); // 3.Загружаем настройки с сервера
                this._ReloadCategoryesLV();     // 4.Перезагружаем списки - делаем активный элемент коллекций.
                this._UpdatePreviewContainerControl(); // 5. Обновляем контеинер контрол
                this._ApplyPreviewContainerControlSort();
                this._CategoryesListView.Columns[0].Width = this._CategoryesListView.ClientRectangle.Width;
                this._CategoryesListView.Sorting = SortOrder.Ascending;

                // An existing view shows its saved name. A new one defaults to the container
                // attribute's display name, which the user may change before saving.
                if (!this.ObjectHolder.IsNew)
                {
                    this._NameTextBox.Text = this.ObjectHolder.DisplayName;
                }
                else
                {
                    if (this._ViewContainerAttibute != null)
                        this._NameTextBox.Text = this._ViewContainerAttibute.DisplayName;
                }

                // A missing DefaultView property counts as false. The result is captured in
                // _LoadedDefaultViewValue as the baseline for later dirty checks.
                Data.IObjectPropertyHolder propertyStrValHolder = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag];
                if (propertyStrValHolder != null && propertyStrValHolder.Exists)
                {
                    this._DefaultViewCheckBox.Checked = propertyStrValHolder.BoolValue;
                }
                else
                {
                    this._DefaultViewCheckBox.Checked = false;
                }
                this._LoadedDefaultViewValue = this._DefaultViewCheckBox.Checked;

                // Applies fill or normal sizing to the active grid's columns now that both the
                // columns and the checkbox state are in place.
                this._ReloadAutoSizeFill();
            }
            finally
            {
                // The drop-down item tags are set even if activation throws, because the drop-down
                // handler casts Tag to CategoryesViewListContent. Item order follows the designer:
                // index 3 is _DisctonarysToolStripMenuItem and index 4 is
                // _AllCategoriesToolStripMenuItem. Together with the merges in
                // _ReloadCategoryesLV, the first loads the Dictionaryes set and the second loads
                // AllCategories.
                this._FiledToolStripDropDownButton.DropDownItems[0].Tag = CategoryesViewListContent.Current;
                this._FiledToolStripDropDownButton.DropDownItems[1].Tag = CategoryesViewListContent.DocumentsAndDictionaryes;
                this._FiledToolStripDropDownButton.DropDownItems[2].Tag = CategoryesViewListContent.Documents;
                this._FiledToolStripDropDownButton.DropDownItems[3].Tag = CategoryesViewListContent.All;
                this._FiledToolStripDropDownButton.DropDownItems[4].Tag = CategoryesViewListContent.Dictionaryes;
                this._Activating = false;
            }
        }

        /// <summary>
        /// Empties the category list and the attribute tree. BeginUpdate and EndUpdate avoid a
        /// repaint for each removed item.
        /// </summary>
        private void _ClearListViews()
        {
            this._CategoryesListView.BeginUpdate();
            this._CategoryesListView.Items.Clear();
            this._CategoryesListView.EndUpdate();
            this._AttributeTreeViewControl.Clear();
        }

        /// <summary>
        /// Passing true clears only the visible grid, which a tab switch uses when it seeds the
        /// mobile settings. Passing false clears both the desktop and the mobile grid.
        /// </summary>
        private void _ClearPreviewContainerControl(bool clearOnlyActivePrivewContainer)
        {
            if (clearOnlyActivePrivewContainer)
            {
                this.ActivePreviewContainerControl.Columns.Clear();
                return;
            }
            this._PreviewContainerControl.Columns.Clear();
            this._MobilePreviewContainerControl.Columns.Clear();
        }

        /// <summary>
        /// Subscribes the same handler to both grids. _UnadviseFromEvents removes it again and is
        /// called from both Shutdown and Dispose.
        /// </summary>
        private void _AdviseOnEvents()
        {
            this._PreviewContainerControl.Columns.CollectionChanged += new ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventHandler(Columns_CollectionChanged);
            this._MobilePreviewContainerControl.Columns.CollectionChanged += new ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventHandler(Columns_CollectionChanged);
        }

        /// <summary>
        /// Runs after a grid column is added, removed or changed, and ignores such changes during
        /// activation, attribute-list rebuilds and tab switches. It copies the column's state into
        /// its registered settings. On a removal it unticks every ticked tree node with the same
        /// attribute tag and display name so the tree and the grid agree, and then it marks the
        /// form dirty.
        /// </summary>
        private void Columns_CollectionChanged(object sender, ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventArgs e)
        {
            if (this._Activating || this._UpdatingAttributeList || this._ChangeTab)
                return;
            this._UpdateFieldSettings(e.ChangedField);

            if (e.Action == ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventArgsEnum.Removed && e.ChangedField != null)
                if (_AttributeTreeViewControl.TreeView.Nodes != null && _AttributeTreeViewControl.TreeView.Nodes.Count > 0)
                {
                    for (int i = 0; i < _AttributeTreeViewControl.TreeView.Nodes.Count; i++)
                    {
                        _ChangeCheckedStateForTreeNodes(this._AttributeTreeViewControl.TreeView.Nodes[i], e.ChangedField.Attribute.Tag, e.ChangedField.Attribute.DisplayName);
                    }
                }
            this._Dirty = true;
            this.RaiseDirtyChanged(e);
        }

        /// <summary>
        /// Depth-first walk over a subtree. A node must match both the tag and the display name to
        /// be unticked. The untick is done with _UpdatingAttributeList set so TreeView_AfterCheck
        /// does not try to remove a column the grid has already dropped.
        /// </summary>
        private void _ChangeCheckedStateForTreeNodes(TreeNode treeNode, DS.TPropertyTag changedFieldAttributeTag, string changedFieldAttributeDisplayName)
        {
            if (treeNode.Checked)
            {
                FDV.Tree.AttributeTreeView.TreeNodeData treeNodeData = treeNode.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;
                if (treeNodeData != null && DS.TPropertyTagExtensions.IsEquals(treeNodeData.Attribute.Tag, changedFieldAttributeTag)
                    && String.Equals(treeNodeData.Attribute.DisplayName, changedFieldAttributeDisplayName))
                {
                    try
                    {
                        this._UpdatingAttributeList = true;
                        treeNode.Checked = false;
                    }
                    finally
                    {
                        this._UpdatingAttributeList = false;
                    }
                }
            }

            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    _ChangeCheckedStateForTreeNodes(treeNode.Nodes[i], changedFieldAttributeTag, changedFieldAttributeDisplayName);
                }
            }
        }

        /// <summary>
        /// Each grid and its Columns collection are null-checked before unsubscribing. Removing
        /// with a new delegate works because delegates to the same method on the same instance
        /// compare equal.
        /// </summary>
        private void _UnadviseFromEvents()
        {
            if (this._PreviewContainerControl != null && this._PreviewContainerControl.Columns != null)
            {
                this._PreviewContainerControl.Columns.CollectionChanged -= new ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventHandler(this.Columns_CollectionChanged);
            }
            if (this._MobilePreviewContainerControl != null && this._MobilePreviewContainerControl.Columns != null)
            {
                this._MobilePreviewContainerControl.Columns.CollectionChanged -= new ObjectContainer.DataGridViewFieldSettingsCollectionChangedEventHandler(this.Columns_CollectionChanged);
            }
        }

        /// <summary>
        /// Validates in this order: a non-empty trimmed name, at least one column in the desktop
        /// grid, and no other view with the same name; the first failure returns false. A form that
        /// was never activated passes straight through. A successful check clears earlier name
        /// errors before deferring to the base.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (!this.Activated)
                    return true;

                // 1.Проверяем на заполнение имени 
                if (String.IsNullOrEmpty(this._NameTextBox.Text.Trim()))
                {
                    if (this._ErrorProvider == null)
                        this._ErrorProvider = new ErrorProvider();
                    this._ErrorProvider.SetIconAlignment(this._NameTextBox, ErrorIconAlignment.MiddleRight);
                    // A negative padding places the error icon inside the right edge of the text
                    // box.
                    this._ErrorProvider.SetIconPadding(this._NameTextBox, -18);
                    this._ErrorProvider.SetError(this._NameTextBox, Resource.NameIsEmptyText);
                    return false;
                }

                // 2. Проверяем на заполненность колонок
                if (this._PreviewContainerControl.DataGridView.Columns.Count == 0)
                {
                    // Only the desktop grid is counted here; the mobile grid may still be empty.
                    MessageBox.Show(Resource.ColumnsIsEmptyText,
                        String.Format(Resource.CaptionText, ApplicationServer.ProductName.Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // 3.Проверяем на дублирование имени
                if (this._WhereThereSuchName() > 0)
                {
                    // _WhereThereSuchName returns a count of matching siblings, so any value above
                    // zero blocks the save.
                    if (this._ErrorProvider == null)
                        this._ErrorProvider = new ErrorProvider();
                    this._ErrorProvider.SetIconAlignment(this._NameTextBox, ErrorIconAlignment.MiddleRight);
                    this._ErrorProvider.SetIconPadding(this._NameTextBox, -18);
                    this._ErrorProvider.SetError(this._NameTextBox, String.Format(Resource.ViewAlreadyExist, this._NameTextBox.Text.Trim()));
                    return false;
                }
                if (this._ErrorProvider != null)
                    this._ErrorProvider.Clear();
                return base.CanSave;
            }
        }

        /// <summary>
        /// Writes the container tag, the display name and a fixed message class, then both column
        /// lists, the user, the default flag and the optional mass deletion. base.SaveRoutine runs
        /// last. _ViewContainerAttibute must be set by this point because its tag is read first.
        /// </summary>
        protected override void SaveRoutine()
        {
            // 1.Записываем ссылку на атрибут
            ObjectHolder[StoredView.Attributes.ContainerTag.Tag].IntValue = PropertyTag.ToInt32(_ViewContainerAttibute.Tag);
            // 2.Записываем имя
            ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = this._NameTextBox.Text;

            ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_CLASS].StringValue = @"IPM.Dravodor.FolderDesign";

            // 4.Формируем список колонок
            SortedDictionary<Int32, IFieldSettings> sortedColumns
                = new SortedDictionary<int, IFieldSettings>();
            // Columns are keyed by DisplayIndex so the stored order matches what the user sees
            // rather than the grid's internal order. Example: columns at internal positions 0, 1
            // and 2 with display indexes 2, 0 and 1 are stored as [col1, col2, col0].
            for (Int32 i = 0; i < this._PreviewContainerControl.DataGridView.Columns.Count; i++)
            {
                // Each column's Tag is expected to carry its IFieldSettings; a column whose Tag is
                // something else contributes null.
                var settings = this._PreviewContainerControl.DataGridView.Columns[i].Tag as IFieldSettings;
                sortedColumns[this._PreviewContainerControl.DataGridView.Columns[i].DisplayIndex] = settings;
            } // for

            // 5.For mobile device
            System.Collections.Generic.SortedDictionary<Int32, IFieldSettings> sortedColumns2
                = new SortedDictionary<int, IFieldSettings>();
            // Same ordering by display index for the mobile grid.
            for (Int32 i = 0; i < this._MobilePreviewContainerControl.DataGridView.Columns.Count; i++)
            {
                var settings = this._MobilePreviewContainerControl.DataGridView.Columns[i].Tag as IFieldSettings;
                sortedColumns2[this._MobilePreviewContainerControl.DataGridView.Columns[i].DisplayIndex] = settings;
            } // for

            // 6.Получаем и сохраняем область отображения атрибутов
            if (this._ViewInformation == null)
                this._ViewInformation = new ViewInformation();

            // The ordered column arrays replace whatever the loaded view held; the filter
            // expression and size mode keep their values from this session.
            this._ViewInformation.Columns = Dravodor.TemplateLibrary.Sets.GetValueArray<Int32, IFieldSettings>(sortedColumns);
            this._ViewInformation.MobileColumns = Dravodor.TemplateLibrary.Sets.GetValueArray<Int32, IFieldSettings>(sortedColumns2);
            this.ObjectHolder.Session.ViewManager.SaveViewToObject(this._ViewInformation, this.ObjectHolder);

            // User views of these two categories are stamped with the session's act-as user.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this.ObjectHolder.CategoryId, AttributiveUserView.Category.OID) ||
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(this.ObjectHolder.CategoryId, StoredUserView.Category.OID))
            {
                ObjectHolder[UserView.Attributes.User.Tag].OID = this.ObjectHolder.Session.ActAsUserOID;
            }

            this.ObjectHolder[ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag].BoolValue = this._DefaultViewCheckBox.Checked;
            new CustomizeViewDeferredSaver(this.ObjectHolder, this._DefaultViewCheckBox.Checked);

            // 8. Выполняем удаление пользовательских представлений.
            if (this._DeleteAllUserViewsCheckBoxVisible && this._DeleteAllUserViewsCheckBox.Checked)
            {
                #region Id папки, в которой расположены все пользовательские представления, которые надо удалить.

                // This block runs only when DeleteAllUserViewsCheckBoxVisible is set and the box
                // is ticked. The id two levels up serves as the value of the ObjectCategoryOID
                // restriction built below.
                DS.OID folderId = this.ObjectHolder.Parent.Parent.Id;
                
                #endregion

                #region Ограничение на рсположение всех папок с выбранным id.

                PropertyRestrictionHelper folderIdRestriction = 
                    new PropertyRestrictionHelper(
                        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, 
                        folderId,
                        DS.relopEQ.ConstVal);

                TableRestrictionHelper restriction = 
                    new TableRestrictionHelper(
                        DS.resAND.ConstVal,
                        new IRestrictionHelper[] {folderIdRestriction });

                #endregion

                #region Id всех папок.

                // Finds the objects in Folders containers that match the restriction, then
                // collects their UserViews children and deletes them in one call. Nothing is
                // deleted when either lookup comes back null or empty.
                DS.OID[] folderOids = this.ObjectHolder.Session.ObjectDataManager.GetObjectsInContainers(
                    new DS.TPropertyTag[] { JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag },
                    restriction.GetTableRestriction(), new DS.SortOrderSet());

                #endregion

                if (folderOids != null && folderOids.Length > 0)
                {
                    #region Id всех любительских представлений.

                    DS.OID[] userViewOids = this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                        folderOids,
                        new DS.TPropertyTag[] { ObjectWithViews.Attributes.UserViews.Tag },
                        new DS.TableRestriction());

                    #endregion

                    #region Удаление всех пользовательских представлений.

                    if (userViewOids != null && userViewOids.Length > 0)
                    {
                        this.ObjectHolder.Session.ObjectDataManager.DeleteObjects(userViewOids);
                    }

                    #endregion
                }
            }


            // The base save runs after all the property values above have been written.
            base.SaveRoutine();
        }

        /// <summary>
        /// Any one of the three flags makes the form dirty.
        /// </summary>
        public override bool Dirty
        {
            get { return base.Dirty || this._Dirty || this._DeleteAllUserViewsDirty; }
        }

        #region Проверка дублирования имен

        /// <summary>
        /// Returns how many views in the same parent container already carry the new trimmed name
        /// and belong to the acting user. An unchanged name returns 0 without a server call, so a
        /// view never collides with itself. Example: renaming to "Mine" when the user already has
        /// one "Mine" there returns 1, and CanSave fails.
        /// </summary>
        private int _WhereThereSuchName()
        {
            String newName = this._NameTextBox.Text.Trim();
            if (newName == this.ObjectHolder.DisplayName)
                return 0;
            Data.IObjectHolder parentHolder = this.ObjectHolder.Parent;
            return ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
                parentHolder.Id, 
                this.ObjectHolder.ParentContainerAttribute.Tag, 
                new TableRestrictionHelper(
                    DS.resAND.ConstVal,
                    new IRestrictionHelper[] { 
                        new PropertyRestrictionHelper(
                            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
                            newName, 
                            DS.relopEQ.ConstVal),
                        new PropertyRestrictionHelper(
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.UserView.Attributes.User.Tag,
                            this.ObjectHolder.Session.ActingUserOID,
                            DS.relopEQ.ConstVal)
                    }).GetTableRestriction()
                );
        }

        #endregion

        #region ViewInformation
        /// <summary>
        /// Settings map for the current tab: desktop for tab 0, mobile otherwise.
        /// TreeView_AfterCheck and _UpdateAttributesList work through it so that each tab keeps its
        /// own columns.
        /// </summary>
        private Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> Attributes
        {
            get
            {
                if (_TabControl.SelectedIndex == 0)
                    return _LoadedAttributes2;
                else
                    return _LoadedMoblieAttributes;
            }
        }

        /// <summary>
        /// Загрузить представление из сервера.
        /// </summary>
        private void _LoadSettingsFromServer()
        {
            // Nothing is loaded until a container attribute is known.
            if (this._ViewContainerAttibute == null) return;

            this._ViewInformation = ObjectHolder.Session.ViewManager.LoadView(ObjectHolder);
            if (this._ViewInformation == null || this._ViewInformation.Columns == null || this._ViewInformation.Columns.Length == 0)
                return;
            // Fills each tab's settings map and adds the category of every column to
            // _LoadedCategories.
            _FillLoadedCaegoriesAndAttubutes2(this._ViewInformation.Columns, this._LoadedAttributes2);
            _FillLoadedCaegoriesAndAttubutes2(this._ViewInformation.MobileColumns, this._LoadedMoblieAttributes);
            if (this._ViewInformation.Expression != null)
            {
                this._UpdateFilterLableText();
            }
            // Restores the fill-mode checkbox. During activation its handler ignores this change.
            this._ColumnAutosizeModeCheckBox.Checked = this._ViewInformation.ColumnSizeMode == ColumnSizeMode.Fill;
        }

        /// <summary>
        /// Метод прохожения по настройкам.
        /// </summary>
        /// <param name="columns"></param>
        private void _FillLoadedCaegoriesAndAttubutes2(Data.Views.IFieldSettings[] columns, Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> attributes)
        {
            // A null column array is allowed and adds nothing. For each setting, the helper
            // resolves the category of the setting's attribute. If it throws
            // NotImplementedException, the setting is still recorded but no category is added. A
            // later setting for the same attribute replaces an earlier one.
            if (columns == null) return;

            for (Int32 i = 0; i < columns.Length; i++)
            {
                IFieldSettings field = columns[i];

                try
                {
                    //Получение категории атрибута.
                    this._AddAttributeAndCategoryInDictionary(
                        field,
                        CustomizeViewFormHelper.GetCategoryFromFieldSetting(ObjectHolder.Session, field),
                        attributes); 
                }
                catch (NotImplementedException)
                {
                    attributes[field.Attribute] = field;
                }
            }
        }

        /// <summary>
        /// Метод получения атрибутов и категорий из настроек.
        /// </summary>
        /// <param name="field"></param>
        private void _AddAttributeAndCategoryInDictionary(IFieldSettings field, Data.ICategoryDescriptionHolder catHolder, Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> attributes)
        {
            // Records the setting under its attribute and registers its category as ticked. A
            // category seen in several settings keeps the last item created for it.
            attributes[field.Attribute] = field;

            CategoryLVitem lvCat = new CategoryLVitem(catHolder);
            lvCat.Checked = true;
            this._LoadedCategories[lvCat.Category.Id] = lvCat;
        }
        #endregion

        /// <summary>
        /// The label shows the display names of the attributes used in the filter, and the tooltip
        /// shows the rendered expression. With no expression, both become empty strings.
        /// </summary>
        private void _UpdateFilterLableText()
        {
            string fieldNameString = string.Empty;
            string expression = string.Empty;
            if (_ViewInformation.Expression.HasExpression)
            {
                fieldNameString = _ViewInformation.Expression.GetExpressionAttributesDisplayNames();
                expression = SearchBuilderService.CreateExpressionVisualizer(" ").VisualizeExpression(_ViewInformation.Expression.RootExpression);
            }
            this._FilterLable.Text = fieldNameString;
            this.toolTip1.SetToolTip(_FilterLable, expression);
        }
        /// <summary>
        /// Метод сортирует колонки в области предпросмотра.
        /// </summary>
        private void _ApplyPreviewContainerControlSort()
        {
            this.ActivePreviewContainerControl.Columns.ApplySorting();
        }

        #region Реальное добавление настроек атрибутов (15 October 2012)

        /// <summary>
        /// Метод добавляет атрибуты в дерево.
        /// </summary>
        /// <param name="attrItems"></param>
        /// <param name="subItems"></param>
        /// <param name="expandedNodes"></param>
        private void _AddAttributes2(Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> attrItems, List<ISubFieldSettings> subItems, String[] expandedNodes)
        {
            // An empty map leaves the tree exactly as the caller cleared it.
            if (attrItems.Count == 0) return;

            // Получаем категории аттрибутов
            List<Data.IAttributeDescriptionHolder> atributes = new List<Data.IAttributeDescriptionHolder>();
            List<Data.ICategoryDescriptionHolder> categoryes = new List<Data.ICategoryDescriptionHolder>();
            List<IFieldSettings> settings = new List<IFieldSettings>();

            // Builds three parallel arrays, one entry per attribute, for AppendAttributes. An
            // attribute without a ViewCategory is grouped under the attribute-description
            // category, which is fetched again for each such attribute. If that lookup fails, the
            // category entry is null.
            foreach (KeyValuePair<Data.IAttributeDescriptionHolder, IFieldSettings> attr in attrItems)
            {
                Data.ICategoryDescriptionHolder category = attr.Key.ViewCategory;
                if (category == null)
                {
                    Data.ICategoryDescriptionHolder[] categoryesAttr = ObjectHolder.Session.CategoriesManager
                        .GetCategories(new[] { Categories.CategoryAttributeOID });
                    if (categoryesAttr != null && categoryesAttr.Length > 0 && categoryesAttr[0] != null)
                    {
                        category = categoryesAttr[0];
                    }
                }
                atributes.Add(attr.Key);
                categoryes.Add(category);
                settings.Add(attr.Value);
            }

            this._AttributeTreeViewControl.AppendAttributes(atributes.ToArray(), categoryes.ToArray(), settings.ToArray());

            // Добавляем подуровни
            if (this._AttributeTreeViewControl.TreeView.Nodes != null 
                && this._AttributeTreeViewControl.TreeView.Nodes.Count > 0
                && subItems != null && subItems.Count > 0)
            {
                // Each nested setting is placed by matching a root node's attribute name to
                // SequenceFieldNames[0], then descending from index 1.
                foreach (ISubFieldSettings subField in subItems)
                {
                    foreach (TreeNode node in _AttributeTreeViewControl.TreeView.Nodes)
                    {
                        if ((node.Tag as FDV.Tree.AttributeTreeView.TreeNodeData).Attribute.AttributeDescription.Name.Equals(subField.SequenceFieldNames[0]))
                        {
                            _SetCheckForNode(node, subField, 1);
                            break;
                        }
                    }
                }
            }

            // Restores the expansion state captured before the tree was cleared and selects the
            // first root node.
            this._AttributeTreeViewControl.ExpandedNodes = expandedNodes;
            if (this._AttributeTreeViewControl.TreeView.Nodes != null 
                && this._AttributeTreeViewControl.TreeView.Nodes.Count > 0)
                this._AttributeTreeViewControl.TreeView.SelectedNode = this._AttributeTreeViewControl.TreeView.Nodes[0];
        }

        /// <summary>
        /// Walks down the tree along a setting's name path, expanding each level it visits.
        /// Example: path ["Doc","Author","Name"] starting at the "Doc" node with index 1 finds
        /// child "Author", so index becomes 2 and the walk recurses. There, child "Name" makes
        /// index 3, equal to the path length, so that node is ticked and given the setting. Ticking
        /// happens inside a rebuild where _UpdatingAttributeList is set, so no column is added.
        /// </summary>
        private void _SetCheckForNode(TreeNode treeNode, ISubFieldSettings settings, Int32 index)
        {
            treeNode.Expand();
            foreach (TreeNode node in treeNode.Nodes)
            {
                FDV.Tree.AttributeTreeView.TreeNodeData data = node.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;
                if (data.Attribute.AttributeDescription.Name.Equals(settings.SequenceFieldNames[index]))
                {
                    index = ++index;
                    if (index != settings.SequenceFieldNames.Length)
                    {
                        _SetCheckForNode(node, settings, index);
                    }
                    else
                    {
                        node.Checked = true;
                        data.Settings = settings;
                        break;
                    }
                }
            }
        }
        #endregion


        #region Categoryes
        /// <summary>
        /// Adds to the collection each category under the categories storage that matches the
        /// restriction and is not already a key. The holders returned by GetCategories are read in
        /// step with the requested OIDs, and null holders are skipped.
        /// </summary>
        private void _LoadCategoriesLists(Dictionary<DS.OID, CategoryLVitem> collection, DS.TableRestriction restriction)
        {
            DS.OID[] catsOids = Dravodor.TemplateLibrary.Sets.Subtract(ObjectHolder.Session.ObjectDataManager.GetChildren(
               new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID },
               new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer }, restriction, true, true),
               collection.GetKeyArray<DS.OID, CategoryLVitem>(), OID.EqualityComparer.Instance);

            if (catsOids.Length == 0)
                return;

            Data.ICategoryDescriptionHolder[] categoryesHolders = ObjectHolder.Session.CategoriesManager.GetCategories(catsOids);
            for (int i = 0; i < catsOids.Length; i++)
            {
                if (categoryesHolders[i] != null)
                {
                    CategoryLVitem lvCat = new CategoryLVitem(categoryesHolders[i]);
                    collection[categoryesHolders[i].Id] = lvCat;
                }
            }
        }
        #endregion

        #region Run Tree Navigator
        /// <summary>
        /// Ticking a node adds a grid column and unticking removes one; the handler is ignored
        /// while code rebuilds the tree. A node with stored settings recreates its saved column at
        /// the end of the grid. A root node without settings gets a visible, resizable column 100
        /// pixels wide. A nested node gets a FieldAttributes built from its name path. Each new
        /// column is registered in _AllSettings and, if the attribute is absent, in the current
        /// tab's settings map.
        /// </summary>
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this._UpdatingAttributeList)
                return;
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                FDV.Tree.AttributeTreeView.TreeNodeData data = e.Node.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;
                if (data == null)
                    return;

                if (data.IsChecked)
                {
                    IFieldSettings fldSettings = null;
                    FDV.ObjectContainer.IDataGridViewFieldSettings column = null;
                    // Это установленный атрибут
                    // Ищем его в представлении
                    if (data.Settings != null)
                    {
                        column = ActivePreviewContainerControl.Columns.Add(data.Settings);
                        column.DisplayIndex = ActivePreviewContainerControl.Columns.Count - 1;
                        column.BackColor = data.Settings.BackColor;
                        fldSettings = data.Settings;
                        // Copies the column's resulting display index, width and other state back
                        // into the settings object.
                        _CloneFieldSettings(fldSettings, column);
                    }
                    else // Пользовательская установка
                    {
                        if (data.ParentNode == null)
                        {
                            FieldAttributes settings = new FieldAttributes(data.Attribute, data.Attribute.ParentCategory.Name, null);
                            column = ActivePreviewContainerControl.Columns.Add(settings);
                            column.Visible = true;
                            column.Width = 100;
                            column.Resizable = true;
                            fldSettings = settings;
                            _CloneFieldSettings(fldSettings, column);
                        }
                        else
                        {
                            // Example: ticking "Name" under "Author" under root "Doc" yields
                            // "Doc\Author\Name", which splits into three names, along with the
                            // name of Doc's parent category.
                            _SequenceFieldNames = string.Empty;
                            _ParentCategoryName = string.Empty;
                            _GetSequenceFieldNames(data);
                            String[] names = this._SequenceFieldNames.Split('\\');
                            FieldAttributes settings = new FieldAttributes(data.Attribute, this._ParentCategoryName, names);
                            column = ActivePreviewContainerControl.Columns.Add(settings);
                            column.Visible = true;
                            column.Width = 100;
                            column.Resizable = true;
                            _SequenceFieldNames = string.Empty;
                            _ParentCategoryName = string.Empty;
                            fldSettings = settings;
                            _CloneFieldSettings(fldSettings, column);
                        }
                    }
                    if (column != null) this._AllSettings[column] = fldSettings;

                    IFieldSettings tmpSettings = null;
                    if (false == this.Attributes.TryGetValue(data.Attribute, out tmpSettings))
                        this.Attributes[data.Attribute] = fldSettings;
                }
                else
                {
                    // Only the first column with the node's attribute tag is removed. The removal
                    // raises Columns_CollectionChanged, which unticks any other ticked tree node
                    // with the same tag and name.
                    FDV.ObjectContainer.IDataGridViewFieldSettings settings = null;
                    for (int i = 0; i < ActivePreviewContainerControl.Columns.Count; i++)
                    {
                        FDV.ObjectContainer.IDataGridViewFieldSettings fld = ActivePreviewContainerControl.Columns[i];
                        if (PropertyTag.Equals(data.Attribute.Tag, fld.Attribute.Tag))
                        {
                            settings = fld;
                            break;
                        }
                    }

                    if (settings != null)
                    {
                        this.ActivePreviewContainerControl.Columns.Remove(settings);
                        IFieldSettings tmpSettings = null;
                        if (this.Attributes.TryGetValue(settings.Attribute, out tmpSettings))
                            this.Attributes.Remove(settings.Attribute);
                    }
                    // With Settings cleared, ticking the node again builds a default column
                    // instead of the saved one.
                    data.Settings = null;
                }
            }
        }

        /// <summary>
        /// Copies grid state into the settings registered for this column. A null argument, or a
        /// column not in _AllSettings, is ignored.
        /// </summary>
        private void _UpdateFieldSettings(FDV.ObjectContainer.IDataGridViewFieldSettings dataGridViewFieldSettings)
        {
            if (dataGridViewFieldSettings == null)
                return;

            // Обновляем настройки в представлении.
            IFieldSettings settings = null;
            if (this._AllSettings.TryGetValue(dataGridViewFieldSettings, out settings))
            {
                this._CloneFieldSettings(settings, dataGridViewFieldSettings);
            }
        }

        /// <summary>
        /// Создание параметров по установленному признаку атрибута.
        /// </summary>
        /// <param name="nodeSettings"></param>
        /// <param name="field"></param>
        private void _CloneFieldSettings(IFieldSettings nodeSettings, FDV.ObjectContainer.IDataGridViewFieldSettings field)
        {
            // Data flows from the grid column into the settings object. Afterwards the settings
            // hold the column's current alignment, colour, order, name, widths, sort and
            // visibility.
            nodeSettings.Alignment = field.Alignment;
            nodeSettings.BackColor = field.BackColor;
            nodeSettings.DisplayIndex = field.DisplayIndex;
            nodeSettings.DisplayName = field.DisplayName;
            nodeSettings.MinimumWidth = field.MinimumWidth;
            nodeSettings.Resizable = field.Resizable;
            nodeSettings.SortIndex = field.SortIndex;
            nodeSettings.SortOrder = field.SortOrder;
            nodeSettings.ValueFormat = field.ValueFormat;
            nodeSettings.Visible = field.Visible;
            nodeSettings.Width = field.Width;
        }

        /// <summary>
        /// Метод получения последовательности атрибутов.
        /// </summary>
        /// <param name="nodeData"></param>
        private void _GetSequenceFieldNames(FDV.Tree.AttributeTreeView.TreeNodeData nodeData)
        {
            // Builds the backslash-separated name path from a node up to its root by prepending
            // each ancestor's name. The root also supplies its parent category's name. Results go
            // to the two scratch fields, which the caller empties first.
            if (nodeData.ParentNode != null)
            {
                if (String.IsNullOrEmpty(this._SequenceFieldNames))
                {
                    this._SequenceFieldNames = nodeData.Attribute.Name;
                }
                else
                {
                    this._SequenceFieldNames = String.Format("{0}\\{1}", nodeData.Attribute.Name, this._SequenceFieldNames);
                }
                FDV.Tree.AttributeTreeView.TreeNodeData data = nodeData.ParentNode.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;
                if (data != null)
                {
                    this._GetSequenceFieldNames(data);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(this._SequenceFieldNames))
                {
                    this._SequenceFieldNames = nodeData.Attribute.Name;
                }
                else
                {
                    this._SequenceFieldNames = String.Format("{0}\\{1}", nodeData.Attribute.Name, this._SequenceFieldNames);
                }
                this._ParentCategoryName = nodeData.Attribute.ParentCategory.Name;
            }
        }
        #endregion

        /// <summary>
        /// Switching the container attribute resets the name box to the attribute's display name
        /// and rebuilds the category list and tree. A selection that is not an AttributeComboItem
        /// clears the container. The form is marked dirty only outside activation.
        /// </summary>
        private void _AttributesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            AttributeComboItem comboItem = this._AttributesComboBox.SelectedItem as AttributeComboItem;
            if (comboItem == null)
            {
                this._ViewContainerAttibute = null;
                return;
            }
            this._ViewContainerAttibute = comboItem.Attribute;
            this._NameTextBox.Text = this._AttributesComboBox.SelectedItem.ToString();
            this._ReloadCategoryesLV();

            if (!this._Activating)
                this._Dirty = true;
        }

        /// <summary>
        /// Rebuilds the category list for the current container attribute and keeps items that were
        /// ticked. In folder mode with the Documents container, it lists the document types the
        /// parent folder allows to be created. Otherwise, or when that list is empty, the
        /// attribute's view and contained categories are used. The set chosen in the drop-down and
        /// the categories of loaded columns are merged in, and then the tree is rebuilt.
        /// </summary>
        private void _ReloadCategoryesLV()
        {
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                if (this._ViewContainerAttibute != null)
                {
                    Dictionary<DS.OID, CategoryLVitem> cLVItems = new Dictionary<DS.OID, CategoryLVitem>(OID.EqualityComparer.Instance);
                    // Collects the ticked items before the list view is emptied.
                    this._ClearCategoryList(cLVItems);

                    Boolean isEmptyObj = true;
                    if (!this._IsAttributedMode)
                    {
                        if (PropertyTag.Equals(this._ViewContainerAttibute.Tag, JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                        {
                            DS.OID[] catOids;
                            // The children container is disposed as soon as its OIDs have been
                            // read.
                            using (Data.IObjectContainer cont = this.ObjectHolder.Parent[
                                JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag].OpenChildrenObjectsContainer())
                            {
                                catOids = cont.GetObjectOIDs(0, false);
                            }
                            if (catOids.Length > 0)
                            {
                                Data.ICategoryDescriptionHolder[] catHolders = ObjectHolder.Session.CategoriesManager.GetCategories(catOids);
                                for (int i = 0; i < catHolders.Length; i++)
                                {
                                    if (catHolders[i] != null)
                                    {
                                        cLVItems[catHolders[i].Id] = this.CreateCategoryLVItem(catHolders[i], false);
                                        isEmptyObj = false;
                                    }
                                }
                            }
                        }
                    }

                    if (isEmptyObj)
                    {
                        if (this._ViewContainerAttibute.ViewCategory != null)
                        {
                            cLVItems[this._ViewContainerAttibute.ViewCategory.Id] = this.CreateCategoryLVItem(this._ViewContainerAttibute.ViewCategory, false);
                        }
                        if (this._ViewContainerAttibute.ContainedCategory != null)
                        {
                            cLVItems[this._ViewContainerAttibute.ContainedCategory.Id] = this.CreateCategoryLVItem(this._ViewContainerAttibute.ContainedCategory, false);
                        }
                    }

                    // At most one of these four blocks runs, chosen by _CategoryesViewListContent;
                    // Current adds nothing. The cached property it reads loads its categories the
                    // first time it is used.
                    if (this._CategoryesViewListContent == CategoryesViewListContent.All)
                        Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, CategoryLVitem>(cLVItems, Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, CategoryLVitem>(this.Dictionaryes),
                            Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(this.Dictionaryes));

                    if (this._CategoryesViewListContent == CategoryesViewListContent.Documents)
                        Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, CategoryLVitem>(cLVItems, Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, CategoryLVitem>(this.Documents),
                            Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(this.Documents));

                    if (this._CategoryesViewListContent == CategoryesViewListContent.DocumentsAndDictionaryes)
                        Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, CategoryLVitem>(cLVItems, Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, CategoryLVitem>(this.DocumentsAndDictionaryes),
                            Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(this.DocumentsAndDictionaryes));

                    if (this._CategoryesViewListContent == CategoryesViewListContent.Dictionaryes)
                        Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, CategoryLVitem>(cLVItems, Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, CategoryLVitem>(this.AllCategories),
                            Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(this.AllCategories));

                    // Categories of loaded columns are merged last.
                    Dravodor.TemplateLibrary.Sets.FillDictionary<DS.OID, CategoryLVitem>(cLVItems, Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, CategoryLVitem>(this._LoadedCategories),
                        Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(this._LoadedCategories));

                    this._AddCategoryLVItems(Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, CategoryLVitem>(cLVItems));
                    this._ReloadAttributeList();
                }
            }
        }

        private CategoryLVitem CreateCategoryLVItem(Data.ICategoryDescriptionHolder category, Boolean isChecked)
        {
            CategoryLVitem cLVItem = new CategoryLVitem(category);
            cLVItem.Checked = isChecked;
            return cLVItem;
        }

        /// <summary>
        /// Moves ticked items from the list view into cLVItems, keyed by category id, and then
        /// empties the list view. Unticked items are dropped.
        /// </summary>
        private void _ClearCategoryList(Dictionary<DS.OID, CategoryLVitem> cLVItems)
        {
            List<CategoryLVitem> checkedItems = null;
            foreach (ListViewItem lvItem in this._CategoryesListView.Items)
            {
                CategoryLVitem lvCat = lvItem as CategoryLVitem;
                if (lvCat != null && lvCat.Checked)
                {
                    if (checkedItems == null)
                    {
                        checkedItems = new List<CategoryLVitem>();
                    }
                    checkedItems.Add(lvCat);
                }
            }
            this._CategoryesListView.Items.Clear();

            if (checkedItems != null)
            {
                foreach (CategoryLVitem item in checkedItems)
                {
                    cLVItems[item.Category.Id] = item;
                }
            }
        }

        /// <summary>
        /// Gives each item its icon, plus text and tooltip from the category display name, then
        /// adds it to the list; Text drives the ascending sort. _CategoryesLoading stays set
        /// throughout, including the early return on an empty array, so adding ticked items does
        /// not rebuild the tree once per item. BeginUpdate comes after that return, so the empty
        /// case never opens an update.
        /// </summary>
        private void _AddCategoryLVItems(CategoryLVitem[] categoryesToAdd)
        {
            try
            {
                this._CategoryesLoading = true;
                if (categoryesToAdd.Length == 0)
                    return;

                this._CategoryesListView.BeginUpdate();

                for (int i = 0; i < categoryesToAdd.Length; i++)
                {
                    if (categoryesToAdd[i] != null && categoryesToAdd[i].Category != null)
                    {
                        IconManager.IconTypes iconType = IconManager.IconTypes.CategoryObject;
                        categoryesToAdd[i].ImageIndex = IconManager.GetIconIndex(ObjectHolder.Session, categoryesToAdd[i].Category, iconType);
                        categoryesToAdd[i].Text = categoryesToAdd[i].ToString();
                        categoryesToAdd[i].ToolTipText = categoryesToAdd[i].ToString();
                        this._CategoryesListView.Items.Add(categoryesToAdd[i]);
                    }
                }
                this._CategoryesListView.Sort();
                this._CategoryesListView.EndUpdate();
            }
            finally
            {
                this._CategoryesLoading = false;
            }
        }

        #region Run AttributeTree Navigator

        /// <summary>
        /// Освобождает загруженные данные и отписывается от событий при закрытии.
        /// </summary>
        public override void Shutdown()
        {
            // Drops loaded state and handlers so that a later activation starts clean. The
            // temporary object and the waste basket are disposed only when ObjectWithView created
            // them. Otherwise _ObjectWithView refers to the parent, which this form does not own,
            // and the reference is simply released.
            this._LoadedCategories.Clear();
            this._LoadedAttributes2.Clear();
            this._LoadedMoblieAttributes.Clear();

            this._UnadviseFromEvents();
            this._Dirty = false;
            this._ClearListViews();
            this._ClearPreviewContainerControl(false);
            this._ViewInformation = null;
            this._Activating = false;
            this._CategoryesLoading = false;

            if (this._WasteBasket != null)
            {
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref this._WasteBasket);
                Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref this._ObjectWithView);
            }
            else _ObjectWithView = null;

            base.Shutdown();
        }

        /// <summary>
        /// Очищает отображение.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ClearButton_Click(object sender, EventArgs e)
        {
            // Removes every column from the visible grid and unticks the whole tree with both
            // guard flags set, so neither the grid handler nor the tree handler reacts to the
            // individual changes. The settings maps of both tabs are emptied.
            try
            {
                this._CategoryesLoading = true;
                this._UpdatingAttributeList = true;
                this.ActivePreviewContainerControl.Columns.Clear();
                this._ClearAttributesCheks();

                this._LoadedAttributes2.Clear();
                this._LoadedMoblieAttributes.Clear();
            }
            finally
            {
                this._CategoryesLoading = false;
                this._UpdatingAttributeList = false;
            }
        }

        /// <summary>
        /// Снимает отметки со всех категорий.
        /// </summary>
        private void _ClearCategoryesCheks()
        {
            // Each untick raises ItemChecked, which rebuilds the tree unless _CategoryesLoading or
            // _Activating is set.
            for (int i = 0; i < this._CategoryesListView.Items.Count; i++)
            {
                this._CategoryesListView.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Очищает отображение.
        /// </summary>
        private void _ClearAttributesCheks()
        {
            // Unticks every root node and its descendants through _ClearAttributesCheksForNodes.
            for (int i = 0; i < this._AttributeTreeViewControl.TreeView.Nodes.Count; i++)
            {
                this._ClearAttributesCheksForNodes(this._AttributeTreeViewControl.TreeView.Nodes[i]);
            }
        }

        private void _ClearAttributesCheksForNodes(TreeNode treeNode)
        {
            // Each untick raises AfterCheck; callers set _UpdatingAttributeList to silence it.
            treeNode.Checked = false;

            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    _ClearAttributesCheksForNodes(treeNode.Nodes[i]);
                }
            }
        }

        /// <summary>
        /// Событие выбора элемента в стрелке.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _FiledToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The button takes the chosen item's text. Items with a Tag, which ActivateRoutine
            // assigns, switch the category set and rebuild the list.
            ToolStripItem item = e.ClickedItem;
            if (item == null) return;
            this._FiledToolStripDropDownButton.Text = item.Text;
            if (item.Tag != null)
            {
                CategoryesViewListContent tag = (CategoryesViewListContent)item.Tag;
                this._CategoryesViewListContent = tag;
                this._ReloadCategoryesLV();
            }
        }

        /// <summary>
        /// Загружает атрибуты из выбранных категорий.
        /// </summary>
        private void _UpdateAttributesList()
        {
            // Rebuilds the attribute tree from three sources merged into one map, where the first
            // value recorded for an attribute wins. The sources are the current tab's settings,
            // nodes ticked in the old tree, and every attribute of each ticked category. Settings
            // that carry a nested name path are kept apart and ticked again by path once the tree
            // is rebuilt. Expanded nodes are captured before the tree is cleared and restored
            // afterwards.
            try
            {
                this._UpdatingAttributeList = true;
                // 1. Получаем установленные атрибуты в дефолтном представлении и установленные атрибиты в категории
                Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> attrItems
                    = new Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings>(AttributeDescriptionHolderEqualityComparer.Instance);
                List<ISubFieldSettings> subItems = new List<ISubFieldSettings>();
                //Получение настроек последоватеьности и добавление аттрибутов в словарь.
                foreach (KeyValuePair<Data.IAttributeDescriptionHolder, IFieldSettings> field in this.Attributes)
                {
                    // A sub-field with a null or empty path is treated like a top-level setting.
                    if ((field.Value as ISubFieldSettings) != null)
                    {
                        ISubFieldSettings subField = field.Value as ISubFieldSettings;
                        if (subField.SequenceFieldNames == null || subField.SequenceFieldNames.Length == 0)
                        {
                            IFieldSettings bootField = null;
                            if (false == attrItems.TryGetValue(field.Key, out bootField))
                            {
                                attrItems[field.Key] = (field.Value);
                            }
                        }
                        else
                        {
                            subItems.Add(subField);
                        }
                        continue;
                    }
                    IFieldSettings tmpSettings = null;
                    if (false == attrItems.TryGetValue(field.Key, out tmpSettings))
                    {
                        attrItems[field.Key] = (field.Value);
                    }
                }
                // 2.
                for (int i = 0; i < this._AttributeTreeViewControl.TreeView.Nodes.Count; i++)
                {
                    this._GetCheckedAttributes(this._AttributeTreeViewControl.TreeView.Nodes[i], attrItems);
                }
                // 3.
                for (int i = 0; i < this._CategoryesListView.Items.Count; i++)
                {
                    CategoryLVitem cLvItem = this._CategoryesListView.Items[i] as CategoryLVitem;
                    if (cLvItem != null && cLvItem.Checked)
                    {
                        for (int x = 0; x < cLvItem.Category.Attributes.Length; x++)
                        {
                            Data.IAttributeDescriptionHolder attributesTag = cLvItem.Category.Attributes[x];
                            IFieldSettings tmpSettings = null;
                            if (false == attrItems.TryGetValue(attributesTag, out tmpSettings))
                                attrItems[attributesTag] = null;
                        }
                    }
                }
                // 4.
                String[] expandedNodes = this._AttributeTreeViewControl.ExpandedNodes;
                this._AttributeTreeViewControl.Clear();
                this._AddAttributes2(attrItems, subItems, expandedNodes);
            }
            finally
            {
                this._UpdatingAttributeList = false;
            }
        }
        /// <summary>
        /// Обходит выборку по дереву.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="attrItems"></param>
        private void _GetCheckedAttributes(TreeNode treeNode, Dictionary<Data.IAttributeDescriptionHolder, IFieldSettings> attrItems)
        {
            if (treeNode.Checked)
            {
                FDV.Tree.AttributeTreeView.TreeNodeData data = treeNode.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;

                if (data != null)
                {
                    IFieldSettings tmpSettings = null;
                    // tmpSettings is null after a failed lookup. Ticked nodes therefore enter the
                    // map without settings, while attributes already recorded keep theirs.
                    if (false == attrItems.TryGetValue(data.Attribute, out tmpSettings))
                    {
                        attrItems[data.Attribute] = tmpSettings;
                    }
                }
            }

            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    _GetCheckedAttributes(treeNode.Nodes[i], attrItems);
                }
            }
        }
        /// <summary>
        /// Rebuilds the visible grid from the ticked tree nodes. Nodes with settings are ordered by
        /// DisplayIndex, while nodes without settings are added straight away from their attribute
        /// and so come first. Only the ordered ones are registered in _AllSettings. Example:
        /// settings with DisplayIndex 3 and 1 plus one plain node give [plain, index 1, index 3].
        /// </summary>
        private void _UpdatePreviewContainerControl()
        {
            this.ActivePreviewContainerControl.Columns.Clear(); // Очищаем перед загрузкой.
            SortedDictionary<Int32, IFieldSettings> sortedColumns2 = new SortedDictionary<Int32, IFieldSettings>();
            for (int i = 0; i < this._AttributeTreeViewControl.TreeView.Nodes.Count; i++)
            {
                this._UpdatePreviewContainerControlForNodes(this._AttributeTreeViewControl.TreeView.Nodes[i], sortedColumns2);
            }
            foreach (KeyValuePair<int, IFieldSettings> item in sortedColumns2)
            {
                FDV.ObjectContainer.IDataGridViewFieldSettings column = this.ActivePreviewContainerControl.Columns.Add(item.Value);
                if (column != null) this._AllSettings[column] = item.Value;
            }
        }
        /// <summary>
        /// Обходит выборку по дереву.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="sortedColumns2"></param>
        private void _UpdatePreviewContainerControlForNodes(TreeNode treeNode, SortedDictionary<Int32, IFieldSettings> sortedColumns2)
        {
            // Depth-first walk. A later node with the same DisplayIndex replaces an earlier one in
            // the sorted map.
            if (treeNode.Checked)
            {
                FDV.Tree.AttributeTreeView.TreeNodeData data = treeNode.Tag as FDV.Tree.AttributeTreeView.TreeNodeData;

                if (data != null)
                {
                    if (data.Settings != null)
                    {
                        sortedColumns2[data.Settings.DisplayIndex] = data.Settings;
                    }
                    else
                    {
                        ActivePreviewContainerControl.Columns.Add(data.Attribute);
                    }
                }
            }

            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    _UpdatePreviewContainerControlForNodes(treeNode.Nodes[i], sortedColumns2);
                }
            }
        }
        #endregion

        /// <summary>
        /// After a successful save, the current default flag becomes the new baseline. The
        /// delete-user-views box is unticked, which raises its own dirty change, and then the dirty
        /// flags are cleared.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            this._Dirty = false;
            this._LoadedDefaultViewValue = this._DefaultViewCheckBox.Checked;

            this._DeleteAllUserViewsCheckBox.Checked = false;
            this._DeleteAllUserViewsDirty = false;
        }
        
        /// <summary>
        /// Passes name edits to the base property handling for DisplayName, except during
        /// activation, and clears any name error that CanSave showed.
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this._Activating)
                return;
            this.ProcessStringValueChanged(this._NameTextBox.Text, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
            if (this._ErrorProvider != null)
                this._ErrorProvider.Clear();
        }

        /// <summary>
        /// A tick or untick made by the user in the category list rebuilds the attribute tree.
        /// </summary>
        private void _CategoryesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this._CategoryesLoading || this._Activating)
                return;
            this._ReloadAttributeList();
        }

        /// <summary>
        /// Dirty here means the checkbox differs from its baseline. Example: loaded false, the user
        /// ticks it, and _Dirty becomes true.
        /// </summary>
        private void _DefaultViewCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this._Activating)
                return;
            this._Dirty = (this._LoadedDefaultViewValue != this._DefaultViewCheckBox.Checked);
            this.RaiseDirtyChanged(e);
        }

        /// <summary>
        /// Discards the edits and reloads the view from the server. It empties the lists, grids and
        /// loaded maps, reloads the settings, rebuilds the categories and tree, restores the
        /// default flag and rebuilds the grid.
        /// </summary>
        private void _DefaultSettingsButton_Click(object sender, EventArgs e)
        {
            this._ClearListViews();
            this._ClearPreviewContainerControl(false);
            this._LoadedCategories.Clear();
            this._LoadedAttributes2.Clear();
            this._LoadedMoblieAttributes.Clear();
            this._LoadSettingsFromServer();
            this._ReloadCategoryesLV();
            this._DefaultViewCheckBox.Checked = this._LoadedDefaultViewValue;
            this._UpdatePreviewContainerControl();
            this.RaiseDirtyChanged(e);
        }

        #region IAdjusterViewsForm Members

        /// <summary>
        /// For a new view this is simply what the caller set. For an existing view it is resolved
        /// once and cached: from the stored ContainerTag when present, otherwise from the
        /// PropertyId and PropertyType of the parent when the parent is an attribute description.
        /// When neither source exists it stays empty.
        /// </summary>
        public DS.TPropertyTag ContainedTag
        {
            get
            {
                if (this.IsNew)
                {
                    return this._ContainedTag;
                }
                else
                {
                    if (PropertyTag.IsEmpty(this._ContainedTag))
                    {
                        if (ObjectHolder[StoredView.Attributes.ContainerTag.Tag].Exists)
                            this._ContainedTag = PropertyTag.FromInt32(ObjectHolder[StoredView.Attributes.ContainerTag.Tag].IntValue);
                        else if (ObjectHolder.Parent != null 
                            && ObjectHolder.Parent.Category.IsOrInheritedFrom(Categories.CategoryAttributeOID)
                            && ObjectHolder.Parent[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId].Exists
                            && ObjectHolder.Parent[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType].Exists)
                        {
                            // Id and type are copied separately from the two short-valued
                            // properties.
                            this._ContainedTag.Id = ObjectHolder.Parent[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId].ShortValue;
                            this._ContainedTag.Type = ObjectHolder.Parent[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType].ShortValue;
                        }
                    }
                    return this._ContainedTag;
                }
            }
            set { this._ContainedTag = value; }
        }

        /// <summary>
        /// Возвращает объект использующий представление.
        /// </summary>
        public Data.IObjectHolder ObjectWithView
        {
            // Resolved on first use. Under an attribute description there is no owning object, so
            // a temporary object of the grandparent's category is created in the waste basket
            // folder, and this form owns it. Otherwise the parent object is used.
            get
            {
                if (this._ObjectWithView == null)
                {
                    if (this.ObjectHolder.Parent.Category.IsOrInheritedFrom(Categories.CategoryAttributeOID))
                    {
                        DS.OID wasteBasketOid = this.Session.GetSpecialMessagingFolder(SpecialMessagingFolder.WasteBasket);
                        this._WasteBasket = this.ObjectHolder.Session.OpenObject(wasteBasketOid);
                        Data.IAttributeDescriptionHolder containerAttributeDescr = this._WasteBasket.Category[MessagesFolder.PR_CONTAINER_CONTENTS];

                        Data.ICategoryDescriptionHolder firstObjectCategory = this.ObjectHolder.Session.CategoriesManager.GetCategories(new[] { this.ObjectHolder.Parent.Parent.Id })[0];
                        this._ObjectWithView = this._WasteBasket.CreateObject(containerAttributeDescr, firstObjectCategory);
                    }
                    else
                        this._ObjectWithView = this.ObjectHolder.Parent;
                }
                return this._ObjectWithView;
            }
            set { this._ObjectWithView = value; }
        }

        #endregion

        private void _ShowHiddenAttributesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles hidden attributes in the tree control and rebuilds the tree. The flag keeps
            // check events raised by the rebuild from editing columns.
            try
            {
                this._UpdatingAttributeList = true;
                this._AttributeTreeViewControl.ShowHiddenAttributes = this._ShowHiddenAttributesCheckBox.Checked;
                this._ReloadAttributeList();
            }
            finally
            {
                this._UpdatingAttributeList = false;
            }
        }

        /// <summary>
        /// Shows the wait cursor while the attribute tree is rebuilt.
        /// </summary>
        private void _ReloadAttributeList()
        {
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                this._UpdateAttributesList();
            }
        }

        #region TreeMenuItemAction

        /// <summary>
        /// Обработчик нажатия правой кнопки мыши на элемент.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click selects the node under the pointer before the menu opens, so the
            // Opening handler sees that node. A click off every node leaves no node selected, and
            // the menu is then cancelled.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            TreeViewHitTestInfo hit = this._AttributeTreeViewControl.TreeView.HitTest(e.Location);
            if (hit == null)
            {
                return;
            }
            this._AttributeTreeViewControl.TreeView.SelectedNode = hit.Node;
            this._ContextMenuStrip.Show(this._AttributeTreeViewControl.TreeView.PointToScreen(e.Location));
        }

        /// <summary>
        /// Обработчик видимости контекстного меню.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu opens only for a ticked node. The grid column whose attribute display name
            // equals the node text is stored in the static Field, with the last match winning.
            if (this._AttributeTreeViewControl.TreeView.SelectedNode != null && this._AttributeTreeViewControl.TreeView.SelectedNode.Checked)
            {
                for (int i = 0; i < this.ActivePreviewContainerControl.Columns.Count; i++)
                {
                    var col = this.ActivePreviewContainerControl.Columns[i];

                    if (String.Equals(col.Attribute.DisplayName, this._AttributeTreeViewControl.TreeView.SelectedNode.Text))
                    {
                        Field = col;
                    }
                }
            }
            else
                e.Cancel = true;
        }

        public override void Reload()
        {
            // The visible grid reloads before the base reload.
            this.ActivePreviewContainerControl.Reload();
            base.Reload();
        }

        /// <summary>
        /// Обработчик нажатия на пункт настройки поля.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Edits the stored column in a modal dialog. On OK, the column's state is copied into
            // its registered settings and the form reloads.
            using (ConfigurationFieldForm form = new ConfigurationFieldForm(Field))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    this._UpdateFieldSettings(Field as FDV.ObjectContainer.IDataGridViewFieldSettings);
                    this.Reload();
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Removes the handlers added in the constructor and by _AdviseOnEvents, then disposes
            // the designer components.
            if (disposing)
            {
                this._UnadviseFromEvents();
                this._ToolStripMenuItem.Click -= new EventHandler(toolStripMenuItem1_Click);
                this._ContextMenuStrip.Opening -= new System.ComponentModel.CancelEventHandler(contextMenuStrip1_Opening);

                this._ClearButton.Click -= new EventHandler(_ClearButton_Click);
                this._DefaultSettingsButton.Click -= new EventHandler(_DefaultSettingsButton_Click);
                this._DefaultViewCheckBox.CheckedChanged -= new EventHandler(_DefaultViewCheckBox_CheckedChanged);
                this._AttributesComboBox.SelectedIndexChanged -= new EventHandler(_AttributesComboBox_SelectedIndexChanged);
                this._NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
                this._FiledToolStripDropDownButton.DropDownItemClicked -= new ToolStripItemClickedEventHandler(_FiledToolStripDropDownButton_DropDownItemClicked);
                this._CategoryesListView.ItemChecked -= new ItemCheckedEventHandler(_CategoryesListView_ItemChecked);
                this._ShowHiddenAttributesCheckBox.CheckedChanged -= new EventHandler(_ShowHiddenAttributesCheckBox_CheckedChanged);
                this._ColumnAutosizeModeCheckBox.CheckedChanged -= new EventHandler(this._ColumnAutosizeModeCheckBox_CheckedChanged);
                this._AttributeTreeViewControl.TreeView.AfterCheck -= new TreeViewEventHandler(TreeView_AfterCheck);
                this._AttributeTreeViewControl.TreeView.MouseDown -= new MouseEventHandler(TreeView_MouseDown);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Restrictions

        private void _ShowRestrictionButton_Click(object sender, EventArgs e)
        {
            // A new view is first marked dirty so that the site saves it, and the dialog is not
            // opened if that save fails. The restriction editor works on ObjectWithView and the
            // container tag and starts from the current expression. On OK, a version-1 expression
            // replaces the old one, the label is refreshed and the form is marked dirty. Cancel
            // changes nothing.
            if (IsNew)
            {
                this._Dirty = true;
                this.RaiseDirtyChanged(e);
            }
            if (this.ObjectSite != null && this.ObjectSite.SaveObject() == ActionStatus.Failed)
                return;

            using (CustomizeObjectContainerRestrictionForm form = new CustomizeObjectContainerRestrictionForm(this.ObjectWithView, this.ContainedTag))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (_ViewInformation != null && this._ViewInformation.Expression != null)
                {
                    form.Expression = this._ViewInformation.Expression.RootExpression;
                    form.SearchInSubObjects = _ViewInformation.Expression.SearchInSubObjects;
                }
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                if (this._ViewInformation == null)
                    this._ViewInformation = new ViewInformation();
                this._ViewInformation.Expression = new ExpressionMetadata { RootExpression = form.Expression, Version = 1, SearchInSubObjects = form.SearchInSubObjects };
                this._UpdateFilterLableText();
                this._Dirty = true;
                this.RaiseDirtyChanged(e);
            }
        }

        #endregion

        #region Ширина заполнения
        /// <summary>
        /// Обработчик события изменения видимости ширины заполнения.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _ColumnAutosizeModeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored during activation, when _LoadSettingsFromServer sets the box, and when there
            // is no view data to record the mode in.
            if (this._ViewInformation == null || this._Activating ) return;
            this._ViewInformation.ColumnSizeMode = this._ColumnAutosizeModeCheckBox.Checked
                ? ColumnSizeMode.Fill
                : ColumnSizeMode.None;
            this._ReloadAutoSizeFill();
            this._Dirty = true;
            this.RaiseDirtyChanged(e);
        }

        /// <summary>
        /// Устанавливает признаки в колонках.
        /// </summary>
        void _ReloadAutoSizeFill()
        {
            // Only resizable columns are changed. In fill mode each fill weight is set to the
            // column's current width so the relative widths are kept. Example: widths 100 and 200
            // give weights 100 and 200, so the second column keeps twice the share of the first.
            // Turning fill mode off returns the columns to NotSet.
            for (int i = this.ActivePreviewContainerControl.Columns.Count - 1; i >= 0; i--)
            {
                var col = this.ActivePreviewContainerControl.Columns[i];
                if (col.DataGridViewColumn.Resizable == DataGridViewTriState.True)
                {
                    if (this._ColumnAutosizeModeCheckBox.Checked)
                    {
                        col.DataGridViewColumn.MinimumWidth = 30;
                        col.DataGridViewColumn.FillWeight = col.DataGridViewColumn.Width;
                        col.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    }
                    else
                    {
                        col.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                    }
                }
            }
        }
        #endregion

        #region IObjectView.Презентация

        protected override void UpdateActionsButtons()
        {
            // Both restriction controls start visible, and the label is hidden for attributive
            // view categories. Both are shown again when the container attribute has links and the
            // object using the view is not a document type field; reading ObjectWithView here can
            // create its temporary object. Design-mode actions of the in-place container are
            // turned off.
            this._ShowRestrictionButton.Visible = true; this._FilterLable.Visible = true;
            this._ShowRestrictionButton.Enabled = true;
            if (this.ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(this.ObjectHolder.CategoryId, AttributiveUserView.Category.OID) ||
                this.ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(this.ObjectHolder.CategoryId, AttributiveView.Category.OID))
            {
                this._FilterLable.Visible = false;
            }
            if (this.ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new[] { this._ViewContainerAttibute })[0].LinksExists)
            {
                if (!DS.OIDExtensions.IsEquals(this.ObjectWithView.CategoryId, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Category.OID))
                {
                    this._ShowRestrictionButton.Visible = true;
                    this._FilterLable.Visible = true;
                }
            }

            if (this.InplaceFormCollectionContainer != null)
                this.InplaceFormCollectionContainer.ActionDesignModeVisibility = false;
            base.UpdateActionsButtons();
        }

        #endregion

        /// <summary>
        /// When the mobile map is empty at a switch, it is seeded with the desktop settings objects
        /// and the visible grid is cleared. Lists are rebuilt for the newly active tab through
        /// Attributes. The grid is rebuilt when it was seeded or when its column count differs from
        /// the mobile map. _ChangeTab keeps grid events from marking the form dirty meanwhile.
        /// </summary>
        private void _TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this._ChangeTab = true;
                Boolean createPrewTab = false;
                if (this._LoadedMoblieAttributes.Count == 0)
                {
                    this._FillLoadedCaegoriesAndAttubutes2(this._LoadedAttributes2.GetValueArray<Data.IAttributeDescriptionHolder, IFieldSettings>(), this._LoadedMoblieAttributes);
                    createPrewTab = true;
                }

                this._ClearListViews();

                if (createPrewTab)
                {
                    this._ClearPreviewContainerControl(true);
                }
                this._ReloadCategoryesLV();
                this._DefaultViewCheckBox.Checked = this._LoadedDefaultViewValue;
                if (createPrewTab || this.ActivePreviewContainerControl.Columns.Count != this._LoadedMoblieAttributes.Count)
                    this._UpdatePreviewContainerControl();
                this._ApplyPreviewContainerControlSort();
                this._ReloadAutoSizeFill();
            }
            finally
            {
                this._ChangeTab = false;
            }
        }


        /// <summary>
        /// Backing value for the property below; SaveRoutine checks it together with the checkbox.
        /// </summary>
        private bool _DeleteAllUserViewsCheckBoxVisible;

        /// <summary>
        /// Возвращает и задает признак того, что можно удалять любительские представления в папках.
        /// </summary>
        public Boolean DeleteAllUserViewsCheckBoxVisible
        {
            get
            {
                return _DeleteAllUserViewsCheckBoxVisible;
            }

            set
            {
                // Sets the field and the checkbox's visibility to the same value in one chained
                // assignment.
                _DeleteAllUserViewsCheckBoxVisible = this._DeleteAllUserViewsCheckBox.Visible = value;
            }
        }

        /// <summary>
        /// The delete option counts as a change only while the box is ticked.
        /// </summary>
        private void _DeleteAllUserViewsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._DeleteAllUserViewsDirty = false;
            if (this._DeleteAllUserViewsCheckBox.Checked)
            {
                this._DeleteAllUserViewsDirty = true;
            }

            this.RaiseDirtyChanged(e);
        }

        #region Component Designer generated code

        /// <summary>
        /// Controls built by InitializeComponent; their layout, text and tooltips come from the
        /// form's resources.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _AttributesComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button _DefaultSettingsButton;
        private System.Windows.Forms.Button _ClearButton;
        private System.Windows.Forms.ListView _CategoryesListView;
        private System.Windows.Forms.PictureBox pictureBox1;
        private FDV.ObjectContainer.ObjectContainerControl _PreviewContainerControl;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox _DefaultViewCheckBox;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox _ShowHiddenAttributesCheckBox;
        private System.Windows.Forms.ToolStrip _FieldToolStrip;
        private FDV.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem _CurrentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DocumntsDictionarysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DisctonarysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _AllCategoriesToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ToolStripMenuItem;
        private System.Windows.Forms.Button _ShowRestrictionButton;
        private System.Windows.Forms.Label _FilterLable;
        private System.Windows.Forms.CheckBox _ColumnAutosizeModeCheckBox;
        private System.Windows.Forms.TableLayoutPanel _CategorAndAttributeTableLayoutPanel;
        private System.Windows.Forms.Panel _FieldPanel;
        private System.Windows.Forms.Panel _AttributePanel;
        private System.Windows.Forms.Panel _CategoryesListViewPanel;
        private System.Windows.Forms.Panel _AttributesListViewPanel;
        private System.Windows.Forms.Panel _ColumnAutosizeModeCheckBoxPanel;
        private System.Windows.Forms.Panel _ShowHiddenAttributesCheckBoxPanel;
        private FDV.Tree.AttributeTreeView.AttributeTreeViewControl _AttributeTreeViewControl;
        private System.Windows.Forms.TabControl _TabControl;
        private System.Windows.Forms.TabPage _DesktopTabPage;
        private System.Windows.Forms.TabPage _MobileTabPage;
        private FDV.ObjectContainer.ObjectContainerControl _MobilePreviewContainerControl;
        private System.Windows.Forms.CheckBox _DeleteAllUserViewsCheckBox;

        /// <summary>
        /// Designer layout code. Besides creating and placing the controls, it wires the tab
        /// control and restriction button handlers. It also makes the attribute combo a sorted
        /// drop-down list and turns on checkboxes in the category list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeViewForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._DeleteAllUserViewsCheckBox = new System.Windows.Forms.CheckBox();
            this._CategorAndAttributeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FieldPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._FieldToolStrip = new System.Windows.Forms.ToolStrip();
            this._FiledToolStripDropDownButton = new FDV.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton();
            this._CurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DocumntsDictionarysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DisctonarysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AllCategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AttributePanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this._CategoryesListViewPanel = new System.Windows.Forms.Panel();
            this._CategoryesListView = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._AttributesListViewPanel = new System.Windows.Forms.Panel();
            this._AttributeTreeViewControl = new FDV.Tree.AttributeTreeView.AttributeTreeViewControl();
            this._ColumnAutosizeModeCheckBoxPanel = new System.Windows.Forms.Panel();
            this._ColumnAutosizeModeCheckBox = new System.Windows.Forms.CheckBox();
            this._ShowHiddenAttributesCheckBoxPanel = new System.Windows.Forms.Panel();
            this._ShowHiddenAttributesCheckBox = new System.Windows.Forms.CheckBox();
            this._FilterLable = new System.Windows.Forms.Label();
            this._ShowRestrictionButton = new System.Windows.Forms.Button();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this._AttributesComboBox = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._TabControl = new System.Windows.Forms.TabControl();
            this._DesktopTabPage = new System.Windows.Forms.TabPage();
            this._PreviewContainerControl = new FDV.ObjectContainer.ObjectContainerControl();
            this._MobileTabPage = new System.Windows.Forms.TabPage();
            this._MobilePreviewContainerControl = new FDV.ObjectContainer.ObjectContainerControl();
            this._DefaultSettingsButton = new System.Windows.Forms.Button();
            this._ClearButton = new System.Windows.Forms.Button();
            this._DefaultViewCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this._CategorAndAttributeTableLayoutPanel.SuspendLayout();
            this._FieldPanel.SuspendLayout();
            this._FieldToolStrip.SuspendLayout();
            this._AttributePanel.SuspendLayout();
            this._CategoryesListViewPanel.SuspendLayout();
            this._AttributesListViewPanel.SuspendLayout();
            this._ColumnAutosizeModeCheckBoxPanel.SuspendLayout();
            this._ShowHiddenAttributesCheckBoxPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this._TabControl.SuspendLayout();
            this._DesktopTabPage.SuspendLayout();
            this._MobileTabPage.SuspendLayout();
            this._ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._DeleteAllUserViewsCheckBox);
            this.splitContainer1.Panel1.Controls.Add(this._CategorAndAttributeTableLayoutPanel);
            this.splitContainer1.Panel1.Controls.Add(this._FilterLable);
            this.splitContainer1.Panel1.Controls.Add(this._ShowRestrictionButton);
            this.splitContainer1.Panel1.Controls.Add(this._NameTextBox);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this._AttributesComboBox);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.toolTip1.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.toolTip1.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            // 
            // _DeleteAllUserViewsCheckBox
            // 
            resources.ApplyResources(this._DeleteAllUserViewsCheckBox, "_DeleteAllUserViewsCheckBox");
            this._DeleteAllUserViewsCheckBox.Name = "_DeleteAllUserViewsCheckBox";
            this.toolTip1.SetToolTip(this._DeleteAllUserViewsCheckBox, resources.GetString("_DeleteAllUserViewsCheckBox.ToolTip"));
            this._DeleteAllUserViewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _CategorAndAttributeTableLayoutPanel
            // 
            resources.ApplyResources(this._CategorAndAttributeTableLayoutPanel, "_CategorAndAttributeTableLayoutPanel");
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._FieldPanel, 0, 0);
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._AttributePanel, 1, 0);
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._CategoryesListViewPanel, 0, 1);
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._AttributesListViewPanel, 1, 1);
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._ColumnAutosizeModeCheckBoxPanel, 0, 2);
            this._CategorAndAttributeTableLayoutPanel.Controls.Add(this._ShowHiddenAttributesCheckBoxPanel, 1, 2);
            this._CategorAndAttributeTableLayoutPanel.Name = "_CategorAndAttributeTableLayoutPanel";
            this.toolTip1.SetToolTip(this._CategorAndAttributeTableLayoutPanel, resources.GetString("_CategorAndAttributeTableLayoutPanel.ToolTip"));
            // 
            // _FieldPanel
            // 
            resources.ApplyResources(this._FieldPanel, "_FieldPanel");
            this._FieldPanel.Controls.Add(this.label1);
            this._FieldPanel.Controls.Add(this._FieldToolStrip);
            this._FieldPanel.Name = "_FieldPanel";
            this.toolTip1.SetToolTip(this._FieldPanel, resources.GetString("_FieldPanel.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // _FieldToolStrip
            // 
            resources.ApplyResources(this._FieldToolStrip, "_FieldToolStrip");
            this._FieldToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._FieldToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FiledToolStripDropDownButton});
            this._FieldToolStrip.Name = "_FieldToolStrip";
            this._FieldToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolTip1.SetToolTip(this._FieldToolStrip, resources.GetString("_FieldToolStrip.ToolTip"));
            // 
            // _FiledToolStripDropDownButton
            // 
            resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            this._FiledToolStripDropDownButton.AutoToolTip = false;
            this._FiledToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._FiledToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CurrentToolStripMenuItem,
            this._DocumntsDictionarysToolStripMenuItem,
            this._DocumentsToolStripMenuItem,
            this._DisctonarysToolStripMenuItem,
            this._AllCategoriesToolStripMenuItem});
            this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            // 
            // _CurrentToolStripMenuItem
            // 
            resources.ApplyResources(this._CurrentToolStripMenuItem, "_CurrentToolStripMenuItem");
            this._CurrentToolStripMenuItem.Name = "_CurrentToolStripMenuItem";
            // 
            // _DocumntsDictionarysToolStripMenuItem
            // 
            resources.ApplyResources(this._DocumntsDictionarysToolStripMenuItem, "_DocumntsDictionarysToolStripMenuItem");
            this._DocumntsDictionarysToolStripMenuItem.Name = "_DocumntsDictionarysToolStripMenuItem";
            // 
            // _DocumentsToolStripMenuItem
            // 
            resources.ApplyResources(this._DocumentsToolStripMenuItem, "_DocumentsToolStripMenuItem");
            this._DocumentsToolStripMenuItem.Name = "_DocumentsToolStripMenuItem";
            // 
            // _DisctonarysToolStripMenuItem
            // 
            resources.ApplyResources(this._DisctonarysToolStripMenuItem, "_DisctonarysToolStripMenuItem");
            this._DisctonarysToolStripMenuItem.Name = "_DisctonarysToolStripMenuItem";
            // 
            // _AllCategoriesToolStripMenuItem
            // 
            resources.ApplyResources(this._AllCategoriesToolStripMenuItem, "_AllCategoriesToolStripMenuItem");
            this._AllCategoriesToolStripMenuItem.Name = "_AllCategoriesToolStripMenuItem";
            // 
            // _AttributePanel
            // 
            resources.ApplyResources(this._AttributePanel, "_AttributePanel");
            this._AttributePanel.Controls.Add(this.label3);
            this._AttributePanel.Name = "_AttributePanel";
            this.toolTip1.SetToolTip(this._AttributePanel, resources.GetString("_AttributePanel.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // _CategoryesListViewPanel
            // 
            resources.ApplyResources(this._CategoryesListViewPanel, "_CategoryesListViewPanel");
            this._CategoryesListViewPanel.Controls.Add(this._CategoryesListView);
            this._CategoryesListViewPanel.Name = "_CategoryesListViewPanel";
            this.toolTip1.SetToolTip(this._CategoryesListViewPanel, resources.GetString("_CategoryesListViewPanel.ToolTip"));
            // 
            // _CategoryesListView
            // 
            resources.ApplyResources(this._CategoryesListView, "_CategoryesListView");
            this._CategoryesListView.CheckBoxes = true;
            this._CategoryesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this._CategoryesListView.FullRowSelect = true;
            this._CategoryesListView.MultiSelect = false;
            this._CategoryesListView.Name = "_CategoryesListView";
            this._CategoryesListView.ShowItemToolTips = true;
            this.toolTip1.SetToolTip(this._CategoryesListView, resources.GetString("_CategoryesListView.ToolTip"));
            this._CategoryesListView.UseCompatibleStateImageBehavior = false;
            this._CategoryesListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // _AttributesListViewPanel
            // 
            resources.ApplyResources(this._AttributesListViewPanel, "_AttributesListViewPanel");
            this._AttributesListViewPanel.Controls.Add(this._AttributeTreeViewControl);
            this._AttributesListViewPanel.Name = "_AttributesListViewPanel";
            this.toolTip1.SetToolTip(this._AttributesListViewPanel, resources.GetString("_AttributesListViewPanel.ToolTip"));
            // 
            // _AttributeTreeViewControl
            // 
            resources.ApplyResources(this._AttributeTreeViewControl, "_AttributeTreeViewControl");
            this._AttributeTreeViewControl.CheckedNodes = new string[0];
            this._AttributeTreeViewControl.ExpandedNodes = new string[0];
            this._AttributeTreeViewControl.LoadAttributesFromInheritedCategories = false;
            this._AttributeTreeViewControl.Name = "_AttributeTreeViewControl";
            this._AttributeTreeViewControl.SelectionPath = null;
            this._AttributeTreeViewControl.Session = null;
            this._AttributeTreeViewControl.ShowHiddenAttributes = false;
            this.toolTip1.SetToolTip(this._AttributeTreeViewControl, resources.GetString("_AttributeTreeViewControl.ToolTip"));
            // 
            // _ColumnAutosizeModeCheckBoxPanel
            // 
            resources.ApplyResources(this._ColumnAutosizeModeCheckBoxPanel, "_ColumnAutosizeModeCheckBoxPanel");
            this._ColumnAutosizeModeCheckBoxPanel.Controls.Add(this._ColumnAutosizeModeCheckBox);
            this._ColumnAutosizeModeCheckBoxPanel.Name = "_ColumnAutosizeModeCheckBoxPanel";
            this.toolTip1.SetToolTip(this._ColumnAutosizeModeCheckBoxPanel, resources.GetString("_ColumnAutosizeModeCheckBoxPanel.ToolTip"));
            // 
            // _ColumnAutosizeModeCheckBox
            // 
            resources.ApplyResources(this._ColumnAutosizeModeCheckBox, "_ColumnAutosizeModeCheckBox");
            this._ColumnAutosizeModeCheckBox.Name = "_ColumnAutosizeModeCheckBox";
            this.toolTip1.SetToolTip(this._ColumnAutosizeModeCheckBox, resources.GetString("_ColumnAutosizeModeCheckBox.ToolTip"));
            this._ColumnAutosizeModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _ShowHiddenAttributesCheckBoxPanel
            // 
            resources.ApplyResources(this._ShowHiddenAttributesCheckBoxPanel, "_ShowHiddenAttributesCheckBoxPanel");
            this._ShowHiddenAttributesCheckBoxPanel.Controls.Add(this._ShowHiddenAttributesCheckBox);
            this._ShowHiddenAttributesCheckBoxPanel.Name = "_ShowHiddenAttributesCheckBoxPanel";
            this.toolTip1.SetToolTip(this._ShowHiddenAttributesCheckBoxPanel, resources.GetString("_ShowHiddenAttributesCheckBoxPanel.ToolTip"));
            // 
            // _ShowHiddenAttributesCheckBox
            // 
            resources.ApplyResources(this._ShowHiddenAttributesCheckBox, "_ShowHiddenAttributesCheckBox");
            this._ShowHiddenAttributesCheckBox.Name = "_ShowHiddenAttributesCheckBox";
            this.toolTip1.SetToolTip(this._ShowHiddenAttributesCheckBox, resources.GetString("_ShowHiddenAttributesCheckBox.ToolTip"));
            this._ShowHiddenAttributesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _FilterLable
            // 
            resources.ApplyResources(this._FilterLable, "_FilterLable");
            this._FilterLable.AutoEllipsis = true;
            this._FilterLable.Name = "_FilterLable";
            this.toolTip1.SetToolTip(this._FilterLable, resources.GetString("_FilterLable.ToolTip"));
            // 
            // _ShowRestrictionButton
            // 
            resources.ApplyResources(this._ShowRestrictionButton, "_ShowRestrictionButton");
            this._ShowRestrictionButton.Name = "_ShowRestrictionButton";
            this.toolTip1.SetToolTip(this._ShowRestrictionButton, resources.GetString("_ShowRestrictionButton.ToolTip"));
            this._ShowRestrictionButton.UseVisualStyleBackColor = true;
            this._ShowRestrictionButton.Click += new System.EventHandler(this._ShowRestrictionButton_Click);
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            this.toolTip1.SetToolTip(this._NameTextBox, resources.GetString("_NameTextBox.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // _AttributesComboBox
            // 
            resources.ApplyResources(this._AttributesComboBox, "_AttributesComboBox");
            this._AttributesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._AttributesComboBox.FormattingEnabled = true;
            this._AttributesComboBox.Name = "_AttributesComboBox";
            this._AttributesComboBox.Sorted = true;
            this.toolTip1.SetToolTip(this._AttributesComboBox, resources.GetString("_AttributesComboBox.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.FieldSettings;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._TabControl);
            this.groupBox1.Controls.Add(this._DefaultSettingsButton);
            this.groupBox1.Controls.Add(this._ClearButton);
            this.groupBox1.Controls.Add(this._DefaultViewCheckBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // _TabControl
            // 
            resources.ApplyResources(this._TabControl, "_TabControl");
            this._TabControl.Controls.Add(this._DesktopTabPage);
            this._TabControl.Controls.Add(this._MobileTabPage);
            this._TabControl.Name = "_TabControl";
            this._TabControl.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this._TabControl, resources.GetString("_TabControl.ToolTip"));
            this._TabControl.SelectedIndexChanged += new System.EventHandler(this._TabControl_SelectedIndexChanged);
            // 
            // _DesktopTabPage
            // 
            resources.ApplyResources(this._DesktopTabPage, "_DesktopTabPage");
            this._DesktopTabPage.Controls.Add(this._PreviewContainerControl);
            this._DesktopTabPage.Name = "_DesktopTabPage";
            this.toolTip1.SetToolTip(this._DesktopTabPage, resources.GetString("_DesktopTabPage.ToolTip"));
            this._DesktopTabPage.UseVisualStyleBackColor = true;
            // 
            // _PreviewContainerControl
            // 
            resources.ApplyResources(this._PreviewContainerControl, "_PreviewContainerControl");
            this._PreviewContainerControl.IsHorizontalSplitterMoved = false;
            this._PreviewContainerControl.IsVerticalSplitterMoved = false;
            this._PreviewContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_PreviewContainerControl.LinkedDocumentParentOID")));
            this._PreviewContainerControl.Name = "_PreviewContainerControl";
            this._PreviewContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._PreviewContainerControl.SaveSettings = false;
            this._PreviewContainerControl.ShowLinkedDocument = false;
            this.toolTip1.SetToolTip(this._PreviewContainerControl, resources.GetString("_PreviewContainerControl.ToolTip"));
            this._PreviewContainerControl.ViewSite = null;
            // 
            // _MobileTabPage
            // 
            resources.ApplyResources(this._MobileTabPage, "_MobileTabPage");
            this._MobileTabPage.Controls.Add(this._MobilePreviewContainerControl);
            this._MobileTabPage.Name = "_MobileTabPage";
            this.toolTip1.SetToolTip(this._MobileTabPage, resources.GetString("_MobileTabPage.ToolTip"));
            this._MobileTabPage.UseVisualStyleBackColor = true;
            // 
            // _MobilePreviewContainerControl
            // 
            resources.ApplyResources(this._MobilePreviewContainerControl, "_MobilePreviewContainerControl");
            this._MobilePreviewContainerControl.IsHorizontalSplitterMoved = false;
            this._MobilePreviewContainerControl.IsVerticalSplitterMoved = false;
            this._MobilePreviewContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_MobilePreviewContainerControl.LinkedDocumentParentOID")));
            this._MobilePreviewContainerControl.Name = "_MobilePreviewContainerControl";
            this._MobilePreviewContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._MobilePreviewContainerControl.SaveSettings = false;
            this._MobilePreviewContainerControl.ShowLinkedDocument = false;
            this.toolTip1.SetToolTip(this._MobilePreviewContainerControl, resources.GetString("_MobilePreviewContainerControl.ToolTip"));
            this._MobilePreviewContainerControl.ViewSite = null;
            // 
            // _DefaultSettingsButton
            // 
            resources.ApplyResources(this._DefaultSettingsButton, "_DefaultSettingsButton");
            this._DefaultSettingsButton.Name = "_DefaultSettingsButton";
            this.toolTip1.SetToolTip(this._DefaultSettingsButton, resources.GetString("_DefaultSettingsButton.ToolTip"));
            this._DefaultSettingsButton.UseVisualStyleBackColor = true;
            // 
            // _ClearButton
            // 
            resources.ApplyResources(this._ClearButton, "_ClearButton");
            this._ClearButton.Name = "_ClearButton";
            this.toolTip1.SetToolTip(this._ClearButton, resources.GetString("_ClearButton.ToolTip"));
            this._ClearButton.UseVisualStyleBackColor = true;
            // 
            // _DefaultViewCheckBox
            // 
            resources.ApplyResources(this._DefaultViewCheckBox, "_DefaultViewCheckBox");
            this._DefaultViewCheckBox.AutoEllipsis = true;
            this._DefaultViewCheckBox.Name = "_DefaultViewCheckBox";
            this.toolTip1.SetToolTip(this._DefaultViewCheckBox, resources.GetString("_DefaultViewCheckBox.ToolTip"));
            this._DefaultViewCheckBox.UseVisualStyleBackColor = true;
            // 
            // _ContextMenuStrip
            // 
            resources.ApplyResources(this._ContextMenuStrip, "_ContextMenuStrip");
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ToolStripMenuItem});
            this._ContextMenuStrip.Name = "contextMenuStrip1";
            this.toolTip1.SetToolTip(this._ContextMenuStrip, resources.GetString("_ContextMenuStrip.ToolTip"));
            // 
            // _ToolStripMenuItem
            // 
            resources.ApplyResources(this._ToolStripMenuItem, "_ToolStripMenuItem");
            this._ToolStripMenuItem.Name = "_ToolStripMenuItem";
            // 
            // CustomizeViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CustomizeViewForm";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this._CategorAndAttributeTableLayoutPanel.ResumeLayout(false);
            this._FieldPanel.ResumeLayout(false);
            this._FieldPanel.PerformLayout();
            this._FieldToolStrip.ResumeLayout(false);
            this._FieldToolStrip.PerformLayout();
            this._AttributePanel.ResumeLayout(false);
            this._AttributePanel.PerformLayout();
            this._CategoryesListViewPanel.ResumeLayout(false);
            this._AttributesListViewPanel.ResumeLayout(false);
            this._ColumnAutosizeModeCheckBoxPanel.ResumeLayout(false);
            this._ColumnAutosizeModeCheckBoxPanel.PerformLayout();
            this._ShowHiddenAttributesCheckBoxPanel.ResumeLayout(false);
            this._ShowHiddenAttributesCheckBoxPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._TabControl.ResumeLayout(false);
            this._DesktopTabPage.ResumeLayout(false);
            this._MobileTabPage.ResumeLayout(false);
            this._ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region AttributeComboItem
        /// <summary>
        /// Combo entry that wraps an attribute. The combo displays its ToString, which is the
        /// display name, or an empty string without an attribute.
        /// </summary>
        private class AttributeComboItem
        {
            public AttributeComboItem(Data.IAttributeDescriptionHolder attribute)
            {
                this.Attribute = attribute;
            }

            public Data.IAttributeDescriptionHolder Attribute { get; protected set; }

            public override string ToString()
            {
                if (this.Attribute != null)
                    return this.Attribute.DisplayName;
                else
                    return String.Empty;
            }
        }
        #endregion

        #region CategoryLVitem (+ 11.10.2011)
        /// <summary>
        /// List item that carries its category. _AddCategoryLVItems copies ToString into Text,
        /// which is what the list sorts by.
        /// </summary>
        private class CategoryLVitem : ListViewItem
        {
            public CategoryLVitem(Data.ICategoryDescriptionHolder category)
            {
                this.Category = category;
            }

            public Data.ICategoryDescriptionHolder Category { get; protected set; }

            public override string ToString()
            {
                if (this.Category != null)
                    return this.Category.DisplayName;
                else
                    return String.Empty;
            }
        }
        #endregion

        #region AttributeLVItem
        /// <summary>
        /// List item that carries an attribute and, depending on the constructor, its settings or
        /// its parent category. ToString gives the attribute's display name.
        /// </summary>
        private class AttributeLVItem : ListViewItem
        {
            public AttributeLVItem(Data.IAttributeDescriptionHolder attribute)
            {
                this.Attribute = attribute;
                this.ParentCategory = null;
            }

            public AttributeLVItem(IFieldSettings fieldSettings)
            {
                this.Attribute = fieldSettings.Attribute;
                this.FieldSettings = fieldSettings;
                this.ParentCategory = null;
            }

            public AttributeLVItem(Data.IAttributeDescriptionHolder attribute, Data.ICategoryDescriptionHolder parentCategory)
            {
                this.Attribute = attribute;
                this.ParentCategory = parentCategory;
            }

            public Data.IAttributeDescriptionHolder Attribute { get; protected set; }

            public IFieldSettings FieldSettings { get; protected set; }

            ListViewItem ListViewItem
            {
                get { return this; }
            }

            public Data.ICategoryDescriptionHolder ParentCategory { get; set; }

            public override string ToString()
            {
                if (this.Attribute != null)
                    return this.Attribute.DisplayName;
                else
                    return String.Empty;
            }
        }
        #endregion
    }
}
