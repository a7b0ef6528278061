/*
 * A settings page for a department object, loaded by the form host. ActivateRoutine calls
 * _Refresh, which reads the department's properties from ObjectHolder into a checkbox, an index
 * text box, a registrator combo box and two department-reference editors. Each control's change
 * event then reports the edit back through the base class's Process* methods. Both reference
 * editors mark a choice of the department itself with an error icon, but only the
 * chancery-department editor blocks saving, through CanSave. SaveCompleted re-runs _Refresh so
 * that the stored baselines match what was just saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ToNumber;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace Dravodor.JalmeZo.DepartmentManagement.Plugin
{
    /// <summary>
    /// Hidden from the designer toolbox and property browser, so the page is only created in code
    /// by the plugin.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    internal class ChangeCancelaria : BasePropertiesControl
    {
        private System.Windows.Forms.CheckBox _CheckBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox _DefaultRegistratorComboBox;
        /// <summary>
        /// Checkbox value as last loaded by _Refresh; _CheckBox_CheckedChanged passes it as the old
        /// value.
        /// </summary>
        private bool _ExecRegistration;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox indexTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox _ChanceryTheDepartmentGroupBox;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ChanceryDepartment;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _FindingLinkedDocumentsGroupBox;
        private System.Windows.Forms.Label label5;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _FindInDepartment;

        /// <summary>
        /// Both property tags are kept in fields because the refresh, change and save paths all use
        /// them.
        /// </summary>
        private TPropertyTag _ExecRegistrationAttributeTag = PropertyTags.Department_EDMS.SendIncomingForExecutionDocumentsForRegistration;
        private TPropertyTag _DefaultRegistratorDepartmentAttributeTag = PropertyTags.Department_EDMS_Autoregistration.DefaultRegistrator;

        /// <summary>
        /// These are the OIDs the two reference editors held at the last refresh, or Unspecified
        /// when the property was absent. They are the baseline passed to
        /// ProcessObjectReferenceValueChanged.
        /// </summary>
        private OID _ChanceryDepartmentInitialValueOID = ApplicationServer.Converters.OID.Unspecified;
        private OID _FindInDepartmentInitialValueOID = ApplicationServer.Converters.OID.Unspecified;

        public ChangeCancelaria()
        {
            InitializeComponent();
        }

        #region FormHost overrides

        /// <summary>
        /// The icon comes from resources, and assignments through the setter are ignored.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resources.canc1;
            }
            set
            {
            }
        }

        protected override void Init(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _Refresh();
        }

        /// <summary>
        /// Copies the current property values into every control and rewires the reference editors.
        /// It runs on activation and again after each save.
        /// </summary>
        private void _Refresh()
        {
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder todayFormMode = ObjectHolder[_ExecRegistrationAttributeTag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder indexAttrib = ObjectHolder[PropertyTags.Department_EDMS.IndexForRegistrationNumber];

            // When the object has no holder for this property, the whole checkbox group is
            // disabled and the box is shown unchecked.
            groupBox1.Enabled = todayFormMode != null;
            if ((todayFormMode != null) && (todayFormMode.Exists))
            {
                // The chained assignment sets _ExecRegistration before Checked. If CheckedChanged
                // fires, the handler therefore receives the same old and new value.
                _CheckBox.Checked = _ExecRegistration = todayFormMode.BoolValue;
            }
            else
            {
                _CheckBox.Checked = _ExecRegistration = false;
            }
            // When the index property is absent, the text box keeps its previous text. Setting
            // Text can raise TextChanged, which writes the value back.
            if ((indexAttrib != null) && (indexAttrib.Exists))
            {
                indexTextBox.Text = indexAttrib.StringValue;
            }
            // The combo must be filled before an item is selected. Selecting an item raises
            // SelectedIndexChanged, so the registrator handler also runs during a refresh.
            _GetDefaultRegistartors();
            _SelectComboBoxItem(_DefaultRegistratorComboBox, ObjectHolder[_DefaultRegistratorDepartmentAttributeTag].Exists
                                                             ? ObjectHolder[_DefaultRegistratorDepartmentAttributeTag].OID
                                                             : ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID);
            // The handler is detached while Attribute and Value are assigned, so these assignments
            // are not reported as user edits. It is reattached at the end.
            _ChanceryDepartment.OnValueChanged -= _ChanceryDepartment_OnValueChanged;
            _ChanceryDepartment.Attribute = ObjectHolder[PropertyTags.Department_EDMS.CancelariaDepartment].Attribute;
            _ChanceryDepartment.FormManager = FormManager;
            _ChanceryDepartment.DictionaryOID = DepartmentDictionary.Folder.OID;
            _ChanceryDepartment.UseObjectModelForm = true;

            // This restriction requires ObjectOID to differ from this department's Id, so the
            // picker lists cannot offer the department itself. Both editors share the restriction.
            PropertyRestrictionHelper dep =
                new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                                              ObjectHolder.Id, DS.relopNE.ConstVal);
            TableRestrictionHelper rest = new TableRestrictionHelper(DS.resAND.ConstVal, dep);
            _ChanceryDepartment.ContentsRestriction = rest;
            if (ObjectHolder[PropertyTags.Department_EDMS.CancelariaDepartment].Exists)
            {
                // The editor value and the baseline OID are set together, so a later change is
                // measured against what was loaded.
                _ChanceryDepartment.Value = _ChanceryDepartmentInitialValueOID =
                                            ObjectHolder[PropertyTags.Department_EDMS.CancelariaDepartment].OID;
            }
            else
            {
                _ChanceryDepartment.Value = null;
                _ChanceryDepartmentInitialValueOID = ApplicationServer.Converters.OID.Unspecified;
            }
            _ChanceryDepartment.OnValueChanged += _ChanceryDepartment_OnValueChanged;

            _FindInDepartment.OnValueChanged -= _FindInDepartment_OnValueChanged;
            _FindInDepartment.Attribute = ObjectHolder[DepartmentSettings.Attributes.DepartmentToSearchForRelatedDocuments.Tag].Attribute;
            _FindInDepartment.FormManager = FormManager;
            _FindInDepartment.DictionaryOID = DepartmentDictionary.Folder.OID;
            _FindInDepartment.UseObjectModelForm = true;
            _FindInDepartment.ContentsRestriction = rest;
            if (ObjectHolder[DepartmentSettings.Attributes.DepartmentToSearchForRelatedDocuments.Tag].Exists)
            {
                _FindInDepartment.Value = _FindInDepartmentInitialValueOID =
                                          ObjectHolder[DepartmentSettings.Attributes.DepartmentToSearchForRelatedDocuments.Tag].OID;
            }
            else
            {
                _FindInDepartment.Value = null;
                _FindInDepartmentInitialValueOID = ApplicationServer.Converters.OID.Unspecified;
            }
            _FindInDepartment.OnValueChanged += _FindInDepartment_OnValueChanged;
        }
        /// <summary>
        /// Reports the edit relative to the loaded OID, then refreshes the error icon for this
        /// editor.
        /// </summary>
        private void _FindInDepartment_OnValueChanged(object sender, EventArgs e)
        {
            ProcessObjectReferenceValueChanged(_FindInDepartmentInitialValueOID, _FindInDepartment, DepartmentSettings.Attributes.DepartmentToSearchForRelatedDocuments.Tag);
            _UpdateFindInErrState();
        }
        /// <summary>
        /// The value is valid when it is empty or any department other than this one. A null value
        /// passes.
        /// </summary>
        private bool _ValidateFindInDepartment()
        {
            if ((_FindInDepartment.Value != null) && OIDExtensions.IsEquals((OID)_FindInDepartment.Value, ObjectHolder.Id))
            {
                return false;
            }
            return true;
        }
        private void _UpdateFindInErrState()
        {
            // The error is cleared first, so an earlier message disappears once the value becomes
            // valid.
            _ErrorProvider.SetError(_FindInDepartment, null);
            if (!_ValidateFindInDepartment())
            {
                // A negative padding of -60 pulls the error icon 60 pixels back toward the editor
                // instead of placing it beyond the editor's edge.
                _ErrorProvider.SetIconPadding(_FindInDepartment, -60);
                _ErrorProvider.SetError(_FindInDepartment, Resources.CantSelectCurrentDepartment);
            }
        }

        private void _ChanceryDepartment_OnValueChanged(object sender, EventArgs e)
        {
            ProcessObjectReferenceValueChanged(_ChanceryDepartmentInitialValueOID, _ChanceryDepartment, PropertyTags.Department_EDMS.CancelariaDepartment);
            _UpdateErrState();
        }
        /// <summary>
        /// This follows the same rule as _ValidateFindInDepartment. CanSave also relies on it.
        /// </summary>
        private bool _ValidateCancelariaDepartment()
        {
            if ((_ChanceryDepartment.Value != null) && OIDExtensions.IsEquals((OID)_ChanceryDepartment.Value, ObjectHolder.Id))
            {
                return false;
            }
            return true;
        }
        private void _UpdateErrState()
        {
            _ErrorProvider.SetError(_ChanceryDepartment, null);
            if (!_ValidateCancelariaDepartment())
            {
                _ErrorProvider.SetIconPadding(_ChanceryDepartment, -60);
                _ErrorProvider.SetError(_ChanceryDepartment, Resources.CantSelectCurrentDepartment);
            }
        }

        /// <summary>
        /// Builds the registrator list as the intersection of two OID sets: the actors of
        /// Groups.Registers, and the employee-dictionary children whose Department equals this
        /// department. For example, actors {A,B,C} and employees {B,C,D} give {B,C}.
        /// </summary>
        private void _GetDefaultRegistartors()
        {
            OID departmentOID = ObjectHolder.Id;
            OID[] registratorsOIDs = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)ObjectHolder).Session.AccessControlManager.GroupManagment.GetActors(Groups.Registers);
            OID[] empOIDs =
                ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(new[] {EmployeeDictionary.ID},
                                                                   new TPropertyTag[] {EmployeeDictionary.Attributes.Employees.Tag},
                                                                   new TableRestrictionHelper(
                                                                           DS.resAND.ConstVal,
                                                                           new PropertyRestrictionHelper(
                                                                               Employee.Attributes.Department.Tag, departmentOID,
                                                                               DS.relopEQ.ConstVal)).
                    GetTableRestriction(), true, true);
            OID[] registratorsInCurrentDepartmentOIDs =
                Sets.Intersect(registratorsOIDs, empOIDs).ToArray();
            _FillComboBox(_DefaultRegistratorComboBox, registratorsInCurrentDepartmentOIDs);
        }

        /// <summary>
        /// Display names are fetched in one call, and resVal[i] corresponds to objectOIDs[i].
        /// </summary>
        private void _FillComboBox(ComboBox comboBox, OID[] objectOIDs)
        {
            ObjectProperty[][] resVal = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(objectOIDs,
                new TPropertyTag[]
                {
                    ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName
                });
            // The registrator combo is cleared, and then an Unspecified entry is always placed at
            // index 0. _SelectComboBoxItem and the selection handler both treat index 0 as "no
            // registrator".
            _DefaultRegistratorComboBox.Items.Clear();
            comboBox.Items.Add(new ObjectDescriptor(ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, Resources.Unspecified));
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // Entries whose returned property tag type is 10 are skipped. Combo indexes
                // therefore need not equal objectOIDs indexes plus one.
                if (resVal[i][0].PropertyTag.Type != 10)
                {
                    comboBox.Items.Add(new ObjectDescriptor(objectOIDs[i], resVal[i][0].Value.GetstrVal()));
                }
            }
        }

        /// <summary>
        /// Selects the entry whose OID matches itemOID. Empty, unspecified and unmatched OIDs all
        /// fall back to index 0. For example, an OID of a former registrator who is no longer
        /// listed selects Unspecified.
        /// </summary>
        private void _SelectComboBoxItem(ComboBox comboBox, OID itemOID)
        {
            if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(itemOID))
            {
                comboBox.SelectedIndex = 0;
                return;
            }
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                ObjectDescriptor item = comboBox.Items[i] as ObjectDescriptor;
                if (item != null)
                {
                    if (ApplicationServer.Converters.OID.Equals(item.OID, itemOID))
                    {
                        comboBox.SelectedIndex = i;
                        return;
                    }
                }
            }
            comboBox.SelectedIndex = 0;
        }

        #endregion

        /// <summary>
        /// Designer-generated layout. Texts, positions and error-icon settings come from the
        /// class's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeCancelaria));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this._CheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._DefaultRegistratorComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.indexTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._ChanceryTheDepartmentGroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this._ChanceryDepartment = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._FindingLinkedDocumentsGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this._FindInDepartment = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._ChanceryTheDepartmentGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._FindingLinkedDocumentsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._CheckBox);
            this._ErrorProvider.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this._ErrorProvider.SetError(this.label3, resources.GetString("label3.Error"));
            this._ErrorProvider.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // 
            // _CheckBox
            // 
            resources.ApplyResources(this._CheckBox, "_CheckBox");
            this._ErrorProvider.SetError(this._CheckBox, resources.GetString("_CheckBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._CheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckBox, ((int)(resources.GetObject("_CheckBox.IconPadding"))));
            this._CheckBox.Name = "_CheckBox";
            this._CheckBox.UseVisualStyleBackColor = true;
            this._CheckBox.CheckedChanged += new System.EventHandler(this._CheckBox_CheckedChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this._DefaultRegistratorComboBox);
            this._ErrorProvider.SetError(this.groupBox3, resources.GetString("groupBox3.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox3, ((int)(resources.GetObject("groupBox3.IconPadding"))));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this._ErrorProvider.SetError(this.label2, resources.GetString("label2.Error"));
            this._ErrorProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // _DefaultRegistratorComboBox
            // 
            resources.ApplyResources(this._DefaultRegistratorComboBox, "_DefaultRegistratorComboBox");
            this._DefaultRegistratorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ErrorProvider.SetError(this._DefaultRegistratorComboBox, resources.GetString("_DefaultRegistratorComboBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._DefaultRegistratorComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DefaultRegistratorComboBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DefaultRegistratorComboBox, ((int)(resources.GetObject("_DefaultRegistratorComboBox.IconPadding"))));
            this._DefaultRegistratorComboBox.Name = "_DefaultRegistratorComboBox";
            this._DefaultRegistratorComboBox.SelectedIndexChanged += new System.EventHandler(this._DefaultRegistratorComboBox_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.indexTextBox);
            this.groupBox2.Controls.Add(this.label1);
            this._ErrorProvider.SetError(this.groupBox2, resources.GetString("groupBox2.Error"));
            this._ErrorProvider.SetIconAlignment(this.groupBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.groupBox2, ((int)(resources.GetObject("groupBox2.IconPadding"))));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // indexTextBox
            // 
            resources.ApplyResources(this.indexTextBox, "indexTextBox");
            this._ErrorProvider.SetError(this.indexTextBox, resources.GetString("indexTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this.indexTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("indexTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.indexTextBox, ((int)(resources.GetObject("indexTextBox.IconPadding"))));
            this.indexTextBox.Name = "indexTextBox";
            this.indexTextBox.TextChanged += new System.EventHandler(this.indexTextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this._ErrorProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this._ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // _ChanceryTheDepartmentGroupBox
            // 
            resources.ApplyResources(this._ChanceryTheDepartmentGroupBox, "_ChanceryTheDepartmentGroupBox");
            this._ChanceryTheDepartmentGroupBox.Controls.Add(this.label4);
            this._ChanceryTheDepartmentGroupBox.Controls.Add(this._ChanceryDepartment);
            this._ErrorProvider.SetError(this._ChanceryTheDepartmentGroupBox, resources.GetString("_ChanceryTheDepartmentGroupBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._ChanceryTheDepartmentGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ChanceryTheDepartmentGroupBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ChanceryTheDepartmentGroupBox, ((int)(resources.GetObject("_ChanceryTheDepartmentGroupBox.IconPadding"))));
            this._ChanceryTheDepartmentGroupBox.Name = "_ChanceryTheDepartmentGroupBox";
            this._ChanceryTheDepartmentGroupBox.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this._ErrorProvider.SetError(this.label4, resources.GetString("label4.Error"));
            this._ErrorProvider.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.label4.Name = "label4";
            // 
            // _ChanceryDepartment
            // 
            resources.ApplyResources(this._ChanceryDepartment, "_ChanceryDepartment");
            this._ChanceryDepartment.Autocomplete = false;
            this._ChanceryDepartment.DisableAutoselect = false;
            this._ChanceryDepartment.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._ChanceryDepartment, resources.GetString("_ChanceryDepartment.Error"));
            this._ChanceryDepartment.FormManager = null;
            this._ErrorProvider.SetIconAlignment(this._ChanceryDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ChanceryDepartment.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ChanceryDepartment, ((int)(resources.GetObject("_ChanceryDepartment.IconPadding"))));
            this._ChanceryDepartment.Name = "_ChanceryDepartment";
            this._ChanceryDepartment.ObjectDescriptorsGetter = null;
            this._ChanceryDepartment.ReadOnly = false;
            this._ChanceryDepartment.RecursiveDictionaryQuery = false;
            this._ChanceryDepartment.SelectButtonOnly = false;
            this._ChanceryDepartment.SelectIfContentMatched = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _FindingLinkedDocumentsGroupBox
            // 
            resources.ApplyResources(this._FindingLinkedDocumentsGroupBox, "_FindingLinkedDocumentsGroupBox");
            this._FindingLinkedDocumentsGroupBox.Controls.Add(this.label5);
            this._FindingLinkedDocumentsGroupBox.Controls.Add(this._FindInDepartment);
            this._ErrorProvider.SetError(this._FindingLinkedDocumentsGroupBox, resources.GetString("_FindingLinkedDocumentsGroupBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._FindingLinkedDocumentsGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FindingLinkedDocumentsGroupBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FindingLinkedDocumentsGroupBox, ((int)(resources.GetObject("_FindingLinkedDocumentsGroupBox.IconPadding"))));
            this._FindingLinkedDocumentsGroupBox.Name = "_FindingLinkedDocumentsGroupBox";
            this._FindingLinkedDocumentsGroupBox.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this._ErrorProvider.SetError(this.label5, resources.GetString("label5.Error"));
            this._ErrorProvider.SetIconAlignment(this.label5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label5.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this.label5, ((int)(resources.GetObject("label5.IconPadding"))));
            this.label5.Name = "label5";
            // 
            // _FindInDepartment
            // 
            resources.ApplyResources(this._FindInDepartment, "_FindInDepartment");
            this._FindInDepartment.Autocomplete = false;
            this._FindInDepartment.DisableAutoselect = false;
            this._FindInDepartment.DisplayAttributeTag = null;
            this._ErrorProvider.SetError(this._FindInDepartment, resources.GetString("_FindInDepartment.Error"));
            this._FindInDepartment.FormManager = null;
            this._ErrorProvider.SetIconAlignment(this._FindInDepartment, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_FindInDepartment.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._FindInDepartment, ((int)(resources.GetObject("_FindInDepartment.IconPadding"))));
            this._FindInDepartment.Name = "_FindInDepartment";
            this._FindInDepartment.ObjectDescriptorsGetter = null;
            this._FindInDepartment.ReadOnly = false;
            this._FindInDepartment.RecursiveDictionaryQuery = false;
            this._FindInDepartment.SelectButtonOnly = false;
            this._FindInDepartment.SelectIfContentMatched = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._FindingLinkedDocumentsGroupBox);
            this.Controls.Add(this._ChanceryTheDepartmentGroupBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "ChangeCancelaria";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._ChanceryTheDepartmentGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._FindingLinkedDocumentsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Passes the value loaded at the last refresh as the old value and the checkbox state as
        /// the new value.
        /// </summary>
        private void _CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(_ExecRegistrationAttributeTag, _ExecRegistration, _CheckBox.Checked);
        }
        /// <summary>
        /// CanSave first applies the base result. When the page is not Activated, the base result
        /// is returned unchanged.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                bool res = base.CanSave;
                if (!this.Activated)
                    return res;
                if (!res)
                    return res;
                // Only the chancery-department rule is checked here. The error icon is shown, so
                // the user can see why saving was refused.
                if (!_ValidateCancelariaDepartment())
                {
                    _UpdateErrState();
                    return false;
                }
                return res;
            }
        }
        /// <summary>
        /// Reloading after a save resets _ExecRegistration and both baseline OIDs to the values
        /// that were just stored.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            if (this.Activated)
            {
                this._Refresh();
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resources.ChangeCancName;
            }
        }
        /// <summary>
        /// Returns true when at least one Groups.Registers child, filtered by Employee Department
        /// equal to this department's Id, comes back from GetChildren. A null result or an empty
        /// array gives false.
        /// </summary>
        private bool _IsExistEmployeeRegiterInCurrentDepartment
        {
            get
            {
                OID[] empOIDs =
                    ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)this.ObjectHolder).Session.ObjectDataManager.GetChildren(new[] { Groups.Registers },
                                                                   new TPropertyTag[] { ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                                                                   new TableRestrictionHelper(
                                                                           DS.resAND.ConstVal,
                                                                           new PropertyRestrictionHelper(
                                                                               Employee.Attributes.Department.Tag, this.ObjectHolder.Id,
                                                                               DS.relopEQ.ConstVal)).
                    GetTableRestriction(), true, true);
                return ((empOIDs != null) && (empOIDs.Length != 0));
            }
        }

        /// <summary>
        /// Index 0, the Unspecified entry, deletes the default-registrator property. Any other
        /// index reports a change from the stored OID, or Unspecified when none is stored, to the
        /// selected descriptor's OID.
        /// </summary>
        private void _DefaultRegistratorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_DefaultRegistratorComboBox.SelectedIndex == 0)
            {
                ProcessValueDeleted(_DefaultRegistratorDepartmentAttributeTag);
            }
            else
            {
                Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder defRegValue = ObjectHolder[_DefaultRegistratorDepartmentAttributeTag];
                ProcessValueChanged(_DefaultRegistratorDepartmentAttributeTag,
                                    (defRegValue != null) && defRegValue.Exists ? defRegValue.OID : ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID,
                                    _DefaultRegistratorComboBox.SelectedIndex != 0
                                        ? ((ObjectDescriptor) _DefaultRegistratorComboBox.SelectedItem).OID
                                        : ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID);
            }
        }

        /// <summary>
        /// Each text change, keystroke by keystroke, is sent straight to the registration-number
        /// index property.
        /// </summary>
        private void indexTextBox_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(indexTextBox.Text, PropertyTags.Department_EDMS.IndexForRegistrationNumber);
        }

        /// <summary>
        /// Actions are left entirely to the base class.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
