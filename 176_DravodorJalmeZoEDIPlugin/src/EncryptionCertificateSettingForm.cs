/*
 * Edits an encryption certificate object: its display name, a send-by-default flag, a certificate
 * and a private key loaded as raw file bytes, and a password. ActivateRoutine detaches all
 * handlers, copies the stored values into both the controls and the baseline fields, gets the EDI
 * document manager from the session, then reattaches the handlers, so loading raises no edits.
 * Edits to the name, flag, certificate and key are reported to the base class against their
 * baselines, and SaveCompleted promotes the current values to baselines. The password is not
 * stored as a property. Typing only sets a dirty flag, and after a successful server save the
 * AfterSave handler encrypts the password with an RSA key the manager supplies and asks the
 * manager to apply it to the object. Shutdown detaches the handlers and releases the manager.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.EDI;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.ComponentModel;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.Cryptography;
using Schema = Dravodor.JalmeZo.ExternalModules.EDI.Schema;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class EncryptionCertificateSettingForm : BasePropertiesControl 
    {
        /// <summary>
        /// The full type name serves as this form's unique name.
        /// </summary>
        public static string UniqueName = typeof(EncryptionCertificateSettingForm).FullName;

        public EncryptionCertificateSettingForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Detaching first stops the assignments below from firing handlers. Together with
            // _AdviseOnEvents at the end, it also leaves one subscription per handler even when
            // activation repeats.
            _UnAdviseOnEvents();

            // The flag defaults to false when the attribute is missing; the field and the check
            // box are set together, so the baseline matches what is shown.
            _UseDefaultForSending = _UseDefaultForSendingCheckBox.Checked = false;
            IObjectPropertyHolder usedefaultforsending = ObjectHolder[Schema.EncryptionСertificate.Attributes.UseDefaultForSending.Tag];
            if((usedefaultforsending != null)&&(usedefaultforsending.Exists))
            {
                _UseDefaultForSending = _UseDefaultForSendingCheckBox.Checked = usedefaultforsending.BoolValue;
            }

            _CryptingCertTextBox.Text = string.Empty;
            // The old and new arrays start equal, so there is no certificate change until a load
            // or clear button is used.
            _CryptingCert = _CryptingCertNew = null;
            IObjectPropertyHolder cryptingCertificate = ObjectHolder[Schema.EncryptionСertificate.Attributes.CryptingCertificate.Tag];
            if ((cryptingCertificate != null) && (cryptingCertificate.Exists))
            {
                _CryptingCert = _CryptingCertNew = cryptingCertificate.BinaryValue;
                _CryptingCertTextBox.Text = Resource.CertificateLoadedText;
            }

            _CryptingKeyTextBox.Text = string.Empty;
            _CryptingKey = _CryptingKeyNew = null;
            IObjectPropertyHolder cryptingKey = ObjectHolder[Schema.EncryptionСertificate.Attributes.CryptingPrivateKey.Tag];
            if ((cryptingKey != null) && (cryptingKey.Exists))
            {
                _CryptingKey = _CryptingKeyNew = cryptingKey.BinaryValue;
                _CryptingKeyTextBox.Text = Resource.KeyLoadedText;
            }

            _PwdTextBox.Text = string.Empty;
            IObjectPropertyHolder passwordKey = ObjectHolder[Schema.EncryptionСertificate.Attributes.PasswordKey.Tag];
            if ((passwordKey != null) && (passwordKey.Exists))
            {
                // When a password is stored, the box gets a fixed text; handlers are detached
                // here, so filling it does not set _PasswordDirty.
                _PwdTextBox.Text = "1234567890";
            }

            _Name = null;
            _NameTextBox.Text = string.Empty;
            IObjectPropertyHolder nameHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];

            if ((nameHolder != null) && (nameHolder.Exists))
            {
                _Name = ObjectHolder[PropertyTags.DisplayName].StringValue;

                _NameTextBox.Text = _Name;
            }

            var session = ObjectHolder.Session;
            // The EDI external module supplies the manager used after save for password
            // encryption; the cast throws if the module returns another type.
            _Manager = (IDocumentManager)session.ExternalModuleManager.GetExternalModuleInterface("EDI", typeof(IDocumentManager).ToString());

            // Reset last, after every control is filled, so each activation starts with no pending
            // password.
            _PasswordDirty = false;

            _AdviseOnEvents();
        }

        public override void Shutdown()
        {
            _UnAdviseOnEvents();

            // Releases the manager obtained in ActivateRoutine, after the handlers are detached so
            // AfterSave no longer reaches it.
            Disposable.TryDisposeAndClear(ref _Manager);

            base.Shutdown();
        }


        private void _AdviseOnEvents()
        {
            ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            _ClearCryptCertButton.Click += new EventHandler(_ClearCryptCertButton_Click);
            _ClearCryptKeyButton.Click += new EventHandler(_ClearCryptKeyButton_Click);
            _LoadCryptKeyButton.Click += new EventHandler(_LoadCryptKeyButton_Click);
            _LoadCryptCertButton.Click += new EventHandler(_LoadCryptCertButton_Click);
            _PwdTextBox.TextChanged += new EventHandler(_PwdTextBox_TextChanged);
            _UseDefaultForSendingCheckBox.CheckedChanged += new EventHandler(_UseDefaultForSendingCheckBox_CheckedChanged);
            _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(PropertyTags.DisplayName, _Name, _NameTextBox.Text);
        }

        private void _UseDefaultForSendingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Schema.EncryptionСertificate.Attributes.UseDefaultForSending.Tag, _UseDefaultForSending, _UseDefaultForSendingCheckBox.Checked);
        }

        private void ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Acts only when a save reached the server, succeeded and the password box was edited;
            // an empty box sends nothing.
            if ((e.SavingToServer) && (e.Succeeded) && (_PasswordDirty))
            {
                var password = _PwdTextBox.Text;
                if (!string.IsNullOrEmpty(password))
                {
                    var passwordChanger = (IPasswordChanger)_Manager;
                    // The password is UTF-8 encoded, then encrypted with the algorithm name and
                    // XML key the manager provides; passing false selects PKCS#1 v1.5 padding
                    // rather than OAEP.
                    byte[] rawPassword = Encoding.UTF8.GetBytes(password);
                    using (var csp = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
                    {
                        csp.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                        // The encrypted bytes are set on the manager first;
                        // ApplyEDIPasswordToDepartment then receives only this object's id.
                        passwordChanger.ScrambledPassword = csp.Encrypt(rawPassword, false);
                    }
                    _Manager.ApplyEDIPasswordToDepartment(ObjectHolder.Id);
                }
            }
        }

        private void _ClearCryptCertButton_Click(object sender, EventArgs e)
        {
            _CryptingCertTextBox.Text = string.Empty;
            // Clearing sets the pending value to null and reports a change from the baseline to
            // null, which stands until a save or a reload.
            _CryptingCertNew = null;
            ProcessValueChanged(Schema.Settings.CryptingCertificate.Tag, _CryptingCert, _CryptingCertNew);
        }

        private void _ClearCryptKeyButton_Click(object sender, EventArgs e)
        {

            _CryptingKeyTextBox.Text = string.Empty;
            _CryptingKeyNew = null;
            ProcessValueChanged(Schema.Settings.CryptingPrivateKey.Tag, _CryptingKey, _CryptingKeyNew);
        }

        private void _LoadCryptKeyButton_Click(object sender, EventArgs e)
        {
            // A cancelled dialog returns null and leaves the key unchanged; otherwise the whole
            // file becomes the new key bytes.
            byte[] data = _ShowOpenFileDialog(Resource.UserfilesFilterText);

            if (data == null)
                return;

            _CryptingKeyTextBox.Text = Resource.KeyLoadedText;
            _CryptingKeyNew = data;
            ProcessValueChanged(Schema.Settings.CryptingPrivateKey.Tag, _CryptingKey, _CryptingKeyNew);
        }

        private byte[] _ShowOpenFileDialog(string filter)
        {
            byte[] data = null;
            using (OpenFileDialog form = new OpenFileDialog())
            {
                form.Filter = filter;
                form.Multiselect = false;
                // Any result other than OK returns null; a read error from ReadAllBytes is not
                // caught here and reaches the caller.
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                data = System.IO.File.ReadAllBytes(form.FileName);
            }
            return data;
        }
       
        private void _LoadCryptCertButton_Click(object sender, EventArgs e)
        {
            byte[] data = _ShowOpenFileDialog(Resource.UserfilesCertsFilterText);

            if (data == null)
                return;

            _CryptingCertTextBox.Text = Resource.CertificateLoadedText;
            _CryptingCertNew = data;
            ProcessValueChanged(Schema.Settings.CryptingCertificate.Tag, _CryptingCert, _CryptingCertNew);
        }

        private void _PwdTextBox_TextChanged(object sender, EventArgs e)
        {
            // Password edits bypass ProcessValueChanged, so the form raises the dirty event
            // itself, and the Dirty override reports it.
            _PasswordDirty = true;
            RaiseDirtyChanged(new EventArgs());
        }

        public override bool Dirty
        {
            get
            {
                // A pending password makes the form dirty even when no property has changed.
                if (_PasswordDirty)
                    return true;

                return base.Dirty;
            }
        }

        public override void SaveCompleted()
        {
            // The base completes first; then the new values become baselines and the password flag
            // clears, so the next edit is compared with saved data.
            base.SaveCompleted();

            _CryptingCert = _CryptingCertNew;
            _CryptingKey = _CryptingKeyNew;
            _UseDefaultForSending = _UseDefaultForSendingCheckBox.Checked;
            _PasswordDirty = false;
            _Name = _NameTextBox.Text;
        }

        private void _UnAdviseOnEvents()
        {
            // The null check lets this run before any object is bound; the control events need no
            // such check.
            if (ObjectHolder != null)
                ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(ObjectHolder_AfterSave);
            _ClearCryptCertButton.Click -= new EventHandler(_ClearCryptCertButton_Click);
            _ClearCryptKeyButton.Click -= new EventHandler(_ClearCryptKeyButton_Click);
            _LoadCryptKeyButton.Click -= new EventHandler(_LoadCryptKeyButton_Click);
            _LoadCryptCertButton.Click -= new EventHandler(_LoadCryptCertButton_Click);
            _PwdTextBox.TextChanged -= new EventHandler(_PwdTextBox_TextChanged);
            _UseDefaultForSendingCheckBox.CheckedChanged -= new EventHandler(_UseDefaultForSendingCheckBox_CheckedChanged);
            _NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
        }


        public override bool CanSave
        {
            get
            {
                // Name validation runs only if the base allows saving, and it updates the error
                // icon as a side effect.
                if (!base.CanSave)
                    return false;

                return _ValidateName();
            }
        }

        private bool _ValidateName()
        {
            // Each check clears the previous error first; the negative padding draws the icon over
            // the text box's right edge instead of beside it.
            _ErrorProvider.SetError(_NameTextBox, (string)null);
            _ErrorProvider.SetIconPadding(_NameTextBox, -20);

            if (string.IsNullOrEmpty(_NameTextBox.Text))
            {
                // An empty name blocks saving and shows the required-field message.
                _ErrorProvider.SetError(_NameTextBox, Resource.FieldRequired);

                return false;
            }

            return true;
        }



        #region BasePropertiesControl overrides

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #endregion
        #region Dispose

        protected override void
        Dispose(bool disposing)
        {

            if (disposing
            && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
        #region Windows Forms Designer generated code

        private IContainer components; //Required by the Windows Form Designer

        private ErrorProvider _ErrorProvider = new ErrorProvider();
        private System.Windows.Forms.Label _CryptingCertLabel;
        private System.Windows.Forms.TextBox _CryptingCertTextBox;
        private System.Windows.Forms.Button _LoadCryptCertButton;
        private System.Windows.Forms.Button _ClearCryptCertButton;
        private System.Windows.Forms.Label _CryptingKeyLabel;
        private System.Windows.Forms.TextBox _CryptingKeyTextBox;
        private System.Windows.Forms.Button _LoadCryptKeyButton;
        private System.Windows.Forms.Button _ClearCryptKeyButton;
        private System.Windows.Forms.Label _PasswordLabel;
        private System.Windows.Forms.TextBox _PwdTextBox;
        private CheckBox _UseDefaultForSendingCheckBox;
        private Label _NameLabel;
        private TextBox _NameTextBox;

        /// <summary>
        /// Each binary value keeps two copies: the value at load or last save, and a New copy
        /// holding the pending edit; both are passed to ProcessValueChanged.
        /// </summary>
        private byte[] _CryptingCert;
        private byte[] _CryptingCertNew;
        private byte[] _CryptingKey;
        private byte[] _CryptingKeyNew;
        private bool _UseDefaultForSending;
        /// <summary>
        /// Set by typing in the password box and cleared on activation and after save; it drives
        /// Dirty and the post-save password step.
        /// </summary>
        private bool _PasswordDirty;
        private string _Name;

        /// <summary>
        /// Obtained on each activation from the EDI module and released in Shutdown.
        /// </summary>
        private IDocumentManager _Manager;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionCertificateSettingForm));
            this._CryptingCertLabel = new System.Windows.Forms.Label();
            this._CryptingCertTextBox = new System.Windows.Forms.TextBox();
            this._LoadCryptCertButton = new System.Windows.Forms.Button();
            this._ClearCryptCertButton = new System.Windows.Forms.Button();
            this._CryptingKeyLabel = new System.Windows.Forms.Label();
            this._CryptingKeyTextBox = new System.Windows.Forms.TextBox();
            this._LoadCryptKeyButton = new System.Windows.Forms.Button();
            this._ClearCryptKeyButton = new System.Windows.Forms.Button();
            this._PasswordLabel = new System.Windows.Forms.Label();
            this._PwdTextBox = new System.Windows.Forms.TextBox();
            this._UseDefaultForSendingCheckBox = new System.Windows.Forms.CheckBox();
            this._NameLabel = new System.Windows.Forms.Label();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _CryptingCertLabel
            // 
            resources.ApplyResources(this._CryptingCertLabel, "_CryptingCertLabel");
            this._CryptingCertLabel.Name = "_CryptingCertLabel";
            // 
            // _CryptingCertTextBox
            // 
            resources.ApplyResources(this._CryptingCertTextBox, "_CryptingCertTextBox");
            this._CryptingCertTextBox.Name = "_CryptingCertTextBox";
            this._CryptingCertTextBox.ReadOnly = true;
            // 
            // _LoadCryptCertButton
            // 
            resources.ApplyResources(this._LoadCryptCertButton, "_LoadCryptCertButton");
            this._LoadCryptCertButton.Name = "_LoadCryptCertButton";
            this._LoadCryptCertButton.UseVisualStyleBackColor = true;
            // 
            // _ClearCryptCertButton
            // 
            resources.ApplyResources(this._ClearCryptCertButton, "_ClearCryptCertButton");
            this._ClearCryptCertButton.Name = "_ClearCryptCertButton";
            this._ClearCryptCertButton.UseVisualStyleBackColor = true;
            // 
            // _CryptingKeyLabel
            // 
            resources.ApplyResources(this._CryptingKeyLabel, "_CryptingKeyLabel");
            this._CryptingKeyLabel.Name = "_CryptingKeyLabel";
            // 
            // _CryptingKeyTextBox
            // 
            resources.ApplyResources(this._CryptingKeyTextBox, "_CryptingKeyTextBox");
            this._CryptingKeyTextBox.Name = "_CryptingKeyTextBox";
            this._CryptingKeyTextBox.ReadOnly = true;
            // 
            // _LoadCryptKeyButton
            // 
            resources.ApplyResources(this._LoadCryptKeyButton, "_LoadCryptKeyButton");
            this._LoadCryptKeyButton.Name = "_LoadCryptKeyButton";
            this._LoadCryptKeyButton.UseVisualStyleBackColor = true;
            // 
            // _ClearCryptKeyButton
            // 
            resources.ApplyResources(this._ClearCryptKeyButton, "_ClearCryptKeyButton");
            this._ClearCryptKeyButton.Name = "_ClearCryptKeyButton";
            this._ClearCryptKeyButton.UseVisualStyleBackColor = true;
            // 
            // _PasswordLabel
            // 
            resources.ApplyResources(this._PasswordLabel, "_PasswordLabel");
            this._PasswordLabel.Name = "_PasswordLabel";
            // 
            // _PwdTextBox
            // 
            resources.ApplyResources(this._PwdTextBox, "_PwdTextBox");
            this._PwdTextBox.Name = "_PwdTextBox";
            // 
            // _UseDefaultForSendingCheckBox
            // 
            resources.ApplyResources(this._UseDefaultForSendingCheckBox, "_UseDefaultForSendingCheckBox");
            this._UseDefaultForSendingCheckBox.Name = "_UseDefaultForSendingCheckBox";
            this._UseDefaultForSendingCheckBox.UseVisualStyleBackColor = true;
            // 
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._NameLabel.Name = "_NameLabel";
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // EncryptionCertificateSettingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NameTextBox);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._UseDefaultForSendingCheckBox);
            this.Controls.Add(this._PwdTextBox);
            this.Controls.Add(this._PasswordLabel);
            this.Controls.Add(this._ClearCryptKeyButton);
            this.Controls.Add(this._LoadCryptKeyButton);
            this.Controls.Add(this._CryptingKeyTextBox);
            this.Controls.Add(this._CryptingKeyLabel);
            this.Controls.Add(this._ClearCryptCertButton);
            this.Controls.Add(this._LoadCryptCertButton);
            this.Controls.Add(this._CryptingCertTextBox);
            this.Controls.Add(this._CryptingCertLabel);
            this.Name = "EncryptionCertificateSettingForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
