/*
 * Edits the EDI integration settings of the department object being viewed: the enable flag, URL,
 * registration code, synchronous mode, naming documents from file names, or a reference to another
 * department whose settings are used instead. ActivateRoutine detaches the change handlers, loads
 * each stored property into both a baseline field and its control, then reattaches the handlers.
 * Each handler then reports the stored baseline and the new control value through
 * ProcessValueChanged, and SaveCompleted turns the saved control values into the new baselines.
 * Enabling integration and choosing another department exclude each other, and CanSave refuses to
 * save while another department with integration enabled has the same code. SettingsFormInfo
 * registers the form and its action for deleting receipts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.EDI;
using SchemaEDI = Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using String = System.String;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// Action name that ActionPerform matches and that SettingsFormInfo.ActionInfos registers;
        /// the two must stay equal or the menu item does nothing.
        /// </summary>
        public static string ActionDeletingReceipt = "_ActionDeletingReceipt";

        /// <summary>
        /// Baseline values, last loaded or saved, passed as the old value to ProcessValueChanged;
        /// they change only in ActivateRoutine and SaveCompleted, never in the change handlers.
        /// </summary>
        private string _URL;
        private string _Edrpou;
        private bool _Enabled;
        private DS.OID _UseOtherDepartmentID;
        private bool _SyncMode;
        private bool _NameFromFileName;

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label _LabelMain;
        private Label _LabelDescr;
        private GroupBox _GroupBoxMain;
        private CheckBox _CheckBoxEnable;
        private Label _LabelURL;
        private Label _StateRegistrationCodeLabel;
        private TextBox _EDRPOUTextBox;
        private TextBox _URLTextBox;
        private ToolTip _ToolTip;
        private GroupBox _GroupBoxUseOtherDepartment;
        private ObjectReferenceValueEditorControl _OtherDepartment;
        private Label label1;
        private GroupBox _GroupBoxSynchro;
        private CheckBox _CheckBoxEnableSyncMode;
        private CheckBox _NameFromFileNameCheckBox;

        /// <summary>
        /// Shows error icons beside the enable checkbox, the registration code box and the
        /// department picker.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();

        public SettingsForm() : base()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        #region BasePropertiesControl Implementation
        public override System.Drawing.Icon FormIcon
        { get { return Resource.icon_Ptah; } }

        /// <summary>
        /// Handlers are detached first so that filling the controls below does not reach
        /// ProcessValueChanged as if the user had edited them. Every baseline is reset so that a
        /// property missing on this object does not keep a value loaded for a previous one.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            this._UnAdviseOnEvents();

            _CheckBoxEnable.Checked = false;
            _URL = null;
            _Edrpou = null;
            _Enabled = false;
            _UseOtherDepartmentID = OID.Unspecified;
            _SyncMode = false;
            _NameFromFileName = false;
            // If the category has no such attribute the picker is left unconfigured; otherwise it
            // is given the current object's id as an item to hide, and _UpdateState still rejects
            // choosing it.
            IAttributeDescriptionHolder attrDescriptor = base.ObjectHolder.Category[SchemaEDI.Settings.UseDepartmentSettings.Tag];
            if (attrDescriptor != null)
            {
                _OtherDepartment.DropDownStyle = ComboBoxStyle.DropDownList;
                _OtherDepartment.Attribute = attrDescriptor;
                _OtherDepartment.HiddenContentsItemOIDs = new DS.OID[] { base.ObjectHolder.Id };
            }

            _ErrorProvider.SetError(_CheckBoxEnable, null);

            // Enabled & Checked
            _CheckBoxEnable.Enabled = _CanEnabledIntegration;
            _CheckBoxEnableSyncMode.Enabled = _CanEnabledIntegration;
            // The message is formatted with the object's display name; the property it reports
            // missing is the one _CanEnabledIntegration checks.
            if (!_CanEnabledIntegration)
            {
                _ErrorProvider.SetError(_CheckBoxEnable, String.Format(Resource.NotRegistrationFolderErrorText, base.ObjectHolder.DisplayName));
                _UpdateState();
            }
            _CheckBoxEnable.Checked = false;
            // Each block below resets its control, then, only if the property exists, copies the
            // stored value into both the baseline and the control with one chained assignment; a
            // missing property leaves false, null or Unspecified.
            IObjectPropertyHolder propEnableEDI = base.ObjectHolder[SchemaEDI.Settings.IntegrationEnabled.Tag];
            if (propEnableEDI != null && propEnableEDI.Exists)
            {
                _Enabled = _CheckBoxEnable.Checked = propEnableEDI.BoolValue;
            }

            // URL
            _URLTextBox.Text = String.Empty;
            IObjectPropertyHolder propUrlEDI = base.ObjectHolder[SchemaEDI.Settings.URL.Tag];
            if (propUrlEDI != null && propUrlEDI.Exists)
            {
                _URL = _URLTextBox.Text = propUrlEDI.StringValue;
            }

            // EDRPOU
            _EDRPOUTextBox.Text = String.Empty;
            IObjectPropertyHolder propEDRPOUEDI = base.ObjectHolder[SchemaEDI.Settings.Edrpou.Tag];
            if (propEDRPOUEDI != null && propEDRPOUEDI.Exists)
            {
                _Edrpou = _EDRPOUTextBox.Text = propEDRPOUEDI.StringValue;
            }
            // A null picker value means no other department, matching the Unspecified baseline.
            _OtherDepartment.Value = null;
            IObjectPropertyHolder propUseDepartment = base.ObjectHolder[SchemaEDI.Settings.UseDepartmentSettings.Tag];
            if (propUseDepartment != null && propUseDepartment.Exists)
            {
                _UseOtherDepartmentID = propUseDepartment.OID;
                _OtherDepartment.Value = _UseOtherDepartmentID;
            }

            // Синхронно взаимодействовать с RegistryModule
            _CheckBoxEnableSyncMode.Checked = false; // сбросим галку "Синхронно взаимодействовать с RegistryModule"
            IObjectPropertyHolder propEnableSyncMode = base.ObjectHolder[SchemaEDI.Settings.SynchronizationMode.Tag];
            if (propEnableSyncMode != null && propEnableSyncMode.Exists)
            {
                _SyncMode = _CheckBoxEnableSyncMode.Checked = propEnableSyncMode.BoolValue;
            }

            // Генерировать имя документа, используя имя выгружаемого файла
            _NameFromFileNameCheckBox.Checked = false;
            IObjectPropertyHolder propGenerateDocumentNameFromFileName =
                base.ObjectHolder[SchemaEDI.Settings.GenerateDocumentNameFromFileName.Tag]; 
            if (propGenerateDocumentNameFromFileName != null && propGenerateDocumentNameFromFileName.Exists)
            {
                _NameFromFileName = _NameFromFileNameCheckBox.Checked = propGenerateDocumentNameFromFileName.BoolValue;
            }

            // Reattached only after every control holds its loaded value, so later changes come
            // from the user or from the cross-resets in the handlers.
            _AdviseOnEvents();
            // Clears any picker error left over from the previous object before _UpdateState
            // validates the picker again.
            _ErrorProvider.SetError(_OtherDepartment, string.Empty);

            _UpdateState();
        }

        /// <summary>
        /// Свойство определяет, может ли быть включена интеграция с EDI.
        /// </summary>
        private bool _CanEnabledIntegration
        {
            // Recomputed on each read: true only when the inbox folder property holder exists and
            // reports a value; an unknown tag, giving a null holder, yields false.
            get
            {
                bool can = false;
                
                // Проверка заполнения свойства "Папка для приема зарегистрированных документов".
                IObjectPropertyHolder propObjectSearchFolderForOutdoor = 
                    base.ObjectHolder[PropertyTags.Department_EDMS.InboxFolderForRegistration];
                if (propObjectSearchFolderForOutdoor != null)
                {
                    can = propObjectSearchFolderForOutdoor.Exists;
                }

                return can;
            }
        }

        /// <summary>
        /// Must be paired with _UnAdviseOnEvents; subscribing twice would run each handler twice
        /// per change. Removal with a new delegate works because delegates compare equal by target
        /// and method.
        /// </summary>
        private void _AdviseOnEvents()
        {
            _URLTextBox.TextChanged += new EventHandler(_URLTextBox_TextChanged);
            _EDRPOUTextBox.TextChanged += new EventHandler(_EDRPOUTextBox_TextChanged);
            _CheckBoxEnable.CheckedChanged += new EventHandler(_CheckBoxEnable_CheckedChanged);
            _OtherDepartment.OnValueChanged += new EventHandler(_OtherDepartment_OnValueChanged);
            _CheckBoxEnableSyncMode.CheckedChanged += new EventHandler(_CheckBoxEnableSyncMode_CheckedChanged);
            _NameFromFileNameCheckBox.CheckedChanged += new EventHandler(_NameFromFileNameCheckBox_CheckedChanged);
        }

        /// <summary>
        /// Each handler passes the setting's tag, its baseline and the control's current value.
        /// </summary>
        private void _NameFromFileNameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<bool>(SchemaEDI.Settings.GenerateDocumentNameFromFileName.Tag, _NameFromFileName, _NameFromFileNameCheckBox.Checked);
            _UpdateState();
        }

        private void _CheckBoxEnableSyncMode_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged<bool>(SchemaEDI.Settings.SynchronizationMode.Tag, _SyncMode, _CheckBoxEnableSyncMode.Checked);
            _UpdateState();
        }

        /// <summary>
        /// Clearing the picker reports the property as deleted, not as changed to null. Choosing a
        /// department unchecks the enable checkbox, whose handler reports that change but does not
        /// touch the picker, because it clears the picker only when checked. For example, picking
        /// department D while enabled reports the department as D, then reports the enable flag as
        /// false, then re-enables the picker.
        /// </summary>
        private void _OtherDepartment_OnValueChanged(object sender, EventArgs e)
        {
            if (_OtherDepartment.Value == null)
            {
                ProcessValueDeleted(SchemaEDI.Settings.UseDepartmentSettings.Tag);
            }
            else
            {
                DS.OID newValue = (DS.OID)_OtherDepartment.Value;
                ProcessValueChanged<DS.OID>(SchemaEDI.Settings.UseDepartmentSettings.Tag, _UseOtherDepartmentID, newValue);
                if (_CheckBoxEnable.Checked)
                    _CheckBoxEnable.Checked = false;
            }
            _UpdateState();
        }

        private void _EDRPOUTextBox_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<string>(SchemaEDI.Settings.Edrpou.Tag, _Edrpou, _EDRPOUTextBox.Text);
        }

        /// <summary>
        /// Checking clears the picker, which raises _OtherDepartment_OnValueChanged with null and
        /// so reports that property as deleted.
        /// </summary>
        private void _CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<bool>(SchemaEDI.Settings.IntegrationEnabled.Tag, _Enabled, _CheckBoxEnable.Checked);
            if (_CheckBoxEnable.Checked)
            {
                _OtherDepartment.Value = null;
            }
            _UpdateState();
        }

        private void _URLTextBox_TextChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<string>(SchemaEDI.Settings.URL.Tag, _URL, _URLTextBox.Text);
        }

        /// <summary>
        /// Removing a handler that is not attached has no effect, so ActivateRoutine can call this
        /// before the first _AdviseOnEvents.
        /// </summary>
        private void _UnAdviseOnEvents()
        {
            _URLTextBox.TextChanged -= new EventHandler(_URLTextBox_TextChanged);
            _EDRPOUTextBox.TextChanged -= new EventHandler(_EDRPOUTextBox_TextChanged);
            _CheckBoxEnable.CheckedChanged -= new EventHandler(_CheckBoxEnable_CheckedChanged);
            _OtherDepartment.OnValueChanged -= new EventHandler(_OtherDepartment_OnValueChanged);
            _CheckBoxEnableSyncMode.CheckedChanged -= new EventHandler(_CheckBoxEnableSyncMode_CheckedChanged);
            _NameFromFileNameCheckBox.CheckedChanged -= new EventHandler(_NameFromFileNameCheckBox_CheckedChanged);
        }

        /// <summary>
        /// The enable checkbox decides which side is editable: when checked, the URL, code, sync
        /// and file-name controls are enabled and the picker is disabled; when unchecked, the
        /// reverse. The picker is then validated, and an error is set if the chosen department is
        /// the current object.
        /// </summary>
        private void _UpdateState()
        {
            var state = _CheckBoxEnable.Checked;
            _URLTextBox.Enabled = _EDRPOUTextBox.Enabled = state;
            _CheckBoxEnableSyncMode.Enabled = state;
            _OtherDepartment.Enabled = !state;
            _NameFromFileNameCheckBox.Enabled = state;

            // Выбран ли корректный отдел, с которого будут браться настроки
            var isOtherDepartmentValueValid = true;
            // Текст с ошибками
            var otherDepartmentValidationText = "";
            // OID не должен совпадать с текущим отделом
            if (_OtherDepartment.Value != null &&
                ((DS.OID)_OtherDepartment.Value).IsEquals(this.ObjectHolder.Id))
            {
                otherDepartmentValidationText = Resource.CannotChooseSelfDepartmentForEDI;
                isOtherDepartmentValueValid = false;
            }

            if (isOtherDepartmentValueValid)
                _ErrorProvider.SetError(_OtherDepartment, String.Empty);
            else
            {
                _ErrorProvider.SetIconPadding(_OtherDepartment, -60);
                _ErrorProvider.SetError(_OtherDepartment, otherDepartmentValidationText);
            }
        }

        /// <summary>
        /// Makes the values just saved the new baselines, so that later edits are compared with
        /// them; a null picker value maps to Unspecified, as in ActivateRoutine. Whether
        /// integration can be enabled is evaluated again, and the error is cleared only when it
        /// can.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _CheckBoxEnable.Enabled = _CanEnabledIntegration;
            if (_CanEnabledIntegration)
                _ErrorProvider.SetError(_CheckBoxEnable, string.Empty); // устанавливаем сброс сообщения об ошибке.
            
            _URL = _URLTextBox.Text;
            _Enabled = _CheckBoxEnable.Checked;
            _Edrpou = _EDRPOUTextBox.Text;
            _SyncMode = _CheckBoxEnableSyncMode.Checked;
            _NameFromFileName = _NameFromFileNameCheckBox.Checked;
            if (_OtherDepartment.Value != null)
                _UseOtherDepartmentID = (DS.OID)_OtherDepartment.Value;
            else
                _UseOtherDepartmentID = OID.Unspecified;
        }

        /// <summary>
        /// The base check runs first, so the code lookup below runs only when the base allows
        /// saving.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (!base.CanSave)
                {
                    return false;
                }
                // валидация должна производиться при сохранении, а не при возникновении ошибки
                return this._ValidateUsingEDRPOU();
            }
        }

        /// <summary>
        /// Returns true before the form is activated and whenever the enable checkbox is unchecked.
        /// Otherwise it queries the department dictionary for departments whose code equals the
        /// entered text and whose integration flag is true, and it fails on the first result that
        /// is not the current object. For example, a result of [current, B] sets an error naming B
        /// and returns false; a result of [current] alone returns true.
        /// </summary>
        private bool _ValidateUsingEDRPOU()
        {
            if (!Activated)
            {
                return true;
            }

            // Clears the previous result first, so that a passing check leaves no stale error.
            _ErrorProvider.SetError(_EDRPOUTextBox, null);
            _ErrorProvider.SetIconPadding(_EDRPOUTextBox, -20);
            if (_CheckBoxEnable.Checked)
            {
                string propDepEDRPOU = _EDRPOUTextBox.Text;
                DS.OID currentDepartment = this.ObjectHolder.Id;
                var restrictEDRPOU = new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                    SchemaEDI.Settings.Edrpou.Tag,
                    propDepEDRPOU,
                    DS.relopEQ.ConstVal);
                var restrictEnabled = new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                    SchemaEDI.Settings.IntegrationEnabled.Tag,
                    true,
                    DS.relopEQ.ConstVal);
                var restrictTable = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                    0,
                    restrictEDRPOU,
                    restrictEnabled);
                DS.OID[] rs = Session.ObjectDataManager.GetChildren(
                    new[] { ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID },
                    new[] { ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag },
                    restrictTable);
                if (rs != null && rs.Length > 0)
                {
                    // Starts as Unspecified, so if every returned id is the current department the
                    // IsEmptyOrUnspecified test below passes.
                    DS.OID otherDepartment = OID.Unspecified;
                    foreach (var item in rs)
                    {
                        if (!item.IsEquals(currentDepartment))
                        {
                            otherDepartment = item;
                            break;
                        }
                    }
                    if (!otherDepartment.IsEmptyOrUnspecified())
                    {
                        var departmentName = Session.GetObjectDisplayName(otherDepartment);
                        _ErrorProvider.SetError(_EDRPOUTextBox, String.Format(Resource.OtherDepartmentHasSameEDRPOU, departmentName));
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Handlers are detached before the base shutdown so that they do not run while the control
        /// is being torn down.
        /// </summary>
        public override void Shutdown()
        {
            this._UnAdviseOnEvents();
            base.Shutdown();
        }

        #region Actions
        /// <summary>
        /// The dialog works on the current object and is disposed when it closes, through the using
        /// block.
        /// </summary>
        private void _ActionDeletingReceipt_Perform()
        {
            using (var frm = new DeletingReceiptForm(ObjectHolder))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The base actions are handled first; this form adds only the receipt-deletion action.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionDeletingReceipt)
            {
                _ActionDeletingReceipt_Perform();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, loads their texts and layout from the form's resources and nests
        /// them in the group boxes; layout is suspended while they are added and resumed at the
        /// end. The tooltip delays are in milliseconds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.pictureBox1 = new PictureBox();
            this._LabelMain = new Label();
            this._LabelDescr = new Label();
            this._GroupBoxMain = new GroupBox();
            this._NameFromFileNameCheckBox = new CheckBox();
            this._GroupBoxSynchro = new GroupBox();
            this._CheckBoxEnableSyncMode = new CheckBox();
            this._GroupBoxUseOtherDepartment = new GroupBox();
            this._OtherDepartment = new ObjectReferenceValueEditorControl();
            this.label1 = new Label();
            this._EDRPOUTextBox = new TextBox();
            this._URLTextBox = new TextBox();
            this._StateRegistrationCodeLabel = new Label();
            this._LabelURL = new Label();
            this._CheckBoxEnable = new CheckBox();
            this._ToolTip = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._GroupBoxMain.SuspendLayout();
            this._GroupBoxSynchro.SuspendLayout();
            this._GroupBoxUseOtherDepartment.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this._ToolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            this._ToolTip.SetToolTip(this._LabelMain, resources.GetString("_LabelMain.ToolTip"));
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            this._ToolTip.SetToolTip(this._LabelDescr, resources.GetString("_LabelDescr.ToolTip"));
            // 
            // _GroupBoxMain
            // 
            resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
            this._GroupBoxMain.Controls.Add(this._NameFromFileNameCheckBox);
            this._GroupBoxMain.Controls.Add(this._GroupBoxSynchro);
            this._GroupBoxMain.Controls.Add(this._GroupBoxUseOtherDepartment);
            this._GroupBoxMain.Controls.Add(this._EDRPOUTextBox);
            this._GroupBoxMain.Controls.Add(this._URLTextBox);
            this._GroupBoxMain.Controls.Add(this._StateRegistrationCodeLabel);
            this._GroupBoxMain.Controls.Add(this._LabelURL);
            this._GroupBoxMain.Controls.Add(this._CheckBoxEnable);
            this._GroupBoxMain.Name = "_GroupBoxMain";
            this._GroupBoxMain.TabStop = false;
            this._ToolTip.SetToolTip(this._GroupBoxMain, resources.GetString("_GroupBoxMain.ToolTip"));
            // 
            // _NameFromFileNameCheckBox
            // 
            resources.ApplyResources(this._NameFromFileNameCheckBox, "_NameFromFileNameCheckBox");
            this._NameFromFileNameCheckBox.Name = "_NameFromFileNameCheckBox";
            this._ToolTip.SetToolTip(this._NameFromFileNameCheckBox, resources.GetString("_NameFromFileNameCheckBox.ToolTip"));
            this._NameFromFileNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // _GroupBoxSynchro
            // 
            resources.ApplyResources(this._GroupBoxSynchro, "_GroupBoxSynchro");
            this._GroupBoxSynchro.Controls.Add(this._CheckBoxEnableSyncMode);
            this._GroupBoxSynchro.Name = "_GroupBoxSynchro";
            this._GroupBoxSynchro.TabStop = false;
            this._ToolTip.SetToolTip(this._GroupBoxSynchro, resources.GetString("_GroupBoxSynchro.ToolTip"));
            // 
            // _CheckBoxEnableSyncMode
            // 
            resources.ApplyResources(this._CheckBoxEnableSyncMode, "_CheckBoxEnableSyncMode");
            this._CheckBoxEnableSyncMode.Name = "_CheckBoxEnableSyncMode";
            this._ToolTip.SetToolTip(this._CheckBoxEnableSyncMode, resources.GetString("_CheckBoxEnableSyncMode.ToolTip"));
            this._CheckBoxEnableSyncMode.UseVisualStyleBackColor = true;
            // 
            // _GroupBoxUseOtherDepartment
            // 
            resources.ApplyResources(this._GroupBoxUseOtherDepartment, "_GroupBoxUseOtherDepartment");
            this._GroupBoxUseOtherDepartment.Controls.Add(this._OtherDepartment);
            this._GroupBoxUseOtherDepartment.Controls.Add(this.label1);
            this._GroupBoxUseOtherDepartment.Name = "_GroupBoxUseOtherDepartment";
            this._GroupBoxUseOtherDepartment.TabStop = false;
            this._ToolTip.SetToolTip(this._GroupBoxUseOtherDepartment, resources.GetString("_GroupBoxUseOtherDepartment.ToolTip"));
            // 
            // _OtherDepartment
            // 
            resources.ApplyResources(this._OtherDepartment, "_OtherDepartment");
            this._OtherDepartment.Autocomplete = false;
            this._OtherDepartment.DisableAutoselect = false;
            this._OtherDepartment.DisplayAttributeTag = null;
            this._OtherDepartment.FormManager = null;
            this._OtherDepartment.Name = "_OtherDepartment";
            this._OtherDepartment.ObjectDescriptorsGetter = null;
            this._OtherDepartment.ReadOnly = false;
            this._OtherDepartment.RecursiveDictionaryQuery = false;
            this._OtherDepartment.SelectButtonOnly = false;
            this._OtherDepartment.SelectIfContentMatched = false;
            this._ToolTip.SetToolTip(this._OtherDepartment, resources.GetString("_OtherDepartment.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this._ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // _EDRPOUTextBox
            // 
            resources.ApplyResources(this._EDRPOUTextBox, "_EDRPOUTextBox");
            this._EDRPOUTextBox.Name = "_EDRPOUTextBox";
            this._ToolTip.SetToolTip(this._EDRPOUTextBox, resources.GetString("_EDRPOUTextBox.ToolTip"));
            // 
            // _URLTextBox
            // 
            resources.ApplyResources(this._URLTextBox, "_URLTextBox");
            this._URLTextBox.Name = "_URLTextBox";
            this._ToolTip.SetToolTip(this._URLTextBox, resources.GetString("_URLTextBox.ToolTip"));
            // 
            // _StateRegistrationCodeLabel
            // 
            resources.ApplyResources(this._StateRegistrationCodeLabel, "_StateRegistrationCodeLabel");
            this._StateRegistrationCodeLabel.Name = "_StateRegistrationCodeLabel";
            this._ToolTip.SetToolTip(this._StateRegistrationCodeLabel, resources.GetString("_StateRegistrationCodeLabel.ToolTip"));
            // 
            // _LabelURL
            // 
            resources.ApplyResources(this._LabelURL, "_LabelURL");
            this._LabelURL.Name = "_LabelURL";
            this._ToolTip.SetToolTip(this._LabelURL, resources.GetString("_LabelURL.ToolTip"));
            // 
            // _CheckBoxEnable
            // 
            resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
            this._CheckBoxEnable.Name = "_CheckBoxEnable";
            this._ToolTip.SetToolTip(this._CheckBoxEnable, resources.GetString("_CheckBoxEnable.ToolTip"));
            this._CheckBoxEnable.UseVisualStyleBackColor = true;
            // 
            // _ToolTip
            // 
            this._ToolTip.AutoPopDelay = 15000;
            this._ToolTip.InitialDelay = 500;
            this._ToolTip.ReshowDelay = 100;
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxMain);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SettingsForm";
            this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._GroupBoxMain.ResumeLayout(false);
            this._GroupBoxMain.PerformLayout();
            this._GroupBoxSynchro.ResumeLayout(false);
            this._GroupBoxSynchro.PerformLayout();
            this._GroupBoxUseOtherDepartment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Tells the host to show SettingsForm in place for the category named in CategoryNames, with a
    /// priority of 50 above normal, and creates a new form on each CreateInstance call.
    /// </summary>
    public class SettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// The form type's full name, also returned through the explicit
        /// IExtensionContextInfo.UniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(SettingsForm).FullName;
        public FormContext Context
        { get { return FormContext.Inplace; } }
        public FormPriority Priority
        { get { return FormPriority.Normal + 50; } }

        public System.Drawing.Image Icon
        { get { return null; } }

        string IExtensionContextInfo.UniqueName
        { get { return UniqueName; } }
        string IExtensionContextInfo.Name
        { get { return Resource.SettingsFormName; } }

        public string Description
        { get { return Resource.SettingsFormName; } }

        public string[] CategoryNames
        { get { return new string[] { "JalmeZo.EDI.Settings" }; } }

        public IFormInfo Clone()
        {
            return null;
        }

        public IForm CreateInstance()
        {
            return new SettingsForm();
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// A new array is built on each read: the base properties-control actions first, then the
        /// receipt-deletion action in the File menu, whose name must equal
        /// SettingsForm.ActionDeletingReceipt for ActionPerform to match it.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new List<IActionInfo>();
                actions.AddRange(BasePropertiesControlActions.ActionInfos);
                actions.Add(new ActionInfo(
                    SettingsForm.ActionDeletingReceipt,
                    Resource.ActionDeletingReceiptText,
                    Resource.ActionDeletingReceiptText,
                    Resource.delete_img,
                    0,
                    System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile));
                return actions.ToArray();
            }
        }
    }
}
