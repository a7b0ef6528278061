/*
 * A property page for one department's SEV integration settings. ActivateRoutine reads the stored
 * properties into snapshot fields and controls, and only then subscribes to control events. After
 * that, each edit is reported to the base class with the snapshot value as the old value, and
 * _UpdateState keeps the enabled states and error icon in line with the checkboxes. Integration is
 * either configured here or borrowed from another department, and choosing one clears the other.
 * The password is handled apart from the property flow: it only flags the page dirty, and after a
 * successful server save it is RSA-encrypted and applied through the SEV manager.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;
using System.Security.Cryptography;
using System.Drawing;


using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.Integration;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System.Security.Cryptography.X509Certificates;
using OID = DS.OID;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public class SEVDepartmentForm : BasePropertiesControl
    {
        /// <summary>
        /// Snapshot fields hold the values as loaded in ActivateRoutine or as of the last
        /// SaveCompleted, and the change handlers pass them as the old value to
        /// ProcessValueChanged.
        /// </summary>
        private string _URL;
        private string _URL_NPA;
        private string _OrgID;
        private string _OrgName;
        private string _SystemID;
        private bool _Enabled;
        /// <summary>
        /// Set by any typing in the password box, because the password never goes through
        /// ProcessValueChanged and so would not otherwise make the page dirty or trigger the
        /// post-save push.
        /// </summary>
        private bool _PasswordDirty;
        /// <summary>
        /// Holds OID.Unspecified when no other department is referenced.
        /// </summary>
        private OID _UseOtherDepartmentID;
        private bool _ChildNPAEnabled;
        /// <summary>
        /// Only the first value of the multi-valued ZeroStageOrganizations property is kept.
        /// </summary>
        private string _ParentNPAID;
        private ISEVManager _Manager;

        public SEVDepartmentForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// The getter always returns the SEV icon, and the setter ignores its value.
        /// </summary>
        public override Icon FormIcon
        {
            get { return Resource.icon_SEVIntegration; }
            set { /* unused */ }
        }

        /// <summary>
        /// Resets every snapshot and control first, so that values from a previously shown object
        /// cannot leak in when a property is missing on this one. Events are attached only after
        /// all controls are filled, so loading does not look like user edits.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _URL = null;
            _URL_NPA = null;
            _OrgID = null;
            _OrgName = null;
            _SystemID = null;

            _Enabled = false;

            _UseOtherDepartmentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            _ChildNPAEnabled = false;
            _ParentNPAID = null;

            _TextBoxURL.Text = string.Empty;
            _TextBoxURL_NPA.Text = string.Empty;
            _TextBoxOrgID.Text = string.Empty;
            _TextBoxOrgName.Text = string.Empty;
            _CheckBoxEnable.Checked = false;
            _TextBoxSystemID.Text = string.Empty;
            _TextBoxPass.Text = string.Empty;
            _CheckBoxChildOrgMode.Checked = false;
            _TextBoxNPAZeroStageOrgID.Text = string.Empty;

            // The reference editor is configured from the category's attribute description before
            // any value is assigned. If there is no description, the editor is left as it is.
            IAttributeDescriptionHolder otherDepartmentAD = ObjectHolder.Category[UseDepartmentSettings.Tag];
            if (otherDepartmentAD != null)
            {
                _OtherDepartment.DropDownStyle = ComboBoxStyle.DropDownList;
                _OtherDepartment.Attribute = otherDepartmentAD;
                _OtherDepartment.Value = null;
            }

            IObjectPropertyHolder urlHolder = ObjectHolder[URL.Tag];
            if (urlHolder != null && urlHolder.Exists)
            {
                _URL = _TextBoxURL.Text = urlHolder.StringValue;
            }
            IObjectPropertyHolder urlNPAHolder = ObjectHolder[Schema.SEV.Integration.URL_NPA.Tag];
            if (urlNPAHolder != null && urlNPAHolder.Exists)
            {
                _URL_NPA = _TextBoxURL_NPA.Text = urlNPAHolder.StringValue;
            }
            IObjectPropertyHolder orgIdHolder = ObjectHolder[FromOrgId.Tag];
            if (orgIdHolder != null && orgIdHolder.Exists)
            {
                _OrgID = _TextBoxOrgID.Text = orgIdHolder.StringValue;
            }
            IObjectPropertyHolder orgNameHolder = ObjectHolder[FromOrgName.Tag];
            if (orgNameHolder != null && orgNameHolder.Exists)
            {
                _OrgName = _TextBoxOrgName.Text = orgNameHolder.StringValue;
            }
            IObjectPropertyHolder enabledHolder = ObjectHolder[IntegrationEnabled.Tag];
            if (enabledHolder != null && enabledHolder.Exists)
            {
                _Enabled = _CheckBoxEnable.Checked = enabledHolder.BoolValue;
            }
            IObjectPropertyHolder systemIdHolder = ObjectHolder[SystemID.Tag];
            if (systemIdHolder != null && systemIdHolder.Exists)
            {
                _SystemID = _TextBoxSystemID.Text = systemIdHolder.StringValue;
            }
            IObjectPropertyHolder isChildNPA = ObjectHolder[Child_NPA_Organization.Tag];
            if (isChildNPA != null && isChildNPA.Exists)
            {
                _ChildNPAEnabled = _CheckBoxChildOrgMode.Checked = isChildNPA.BoolValue;
            }
            IObjectPropertyHolder npaID = ObjectHolder[ZeroStageOrganizations.Tag];

            if (npaID != null && npaID.Exists)
            {
                string[] npaIDValue = npaID.StringValues;
                if (npaIDValue != null && npaIDValue.Length > 0)
                {
                    // The same string goes to both the text box and the snapshot, so an untouched
                    // box compares equal to the stored value.
                    _TextBoxNPAZeroStageOrgID.Text = _ParentNPAID = npaIDValue[0];
                }
            }

            IObjectPropertyHolder passwordHolder = ObjectHolder[SystemPassword.Tag];
            if (passwordHolder != null && passwordHolder.Exists)
            {
                // The stored password is never read back. Fixed text only shows that one exists,
                // and since events are not attached yet, this does not set _PasswordDirty.
                _TextBoxPass.Text = "1234567890";
            }

            IObjectPropertyHolder otherDepartmentIDHolder = ObjectHolder[UseDepartmentSettings.Tag];
            if (otherDepartmentIDHolder != null && otherDepartmentIDHolder.Exists)
            {
                _UseOtherDepartmentID = otherDepartmentIDHolder.OID;
                _OtherDepartment.Value = _UseOtherDepartmentID;
            }

            IJalmeZoSession session = ObjectHolder.Session;
            // The manager is looked up by module name and by the interface's full type name. A
            // direct cast throws InvalidCastException if something else comes back.
            _Manager = (ISEVManager)session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(ISEVManager).ToString());

            // Reset here because the text assigned above must not count as a password change.
            _PasswordDirty = false;

            _AdviseOnEvents();
            // Clears any error icon left over from the previous object before _UpdateState
            // recomputes it.
            _ErrorProvider.SetError(_OtherDepartment, string.Empty);
            _UpdateState();
        }

        /// <summary>
        /// Must be paired with _UnAdviseOnEvents, which Shutdown calls. AfterSave is where the
        /// password is pushed to the server.
        /// </summary>
        private void _AdviseOnEvents()
        {
            _TextBoxURL.TextChanged += _TextBoxURL_TextChanged;
            _TextBoxURL_NPA.TextChanged += _TextBoxURL_NPA_TextChanged;
            _TextBoxOrgID.TextChanged += _TextBoxOrgID_TextChanged;
            _TextBoxOrgName.TextChanged += _TextBoxOrgName_TextChanged;
            _TextBoxPass.TextChanged += _TextBoxPass_TextChanged;
            _TextBoxSystemID.TextChanged += _TextBoxSystemID_TextChanged;
            _CheckBoxEnable.CheckedChanged += _CheckBoxEnable_CheckedChanged;
            _LinkLabelHelp.LinkClicked += _LinkLabelHelp_LinkClicked;
            _TextBoxNPAZeroStageOrgID.TextChanged += _TextBoxNPAZeroStageOrgID_TextChanged;

            _OtherDepartment.OnValueChanged += _OtherDepartment_OnValueChanged;
            // A newly created delegate still detaches correctly here, because delegate equality
            // compares target and method.
            _CheckBoxChildOrgMode.CheckedChanged += new System.EventHandler(this._CheckBoxChildOrgMode_CheckedChanged);
            ObjectHolder.AfterSave += ObjectHolder_AfterSave;
        }

        private void _UnAdviseOnEvents()
        {
            _TextBoxURL.TextChanged -= _TextBoxURL_TextChanged;
            _TextBoxURL_NPA.TextChanged -= _TextBoxURL_NPA_TextChanged;
            _TextBoxOrgID.TextChanged -= _TextBoxOrgID_TextChanged;
            _TextBoxOrgName.TextChanged -= _TextBoxOrgName_TextChanged;
            _TextBoxPass.TextChanged -= _TextBoxPass_TextChanged;
            _TextBoxSystemID.TextChanged -= _TextBoxSystemID_TextChanged;
            _CheckBoxEnable.CheckedChanged -= _CheckBoxEnable_CheckedChanged;
            _LinkLabelHelp.LinkClicked -= _LinkLabelHelp_LinkClicked;
            _TextBoxNPAZeroStageOrgID.TextChanged -= _TextBoxNPAZeroStageOrgID_TextChanged;
            _OtherDepartment.OnValueChanged -= _OtherDepartment_OnValueChanged;
            _CheckBoxChildOrgMode.CheckedChanged -= new System.EventHandler(this._CheckBoxChildOrgMode_CheckedChanged);
            // ObjectHolder is null-checked only here, since Shutdown may run after the holder is
            // gone.
            if (ObjectHolder != null)
            {
                ObjectHolder.AfterSave -= ObjectHolder_AfterSave;
            }
        }

        /// <summary>
        /// Picking a department unchecks Enable, which raises its CheckedChanged and records
        /// IntegrationEnabled as false. Since Enable is then unchecked, that handler does not clear
        /// the department back, so the two handlers cannot loop.
        /// </summary>
        void _OtherDepartment_OnValueChanged(object sender, EventArgs e)
        {
            if (_OtherDepartment.Value == null)
            {
                ProcessValueDeleted(UseDepartmentSettings.Tag);
            }
            else
            {
                OID otherDepartmentValue = (OID)_OtherDepartment.Value;
                ProcessValueChanged(UseDepartmentSettings.Tag, _UseOtherDepartmentID, otherDepartmentValue);
                if (_CheckBoxEnable.Checked)
                {
                    _CheckBoxEnable.Checked = false;
                }
            }
            _UpdateState();
        }

        private void _CheckBoxChildOrgMode_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Child_NPA_Organization.Tag, _ChildNPAEnabled, _CheckBoxChildOrgMode.Checked);
            _UpdateState();
        }

        /// <summary>
        /// Checking Enable sets the department editor to null, which fires
        /// _OtherDepartment_OnValueChanged and records UseDepartmentSettings as deleted.
        /// </summary>
        private void _CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(IntegrationEnabled.Tag, _Enabled, _CheckBoxEnable.Checked);
            if (_CheckBoxEnable.Checked)
            {
                _OtherDepartment.Value = null;
            }
            _UpdateState();
        }

        /// <summary>
        /// An empty box deletes the property instead of storing an empty string. Otherwise the
        /// single text is wrapped in one-element arrays, because the property holds a string array.
        /// </summary>
        private void _TextBoxNPAZeroStageOrgID_TextChanged(object sender, EventArgs e)
        {
            string currentValue = _TextBoxNPAZeroStageOrgID.Text;
            if (string.IsNullOrEmpty(currentValue))
            {
                ProcessValueDeleted(ZeroStageOrganizations.Tag);
                return;
            }
            string[] newValue = new string[] { currentValue };
            string[] oldValue = new string[] { _ParentNPAID };
            ProcessValueChanged(ZeroStageOrganizations.Tag, oldValue, newValue);
        }

        private void _TextBoxSystemID_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(SystemID.Tag, _SystemID, _TextBoxSystemID.Text);
        }

        /// <summary>
        /// No old/new comparison is made, so typing the same characters back still leaves the page
        /// dirty until SaveCompleted.
        /// </summary>
        private void _TextBoxPass_TextChanged(object sender, EventArgs e)
        {
            _PasswordDirty = true;
            RaiseDirtyChanged(new EventArgs());
        }

        private void _TextBoxOrgName_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(FromOrgName.Tag, _OrgName, _TextBoxOrgName.Text);
        }

        private void _TextBoxOrgID_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(FromOrgId.Tag, _OrgID, _TextBoxOrgID.Text);
        }

        private void _TextBoxURL_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(URL.Tag, _URL, _TextBoxURL.Text);
        }

        private void _TextBoxURL_NPA_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Schema.SEV.Integration.URL_NPA.Tag, _URL_NPA, _TextBoxURL_NPA.Text);
        }

        /// <summary>
        /// Returns true when the department selection has no problem, and false when an error icon
        /// is shown. CanSave calls this, so checking CanSave also refreshes enabled states and
        /// icons.
        /// </summary>
        private bool _UpdateState()
        {
            bool otherDepartmentError = true;
            string errorText = string.Empty;

            bool editMode = _CheckBoxEnable.Checked;

            // The own-settings fields are editable only while Enable is checked. The department
            // picker is editable only while it is unchecked.
            _OtherDepartment.Enabled = !editMode;
            _TextBoxOrgID.Enabled = editMode;
            _TextBoxOrgName.Enabled = editMode;
            _TextBoxPass.Enabled = editMode;
            _TextBoxSystemID.Enabled = editMode;
            _TextBoxURL.Enabled = editMode;
            _TextBoxURL_NPA.Enabled = editMode;

            if (_OtherDepartment.Value != null)
            {
                OID otherDepartmentID = (OID)_OtherDepartment.Value;

                // Choosing the department being edited is rejected. For example, if
                // ObjectHolder.Id equals the selected OID, the result is false with the
                // self-department message.
                if (otherDepartmentID.IsEquals(ObjectHolder.Id))
                {
                    errorText = Resource.CannotChooseSelfDepartmentForSEV;
                    otherDepartmentError = false;
                }
                else
                {
                    // Reads four SEV properties of the chosen department. The first missing one
                    // sets the "no SEV settings" error and stops the loop. SystemPassword is not
                    // part of this check.
                    foreach (IPropertyValueHolder vHolder in Session.GetObjectProperties(otherDepartmentID, new TPropertyTag[]
                        {
                            Schema.SEV.Integration.FromOrgId.Tag,
                            Schema.SEV.Integration.FromOrgName.Tag,
                            Schema.SEV.Integration.SystemID.Tag,
                            Schema.SEV.Integration.URL.Tag
                        }
                        ))
                    {
                        if (!vHolder.Exists)
                        {
                            errorText = Resource.DepartmentHasNoSEVSettings;
                            otherDepartmentError = false;
                            break;
                        }
                    }
                }
            }

            _CheckBoxChildOrgMode.Enabled = editMode;
            // The parent organisation box and its label need both Enable and child mode checked.
            _TextBoxNPAZeroStageOrgID.Enabled = _LabelParentNPAOrgID.Enabled = editMode && _CheckBoxChildOrgMode.Checked;

            if (otherDepartmentError)
            {
                _ErrorProvider.SetError(_OtherDepartment, string.Empty);
            }
            else
            {
                _ErrorProvider.SetIconPadding(_OtherDepartment, -60);
                _ErrorProvider.SetError(_OtherDepartment, errorText);
            }

            return otherDepartmentError;
        }

        /// <summary>
        /// The page is reported dirty if either the base tracking or the password flag says so.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (_PasswordDirty)
                {
                    return true;
                }
                return base.Dirty;
            }
        }

        void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Runs only after a save to the server that succeeded, and only if the password was
            // edited. An empty box skips the push, so clearing it leaves the stored password
            // unchanged.
            if (e.SavingToServer && e.Succeeded)
            {
                if (_PasswordDirty)
                {
                    string passWordText = _TextBoxPass.Text;

                    if (!string.IsNullOrEmpty(passWordText))
                    {
                        IPasswordChanger passwordChanger = _Manager;
                        byte[] passwordBytes = Encoding.UTF8.GetBytes(passWordText);
                        // The algorithm name and the public key XML both come from the manager.
                        // Encrypt with false selects PKCS#1 v1.5 padding.
                        using (RSACryptoServiceProvider scrambler = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
                        {
                            scrambler.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                            passwordChanger.ScrambledPassword = scrambler.Encrypt(passwordBytes, false);
                        }

                        // Called after ScrambledPassword is set, so the manager has the encrypted
                        // bytes when it applies them to this department's Id.
                        _Manager.ApplySEVPasswordToDepartment(ObjectHolder.Id);
                    }
                }
            }
        }

        public override bool CanSave
        {
            get
            {
                bool baseSave = base.CanSave;

                // Save is refused while the department selection is invalid, even if the base
                // class allows it.
                bool otherDepErr = _UpdateState();

                return baseSave && otherDepErr;
            }
        }

        /// <summary>
        /// Re-baselines every snapshot from the controls, so later edits compare against what was
        /// just saved. An empty parent box becomes an empty string rather than null, and a missing
        /// department becomes OID.Unspecified.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _URL = _TextBoxURL.Text;
            _URL_NPA = _TextBoxURL_NPA.Text;
            _OrgID = _TextBoxOrgID.Text;
            _OrgName = _TextBoxOrgName.Text;
            _SystemID = _TextBoxSystemID.Text;
            _Enabled = _CheckBoxEnable.Checked;
            _ChildNPAEnabled = _CheckBoxChildOrgMode.Checked;
            _ParentNPAID = _TextBoxNPAZeroStageOrgID.Text;

            if (_OtherDepartment.Value != null)
            {
                _UseOtherDepartmentID = (OID)_OtherDepartment.Value;
            }
            else
            {
                _UseOtherDepartmentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }

            _PasswordDirty = false;
        }

        /// <summary>
        /// Detaches events before the manager is handed to Disposable.TryDisposeAndClear by
        /// reference, and then lets the base class shut down.
        /// </summary>
        public override void Shutdown()
        {
            _UnAdviseOnEvents();
            Disposable.TryDisposeAndClear(ref _Manager);
            base.Shutdown();
        }

        /// <summary>
        /// Opens the help page with the system handler. Any exception from Process.Start is
        /// swallowed.
        /// </summary>
        private void _LinkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("https://docs.example/sev");
            }
            catch (Exception)
            {
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region Конструктор формы

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. Layout and text come from the localized resources through
        /// ApplyResources. Event handlers are attached in _AdviseOnEvents, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEVDepartmentForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LinkLabelHelp = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._CheckBoxEnable = new System.Windows.Forms.CheckBox();
            this._GroupBoxUseOtherDepartment = new System.Windows.Forms.GroupBox();
            this._OtherDepartment = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.label1 = new System.Windows.Forms.Label();
            this._GroupBoxMain = new System.Windows.Forms.GroupBox();
            this._TextBoxURL_NPA = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._TextBoxPass = new System.Windows.Forms.TextBox();
            this._LabelPass = new System.Windows.Forms.Label();
            this._TextBoxOrgName = new System.Windows.Forms.TextBox();
            this._LabelOrgName = new System.Windows.Forms.Label();
            this._TextBoxOrgID = new System.Windows.Forms.TextBox();
            this._LabelOrgID = new System.Windows.Forms.Label();
            this._TextBoxSystemID = new System.Windows.Forms.TextBox();
            this._LabelSystemID = new System.Windows.Forms.Label();
            this._TextBoxURL = new System.Windows.Forms.TextBox();
            this._LabelURL = new System.Windows.Forms.Label();
            this._GroupBoxChildMode = new System.Windows.Forms.GroupBox();
            this._LabelParentNPAOrgID = new System.Windows.Forms.Label();
            this._TextBoxNPAZeroStageOrgID = new System.Windows.Forms.TextBox();
            this._CheckBoxChildOrgMode = new System.Windows.Forms.CheckBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._GroupBoxUseOtherDepartment.SuspendLayout();
            this._GroupBoxMain.SuspendLayout();
            this._GroupBoxChildMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.ImageSEV;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LinkLabelHelp
            // 
            resources.ApplyResources(this._LinkLabelHelp, "_LinkLabelHelp");
            this._LinkLabelHelp.Name = "_LinkLabelHelp";
            this._LinkLabelHelp.TabStop = true;
            // 
            // _CheckBoxEnable
            // 
            resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
            this._CheckBoxEnable.Name = "_CheckBoxEnable";
            this.toolTip1.SetToolTip(this._CheckBoxEnable, resources.GetString("_CheckBoxEnable.ToolTip"));
            this._CheckBoxEnable.UseVisualStyleBackColor = true;
            // 
            // _GroupBoxUseOtherDepartment
            // 
            resources.ApplyResources(this._GroupBoxUseOtherDepartment, "_GroupBoxUseOtherDepartment");
            this._GroupBoxUseOtherDepartment.Controls.Add(this._OtherDepartment);
            this._GroupBoxUseOtherDepartment.Controls.Add(this.label1);
            this._GroupBoxUseOtherDepartment.Name = "_GroupBoxUseOtherDepartment";
            this._GroupBoxUseOtherDepartment.TabStop = false;
            // 
            // _OtherDepartment
            // 
            resources.ApplyResources(this._OtherDepartment, "_OtherDepartment");
            this._OtherDepartment.Autocomplete = false;
            this._OtherDepartment.DisableAutoselect = false;
            this._OtherDepartment.DisplayAttributeTag = null;
            this._OtherDepartment.FormManager = null;
            this._OtherDepartment.Name = "_OtherDepartment";
            this._OtherDepartment.ReadOnly = false;
            this._OtherDepartment.RecursiveDictionaryQuery = false;
            this._OtherDepartment.SelectButtonOnly = false;
            this._OtherDepartment.SelectIfContentMatched = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _GroupBoxMain
            // 
            resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
            this._GroupBoxMain.Controls.Add(this._TextBoxURL_NPA);
            this._GroupBoxMain.Controls.Add(this.label2);
            this._GroupBoxMain.Controls.Add(this._TextBoxPass);
            this._GroupBoxMain.Controls.Add(this._LabelPass);
            this._GroupBoxMain.Controls.Add(this._TextBoxOrgName);
            this._GroupBoxMain.Controls.Add(this._LabelOrgName);
            this._GroupBoxMain.Controls.Add(this._TextBoxOrgID);
            this._GroupBoxMain.Controls.Add(this._LabelOrgID);
            this._GroupBoxMain.Controls.Add(this._TextBoxSystemID);
            this._GroupBoxMain.Controls.Add(this._LabelSystemID);
            this._GroupBoxMain.Controls.Add(this._TextBoxURL);
            this._GroupBoxMain.Controls.Add(this._LabelURL);
            this._GroupBoxMain.Controls.Add(this._CheckBoxEnable);
            this._GroupBoxMain.Name = "_GroupBoxMain";
            this._GroupBoxMain.TabStop = false;
            // 
            // _TextBoxURL_NPA
            // 
            resources.ApplyResources(this._TextBoxURL_NPA, "_TextBoxURL_NPA");
            this._TextBoxURL_NPA.Name = "_TextBoxURL_NPA";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _TextBoxPass
            // 
            resources.ApplyResources(this._TextBoxPass, "_TextBoxPass");
            this._TextBoxPass.Name = "_TextBoxPass";
            // 
            // _LabelPass
            // 
            resources.ApplyResources(this._LabelPass, "_LabelPass");
            this._LabelPass.Name = "_LabelPass";
            // 
            // _TextBoxOrgName
            // 
            resources.ApplyResources(this._TextBoxOrgName, "_TextBoxOrgName");
            this._TextBoxOrgName.Name = "_TextBoxOrgName";
            // 
            // _LabelOrgName
            // 
            resources.ApplyResources(this._LabelOrgName, "_LabelOrgName");
            this._LabelOrgName.Name = "_LabelOrgName";
            // 
            // _TextBoxOrgID
            // 
            resources.ApplyResources(this._TextBoxOrgID, "_TextBoxOrgID");
            this._TextBoxOrgID.Name = "_TextBoxOrgID";
            // 
            // _LabelOrgID
            // 
            resources.ApplyResources(this._LabelOrgID, "_LabelOrgID");
            this._LabelOrgID.Name = "_LabelOrgID";
            // 
            // _TextBoxSystemID
            // 
            resources.ApplyResources(this._TextBoxSystemID, "_TextBoxSystemID");
            this._TextBoxSystemID.Name = "_TextBoxSystemID";
            // 
            // _LabelSystemID
            // 
            resources.ApplyResources(this._LabelSystemID, "_LabelSystemID");
            this._LabelSystemID.Name = "_LabelSystemID";
            // 
            // _TextBoxURL
            // 
            resources.ApplyResources(this._TextBoxURL, "_TextBoxURL");
            this._TextBoxURL.Name = "_TextBoxURL";
            // 
            // _LabelURL
            // 
            resources.ApplyResources(this._LabelURL, "_LabelURL");
            this._LabelURL.Name = "_LabelURL";
            // 
            // _GroupBoxChildMode
            // 
            resources.ApplyResources(this._GroupBoxChildMode, "_GroupBoxChildMode");
            this._GroupBoxChildMode.Controls.Add(this._LabelParentNPAOrgID);
            this._GroupBoxChildMode.Controls.Add(this._TextBoxNPAZeroStageOrgID);
            this._GroupBoxChildMode.Controls.Add(this._CheckBoxChildOrgMode);
            this._GroupBoxChildMode.Name = "_GroupBoxChildMode";
            this._GroupBoxChildMode.TabStop = false;
            // 
            // _LabelParentNPAOrgID
            // 
            resources.ApplyResources(this._LabelParentNPAOrgID, "_LabelParentNPAOrgID");
            this._LabelParentNPAOrgID.Name = "_LabelParentNPAOrgID";
            // 
            // _TextBoxNPAZeroStageOrgID
            // 
            resources.ApplyResources(this._TextBoxNPAZeroStageOrgID, "_TextBoxNPAZeroStageOrgID");
            this._TextBoxNPAZeroStageOrgID.Name = "_TextBoxNPAZeroStageOrgID";
            // 
            // _CheckBoxChildOrgMode
            // 
            resources.ApplyResources(this._CheckBoxChildOrgMode, "_CheckBoxChildOrgMode");
            this._CheckBoxChildOrgMode.Name = "_CheckBoxChildOrgMode";
            this._CheckBoxChildOrgMode.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // SEVDepartmentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxChildMode);
            this.Controls.Add(this._GroupBoxMain);
            this.Controls.Add(this._GroupBoxUseOtherDepartment);
            this.Controls.Add(this._LinkLabelHelp);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SEVDepartmentForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._GroupBoxUseOtherDepartment.ResumeLayout(false);
            this._GroupBoxMain.ResumeLayout(false);
            this._GroupBoxMain.PerformLayout();
            this._GroupBoxChildMode.ResumeLayout(false);
            this._GroupBoxChildMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.LinkLabel _LinkLabelHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox _GroupBoxUseOtherDepartment;
        private System.Windows.Forms.Label label1;
        private ObjectReferenceValueEditorControl _OtherDepartment;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.GroupBox _GroupBoxMain;
        private System.Windows.Forms.TextBox _TextBoxPass;
        private System.Windows.Forms.Label _LabelPass;
        private System.Windows.Forms.TextBox _TextBoxOrgName;
        private System.Windows.Forms.Label _LabelOrgName;
        private System.Windows.Forms.TextBox _TextBoxOrgID;
        private System.Windows.Forms.Label _LabelOrgID;
        private System.Windows.Forms.TextBox _TextBoxSystemID;
        private System.Windows.Forms.Label _LabelSystemID;
        private System.Windows.Forms.TextBox _TextBoxURL;
        private System.Windows.Forms.Label _LabelURL;
        private System.Windows.Forms.CheckBox _CheckBoxEnable;
        private System.Windows.Forms.TextBox _TextBoxURL_NPA;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox _GroupBoxChildMode;
        private System.Windows.Forms.Label _LabelParentNPAOrgID;
        private System.Windows.Forms.TextBox _TextBoxNPAZeroStageOrgID;
        private System.Windows.Forms.CheckBox _CheckBoxChildOrgMode;
        #endregion
    }
}
