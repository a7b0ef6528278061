/*
 * Shows a set of field settings in a list with checkboxes, where each item's check state is the
 * setting's Visible flag and its position in the list becomes its DisplayIndex. LoadFieldSettings
 * takes the helper's collection, fills the list in DisplayIndex order and then subscribes to the
 * list events. Checking, unchecking or moving items sets Dirty, which marks the collection as out
 * of date. The FieldSettingsCollection getter then rebuilds the collection from the current list
 * order before returning it. A reload flag makes the ItemCheck handler ignore check changes while
 * the list is being refilled in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings
{
    /// <summary>
    /// Class ListViewFieldSettingsControl
    /// </summary>
    public class ListViewFieldSettingsControl : UserControl
    {
        #region Fields (10)

        private bool _Dirty;
        /// <summary>
        /// True when the list holds edits that have not yet been copied into the collection; it is
        /// set together with Dirty and cleared after each rebuild.
        /// </summary>
        private bool _CollectionNeedReload;
        private IFieldSettingsCollection _FieldSettingsCollection;
        /// <summary>
        /// Set only after a successful LoadFieldSettings; SetDefaultSettings does nothing until
        /// then.
        /// </summary>
        private bool _IsInitialized;
        private FieldSettingsHelper _FieldSettingsHelper;
        /// <summary>
        /// True while _ReloadItems fills the list, so that ItemCheck events caused by setting
        /// Checked in code are not taken as user edits.
        /// </summary>
        private bool _ReloadListView;
        private System.ComponentModel.IContainer components;
        private ListView _ListView_DocumentFields;
        private SplitContainer _SplitContainer;
        private CheckBox _CheckBox_ShowHiddenAttribues;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewFieldSettingsControl"/> class.
        /// </summary>
        public ListViewFieldSettingsControl()
        {
            InitializeComponent();
            _ListView_DocumentFields.SmallImageList = IconManager.ImageList;
            // Collapsing the second panel hides the checkbox it contains, so only the list is
            // visible.
            _SplitContainer.Panel2Collapsed = true;
            _CheckBox_ShowHiddenAttribues.Checked = false;
        }

        #endregion Constructors

        #region Methods (12)

        private void _AdviceEvents()
        {
            _ListView_DocumentFields.SelectedIndexChanged += _ListView_DocumentFields_SelectedIndexChanged;
            _ListView_DocumentFields.ItemCheck += _ListView_DocumentFields_ItemCheck;
        }

        /// <summary>
        /// The Tag keeps the setting object so that the ItemCheck handler and the collection
        /// rebuild can map each list row back to its setting.
        /// </summary>
        private void _AddItemToListView(IFieldSettings fieldSettings)
        {
            ListViewItem lvItem = new ListViewItem();
            lvItem.Tag = fieldSettings;
            lvItem.ImageIndex = IconManager.GetIconIndex(_FieldSettingsHelper.JalmeZoSession, fieldSettings.Attribute.AttributeCategory, IconManager.IconTypes.CategoryObject);
            lvItem.Checked = fieldSettings.Visible;
            lvItem.Text = fieldSettings.DisplayName;
            _ListView_DocumentFields.Items.Add(lvItem);
        }

        private void _ReloadItems()
        {
            _ReloadListView = true;
            const Boolean showHiddenAttributes = false;
            // Pending edits are copied into the collection before the list is cleared; otherwise a
            // reorder or check change made since the last rebuild would be lost.
            if (_CollectionNeedReload)
            {
                _ReoladSettingsCollection();
            }
            _ListView_DocumentFields.Clear();
            _ListView_DocumentFields.ShowItemToolTips = true;

            if (FieldSettingsCollection == null)
            {
                return;
            }

            // Groups settings by DisplayIndex in a sorted dictionary so they are listed in
            // ascending index, and settings that share an index keep their collection order. For
            // example, indices 2, 0, 2 give the order 0, 2, 2.
            SortedDictionary<Int32, List<IFieldSettings>> listetFieldSettingsCollection = new SortedDictionary<int, List<IFieldSettings>>();
            for (var index = 0; index < FieldSettingsCollection.Count; index++)
            {
                Int32 key = FieldSettingsCollection[index].DisplayIndex;
                List<IFieldSettings> list;
                if (!listetFieldSettingsCollection.TryGetValue(key, out list))
                {
                    list = new List<IFieldSettings>();
                }
                list.Add(FieldSettingsCollection[index]);
                // Writing the list back is what stores a newly created list; for an existing key
                // it is the same list again.
                listetFieldSettingsCollection[key] = list;
            }

            List<IAttributeDescriptionHolder> listOfAlreadyAddedAttributes = new List<IAttributeDescriptionHolder>();
            int alreadyUsedDisplayIndex = 0;
            foreach (KeyValuePair<int, List<IFieldSettings>> pair in listetFieldSettingsCollection)
            {
                for (int index = 0; index < pair.Value.Count; index++)
                {
                    IFieldSettings fieldSettings = pair.Value[index];
                    // A setting is listed when its attribute is not marked hidden, or when it is
                    // currently visible, even if it is hidden.
                    if (showHiddenAttributes || 
                        _FieldSettingsHelper.GetAttributeDescriptionByAttribute(fieldSettings.Attribute).Hidden == false || fieldSettings.Visible)
                    {
                        listOfAlreadyAddedAttributes.Add(fieldSettings.Attribute);
                        _AddItemToListView(fieldSettings);
                    }
                }
                alreadyUsedDisplayIndex = pair.Key;
            }

            if (showHiddenAttributes && listOfAlreadyAddedAttributes.Count > 0)
            {
                List<IAttributeDescriptionHolder> attributeDescriptionHolders = new List<IAttributeDescriptionHolder>();
                attributeDescriptionHolders.AddRange(_FieldSettingsHelper.Attributes);
                IAttributeDescriptionHolder[] sortedAttributeCollection = 
                    FieldSettingsHelper.SortAttribyteByDisplayName(Sets.Subtract<IAttributeDescriptionHolder>(attributeDescriptionHolders, listOfAlreadyAddedAttributes, null));

                for (int index = 0; index < sortedAttributeCollection.Length; index++)
                {
                    IFieldSettings newFieldSettings = FieldSettingsCollection.Add(sortedAttributeCollection[index]);
                    newFieldSettings.Visible = false;
                    newFieldSettings.DisplayIndex = alreadyUsedDisplayIndex++;
                    _AddItemToListView(newFieldSettings);
                }
            }

            // From this point on, ItemCheck events are handled as user edits again.
            _ReloadListView = false;
            for (var j = 0; j < _ListView_DocumentFields.Items.Count; j++)
            {
                IFieldSettings fieldSettings = _ListView_DocumentFields.Items[j].Tag as IFieldSettings;
                if (fieldSettings == null)
                {
                    continue;
                }
                // Each row's attribute object is opened only to read its ValueRequired property,
                // and the holder is disposed after each row. Index [0][0] is the first object and
                // its first requested property.
                using (IObjectHolder objectHolder = fieldSettings.Attribute.OpenObject())
                {
                    var propertyValues = objectHolder.Session.GetObjectsProperties(new[] { objectHolder }, new[] { PropertyTags.ValueRequired });
                    if (propertyValues[0][0].Exists)
                    {
                        if (propertyValues[0][0].Property.GetbVal())
                        {
                            _ListView_DocumentFields.Items[j].ToolTipText = FieldSettings.Resource.MandatoryFieldCanNotBeHiddenText;
                            _ListView_DocumentFields.Items[j].ForeColor = Color.Green;
                        }
                    }
                }
            }


            // Rebuilds the collection from the list just shown, so it holds only the listed
            // settings and their DisplayIndex values become contiguous. For example, 3, 7 and 9
            // become 0, 1 and 2.
            _ReoladSettingsCollection();
        }

        /// <summary>
        /// Empties the collection and adds back every tagged row in list order, numbering
        /// DisplayIndex from 0, which makes the list order the saved order.
        /// </summary>
        private void _ReoladSettingsCollection()
        {
            _FieldSettingsCollection.Clear();
            int currentDisplayIndex = 0;
            for (int i = 0; i < _ListView_DocumentFields.Items.Count; i++)
            {
                IFieldSettings fieldSettings = _ListView_DocumentFields.Items[i].Tag as IFieldSettings;
                if (fieldSettings == null)
                {
                    continue;
                }
                fieldSettings.DisplayIndex = currentDisplayIndex++;
                _FieldSettingsCollection.Add(fieldSettings);
            }
            _CollectionNeedReload = false;
        }

        private void _UndviceEvents()
        {
            _ListView_DocumentFields.SelectedIndexChanged -= _ListView_DocumentFields_SelectedIndexChanged;
            _ListView_DocumentFields.ItemCheck -= _ListView_DocumentFields_ItemCheck;
        }

        private void _ListView_DocumentFields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Check changes made while the list is being refilled do not change any setting or
            // Dirty.
            if (_ReloadListView)
            {
                return;
            }
            var fieldSetting = _ListView_DocumentFields.Items[e.Index].Tag as IFieldSettings;
            if (fieldSetting != null)
            {
                using (IObjectHolder objectHolder = fieldSetting.Attribute.OpenObject())
                {
                    var propertyValues = objectHolder.Session.GetObjectsProperties(new[] { objectHolder }, new[] { PropertyTags.ValueRequired });
                    if (propertyValues[0][0].Exists)
                    {
                        if (propertyValues[0][0].Property.GetbVal())
                        {
                            // Forcing the new value to Checked makes a required field impossible
                            // to uncheck. For example, unchecking a required field leaves
                            // CurrentValue and NewValue both Checked, so the comparison below does
                            // nothing.
                            e.NewValue = CheckState.Checked;
                        }
                    }
                }

                // Visible and Dirty change only when the check state really changes.
                if (e.CurrentValue != e.NewValue)
                {
                    fieldSetting.Visible = e.NewValue == CheckState.Checked;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the FieldSettingsCollection.
        /// </summary>
        public IFieldSettingsCollection FieldSettingsCollection
        {
            get
            {
                if (_FieldSettingsCollection == null)
                {
                    return null;
                }
                // The list edits are copied into the collection only when a caller reads it, and
                // only if there are edits pending.
                if (_CollectionNeedReload)
                {
                    _ReoladSettingsCollection();
                }
                return _FieldSettingsCollection;
            }
            protected set
            {
                _FieldSettingsCollection = value;
                // A new collection replaces the list-based state, so any pending rebuild is
                // cancelled; otherwise that rebuild would overwrite the new collection with the
                // old list.
                _CollectionNeedReload = false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether something was changed in the settings.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
            protected set
            {
                _Dirty = value;
                // Setting Dirty to true marks the collection for a rebuild, and setting it to
                // false cancels a pending one.
                _CollectionNeedReload = value;
                // DirtyChanged is raised on every set, even when the value stays the same.
                if (DirtyChanged != null)
                {
                    DirtyChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Event that is fired when values are changed.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Clears the display.
        /// </summary>
        public void Clear()
        {
            // Events are unsubscribed first so that emptying the list raises no selection events.
            // This also lets LoadFieldSettings subscribe again without adding the handlers twice.
            _UndviceEvents();
            _ListView_DocumentFields.Items.Clear();
            Dirty = false;
            FieldSettingsCollection = null;
            _IsInitialized = false;
        }

        /// <summary>
        /// Loads the fielt settings in the display.
        /// </summary>
        /// <param name="fieldSettingsHelper">The field settings helper.</param>
        public void LoadFieldSettings(FieldSettingsHelper fieldSettingsHelper)
        {
            Clear();
            _FieldSettingsHelper = fieldSettingsHelper;
            // With a missing or uninitialized helper the control stays empty and uninitialized.
            if (_FieldSettingsHelper == null || !_FieldSettingsHelper.IsInitalized)
            {
                return;
            }
            FieldSettingsCollection = _FieldSettingsHelper.FieldSettingsCollection;
            _ReloadItems();
            // Events are subscribed only after the list is filled, so filling it raises no
            // selection or check events.
            _AdviceEvents();
            _IsInitialized = true;
        }

        /// <summary>
        /// Reloads the view with the default settings.
        /// </summary>
        public void SetDefaultSettings()
        {
            if (!_IsInitialized)
            {
                return;
            }
            // Dirty must be set before the collection is assigned: the setter then clears the
            // pending-rebuild flag that Dirty raised, so the default collection is not filled from
            // the old list.
            Dirty = true;
            FieldSettingsCollection = _FieldSettingsHelper.DefaultFieldSettingsCollection;
            _ReloadItems();
        }

        /// <summary>
        /// Event that is fired when the selection is changed.
        /// </summary>
        public event EventHandler SelectionIndexChanged;

        private void _ListView_DocumentFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionIndexChanged != null)
            {
                // The list view, not this control, is passed as the sender.
                SelectionIndexChanged(_ListView_DocumentFields, e);
            }
        }

        /// <summary>
        /// Move the currently selected item one up.
        /// </summary>
        public void SelectedItemUp()
        {
            // Dirty is set even when no item is selected or the item is already at the top.
            Dirty = true;
            if (_ListView_DocumentFields.SelectedItems == null || _ListView_DocumentFields.SelectedItems.Count < 1)
            {
                return;
            }
            // MultiSelect is off, so the first selected item is the only one.
            ListViewItem item = _ListView_DocumentFields.SelectedItems[0];
            int itemIndex = item.Index;
            if (itemIndex <= 0)
            {
                return;
            }
            // Removing the item and inserting it one place higher swaps it with its upper
            // neighbour; for example, the item at index 3 moves to index 2. The new order is saved
            // as DisplayIndex at the next collection rebuild.
            _ListView_DocumentFields.Items.RemoveAt(itemIndex);
            _ListView_DocumentFields.Items.Insert(itemIndex - 1, item);
            item.Focused = true;
            _ListView_DocumentFields.Focus();
        }

        /// <summary>
        /// Move the currently selected item one down.
        /// </summary>
        public void SelectedItemDown()
        {
            Dirty = true;
            if (_ListView_DocumentFields.SelectedItems == null || _ListView_DocumentFields.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = _ListView_DocumentFields.SelectedItems[0];
            int itemIndex = item.Index;
            // The last item cannot move down; with 5 items, index 4 returns here.
            if (itemIndex >= _ListView_DocumentFields.Items.Count - 1)
            {
                return;
            }
            _ListView_DocumentFields.Items.RemoveAt(itemIndex);
            _ListView_DocumentFields.Items.Insert(itemIndex + 1, item);
            item.Focused = true;
            _ListView_DocumentFields.Focus();
        }
        #endregion Methods

        private void _CheckBox_ShowHiddenAttribues_CheckedChanged(object sender, EventArgs e)
        {
            _ReloadItems();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components only on an explicit dispose, not when
            // finalizing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewFieldSettingsControl));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._ListView_DocumentFields = new System.Windows.Forms.ListView();
            this._CheckBox_ShowHiddenAttribues = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._ListView_DocumentFields);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._CheckBox_ShowHiddenAttribues);
            // 
            // _ListView_DocumentFields
            // 
            this._ListView_DocumentFields.CheckBoxes = true;
            resources.ApplyResources(this._ListView_DocumentFields, "_ListView_DocumentFields");
            this._ListView_DocumentFields.MultiSelect = false;
            this._ListView_DocumentFields.Name = "_ListView_DocumentFields";
            this._ListView_DocumentFields.UseCompatibleStateImageBehavior = false;
            this._ListView_DocumentFields.View = System.Windows.Forms.View.List;
            // 
            // _CheckBox_ShowHiddenAttribues
            // 
            resources.ApplyResources(this._CheckBox_ShowHiddenAttribues, "_CheckBox_ShowHiddenAttribues");
            this._CheckBox_ShowHiddenAttribues.Name = "_CheckBox_ShowHiddenAttribues";
            this._CheckBox_ShowHiddenAttribues.UseVisualStyleBackColor = true;
            this._CheckBox_ShowHiddenAttribues.CheckedChanged += new System.EventHandler(this._CheckBox_ShowHiddenAttribues_CheckedChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer);
            this.Name = "ListViewFieldSettingsControl";
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
            this._SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
