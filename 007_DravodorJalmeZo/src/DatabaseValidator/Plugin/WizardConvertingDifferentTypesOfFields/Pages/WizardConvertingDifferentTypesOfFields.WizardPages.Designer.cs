namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields.Pages
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DatabaseValidator.Plugin.WizardConvertingDifferentTypesOfFields;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using Dravodor.FUIS.Wizard;
    using Dravodor.FUIS.Wizard.Blocks;
    using Dravodor.FUIS.ActionProgress;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using OID = DS.OID;
    using String = System.String;
    using SortOrderSet = DS.SortOrderSet;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    
    [ToolboxItem(false)]
    [Browsable(false)]
    class ProgressPage : ActionsPage, IAction
    {
        #region Поля
        private WizardConvertingDifferentTypesOfFields _Wizard;
        #endregion
        
        #region Отладка/Тест
        private IContainer components;
        #endregion
        
        #region Конструктор
        public ProgressPage()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Свойства
        public String Description
        {
            get
            {
                return Resources.Wizard_converting;
            }
        }
        #endregion
        
        #region Методы
        public void BeginTransaction()
        {
        }
        
        public void Perform(INotificatable actionProgressNotificatable)
        {
            _Wizard = Master as WizardConvertingDifferentTypesOfFields;
            SelectDocumentType selectDocumentTypePage = (SelectDocumentType)GetPreviousPage(typeof(SelectDocumentType));
            SelectDocumentTypeFields selectDocumentTypeFieldsPage = (SelectDocumentTypeFields)GetPreviousPage(typeof(SelectDocumentTypeFields));

            OID selectedDocumentTypeOID = selectDocumentTypePage.SelectedDocumentTypeOID;
            TPropertyTag firstTag = selectDocumentTypeFieldsPage.FirstTag;
            TPropertyTag secondTag = selectDocumentTypeFieldsPage.SecondTag;

            var tableRestrictionHelper = new TableRestrictionHelper(DS.resProperty.ConstVal,
                                                                    new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID,
                                                                                                  selectedDocumentTypeOID,
                                                                                                  DS.relopEQ.ConstVal));
    
            OID[] objects = _Wizard.Session.ObjectDataManager.GetObjectsInContainers(null,
                                                                                     tableRestrictionHelper.GetTableRestriction(),
                                                                                     default(SortOrderSet));
            if (objects == null || objects.Length == 0)
            {
                return;
            }

            const Int32 groupSize = 500;
            if (firstTag.Type.Equals(secondTag.Type))
            {
                for (Int32 i = 0; i < objects.Length;)
                {
                    var oids = new List<OID>();
                    var objProps = new List<ObjectProperty[]>();

                    Int32 count = Math.Min(groupSize, objects.Length - i);
                    if (count == 0)
                    {
                        break;
                    }

                    var tempObjects = new OID[count];
                    Array.Copy(objects, i, tempObjects, 0, count);
                    IPropertyValueHolder[][] props = _Wizard.Session.GetObjectsProperties(tempObjects, new[] { firstTag });

                    for (Int32 j = 0; j < count; j++)
                    {
                        if (props[j][0].Exists == false)
                        {
                            continue;
                        }

                        oids.Add(tempObjects[j]);
                        objProps.Add(new[] { new ObjectProperty(secondTag, props[j][0].Property) });
                    }

                    i += count;

                    if (oids.Count != 0)
                    {
                        _Wizard.Session.ObjectDataManager.SetProperties(oids.ToArray(), objProps.ToArray());
                    }
                }
            }
            else
            {
                switch (firstTag.Type)
                {
                    case DS.ptString8.ConstVal:
                        {
                            //String to BinData
                            for (Int32 i = 0; i < objects.Length;)
                            {
                                var oids = new List<OID>();
                                var objProps = new List<ObjectProperty[]>();

                                Int32 count = Math.Min(groupSize, objects.Length - i);
                                if (count == 0)
                                {
                                    break;
                                }

                                var tempObjects = new OID[count];
                                Array.Copy(objects, i, tempObjects, 0, count);
                                IPropertyValueHolder[][] props = _Wizard.Session.GetObjectsProperties(tempObjects, new[] { firstTag });

                                for (Int32 j = 0; j < count; j++)
                                {
                                    if (props[j][0].Exists == false)
                                    {
                                        continue;
                                    }

                                    oids.Add(tempObjects[j]);
                                    String val = props[j][0].Property.GetstrVal();
                                    ObjectProperty property = ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes(val), secondTag);
                                    objProps.Add(new[] { property });
                                }

                                i += count;

                                if (oids.Count != 0)
                                {
                                    _Wizard.Session.ObjectDataManager.SetProperties(oids.ToArray(), objProps.ToArray());
                                }
                            }
                            break;
                        }
                    case DS.ptBinary.ConstVal:
                        {
                            //BinData to String
                            for (Int32 i = 0; i < objects.Length;)
                            {
                                var oids = new List<OID>();
                                var objProps = new List<ObjectProperty[]>();

                                Int32 count = Math.Min(groupSize, objects.Length - i);
                                if (count == 0)
                                {
                                    break;
                                }

                                var tempObjects = new OID[count];
                                Array.Copy(objects, i, tempObjects, 0, count);
                                IPropertyValueHolder[][] props = _Wizard.Session.GetObjectsProperties(tempObjects, new[] { firstTag });

                                for (Int32 j = 0; j < count; j++)
                                {
                                    if (props[j][0].Exists == false)
                                    {
                                        continue;
                                    }

                                    oids.Add(tempObjects[j]);
                                    Byte[] val = props[j][0].Property.GetbinVal();
                                    ObjectProperty property = ObjectPropertyBuilder.Create(Encoding.UTF8.GetString(val), secondTag);
                                    objProps.Add(new[] { property });
                                }

                                i += count;

                                if (oids.Count != 0)
                                {
                                    _Wizard.Session.ObjectDataManager.SetProperties(oids.ToArray(), objProps.ToArray());
                                }
                            }
                            break;
                        }
                    case DS.ptOID.ConstVal:
                        {
                            //OID to multiple OID
                            for (Int32 i = 0; i < objects.Length;)
                            {
                                var oids = new List<OID>();
                                var objProps = new List<ObjectProperty[]>();

                                Int32 count = Math.Min(groupSize, objects.Length - i);
                                if (count == 0)
                                {
                                    break;
                                }

                                var tempObjects = new OID[count];
                                Array.Copy(objects, i, tempObjects, 0, count);
                                IPropertyValueHolder[][] props = _Wizard.Session.GetObjectsProperties(tempObjects, new[] { firstTag });

                                for (Int32 j = 0; j < count; j++)
                                {
                                    if (props[j][0].Exists == false)
                                    {
                                        continue;
                                    }

                                    oids.Add(tempObjects[j]);
                                    OID val = props[j][0].Property.GetoidVal();
                                    ObjectProperty property = ObjectPropertyBuilder.Create(new[] { val }, secondTag);
                                    objProps.Add(new[] { property });
                                }

                                i += count;

                                if (oids.Count != 0)
                                {
                                    _Wizard.Session.ObjectDataManager.SetProperties(oids.ToArray(), objProps.ToArray());
                                }
                            }
                            break;
                        }
                    case DS.ptmvOID.ConstVal:
                        {
                            //Multiple OID to OID
                            for (Int32 i = 0; i < objects.Length;)
                            {
                                var oids = new List<OID>();
                                var objProps = new List<ObjectProperty[]>();

                                Int32 count = Math.Min(groupSize, objects.Length - i);
                                if (count == 0)
                                {
                                    break;
                                }

                                var tempObjects = new OID[count];
                                Array.Copy(objects, i, tempObjects, 0, count);
                                IPropertyValueHolder[][] props = _Wizard.Session.GetObjectsProperties(tempObjects, new[] { firstTag });

                                for (Int32 j = 0; j < count; j++)
                                {
                                    if (props[j][0].Exists == false)
                                    {
                                        continue;
                                    }

                                    var mvVal = props[j][0].Property.GetMVoidVal();
                                    if (!mvVal.Any())
                                    {
                                        continue;
                                    }

                                    oids.Add(tempObjects[j]);
                                    ObjectProperty property = ObjectPropertyBuilder.Create(mvVal[0], secondTag);
                                    objProps.Add(new[] { property });
                                }

                                i += count;

                                if (oids.Count != 0)
                                {
                                    _Wizard.Session.ObjectDataManager.SetProperties(oids.ToArray(), objProps.ToArray());
                                }
                            }
                            break;
                        }
                }
            }
        }
        
        public void CommitTransaction()
        {
        }
        
        public void RollbackTransaction()
        {
        }
        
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
    
    
    [ToolboxItem(false)]
    [Browsable(false)]
    // SelectDocumentType
    class SelectDocumentType : Page
    {
        #region Поля
        private WizardConvertingDifferentTypesOfFields _Wizard;
        private IObjectContainer _CategoriesContainer;
        private Timer _Timer;
        #endregion

        #region Отладка/Тест
        private IContainer components;
        private ObjectContainerControl _ExcludedCategoriesContainer;
        private TextBox _FilterTextBox;
        private Label _FilterLabel;
        #endregion

        #region Конструктор
        public SelectDocumentType()
        {
            InitializeComponent();
        }
        #endregion

        #region Обработчики событий
        private void SelectDocumentType_ShowPage(object sender, Page.ShowEventArgs e)
        {
            _Wizard = Master as WizardConvertingDifferentTypesOfFields;
            if (_CategoriesContainer == null)
            {
                IObjectPropertyHolder holder = _Wizard.Session.OpenObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID)["Categories"];
                _CategoriesContainer = holder.OpenChildrenObjectsContainer();
                _CategoriesContainer.ReSetFetchedAttributes(new[] { "Unique name" });

                ICategoryDescriptionHolder descriptionHolder = _Wizard.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.System.Category" })[0];
                _ExcludedCategoriesContainer.Columns.Add(descriptionHolder["Icon"], typeof(DataGridViewImageColumn)).DataGridViewColumn.DefaultCellStyle.NullValue = IconManager.ImageList.Images[0];

                _ExcludedCategoriesContainer.Columns.Add(descriptionHolder["Display name"]);
                
                _ExcludedCategoriesContainer.ObjectContainer = _CategoriesContainer;

                _ExcludedCategoriesContainer.Columns[0].Resizable = false;
                _ExcludedCategoriesContainer.Columns[0].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                _ExcludedCategoriesContainer.Columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _ExcludedCategoriesContainer.Columns[1].DataGridViewColumn.DataGridView.MultiSelect = false;

                Master.NextEnabled = false;
            }
            _FilterTextBox.Focus();
            if (_Timer == null)
            {
                _Timer = new Timer();
                _Timer.Interval = 400;
                _Timer.Tick += _Timer_Tick;
            }
        }

        private void _Timer_Tick(Object sender, EventArgs e)
        {
            _Timer.Stop();
            _Filter();
        }
        #endregion

        #region Методы
        private void _Filter()
        {
            if (String.IsNullOrWhiteSpace(_FilterTextBox.Text))
            {
                _ExcludedCategoriesContainer.RestrictObjectContainer(null);
                return;
            }

            var tableRestrictionHelper = new TableRestrictionHelper(DS.resContent.ConstVal,
                                                                    new ContentRestrictionHelper(PropertyTags.DisplayName,
                                                                                                 _FilterTextBox.Text,
                                                                                                 DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal));

            _ExcludedCategoriesContainer.RestrictObjectContainer(tableRestrictionHelper.GetTableRestriction());
        }
        
        public OID SelectedDocumentTypeOID
        {
            get
            {
                return _ExcludedCategoriesContainer.Selection.GetObjectOID(_ExcludedCategoriesContainer.Selection.GetFirstSelectedIndex());
            }
        }
        
        private void _ExcludedCategoriesContainer_SelectionChanged(object sender, EventArgs e)
        {
            if (_ExcludedCategoriesContainer.Selection.GetFirstSelectedIndex() == -1)
            {
                _Wizard.NextEnabled = false;
                return;
            }

            _Wizard.NextEnabled = true;
        }
        
        private void _FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            _Timer.Stop();
            _Timer.Start();
        }

        private void _FilterTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Down)
            {
                return;
            }
            if (_ExcludedCategoriesContainer.Selection.GetFirstSelectedIndex() == -1 && _ExcludedCategoriesContainer.Count > 0)
            {
                _ExcludedCategoriesContainer.Selection.SetSelection(new[] { _ExcludedCategoriesContainer.Selection.GetObjectOID(0) });
            }
            _ExcludedCategoriesContainer.Focus();
        }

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDocumentType));
			this._ExcludedCategoriesContainer = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._FilterTextBox = new System.Windows.Forms.TextBox();
			this._FilterLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _ExcludedCategoriesContainer
			// 
			resources.ApplyResources(this._ExcludedCategoriesContainer, "_ExcludedCategoriesContainer");
			this._ExcludedCategoriesContainer.IsHorizontalSplitterMoved = false;
			this._ExcludedCategoriesContainer.IsVerticalSplitterMoved = false;
			this._ExcludedCategoriesContainer.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ExcludedCategoriesContainer.LinkedDocumentParentOID")));
			this._ExcludedCategoriesContainer.Name = "_ExcludedCategoriesContainer";
			this._ExcludedCategoriesContainer.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._ExcludedCategoriesContainer.SaveSettings = false;
			this._ExcludedCategoriesContainer.ShowLinkedDocument = false;
			this._ExcludedCategoriesContainer.ViewSite = null;
			this._ExcludedCategoriesContainer.SelectionChanged += new System.EventHandler(this._ExcludedCategoriesContainer_SelectionChanged);
			// 
			// _FilterTextBox
			// 
			resources.ApplyResources(this._FilterTextBox, "_FilterTextBox");
			this._FilterTextBox.Name = "_FilterTextBox";
			this._FilterTextBox.TextChanged += new System.EventHandler(this._FilterTextBox_TextChanged);
			this._FilterTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._FilterTextBox_KeyDown);
			// 
			// _FilterLabel
			// 
			resources.ApplyResources(this._FilterLabel, "_FilterLabel");
			this._FilterLabel.Name = "_FilterLabel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._FilterLabel);
			this.Controls.Add(this._FilterTextBox);
			this.Controls.Add(this._ExcludedCategoriesContainer);
			this.Name = "SelectDocumentType";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectDocumentType_ShowPage);
			this.Controls.SetChildIndex(this._ExcludedCategoriesContainer, 0);
			this.Controls.SetChildIndex(this._FilterTextBox, 0);
			this.Controls.SetChildIndex(this._FilterLabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }


    [ToolboxItem(false)]
    [Browsable(false)]
    // SelectDocumentTypeFields
    class SelectDocumentTypeFields : Page
    {
        #region Поля
        private WizardConvertingDifferentTypesOfFields _Wizard;
        private List<IAttributeDescriptionHolder> _Attributes;
        private OID _LastSelectedDocumentTypeOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private TPropertyTag _FirstTag;
        private TPropertyTag _SecondTag;
        #endregion

        #region Отладка/Тест
        private IContainer components;
        private ComboBox _FieldFromComboBox;
        private ComboBox _FieldToComboBox;
        private Label _FirstFieldLabel;
        private Label _SecondFieldLabel;
        private Label _InfoLabel;
        private PictureBox _InfoPictureBox;
        #endregion

        #region Конструктор
        public SelectDocumentTypeFields()
        {
            InitializeComponent();
            _InfoPictureBox.Image = Resources.InfoImage;
        }
        #endregion

        #region Обработчики событий
        private void SelectDocumentTypeFields_ShowPage(object sender, Page.ShowEventArgs e)
        {
            var selectDocumentTypePage = (SelectDocumentType)GetPreviousPage(typeof(SelectDocumentType));
            if (OIDExtensions.IsEquals(LastSelectedDocumentTypeOID, selectDocumentTypePage.SelectedDocumentTypeOID))
            {
                if ((IAttributeDescriptionHolder)_FieldToComboBox.SelectedItem == null)
                {
                    Master.NextEnabled = false;
                }
                return;
            }
            LastSelectedDocumentTypeOID = selectDocumentTypePage.SelectedDocumentTypeOID;
            Master.NextEnabled = false;

            this._FieldFromComboBox.Items.Clear();
            this._FieldToComboBox.Items.Clear();

            _Attributes = new List<IAttributeDescriptionHolder>();
            _Wizard = Master as WizardConvertingDifferentTypesOfFields;

            IAttributeDescriptionHolder[] attributes = _Wizard.Session.CategoriesManager.GetCategories(new[] { selectDocumentTypePage.SelectedDocumentTypeOID })[0].Attributes;
            if (attributes == null || attributes.Length == 0)
            {
                return;
            }

            AttributeDescription2[] attributesDescription2 = _Wizard.Session.CategoriesManager.GetAttributesDescription2(attributes);

            for (Int32 i = 0; i < attributes.Length; i++)
            {
                if (attributesDescription2[i].Hidden)
                {
                    continue;
                }
                _Attributes.Add(attributes[i]);
            }

            if (_Attributes.Count == 0)
            {
                return;
            }

            for (Int32 i=0; i<_Attributes.Count; i++)
            {
                this._FieldFromComboBox.Items.Add(_Attributes[i]);
            }
        }
        
        private OID LastSelectedDocumentTypeOID
        {
            get
            {
                return _LastSelectedDocumentTypeOID;
            }
            set
            {
                _LastSelectedDocumentTypeOID = value;
            }
        }

        private void _FieldFromComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master.NextEnabled = false;
            var selectedField = (IAttributeDescriptionHolder)_FieldFromComboBox.SelectedItem;
            if (selectedField == null)
            {
                return;
            }
            this._FieldToComboBox.Items.Clear();

            switch (selectedField.Tag.Type)
            {
                case DS.ptString8.ConstVal:
                case DS.ptBinary.ConstVal:
                    {
                        //String or BinData -> String or BinData
                        foreach (var attribute in _Attributes)
                        {
                            if (attribute.Equals(selectedField))
                            {
                                continue;
                            }
                            if (attribute.Tag.Type == DS.ptString8.ConstVal || attribute.Tag.Type == DS.ptBinary.ConstVal)
                            {
                                _FieldToComboBox.Items.Add(attribute);
                            }
                        }
                        break;
                    }
                case DS.ptOID.ConstVal:
                case DS.ptmvOID.ConstVal:
                    {
                        //OID or multiple OID -> OID or multiple OID
                        foreach (var attribute in _Attributes)
                        {
                            if (attribute.Equals(selectedField))
                            {
                                continue;
                            }
                            if (attribute.Tag.Type == DS.ptOID.ConstVal || attribute.Tag.Type == DS.ptmvOID.ConstVal)
                            {
                                _FieldToComboBox.Items.Add(attribute);
                            }
                        }
                        break;
                    }
                default:
                    {
                        //Other types -> same type
                        foreach (var attribute in _Attributes)
                        {
                            if (attribute.Equals(selectedField))
                            {
                                continue;
                            }
                            TPropertyTag tag = attribute.Tag;
                            if (tag.Type.Equals(selectedField.Tag.Type))
                            {
                                _FieldToComboBox.Items.Add(attribute);
                            }
                        }
                        break;
                    }
            }
        }

        private void _FieldToComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Master.NextEnabled = false;
            if ((IAttributeDescriptionHolder)_FieldToComboBox.SelectedItem == null)
            {
                return;
            }
            Master.NextEnabled = true;
        }
        
        private IAttributeDescriptionHolder FirstAttribute
        {
            get
            {
                return (IAttributeDescriptionHolder)_FieldFromComboBox.SelectedItem;
            }
        }

        private IAttributeDescriptionHolder SecondAttribute
        {
            get
            {
                return (IAttributeDescriptionHolder)_FieldToComboBox.SelectedItem;
            }
        }

        public TPropertyTag FirstTag
        {
            get
            {
                return _FirstTag;
            }
            set
            {
                _FirstTag = value;
            }
        }

        public TPropertyTag SecondTag
        {
            get
            {
                return _SecondTag;
            }
            set
            {
                _SecondTag = value;
            }
        }

        private void SelectDocumentTypeFields_ValidatedPage(object sender, EventArgs e)
        {
            FirstTag = FirstAttribute.Tag;
            SecondTag = SecondAttribute.Tag;
        }
        #endregion

        #region Отладка/Тест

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDocumentTypeFields));
			this._FieldFromComboBox = new System.Windows.Forms.ComboBox();
			this._FieldToComboBox = new System.Windows.Forms.ComboBox();
			this._FirstFieldLabel = new System.Windows.Forms.Label();
			this._SecondFieldLabel = new System.Windows.Forms.Label();
			this._InfoLabel = new System.Windows.Forms.Label();
			this._InfoPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _FieldFromComboBox
			// 
			resources.ApplyResources(this._FieldFromComboBox, "_FieldFromComboBox");
			this._FieldFromComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._FieldFromComboBox.FormattingEnabled = true;
			this._FieldFromComboBox.Name = "_FieldFromComboBox";
			this._FieldFromComboBox.SelectedIndexChanged += new System.EventHandler(this._FieldFromComboBox_SelectedIndexChanged);
			// 
			// _FieldToComboBox
			// 
			resources.ApplyResources(this._FieldToComboBox, "_FieldToComboBox");
			this._FieldToComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._FieldToComboBox.FormattingEnabled = true;
			this._FieldToComboBox.Name = "_FieldToComboBox";
			this._FieldToComboBox.SelectedIndexChanged += new System.EventHandler(this._FieldToComboBox_SelectedIndexChanged);
			// 
			// _FirstFieldLabel
			// 
			resources.ApplyResources(this._FirstFieldLabel, "_FirstFieldLabel");
			this._FirstFieldLabel.Name = "_FirstFieldLabel";
			// 
			// _SecondFieldLabel
			// 
			resources.ApplyResources(this._SecondFieldLabel, "_SecondFieldLabel");
			this._SecondFieldLabel.Name = "_SecondFieldLabel";
			// 
			// _InfoLabel
			// 
			resources.ApplyResources(this._InfoLabel, "_InfoLabel");
			this._InfoLabel.Name = "_InfoLabel";
			// 
			// _InfoPictureBox
			// 
			resources.ApplyResources(this._InfoPictureBox, "_InfoPictureBox");
			this._InfoPictureBox.Name = "_InfoPictureBox";
			this._InfoPictureBox.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._InfoPictureBox);
			this.Controls.Add(this._InfoLabel);
			this.Controls.Add(this._SecondFieldLabel);
			this.Controls.Add(this._FirstFieldLabel);
			this.Controls.Add(this._FieldToComboBox);
			this.Controls.Add(this._FieldFromComboBox);
			this.Name = "SelectDocumentTypeFields";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectDocumentTypeFields_ShowPage);
			this.ValidatedPage += new System.EventHandler(this.SelectDocumentTypeFields_ValidatedPage);
			this.Controls.SetChildIndex(this._FieldFromComboBox, 0);
			this.Controls.SetChildIndex(this._FieldToComboBox, 0);
			this.Controls.SetChildIndex(this._FirstFieldLabel, 0);
			this.Controls.SetChildIndex(this._SecondFieldLabel, 0);
			this.Controls.SetChildIndex(this._InfoLabel, 0);
			this.Controls.SetChildIndex(this._InfoPictureBox, 0);
			((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
