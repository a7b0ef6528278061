using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using ObjectDataSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using PropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
    /// <summary>
    /// Common part of the single and multi value object reference editors: the attribute and the
    /// dictionary the references are taken from, value change events, and choosing objects either
    /// from the dictionary contents (SelectObjectForm) or from the object tree (ISelectionHelper).
    /// </summary>
    public class ObjectReferenceEditorBaseControl : UserControl, IObjectPropertyValueEditControl, IObjectReferenceEdittorBaseControl
    {
        private IAttributeDescriptionHolder _Attribute;
        private ErrorProvider _ErrorProvider;
        private OID _DictionaryOID;
        private bool _ReadOnly;

        public event EventHandler OnValueChanged;
        public event ValueChangingCancelEventHandler OnValueChanging;
        public event EventHandler OnBeforeSelectionFormShow;
        /// <summary>
        /// Raised when the user asks to choose objects, before the built-in selection; a handler
        /// that sets Cancel shows its own selection instead.
        /// </summary>
        public event CancelEventHandler OnSelectButtonClick;
        /// <summary>
        /// Raised when the control's edit part gets the focus; sender is that part.
        /// </summary>
        public event EventHandler OnEditControlGotFocus;

        #region IObjectPropertyValueEditControl

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual Control EditControl
        {
            get { return this; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual string FormattedValue
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The value as a property of the attribute: one OID or an OID array.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual ObjectProperty ObjectPropertyValue
        {
            get
            {
                object value = Value;
                if (value is OID)
                    return PropertyBuilder.Create((OID)value, Attribute.Tag);
                if (value is OID[])
                    return PropertyBuilder.Create((OID[])value, Attribute.Tag);
                throw new InvalidOperationException("No object was selected.");
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual object Value
        {
            get { return SelectionObjectOIDs; }
            set { SelectionObjectOIDs = (OID[])value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual IAttributeDescriptionHolder Attribute
        {
            get { return _Attribute; }
            set { _Attribute = value; }
        }

        [Browsable(false)]
        public ErrorProvider ErrorProvider
        {
            get
            {
                if (_ErrorProvider == null)
                    _ErrorProvider = new ErrorProvider();
                return _ErrorProvider;
            }
        }

        public virtual void Clear()
        {
            Value = null;
        }

        #endregion

        #region IObjectReferenceEdittorBaseControl

        [DefaultValue(false)]
        public bool RecursiveDictionaryQuery { get; set; }

        /// <summary>
        /// Dictionary whose contents are offered. Until it is set, the dictionary named by the
        /// attribute's description is used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public OID DictionaryOID
        {
            get
            {
                if (_DictionaryOID.IsEmptyOrUnspecified() && _Attribute != null)
                    return _Attribute.AttributeDescription.DictionaryOID;
                return _DictionaryOID;
            }
            set { _DictionaryOID = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public TPropertyTag DictionaryContainerContents { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public TPropertyTag DictionaryContainerHierarchy { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public TableRestriction? ContentsRestriction { get; set; }

        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IObjectDescriptorGetter ObjectDescriptorsGetter { get; set; }

        /// <summary>
        /// Lets the user choose the referenced objects: from the dictionary contents when both the
        /// dictionary and its contents attribute are known, otherwise in the object tree.
        /// </summary>
        public void ChooseObject()
        {
            if (OnSelectButtonClick != null)
            {
                CancelEventArgs ea = new CancelEventArgs();
                OnSelectButtonClick(this, ea);
                if (ea.Cancel)
                    return;
            }

            if (Attribute == null || ReadOnly)
                return;

            if (OnBeforeSelectionFormShow != null)
                OnBeforeSelectionFormShow(this, EventArgs.Empty);

            InSelectionMode = true;
            try
            {
                if (UseObjectModelForm == true && !_ObjectModelFormDictionaryOID.IsEmptyOrUnspecified())
                    _ChooseWithObjectModelForm();
                else if (!DictionaryOID.IsEmptyOrUnspecified() && DictionaryContainerContents.Type != 0)
                    _ChooseFromDictionary();
                else
                    _ChooseFromTree();
            }
            finally
            {
                InSelectionMode = false;
            }
        }

        #endregion

        /// <summary>
        /// Users and groups the ObjectDescriptorsGetter is asked for (employee and actor dictionaries).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public OID UserGroup { get; set; }

        /// <summary>
        /// Attribute shown as the name of an item instead of its display name; null for the display name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public TPropertyTag? DisplayAttributeTag { get; set; }

        /// <summary>
        /// True while ChooseObject shows its selection form.
        /// </summary>
        [Browsable(false)]
        public bool InSelectionMode { get; private set; }

        protected virtual SelectionModeEnum SelectionMode
        {
            get { return SelectionModeEnum.SingleSelect; }
        }

        protected virtual OID[] SelectionObjectOIDs
        {
            get { return null; }
            set { }
        }

        protected virtual void _SetSelectionObjects(ISelectionHelper selectionHelper)
        {
            OID[] oids = SelectionObjectOIDs;
            if (oids != null && oids.Length != 0)
                selectionHelper.SelectedOIDs = oids;
        }

        protected virtual void _SetSelectionObjects(ISelectionProvider2 selectionProvider2)
        {
            OID[] oids = SelectionObjectOIDs;
            if (oids != null && oids.Length != 0)
                selectionProvider2.SetSelection(oids);
        }

        protected virtual void _SetSelectionObjectToValue(ISelectionHelper selectionHelper)
        {
            SelectionObjectOIDs = selectionHelper.SelectedOIDs;
        }

        /// <summary>
        /// Restriction on the dictionary contents: ContentsRestriction, or none.
        /// </summary>
        protected virtual TableRestriction _GetComplexRestriction()
        {
            return ContentsRestriction.HasValue ? ContentsRestriction.Value : new TableRestriction();
        }

        /// <summary>
        /// ContentsRestriction, joined by And with "display name starts with searchText" unless
        /// excludeSearchText is set or the text is empty.
        /// </summary>
        protected TableRestriction _GetComplexRestriction(bool excludeSearchText, string searchText)
        {
            TableRestrictionHelper restriction = new TableRestrictionHelper(resAND.ConstVal);
            if (ContentsRestriction.HasValue)
                restriction.Add(new TableRestrictionWrapper(ContentsRestriction.Value));
            if (!excludeSearchText && !string.IsNullOrEmpty(searchText))
            {
                TPropertyTag nameTag = DisplayAttributeTag.HasValue ? DisplayAttributeTag.Value : ObjectDataSchema.PropertyTags.DisplayName;
                restriction.Add(new ContentRestrictionHelper(nameTag, searchText, flPrefix.ConstVal | flIgnoreCase.ConstVal));
            }
            if (restriction.Count == 0)
                return new TableRestriction();
            return restriction.GetTableRestriction();
        }

        protected virtual void FireOnValueChanged()
        {
            if (OnValueChanged != null)
                OnValueChanged(this, EventArgs.Empty);
        }

        protected virtual void FireOnValueChanging(object newValue, out bool cancel)
        {
            ValueChangingCancelEventArgs ea = new ValueChangingCancelEventArgs(false, newValue);
            if (OnValueChanging != null)
                OnValueChanging(this, ea);
            cancel = ea.Cancel;
        }

        protected void _FireOnGotFocus(object sender)
        {
            if (OnEditControlGotFocus != null)
                OnEditControlGotFocus(sender, EventArgs.Empty);
        }

        /// <summary>
        /// The object's display name; if it has none, the category's display attribute decides.
        /// </summary>
        protected ObjectDescriptor _GetObjectDescriptorFromOID(OID objectOID)
        {
            using (IObjectHolder objectHolder = Attribute.Session.OpenObject(objectOID))
            {
                objectHolder.ReSetFetchedAttributes(ObjectDataSchema.PropertyTags.DisplayName);
                if (objectHolder[ObjectDataSchema.PropertyTags.DisplayName].Exists)
                    return new ObjectDescriptor(objectHolder.Id, objectHolder[ObjectDataSchema.PropertyTags.DisplayName].StringValue);
                if (objectHolder.Category != null && objectHolder.Category.DisplayAttribute != null)
                    objectHolder.ReSetFetchedAttributes(objectHolder.Category.DisplayAttribute);
                return new ObjectDescriptor(objectHolder.Id, objectHolder.DisplayName);
            }
        }

        private void _ChooseFromDictionary()
        {
            OID[] containers = { DictionaryOID };
            if (RecursiveDictionaryQuery)
            {
                OID[] children = Attribute.Session.ObjectDataManager.GetChildren(containers, new TPropertyTag[] { DictionaryContainerHierarchy }, new TableRestriction(), false, true);
                if (children != null && children.Length != 0)
                {
                    Array.Resize(ref children, children.Length + 1);
                    children[children.Length - 1] = DictionaryOID;
                    containers = children;
                }
            }

            using (IObjectContainer objectContainer = Attribute.Session.OpenMultiParentChildrenObjectsContainer(containers, new TPropertyTag[] { DictionaryContainerContents }))
            using (SelectObjectForm form = new SelectObjectForm())
            {
                if (Attribute.ContainedCategory != null)
                {
                    form.ObjectContainerControl.Columns.Clear();
                    form.ObjectContainerControl.Columns.Add(Attribute.ContainedCategory[ObjectDataSchema.PropertyTags.DisplayName]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                form.ObjectContainerControl.RestrictObjectContainer(_GetComplexRestriction());
                form.ObjectContainerControl.ObjectContainer = objectContainer;
                form.ObjectContainerControl.DataGridView.MultiSelect = SelectionMode == SelectionModeEnum.MultiSelect;
                form.ItemText = Attribute.DisplayName;
                form.StartPosition = FormStartPosition.CenterParent;
                _SetSelectionObjects(form.ObjectContainerControl.Selection);

                IPersistComponentSettings persistSettings = form;
                persistSettings.SettingsKey = GetType().FullName;
                persistSettings.LoadComponentSettings();
                DialogResult result = form.ShowDialog(this);
                persistSettings.SaveComponentSettings();
                if (result != DialogResult.OK)
                    return;

                OID[] selected = SelectionProviderHelper.GetSelectedOIDs(form.ObjectContainerControl.Selection).ToArray();
                if (selected.Length != 0)
                    SelectionObjectOIDs = selected;
            }
        }

        /// <summary>
        /// True makes ChooseObject open the dictionary's own selection window (the form the object
        /// model registers for it, as ObjectModelSelectionFormHelper shows it) instead of the plain
        /// list or tree; null or false keep the plain choice. Needs a dictionary: DictionaryOID,
        /// or the attribute's.
        /// Written for the rebuild from its callers (037's TypicalTexts and Employee forms, parts
        /// 080, 099 and 223).
        /// </summary>
        [DefaultValue(null)]
        public bool? UseObjectModelForm { get; set; }

        private OID _ObjectModelFormDictionaryOID
        {
            get
            {
                if (!DictionaryOID.IsEmptyOrUnspecified())
                    return DictionaryOID;
                return Attribute == null ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified : Attribute.AttributeDescription.DictionaryOID;
            }
        }

        private void _ChooseWithObjectModelForm()
        {
            ObjectContainer.ObjectModelSelectionFormHelper helper = new ObjectContainer.ObjectModelSelectionFormHelper(Attribute);
            helper.DictionaryOID = _ObjectModelFormDictionaryOID;
            helper.SelectionMode = SelectionMode;
            helper.SelectedOIDs = SelectionObjectOIDs;
            helper.Text = Attribute.DisplayName;
            helper.SettingsKey = GetType().FullName;

            OID[] selected = helper.ShowForm();
            if (selected != null && selected.Length != 0)
                SelectionObjectOIDs = selected;
        }

        private void _ChooseFromTree()
        {
            IViewSite2 viewSite = Attribute.Session.ViewSite as IViewSite2;
            if (viewSite == null)
                return;

            using (ISelectionHelper selectionHelper = viewSite.CreateSelectionHelper())
            {
                IPersistComponentSettings persist = selectionHelper.BrowserForm as IPersistComponentSettings;
                if (persist != null)
                {
                    persist.SettingsKey = GetType().FullName;
                    persist.LoadComponentSettings();
                }
                _SetSelectionObjects(selectionHelper);
                OID[] oids = AttributeSelectionHelper.SelectObjectsAccordingAttribute(selectionHelper, Attribute, Attribute.DisplayName, null, selectionHelper.SelectedOIDs);
                if (persist != null)
                    persist.SaveComponentSettings();
                if (oids != null && selectionHelper.SelectionOccured)
                    _SetSelectionObjectToValue(selectionHelper);
            }
        }

        /// <summary>
        /// Puts an existing TableRestriction into a TableRestrictionHelper.
        /// </summary>
        private class TableRestrictionWrapper : IRestrictionHelper
        {
            private readonly TableRestriction _Restriction;

            public TableRestrictionWrapper(TableRestriction restriction)
            {
                _Restriction = restriction;
            }

            public object GetRestriction()
            {
                return _Restriction;
            }
        }
    }
}
