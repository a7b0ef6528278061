using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedView
{
    /// <summary>
    /// Representes easy-to-use module for grouped view.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class GroupedViewForm : BasePropertiesControl, IGroupedViewForm
    {
        #region Fields

        /// <summary>
        /// Unique name
        /// </summary>
        public static readonly string UniqueName = typeof(GroupedViewForm).FullName;
        private Image _SelectedImage;
        private AdvancedSearchPanelControl _ConditionalsPanelControl;
        private bool _Activating;

        private bool _NeedToClearTags;
        private bool _ObjectReferenceValueEditorControlValueChanging;
        private OID _SelectedObjectContainedCategoryOID;

        private bool _DirtyName;
        private bool _DirtyIcon;
        private bool _DirtyConditionals;
        private bool _DirtyAttributes;
        private bool _DirtySourceOIDs;
        private bool _DirtySourceWithProcessChildrenOIDs;
        private bool _DirtyContainerTag;

        private bool _UseUnreadedState;
        #endregion
        #region Designer
        private System.ComponentModel.IContainer components = null;
        private Button _ImageButton;
        private TextBox _NameTextBox;
        private Panel _ConditionPanel;
        private ErrorProvider _ErrorProvider;
        private AttributesListGridView _GroupAttributesListGridView;
        private ToolStrip toolStrip1;
        private ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
        private ContextMenuStrip _FieldContextMenuStrip;
        private ToolStripMenuItem _SelectFromListFieldToolStripMenuItem;
        private ToolStripSeparator _FieldToolStripSeparator;
        private Button _DownButton;
        private Button _UpButton;
        private CheckBox _UseUnreadedCheckBox;
        private ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl;
        private Panel panel1;
        private Panel panel2;

        #endregion

        #region  Properties

        #region Implementation of IGroupedViewForm

        /// <summary>
        /// Source objects OIDs
        /// </summary>
        public OID[] SourceOIDs
        {
            get
            {
                IObjectPropertyHolder holder = ObjectHolder[PropertyTags.FilterSourcesToNotProcessChildren];
                return holder.Exists ? holder.OIDs : new OID[0];
            }
            set
            {
                // Null removes the stored property; the getter then reports an empty array rather
                // than null.
                if (value == null)
                {
                    ObjectHolder[PropertyTags.FilterSourcesToNotProcessChildren].DeleteValue();
                }
                else
                {
                    ObjectHolder[PropertyTags.FilterSourcesToNotProcessChildren].OIDs = value;
                }

                if (_ConditionalsPanelControl != null)
                {
                    SortedDictionary<string, IAttributeDescriptionHolder> attributes;
                    Dictionary<TPropertyTag, IAttributeDescriptionHolder> attributesByTag;
                    _GetAttributeListItems(out attributes, out attributesByTag, true);
                    _ConditionalsPanelControl.SearchBuilder.Attributes = attributes.Values.ToArray();
                    _ConditionalsPanelControl.SearchBuilder.ReloadAttributes();
                }

                // Marked dirty on every assignment, even with the same value; the attribute reload
                // above rebuilds the builder's list for the new sources.
                _DirtySourceOIDs = true;
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Source objects OIDs to process with children
        /// </summary>
        public OID[] SourceWithProcessChildrenOIDs
        {
            get
            {
                IObjectPropertyHolder holder = ObjectHolder[PropertyTags.FilterSourcesToProcessChildren];
                return holder.Exists ? holder.OIDs : new OID[0];
            }
            set
            {

                if (value == null)
                {
                    ObjectHolder[PropertyTags.FilterSourcesToProcessChildren].DeleteValue();
                }
                else
                {
                    ObjectHolder[PropertyTags.FilterSourcesToProcessChildren].OIDs = value;
                }
                _DirtySourceWithProcessChildrenOIDs = true;
                RaiseDirtyChanged(EventArgs.Empty);
                
            }
        }

        /// <summary>
        /// Filter working level tag
        /// </summary>
        public TPropertyTag ContainerTag
        {
            get
            {
                IObjectPropertyHolder holder = ObjectHolder[PropertyTags.FilterContainerTag];
                // With no stored tag the view works on the documents level of a folder.
                return holder.Exists
                    ? PropertyTag.FromInt32(holder.IntValue)
                    : Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
            }
            set
            {
                if (PropertyTag.IsEmpty(value))
                {
                    ObjectHolder[PropertyTags.FilterContainerTag].DeleteValue();
                }
                else
                {
                    ObjectHolder[PropertyTags.FilterContainerTag].IntValue = PropertyTag.ToInt32(value);
                }

                // During activation the value is still written but not counted as a change.
                if (_Activating)
                    return;
                _DirtyContainerTag = true;
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        #endregion
        private string _Caption = string.Empty;


        #endregion
        #region ctor

        /// <summary>
        /// ctor.
        /// </summary>
        public GroupedViewForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
            _FiledToolStripDropDownButton.Text = Resources.SelectFieldForGroupView;
            _UpButton.Image = DocumentType.Resources.navigate_up;
            _DownButton.Image = DocumentType.Resources.navigate_down;
            _FieldContextMenuStrip.Opening += _FieldContextMenuStrip_Opening;
        }
        #endregion
        /// <summary>
        /// Selector of icon.
        /// </summary>
        public Image SelectedImage
        {
            get
            {
                if (_SelectedImage != null)
                {
                    return _SelectedImage;
                }
                else
                {
                    return _ImageButton.Image;
                }
            }

        }


        #region Overrided methods

        /// <summary>
        /// Apply object data to controls.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Set for the whole load so that property setters and change handlers fired while
            // filling the controls (ContainerTag, name text, unread checkbox) do not mark the view
            // dirty; cleared in finally so an exception while loading cannot leave change tracking
            // switched off.
            _Activating = true;
            try
            {
                base.ActivateRoutine();
                if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists)
                    _Caption = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue;
                else if (ObjectHolder.IsNew)
                    _Caption = Resources.NewObjectText;
                else
                    _Caption = string.Empty;

                _NameTextBox.Text = _Caption;
                SortedDictionary<string, IAttributeDescriptionHolder> attributes;
                Dictionary<TPropertyTag, IAttributeDescriptionHolder> attributesByTag;
                if (ObjectHolder[GropedView.Attributes.Image.Tag].Exists)
                {
                    using (Stream fs =
                                    ObjectHolder[GropedView.Attributes.Image.Tag].OpenStream(ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true)
                        )
                    {
                        fs.Position = 0;
                        using (Image streamImage = Image.FromStream(fs))
                        {
                            _SelectedImage = new Bitmap(streamImage);
                        }
                    }
                }
                else
                    _SelectedImage = IconManager.FixSize(Resources.cubes, new Size(48, 48));

                _GetAttributeListItems(out attributes, out attributesByTag, true);
                _InitializeConditionalsPanel(attributes.Values.ToArray());

                _InitializeData(attributesByTag);

                _SetImage(_SelectedImage);

                IObjectPropertyHolder holder = ObjectHolder[GropedView.Attributes.ShowUnreaded.Tag];
                if (holder.Exists)
                {
                    _UseUnreadedCheckBox.Checked = _UseUnreadedState = holder.BoolValue;
                }

                ICategoryDescriptionHolder groupedViewCategory = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetCategories(new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Category.OID })[0];
                // When the grouped-view category cannot be resolved the method returns here, so
                // the source editor, button states and event handlers are not wired up and later
                // edits raise no dirty changes.
                if (groupedViewCategory == null)
                    return;
                _ObjectReferenceValueEditorControl.Attribute = groupedViewCategory[Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes.GroupedViews.Tag];
                _ObjectReferenceValueEditorControl.DisplayAttributeTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName;
                _ObjectReferenceValueEditorControl.DictionaryContainerHierarchy = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                _ObjectReferenceValueEditorControl.DictionaryContainerContents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;

                _ObjectReferenceValueEditorControl.DictionaryOID = ObjectHolder.Parent.Id;

                // Self-assignment on purpose: it runs the setter, which writes the tag into the
                // holder (the default documents tag when none is stored, or deletes an empty one);
                // because _Activating is true the write does not set _DirtyContainerTag.
                ContainerTag = ContainerTag;

                IObjectPropertyHolder objectHolder = ObjectHolder[GropedView.Attributes.SourceObjectsWithoutChildrenProcessing.Tag];
                if (objectHolder != null && objectHolder.Exists)
                {
                    OID[] OIDs = objectHolder.OIDs;
                    if (OIDs != null && OIDs.Length > 0)
                    {
                        _ObjectReferenceValueEditorControl.Value = OIDs[0];
                        // Remembers the category contained by the current source so a later pick
                        // can be compared with it in OnValueChanging.
                        _SelectedObjectContainedCategoryOID = _GetContainedCategoryOID(OIDs[0]);
                        if (IsNew)
                        {
                            _NameTextBox.Text = _ObjectReferenceValueEditorControl.FormattedValue;
                        }
                    }
                }
                _CheckButtonState();
                // Handlers are attached last so that filling the name, grid and conditions above
                // does not count as user edits; Shutdown detaches the same set, so the two lists
                // must stay in step.
                _AdviseEvents();
            }
            finally
            {
                _Activating = false;
            }
        }

        private void _ObjectReferenceValueEditorControl_OnValueChanging(object sender, ValueChangingCancelEventArgs e)
        {
            // Anything that is not an OID (for example a cleared value) is rejected, so the source
            // can be replaced but never emptied through the editor.
            if (!(e.NewValue is OID))
            {
                e.Cancel = true;
                return;
            }

            OID selectedOID = (OID)e.NewValue;
            _NeedToClearTags = false;
            OID selectedContainedCategoryOID = _GetContainedCategoryOID(selectedOID);
            // Only a source whose contained category differs can invalidate the chosen grouping
            // fields; choosing another source with the same category is let through without
            // asking.
            if (!OIDExtensions.IsEquals(selectedContainedCategoryOID, _SelectedObjectContainedCategoryOID))
            {
                // With no grouping fields there is nothing to lose, so the change is accepted
                // without a prompt.
                if (_GroupAttributesListGridView.Attributes == null || _GroupAttributesListGridView.Attributes.Length == 0)
                    _NeedToClearTags = true;
                else
                    _NeedToClearTags =
                        MessageBox.Show(Resources.ClearGroupingFieldsQuestion,
                                        MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.Yes;
                // The remembered category moves only when the change is accepted; on refusal the
                // old source and its category stay in force.
                if (_NeedToClearTags)
                    _SelectedObjectContainedCategoryOID = selectedContainedCategoryOID;
                // Refusing the question cancels the value change, so the source editor keeps its
                // previous object.
                e.Cancel = !_NeedToClearTags;
            }
        }

        private void _ObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            if (!(_ObjectReferenceValueEditorControl.Value is OID)) return;
            // Raised while the name is overwritten and the source assigned, so
            // _NameTextBox_TextChanged does not flag the name as user-edited and _CheckButtonState
            // leaves the field button alone.
            _ObjectReferenceValueEditorControlValueChanging = true;
            try
            {
                OID selectedOID = (OID)_ObjectReferenceValueEditorControl.Value;

                // The name follows the chosen source only for a new view whose name the user has
                // not typed; a typed name is kept.
                if (!_DirtyName && IsNew)
                {
                    _NameTextBox.Text = _ObjectReferenceValueEditorControl.FormattedValue;
                }

                // _NeedToClearTags keeps the answer from the preceding OnValueChanging, which
                // resets it for every new value, so it is true only after a category change.
                if (_NeedToClearTags)
                {
                    _GroupAttributesListGridView.Clear(false);
                }

                // Assigning through the property, not the holder, also reloads the condition
                // builder's attribute list and marks the sources dirty.
                SourceOIDs = new[] { selectedOID };
            }
            finally
            {
                _ObjectReferenceValueEditorControlValueChanging = false;
            }
        }

        /// <summary>
        /// Returns the category that objects of ContainerTag inside the given object belong to, or
        /// OID.Unspecified when the object, its category, the attribute or the contained category
        /// cannot be found; two unresolvable objects therefore compare equal.
        /// </summary>
        private OID _GetContainedCategoryOID(OID objectOID)
        {
            OID result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            ICategoryDescriptionHolder[] cateogoies = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetObjectsCategories(new[] { objectOID });
            if (cateogoies != null && cateogoies.Length > 0)
            {
                ICategoryDescriptionHolder category = cateogoies[0];
                if (category != null)
                {
                    IAttributeDescriptionHolder attribute = category[ContainerTag];
                    if (attribute != null)
                    {
                        ICategoryDescriptionHolder containedCategory = attribute.ContainedCategory;
                        if (containedCategory != null)
                        {
                            result = containedCategory.Id;
                        }
                    }
                }
            }
            return result;
        }

        private void _ObjectReferenceValueEditorControl_OnSelectButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The editor's own selection is always cancelled; this handler shows a folder dialog
            // instead and assigns the result itself, which then passes through OnValueChanging.
            e.Cancel = true;

            using (SelectSourceFolderDialog formObjectToUse = new SelectSourceFolderDialog())
            {
                OID formShouldToExpandOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Empty;
                Dictionary<OID, TPropertyTag> availableStartPoints = new Dictionary<OID, TPropertyTag>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                // Administrators start from the root (empty OID, empty tag); other users only from
                // their public and private roots, whichever exist.
                if (((ISessionHolder)ObjectHolder).Session.IsUserInGroups(new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                {
                    availableStartPoints[Dravodor.JalmeZo.ApplicationServer.Converters.OID.Empty] = PropertyTag.Empty;
                }
                else
                {
                    if (!((ISessionHolder)ObjectHolder).Session.UserPublicRootOID.IsEmptyOrUnspecified())
                    {
                        availableStartPoints[((ISessionHolder)ObjectHolder).Session.UserPublicRootOID] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                        formShouldToExpandOid = ((ISessionHolder)ObjectHolder).Session.UserPublicRootOID;
                    }

                    if (!((ISessionHolder)ObjectHolder).Session.UserPrivateRootOID.IsEmptyOrUnspecified())
                    {
                        availableStartPoints[((ISessionHolder)ObjectHolder).Session.UserPrivateRootOID] = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                        // The public root is preferred for initial expansion; the private root is
                        // used only when no public root exists.
                        if (formShouldToExpandOid.IsEmpty())
                            formShouldToExpandOid = ((ISessionHolder)ObjectHolder).Session.UserPrivateRootOID;
                    }
                }

                // A non-administrator with neither root has nothing to browse, so no dialog is
                // shown.
                if (availableStartPoints.Count == 0)
                    return;

                formObjectToUse.StartPosition = FormStartPosition.CenterParent;
                // An already chosen source overrides the root to expand, so the dialog opens at
                // the current selection.
                if (_ObjectReferenceValueEditorControl.Value is OID)
                    formShouldToExpandOid = (OID)_ObjectReferenceValueEditorControl.Value;
                formObjectToUse.Load(availableStartPoints, ((ISessionHolder)ObjectHolder).Session, formShouldToExpandOid);
                if (formObjectToUse.ShowDialog() == DialogResult.OK)
                {
                    _ObjectReferenceValueEditorControl.Value = formObjectToUse.SelectedOID;
                }
            }
        }

        private void _SetImage(Image image)
        {
            // The image is passed at its own size, so the 48x48 default keeps its size and a
            // loaded stream image keeps whatever size it was stored at.
            _ImageButton.Image = IconManager.ResizeIconAndFixTransparency(image, image.Width, image.Height);
        }

        private void _InitializeConditionalsPanel(IAttributeDescriptionHolder[] attribtues)
        {
            // The panel is created once and reused on later activations, but it is added to
            // _ConditionPanel on every call.
            if (_ConditionalsPanelControl == null)
            {
                _ConditionalsPanelControl = new AdvancedSearchPanelControl();
            }
            _ConditionalsPanelControl.SearchBuilder.Session = ((ISessionHolder)ObjectHolder).Session;
            _ConditionalsPanelControl.SearchBuilder.Attributes = attribtues;
            // Search, sub-object and virtuality buttons are hidden because the builder here only
            // edits a stored restriction; the hidden-attributes toggle is hidden and then shown
            // again, so it ends up visible.
            _ConditionalsPanelControl.SearchBuilder.SearchButtonVisible = false;
            _ConditionalsPanelControl.SearchBuilder.SearchInSubObjectsVisible = false;
            _ConditionalsPanelControl.SearchBuilder.ShowHiddenAttributesButtonVisible = false;
            _ConditionalsPanelControl.VirtualityButtonVisible = false;
            _ConditionalsPanelControl.SearchBuilder.ShowHiddenAttributesButtonVisible = true;
            _ConditionPanel.Controls.Add(_ConditionalsPanelControl);
            _ConditionalsPanelControl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shows a wait cursor while the menu is rebuilt, restoring the previous cursor even if
        /// loading throws.
        /// </summary>
        private void _InitializeGroupByControl(IAttributeDescriptionHolder[] attribtues)
        {
            Cursor back = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _LoadAttributes(attribtues);
            }
            finally
            {
                Cursor.Current = back;
            }
            return;
        }

        private void _LoadAttributes(IAttributeDescriptionHolder[] attribtues)
        {
            // Clearing the strip also drops the designer's "select from list" item and separator,
            // so after the first opening the menu holds only attribute items.
            _FieldContextMenuStrip.Items.Clear();
            _FieldContextMenuStrip.Items.AddRange(_CreateMenuItemsFromAttributes(attribtues));
        }

        private ToolStripMenuItem[] _CreateMenuItemsFromAttributes(IAttributeDescriptionHolder[] attributes)
        {
            int _Count = attributes.Length;
            ToolStripMenuItem[] items = new ToolStripMenuItem[_Count];

            // Uses != on the count; an empty array gives an empty menu.
            for (int i = 0; i != _Count; i++)
            {
                items[i] = _CreateMenuItemFromAttribute(attributes[i]);
            }

            return items;
        }

        private ToolStripMenuItem _CreateMenuItemFromAttribute(IAttributeDescriptionHolder attribute)
        {
            // The attribute travels in Tag so the click handler can add it without a lookup.
            ToolStripMenuItem _Item = new ToolStripMenuItem(attribute.DisplayName) { Tag = attribute };
            _Item.Click += _FieldMenuItem_Click;
            return _Item;
        }

        private void _FieldMenuItem_Click(object sender, EventArgs e)
        {
            IAttributeDescriptionHolder attribute = (IAttributeDescriptionHolder)((ToolStripMenuItem)sender).Tag;
            _GroupAttributesListGridView.AddAttribute(attribute);
            // Clears the "group by required" error at once instead of waiting for the next CanSave
            // check.
            _ErrorProvider.SetError(_GroupAttributesListGridView, string.Empty);
            _FieldContextMenuStrip.Close();
            _DirtyAttributes = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Restores grouping fields in their stored order; stored tags whose attribute is not
        /// offered by the current sources are skipped silently.
        /// </summary>
        private void _InitializeData(Dictionary<TPropertyTag, IAttributeDescriptionHolder> attribtuesByTag)
        {
            if (ObjectHolder[GropedView.Attributes.GroupByTags.Tag].Exists)
            {
                long[] groupedTags = ObjectHolder[GropedView.Attributes.GroupByTags.Tag].LongValues;
                if (groupedTags.Length != 0)
                {
                    foreach (var tagAsLong in groupedTags)
                    {
                        // Tags are stored as longs but hold 32-bit tag values; the cast reverses
                        // the widening done in _GetGroupByAttr.
                        TPropertyTag tag = PropertyTag.FromInt32((Int32)tagAsLong);
                        if (attribtuesByTag.ContainsKey(tag))
                        {
                            _GroupAttributesListGridView.AddAttribute(attribtuesByTag[tag], false);
                        }
                    }
                }
            }
            else
            {
                // No stored list means no grouping, so any rows left from a previous object are
                // cleared.
                _GroupAttributesListGridView.Clear(false);
            }

            if (ObjectHolder[GropedView.Attributes.Restriction.Tag].Exists)
            {
                try
                {
                    // A restriction that fails to load is reported and the builder keeps its
                    // previous expression instead of aborting activation.
                    _ConditionalsPanelControl.SearchBuilder.Expression = ExpressionLoader.Load(ObjectHolder);
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex, "Deserialize condition");
                }

            }
            else
            {
                _ConditionalsPanelControl.SearchBuilder.Expression = null;
            }

        }

        private void _ImageButton_Click(object sender, EventArgs e)
        {
            _ChoseIcons();
        }

        private void _ChoseIcons()
        {
            // Cleared first so that a cancelled dialog leaves it null; the icon is then not
            // changed or marked dirty, and SelectedImage falls back to the button image.
            _SelectedImage = null;
            using (SelectImageForm selectImageForm = new SelectImageForm())
            {
                selectImageForm.Image = this._ImageButton.Image;
                selectImageForm.SettingsKey = selectImageForm.GetType().ToString();
                selectImageForm.LoadComponentSettings();
                selectImageForm.Clear();
                // Offers every image in the invariant-culture resource set as an icon choice;
                // non-image entries are skipped.
                System.Resources.ResourceSet resourceSet = Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, false, false);
                if (resourceSet != null)
                {
                    foreach (System.Collections.DictionaryEntry entry in resourceSet)
                    {
                        if (entry.Value is Image)
                        {
                            selectImageForm.AddItem(entry.Key.ToString(), (Image)entry.Value);
                        }
                    }
                }

                if (selectImageForm.ShowDialog() == DialogResult.OK)
                {
                    _SelectedImage = selectImageForm.SelectedImage;

                }
                selectImageForm.SaveComponentSettings();
            }

            if (_SelectedImage != null)
            {
                _SetImage(_SelectedImage);
                _DirtyIcon = true;
            }
            // Raised even when nothing was chosen; only _DirtyIcon decides whether the icon is
            // saved.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        #endregion

        #region Implementations of abstract methods

        /// <summary>
        /// save control data into object properties.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // A condition that fails to serialize is reported and the rest of the save continues,
            // so the other fields are still written.
            if (DirtyConditionals)
            {
                try
                {
                    ExpressionLoader.Save(ObjectHolder, _ConditionalsPanelControl.SearchBuilder.Expression);
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex, "Serialize condition");
                }
            }

            // A new object gets name, image and grouping written unconditionally, so those
            // properties exist even if untouched; existing objects write only the dirty ones.
            if (IsNew)
            {
                ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = NameText;
                // SelectedImage returns the chosen image, or the button image when none was picked
                // in this session.
                ObjectHolder[GropedView.Attributes.Image.Tag].BinaryValue = ImageHelper.ImageGetBytes(SelectedImage);
                ObjectHolder[GropedView.Attributes.GroupByTags.Tag].LongValues = _GetGroupByAttr;
            }
            else
            {
                if (DirtyIcon)
                {
                    ObjectHolder[GropedView.Attributes.Image.Tag].BinaryValue = ImageHelper.ImageGetBytes(SelectedImage);
                }

                if (DirtyAttributes)
                {
                    ObjectHolder[GropedView.Attributes.GroupByTags.Tag].LongValues = _GetGroupByAttr;
                }

                if (DirtyName)
                {
                    ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = NameText;
                }
            }
            // Taken as the new baseline for ProcessValueChanged, so the unread flag compares
            // against the last saved state.
            _UseUnreadedState = _UseUnreadedCheckBox.Checked;
        }

        /// <summary>
        /// Tags are written in grid order; that order is the grouping order.
        /// </summary>
        private long[] _GetGroupByAttr
        {
            get
            {
                IAttributeDescriptionHolder[] attr = _GroupAttributesListGridView.Attributes;
                var items = new List<long>();
                if (attr.Length != 0)
                {
                    foreach (var item in attr)
                    {
                        items.Add(PropertyTag.ToInt32(item.Tag));
                    }
                }
                return items.ToArray();
            }
        }


        /// <summary>
        /// accept all changes.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // The saved name becomes the caption; the dirty flags are reset only after a completed
            // save, so a failed save keeps them set.
            _Caption = _NameTextBox.Text;

            _DirtyName = false;
            _DirtyIcon = false;
            _DirtyConditionals = false;
            _DirtyAttributes = false;
            _DirtySourceOIDs = false;
            _DirtySourceWithProcessChildrenOIDs = false;
            _DirtyContainerTag = false;
        }

        /// <summary>
        /// clears information about object.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            _UnadviseEvents();

            _DirtyName = false;
            _DirtyIcon = false;
            _DirtyConditionals = false;
            _DirtyAttributes = false;
            _DirtySourceOIDs = false;
            _DirtySourceWithProcessChildrenOIDs = false;
            _DirtyContainerTag = false;

            // Controls are cleared after handlers are detached so clearing does not raise dirty
            // notifications.
            _GroupAttributesListGridView.Clear(false);
            _ConditionalsPanelControl.SearchBuilder.Clear();
        }

        /// <summary>
        /// check for modifications.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return base.Dirty ||
                    DirtyIcon ||
                    DirtyConditionals ||
                    DirtyAttributes ||
                    DirtyName ||
                    DirtySourceOIDs ||
                    DirtySourceWithProcessChildrenOIDs ||
                    DirtyContainerTag;
            }
        }

        private string NameText
        {
            get
            {
                return _NameTextBox.Text.Trim();
            }
        }

        private bool DirtyName
        {
            get
            {
                return _DirtyName;
            }
        }

        private bool DirtyIcon
        {
            get
            {
                return _DirtyIcon;
            }
        }

        private bool DirtyConditionals
        {
            get
            {
                return _DirtyConditionals;
            }
        }

        private bool DirtyAttributes
        {
            get
            {
                return _DirtyAttributes;
            }
        }

        private bool DirtySourceOIDs
        {
            get
            {
                return _DirtySourceOIDs;
            }
        }

        private bool DirtySourceWithProcessChildrenOIDs
        {
            get
            {
                return _DirtySourceWithProcessChildrenOIDs;
            }
        }

        private bool DirtyContainerTag
        {
            get
            {
                return _DirtyContainerTag;
            }
        }


        /// <summary>
        /// returns true if ok button can be pressed
        /// </summary>
        public override bool CanSave
        {
            get
            {
                return base.CanSave && _ValidateFilds();
            }
        }

        /// <summary>
        /// Non-short-circuit &amp; so both checks run and both error icons are updated even when
        /// the first fails.
        /// </summary>
        private bool _ValidateFilds()
        {
            bool result = true;
            return result
                & _ValidateCaption()
                & _ValidateGroupBy();
        }

        private bool _ValidateCaption()
        {
            if (string.IsNullOrWhiteSpace(_NameTextBox.Text))
            {

                // Negative padding draws the icon inside the control's bounds instead of outside
                // it.
                _ErrorProvider.SetIconPadding(_NameTextBox, -20);
                _ErrorProvider.SetError(_NameTextBox, Resources.GroupedViewNameRequired);
                return false;
            }
            _ErrorProvider.SetError(_NameTextBox, string.Empty);
            return true;
        }

        private bool _ValidateGroupBy()
        {
            // At least one grouping field is required to save.
            if (_GroupAttributesListGridView.Attributes.Length == 0)
            {
                _ErrorProvider.SetIconPadding(_GroupAttributesListGridView, -20);
                _ErrorProvider.SetIconAlignment(_GroupAttributesListGridView, ErrorIconAlignment.TopRight);
                _ErrorProvider.SetError(_GroupAttributesListGridView, Resources.GroupedViewGroupByRequired);
                return false;
            }
            _ErrorProvider.SetError(_GroupAttributesListGridView, string.Empty);
            return true;
        }

        private void _AdviseEvents()
        {
            _NameTextBox.TextChanged += _NameTextBox_TextChanged;
            _GroupAttributesListGridView.CollectionChanged += Rows_CollectionChanged;
            _GroupAttributesListGridView.SelectionChanged += _GroupAttributesListGridView_SelectionChanged;
            _ConditionalsPanelControl.SearchBuilder.ExpressionChanged += SearchBuilder_ExpressionChanged;

            _ObjectReferenceValueEditorControl.OnSelectButtonClick += _ObjectReferenceValueEditorControl_OnSelectButtonClick;
            _ObjectReferenceValueEditorControl.OnValueChanged += _ObjectReferenceValueEditorControl_OnValueChanged;
            _ObjectReferenceValueEditorControl.OnValueChanging += _ObjectReferenceValueEditorControl_OnValueChanging;

        }

        /// <summary>
        /// Any add, remove or clear of grid rows counts as a grouping change, including the clears
        /// done when the source category changes.
        /// </summary>
        private void Rows_CollectionChanged(object sender, EventArgs e)
        {
            _DirtyAttributes = true;
            RaiseDirtyChanged(EventArgs.Empty);

            _CheckButtonState();
        }

        private void _GroupAttributesListGridView_SelectionChanged(object sender, EventArgs e)
        {
            _CheckButtonState();
        }

        private void _UnadviseEvents()
        {
            _NameTextBox.TextChanged -= _NameTextBox_TextChanged;
            _GroupAttributesListGridView.CollectionChanged -= Rows_CollectionChanged;
            _GroupAttributesListGridView.SelectionChanged -= _GroupAttributesListGridView_SelectionChanged;
            _ConditionalsPanelControl.SearchBuilder.ExpressionChanged -= SearchBuilder_ExpressionChanged;

            _ObjectReferenceValueEditorControl.OnSelectButtonClick -= _ObjectReferenceValueEditorControl_OnSelectButtonClick;
            _ObjectReferenceValueEditorControl.OnValueChanged -= _ObjectReferenceValueEditorControl_OnValueChanged;
            _ObjectReferenceValueEditorControl.OnValueChanging -= _ObjectReferenceValueEditorControl_OnValueChanging;
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Ignores text set by loading or by automatic naming from the source, so only typing
            // marks the name dirty.
            if (_Activating || _ObjectReferenceValueEditorControlValueChanging)
                return;
            _DirtyName = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void SearchBuilder_ExpressionChanged(object sender, EventArgs e)
        {
            _DirtyConditionals = true;
            _ErrorProvider.SetError(_ConditionalsPanelControl, string.Empty);
            RaiseDirtyChanged(EventArgs.Empty);
        }



        /// <summary>
        /// Get all selected source object OIDs(common)
        /// </summary>
        public OID[] AllSourceOIDs
        {
            get
            {
                // Sources without and with child processing are concatenated; a duplicate OID
                // would appear twice.
                List<OID> resultlist = new List<OID>();
                resultlist.AddRange(SourceOIDs);
                resultlist.AddRange(SourceWithProcessChildrenOIDs);
                return resultlist.ToArray();
            }
        }

        /// <summary>
        /// Collects the attributes of the categories held, via ContainerTag, by every source; later
        /// sources overwrite earlier ones with the same display name or tag. Also sets or clears
        /// the "data source required" error as a side effect.
        /// </summary>
        private void _GetAttributeListItems(out SortedDictionary<string, IAttributeDescriptionHolder> attribtues, out Dictionary<TPropertyTag, IAttributeDescriptionHolder> attribtuesByTags, bool showHiddenAttributes)
        {
            attribtues = new SortedDictionary<string, IAttributeDescriptionHolder>();
            attribtuesByTags = new Dictionary<TPropertyTag, IAttributeDescriptionHolder>(PropertyTag.EqualityComparer.Instance);

            if (AllSourceOIDs.Length == 0)
            {
                // The wider padding places the icon inside the editor's own button area.
                _ErrorProvider.SetIconPadding(_ObjectReferenceValueEditorControl, -55);
                _ErrorProvider.SetError(_ObjectReferenceValueEditorControl, Resources.DataSourceRequsted);
            }
            else
            {
                _ErrorProvider.SetError(_ObjectReferenceValueEditorControl, null);
            }

            OID[] AllOids = AllSourceOIDs;
            if (ObjectHolder == null || AllOids.Length == 0) return;

            ICategoryDescriptionHolder[] objectCategories = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetObjectsCategories(AllOids);
            foreach (ICategoryDescriptionHolder oid in objectCategories)
            {
                IAttributeDescriptionHolder contentsAttribute = oid[ContainerTag];
                if (contentsAttribute != null)
                {
                    ICategoryDescriptionHolder containedCategoryDescriptionHolder = contentsAttribute.ContainedCategory;
                    if (containedCategoryDescriptionHolder != null)
                    {
                        _FillAttributeList(attribtuesByTags, attribtues, containedCategoryDescriptionHolder);
                    }
                }
            }

            // Hidden attributes are dropped only when asked, by matching descriptions back by
            // position; this relies on GetAttributesDescription2 returning them in the order of
            // attribtues.Values, which is sorted by display name.
            if (attribtues.Count > 0 && !showHiddenAttributes)
            {
                // remove hidden attributes
                var listAttribute = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetAttributesDescription2(attribtues.Values.ToArray());

                if (listAttribute != null && listAttribute.Length > 0)
                {
                    List<IAttributeDescriptionHolder> newAttribute = new List<IAttributeDescriptionHolder>();
                    for (int i = 0; i < listAttribute.Length; i++)
                    {
                        // keep only visible attributes
                        if (listAttribute[i].Hidden == false)
                        {
                            // ElementAt walks the sorted dictionary each time, so the filter is
                            // quadratic in the number of attributes.
                            newAttribute.Add(attribtues.Values.ElementAt(i));
                        }
                    }
                    attribtues.Clear();
                    attribtuesByTags.Clear();
                    _FillAttributeList(attribtuesByTags, attribtues, newAttribute.ToArray());
                }
            }
        }

        private static void _FillAttributeList(Dictionary<TPropertyTag, IAttributeDescriptionHolder> attribtuesByTags, SortedDictionary<string, IAttributeDescriptionHolder> attribtues, ICategoryDescriptionHolder category)
        {
            _FillAttributeList(attribtuesByTags, attribtues, category.Attributes);
        }

        private static void _FillAttributeList(Dictionary<TPropertyTag, IAttributeDescriptionHolder> attribtuesByTags, SortedDictionary<string, IAttributeDescriptionHolder> attribtues, IAttributeDescriptionHolder[] attributesHolders)
        {
            foreach (IAttributeDescriptionHolder attributeDescriptionHolder in attributesHolders)
            {
                if (attribtuesByTags != null)
                {
                    attribtuesByTags[attributeDescriptionHolder.Tag] = attributeDescriptionHolder;
                }
                if (attribtues != null)
                {
                    // Keyed by display name, so two attributes sharing a name keep only the last
                    // one in this list and in the menus.
                    attribtues[attributeDescriptionHolder.DisplayName] = attributeDescriptionHolder;
                }
            }
        }


        private static bool _IsAttributeFullfillToGrouping(IAttributeDescriptionHolder item)
        {
            return !PropertyTag.IsMultivalue(item.Tag);
        }


        private void _NameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            _ErrorProvider.SetError(_NameTextBox, string.Empty);
        }

        private void _FieldContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SortedDictionary<string, IAttributeDescriptionHolder> attributes;
            Dictionary<TPropertyTag, IAttributeDescriptionHolder> attributesByTag;

            // Follows the builder's show-hidden toggle, so the field menu lists the same
            // attributes as the condition builder.
            bool showHidden = _ConditionalsPanelControl != null && _ConditionalsPanelControl.SearchBuilder.ShowHiddenAttributes;
            _GetAttributeListItems(out attributes, out attributesByTag, showHidden);

            List<IAttributeDescriptionHolder> filteredAttributes = new List<IAttributeDescriptionHolder>();
            List<IAttributeDescriptionHolder> currentFilteredAttributes = new List<IAttributeDescriptionHolder>(_GroupAttributesListGridView.Attributes);

            foreach (var item in attributes)
            {
                // Fields already used for grouping are left out so a field cannot be added twice.
                if (!currentFilteredAttributes.Contains(item.Value))
                {
                    filteredAttributes.Add(item.Value);
                }
            }
            _InitializeGroupByControl(filteredAttributes.ToArray());
        }

        private void _UpButton_Click(object sender, EventArgs e)
        {
            _GroupAttributesListGridView.SelectedRowsUp();
            _DirtyAttributes = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _DownButton_Click(object sender, EventArgs e)
        {
            _GroupAttributesListGridView.SelectedRowsDown();
            _DirtyAttributes = true;
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _CheckButtonState()
        {
            // Skipped while the source is being changed so the field button keeps its state during
            // the grid clear; it is disabled once the grid holds MaxAttributesCount (10) fields.
            if (!_ObjectReferenceValueEditorControlValueChanging)
                _FiledToolStripDropDownButton.Enabled = _GroupAttributesListGridView.Attributes.Length != _GroupAttributesListGridView.MaxAttributesCount;
            _UpButton.Enabled = _GroupAttributesListGridView.CanSelectionUp;
            _DownButton.Enabled = _GroupAttributesListGridView.CanSelectionDown;
        }

        private void _UseUnreadedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Activating)
                return;

            // Passes the value saved at load or last save as the old value, so switching back to
            // it can be seen as no change.
            ProcessValueChanged<bool>(GropedView.Attributes.ShowUnreaded.Tag, _UseUnreadedState, _UseUnreadedCheckBox.Checked);
        }
        /// <summary>
        /// Liberates all resourced by component.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupedViewForm));
            this._ImageButton = new System.Windows.Forms.Button();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._ConditionPanel = new System.Windows.Forms.Panel();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._GroupAttributesListGridView = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedView.AttributesListGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._FiledToolStripDropDownButton = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton();
            this._FieldContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._SelectFromListFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FieldToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._UpButton = new System.Windows.Forms.Button();
            this._DownButton = new System.Windows.Forms.Button();
            this._UseUnreadedCheckBox = new System.Windows.Forms.CheckBox();
            this._ObjectReferenceValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GroupAttributesListGridView)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this._FieldContextMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ImageButton
            // 
            resources.ApplyResources(this._ImageButton, "_ImageButton");
            this._ImageButton.Name = "_ImageButton";
            this._ImageButton.UseVisualStyleBackColor = true;
            this._ImageButton.Click += new System.EventHandler(this._ImageButton_Click);
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._NameTextBox_KeyDown);
            // 
            // _ConditionPanel
            // 
            resources.ApplyResources(this._ConditionPanel, "_ConditionPanel");
            this._ConditionPanel.Name = "_ConditionPanel";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _GroupAttributesListGridView
            // 
            resources.ApplyResources(this._GroupAttributesListGridView, "_GroupAttributesListGridView");
            this._GroupAttributesListGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GroupAttributesListGridView.MaxAttributesCount = 10;
            this._GroupAttributesListGridView.Name = "_GroupAttributesListGridView";
            this._GroupAttributesListGridView.RowTemplate.Height = 24;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FiledToolStripDropDownButton});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // _FiledToolStripDropDownButton
            // 
            this._FiledToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._FiledToolStripDropDownButton.DropDown = this._FieldContextMenuStrip;
            resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            // 
            // _FieldContextMenuStrip
            // 
            this._FieldContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectFromListFieldToolStripMenuItem,
            this._FieldToolStripSeparator});
            this._FieldContextMenuStrip.Name = "_FieldContextMenuStrip";
            resources.ApplyResources(this._FieldContextMenuStrip, "_FieldContextMenuStrip");
            // 
            // _SelectFromListFieldToolStripMenuItem
            // 
            this._SelectFromListFieldToolStripMenuItem.Name = "_SelectFromListFieldToolStripMenuItem";
            resources.ApplyResources(this._SelectFromListFieldToolStripMenuItem, "_SelectFromListFieldToolStripMenuItem");
            // 
            // _FieldToolStripSeparator
            // 
            this._FieldToolStripSeparator.Name = "_FieldToolStripSeparator";
            resources.ApplyResources(this._FieldToolStripSeparator, "_FieldToolStripSeparator");
            // 
            // _UpButton
            // 
            resources.ApplyResources(this._UpButton, "_UpButton");
            this._UpButton.Name = "_UpButton";
            this._UpButton.UseVisualStyleBackColor = true;
            this._UpButton.Click += new System.EventHandler(this._UpButton_Click);
            // 
            // _DownButton
            // 
            resources.ApplyResources(this._DownButton, "_DownButton");
            this._DownButton.Name = "_DownButton";
            this._DownButton.UseVisualStyleBackColor = true;
            this._DownButton.Click += new System.EventHandler(this._DownButton_Click);
            // 
            // _UseUnreadedCheckBox
            // 
            resources.ApplyResources(this._UseUnreadedCheckBox, "_UseUnreadedCheckBox");
            this._UseUnreadedCheckBox.Name = "_UseUnreadedCheckBox";
            this._UseUnreadedCheckBox.UseVisualStyleBackColor = true;
            this._UseUnreadedCheckBox.CheckedChanged += new System.EventHandler(this._UseUnreadedCheckBox_CheckedChanged);
            // 
            // _ObjectReferenceValueEditorControl
            // 
            resources.ApplyResources(this._ObjectReferenceValueEditorControl, "_ObjectReferenceValueEditorControl");
            this._ObjectReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_ObjectReferenceValueEditorControl.ButtonImageEdit")));
            this._ObjectReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_ObjectReferenceValueEditorControl.ButtonImageOpen")));
            this._ObjectReferenceValueEditorControl.ContentsRestriction = null;
            this._ObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._ObjectReferenceValueEditorControl.DisplayAttributeTag = null;
            this._ObjectReferenceValueEditorControl.FormManager = null;
            this._ObjectReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 26);
            this._ObjectReferenceValueEditorControl.Name = "_ObjectReferenceValueEditorControl";
            this._ObjectReferenceValueEditorControl.ReadOnly = false;
            this._ObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._ObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._ObjectReferenceValueEditorControl.SelectIfContentMatched = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._UpButton);
            this.panel1.Controls.Add(this._DownButton);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this._GroupAttributesListGridView);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._ImageButton);
            this.panel2.Controls.Add(this._NameTextBox);
            this.panel2.Controls.Add(this._UseUnreadedCheckBox);
            this.panel2.Controls.Add(this._ObjectReferenceValueEditorControl);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // GroupedViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ConditionPanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.MinimumSize = new System.Drawing.Size(733, 492);
            this.Name = "GroupedViewForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GroupAttributesListGridView)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._FieldContextMenuStrip.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
