/*
 * Edits the Vchasno integration settings of the object in ObjectHolder: an enable flag, a URL, a
 * token, an employee stamp reference and another department whose settings are used instead.
 * ActivateRoutine detaches the change handlers, loads the stored attribute values into the
 * controls and into cached originals, then reattaches the handlers and calls _UpdateState. Each
 * handler reports an edit to the base class through ProcessValueChanged or ProcessValueDeleted,
 * and passes the cached original as the old value. CanSave checks the required fields before a
 * save, and SaveCompleted copies the control values into the caches so later edits are compared
 * against the saved state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using Dravodor.TemplateLibrary;

// ReSharper disable once CheckNamespace
namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class SettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// One provider shows every validation message on this page: for the enable check box, the
        /// URL and token boxes and the department editor, each with its own message.
        /// </summary>
        ErrorProvider _ErrorProvider = new ErrorProvider();

        // ReSharper disable once UnusedMember.Global
        public SettingsForm()
        {
            InitializeComponent();
            // ReSharper disable once VirtualMemberCallInContructor
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
        }

        public override Icon FormIcon
        {
            get { return Resource.icon_Vchasno; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Handlers are detached first so that the control values set below are not reported as
            // user edits.
            _UnAdviseOnEvents();

            _CheckBoxEnable.Checked = false;
            _URL = null;
            _Token = null;
            _Enabled = false;
            // The caches are reset so that values from an object shown earlier do not carry over
            // when this object lacks an attribute.
            _UseOtherDepartmentID = _EmployeeStampID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            // An editor is bound to its attribute only when the category defines that attribute;
            // otherwise it keeps whatever binding it already had.
            var useOtherDepartment = ObjectHolder.Category[Settings.Attributes.UseDepartmentSettings.Tag];
            if (useOtherDepartment != null)
            {
                _OtherDepartment.DropDownStyle = ComboBoxStyle.DropDownList;
                _OtherDepartment.Attribute = useOtherDepartment;
                // Hides the edited object itself from the department list, and _UpdateState still
                // flags that case if it occurs.
                _OtherDepartment.HiddenContentsItemOIDs = new[] { ObjectHolder.Id };
            }

            var employeeStamp = ObjectHolder.Category[Settings.Attributes.EmployeeStampDigitalSignature.Tag];
            if (employeeStamp != null)
            {
                _EmployeeStamp.DropDownStyle = ComboBoxStyle.DropDownList;
                _EmployeeStamp.Attribute = employeeStamp;
            }

            _ErrorProvider.SetError(_CheckBoxEnable, null);

            // Integration can be switched on only when the object has an inbox folder set;
            // otherwise the check box is disabled and its error text includes the object's display
            // name.
            _CheckBoxEnable.Enabled = _CanEnabledIntegration;

            if (!_CanEnabledIntegration)
            {
                _ErrorProvider.SetError(_CheckBoxEnable, 
                    String.Format(Resource.IncomingDocumentsFolderErrorText, ObjectHolder.DisplayName));
                _UpdateState();
            }
            _CheckBoxEnable.Checked = false;

            // Each stored value goes into its control and into its cached original. A missing
            // attribute, or one that does not exist, leaves the control empty and the cache at its
            // reset value.
            var integrationEnabled = ObjectHolder[Settings.Attributes.IntegrationEnabled.Tag];
            if (integrationEnabled != null && integrationEnabled.Exists)
            {
                _Enabled = _CheckBoxEnable.Checked = integrationEnabled.BoolValue;
            }

            _URLTextBox.Text = String.Empty;
            var url = ObjectHolder[Settings.Attributes.URL.Tag];
            if (url != null && url.Exists)
            {
                _URL = _URLTextBox.Text = url.StringValue;
            }

            _TokenTextBox.Text = String.Empty;
            var token = ObjectHolder[Settings.Attributes.Token.Tag];
            if (token != null && token.Exists)
            {
                _Token = _TokenTextBox.Text = token.StringValue;
            }

            _EmployeeStamp.Value = null;
            var stamp = ObjectHolder[Settings.Attributes.EmployeeStampDigitalSignature.Tag];
            if (stamp != null && stamp.Exists)
            {
                _EmployeeStampID = stamp.OID;
                _EmployeeStamp.Value = _EmployeeStampID;
            }

            _OtherDepartment.Value = null;
            var useDepartmentSettingsHolder = ObjectHolder[Settings.Attributes.UseDepartmentSettings.Tag];
            if (useDepartmentSettingsHolder != null && useDepartmentSettingsHolder.Exists)
            {
                _UseOtherDepartmentID = useDepartmentSettingsHolder.OID;
                _OtherDepartment.Value = _UseOtherDepartmentID;
            }

            var session = ObjectHolder.Session;
            // Handlers are attached on every activation; they were detached at its start, so a
            // repeated activation does not attach them twice.
            _AdviseOnEvents();

            _ErrorProvider.SetError(_OtherDepartment, String.Empty);

            _UpdateState();
        }
        
        /// <summary>
        /// True only when the held object has an existing value for the Vchasno inbox folder
        /// attribute; it is read again on each access.
        /// </summary>
        private bool _CanEnabledIntegration
        {
            get
            {
                var canEnabled = false;

                var incomingFolder = ObjectHolder[Department.Attributes.VchasnoInboxFolder.Tag];
                if (incomingFolder != null && incomingFolder.Exists)
                {
                    return canEnabled = true;
                }
                return canEnabled;
            }
        }

        /// <summary>
        /// The enable flag and the other-department choice exclude each other: a checked box
        /// enables the URL, token and stamp editors and disables the department editor, and an
        /// unchecked box does the reverse. The method also flags a department equal to the edited
        /// object.
        /// </summary>
        private void _UpdateState()
        {
            var enabled = _CheckBoxEnable.Checked;
            _TokenTextBox.Enabled = _EmployeeStamp.Enabled = _URLTextBox.Enabled = enabled;
            _OtherDepartment.Enabled = !enabled;

            bool isValid = true;
            var errormessage = String.Empty;

            if (_OtherDepartment.Value != null && 
                ((OID)_OtherDepartment.Value).IsEquals(ObjectHolder.Id))
            {
                errormessage = Resource.CannotChooseSelfDepartmentForVchasno;
                isValid = false;
            }

            if (isValid)
            {
                _ErrorProvider.SetError(_OtherDepartment, String.Empty);
            }
            else
            {
                // A negative padding draws the error icon over the editor rather than beside it.
                _ErrorProvider.SetIconPadding(_OtherDepartment, -60);
                _ErrorProvider.SetError(_OtherDepartment, errormessage);
            }
        }

        /// <summary>
        /// Must stay paired with _UnAdviseOnEvents, which ActivateRoutine calls first, so each
        /// handler ends up subscribed once.
        /// </summary>
        void _AdviseOnEvents()
        {
            _URLTextBox.TextChanged += _URLTextBox_TextChanged;
            _TokenTextBox.TextChanged += _TokenTextBox_TextChanged;
            _CheckBoxEnable.CheckedChanged += _CheckBoxEnable_CheckedChanged;
            _OtherDepartment.OnValueChanged += _OtherDepartment_OnValueChanged;
            _EmployeeStamp.OnValueChanged += _EmployeeStamp_OnValueChanged;
        }

        /// <summary>
        /// Clearing the editor deletes the stamp attribute; choosing a stamp records a change from
        /// the cached stamp ID.
        /// </summary>
        private void _EmployeeStamp_OnValueChanged(object sender, EventArgs e)
        {
            if (_EmployeeStamp.Value == null)
            {
                base.ProcessValueDeleted(Settings.Attributes.EmployeeStampDigitalSignature.Tag);
            }
            else
            {
                var newValue = (OID)_EmployeeStamp.Value;
                this.ProcessValueChanged(Settings.Attributes.EmployeeStampDigitalSignature.Tag, _EmployeeStampID, newValue);
            }
            _UpdateState();
        }

        void _UnAdviseOnEvents()
        {
            _URLTextBox.TextChanged -= _URLTextBox_TextChanged;
            _TokenTextBox.TextChanged -= _TokenTextBox_TextChanged;
            _CheckBoxEnable.CheckedChanged -= _CheckBoxEnable_CheckedChanged;
            _OtherDepartment.OnValueChanged -= _OtherDepartment_OnValueChanged;
            _EmployeeStamp.OnValueChanged -= _EmployeeStamp_OnValueChanged;
        }

        /// <summary>
        /// Clearing the editor deletes the attribute and returns before the check box step, so
        /// clearing from the check box handler does not loop back. Choosing a department unchecks
        /// the box, which fires that handler to record the flag change and refresh the state.
        /// </summary>
        private void _OtherDepartment_OnValueChanged(object sender, EventArgs e)
        {
            _ClearErrors();
            if (_OtherDepartment.Value == null)
            {
                base.ProcessValueDeleted(Settings.Attributes.UseDepartmentSettings.Tag);
                return;
            }

            var newValue = (OID)_OtherDepartment.Value;
            this.ProcessValueChanged(Settings.Attributes.UseDepartmentSettings.Tag, _UseOtherDepartmentID, newValue);
            if (_CheckBoxEnable.Checked)
            {
                _CheckBoxEnable.Checked = false;
            }
        }

        private void _TokenTextBox_TextChanged(object sender, EventArgs e)
        {
            _ClearErrors();
            // Reports the whole current text on every change, against the token cached at load or
            // at the last save.
            this.ProcessValueChanged(Settings.Attributes.Token.Tag, _Token, _TokenTextBox.Text);
        }

        /// <summary>
        /// Checking the box clears the department editor, which fires the department handler and
        /// deletes that attribute.
        /// </summary>
        private void _CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
            _ClearErrors();
            this.ProcessValueChanged(Settings.Attributes.IntegrationEnabled.Tag, _Enabled, _CheckBoxEnable.Checked);
            if (_CheckBoxEnable.Checked)
            {
                _OtherDepartment.Value = null;
            }
            _UpdateState();
        }

        void _URLTextBox_TextChanged(object sender, EventArgs e)
        {
            _ClearErrors();
            this.ProcessValueChanged(Settings.Attributes.URL.Tag, _URL, _URLTextBox.Text);
        }

        /// <summary>
        /// Removes the required-field messages that CanSave may have set once the user edits again.
        /// </summary>
        void _ClearErrors()
        {
            _ErrorProvider.SetError(_URLTextBox, String.Empty);
            _ErrorProvider.SetError(_TokenTextBox, String.Empty);
        }

        /// <summary>
        /// After a save the inbox folder may now be set, so the check box availability is worked
        /// out again, and its error is cleared only if enabling became possible. The caches then
        /// take the saved control values, with an empty editor stored as OID.Unspecified.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _CheckBoxEnable.Enabled = _CanEnabledIntegration;
            if (_CanEnabledIntegration)
            {
                _ErrorProvider.SetError(_CheckBoxEnable, String.Empty);
            }
            
            _URL = _URLTextBox.Text;
            _Enabled = _CheckBoxEnable.Checked;
            _Token = _TokenTextBox.Text;

            if (_EmployeeStamp.Value != null)
            {
                _EmployeeStampID = (OID) _EmployeeStamp.Value;
            }
            else
            {
                _EmployeeStampID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }

            if (_OtherDepartment.Value != null)
            {
                _UseOtherDepartmentID = (OID)_OtherDepartment.Value;
            }
            else
            {
                _UseOtherDepartmentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
        }

        /// <summary>
        /// With integration on, the URL and then the token must be non-empty. The first empty one
        /// gets an error and ends the check, so each call adds at most one message. Otherwise the
        /// base class decides.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (_CheckBoxEnable.Checked)
                {
                    if (String.IsNullOrEmpty(_URLTextBox.Text))
                    {
                        _ErrorProvider.SetError(_URLTextBox, Resource.RequiredField);
                        _ErrorProvider.SetIconPadding(_URLTextBox, -20);
                        return false;
                    }
                    if (String.IsNullOrEmpty(_TokenTextBox.Text))
                    {
                        _ErrorProvider.SetError(_TokenTextBox, Resource.RequiredField);
                        _ErrorProvider.SetIconPadding(_TokenTextBox, -20);
                        return false;
                    }
                }

                return base.CanSave;
            }
        }

        // ReSharper disable once UnusedMember.Global
        public override void Shutdown()
        {
            // Detaching first stops control changes during teardown from being reported to the
            // base class.
            _UnAdviseOnEvents();
            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // ReSharper disable once RedundantBaseQualifier
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Values as last loaded or saved, passed as the old value in every change report;
        /// Unspecified or null means no value is stored.
        /// </summary>
        private OID _EmployeeStampID;
        private OID _UseOtherDepartmentID;
        private bool _Enabled;
        private string _Token, _URL;
    }
}
