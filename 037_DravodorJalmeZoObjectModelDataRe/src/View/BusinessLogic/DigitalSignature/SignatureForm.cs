/*
 * A modal dialog shown before a digital signature is created on an object, with OK and Cancel
 * buttons and two links. One link opens the Preview dialog with the current description supplier,
 * and the other opens the configuration UI of the session's signature provider. The session is
 * taken from the object holder in the constructor, so the holder must also be an ISessionHolder.
 * The auto-sign check box is hidden, but its state is still read and written through AutoSignature
 * and kept in Settings by the IPersistComponentSettings members. Load copies the stored flag into
 * the box, and Save copies it back and writes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Creation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ErrorUI;
using DigitalSignatureContext = Dravodor.JalmeZo.Cryptography.Inter.DigitalSignatureContext;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    /// <summary>
    /// A form object containing the creation of a digital signature.
    /// </summary>
    public class SignatureForm : Form, 
                                 IDigitalSignatureCreationForm, 
                                 IPersistComponentSettings
    {
        #region Components
        /// <summary>
        /// The setup link builds its signature context from this session's inner Session.
        /// </summary>
        protected IJalmeZoSession _Session;
        private Button _CancelButton;
        private Button _OKButton;
        private IObjectHolder _ObjectHolder;
        private PictureBox pictureBox1;
        private CheckBox _CheckBoxAutoSign;
        private Label label1;
        private LinkLabel _LinkLabel_SignableFields;
        private LinkLabel _LinkLabel_Setup;
        private Label _LabelMain;

        public IJalmeZoSession Session
        {
            get { return _Session; }
            set { _Session = value; }
        }
        
        /// <summary>
        /// Settings store behind the IPersistComponentSettings members; SettingsKey is passed
        /// straight through to it.
        /// </summary>
        private Settings _Settings = new Settings();
        #endregion

        /// <summary>
        /// Signable fields description supplier
        /// </summary>
        private IDigitalSignatureDescriptionSupplier _DescriptionSupplier = new DefaultDescriptionSupplier();

        private System.ComponentModel.IContainer components = null;
        
		/// <summary>
        /// Create an instance
        /// </summary>
        /// <param name="objectHolder">Object to be signed.</param>
        /// <remarks>
        /// This object must be accessible for read
        /// </remarks>
		public SignatureForm( IObjectHolder objectHolder )
		{
			// A null holder, or one that is not an ISessionHolder, makes the constructor throw
			// before any control exists.
			_Session = ((ISessionHolder)objectHolder).Session;
		    _ObjectHolder = objectHolder;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The box is hidden after InitializeComponent so that the resources applied there
            // cannot show it again; its Checked state remains in use.
            _CheckBoxAutoSign.Visible = false;
		}

        private void _LinkLabel_SignableFields_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A dialog shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it after it returns.
            using (Preview preview = new Preview(_DescriptionSupplier))
            {
                preview.ShowDialog(this);
            }
        }

        private void _LinkLabel_Setup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A new context is created on each click, and the provider is resolved from it at
                // that moment.
                DigitalSignatureContext ctx = new DigitalSignatureContext(_Session.Session);
                IProvider provider = ctx.Provider;
                provider.ShowConfigurationUI();
            }
            catch (CryptographyException cex)
            {
                // A cryptography error whose Status carries the DisplayingNotRequired flag is
                // swallowed silently, and any other status is shown with the exception's full
                // text.
                if ((cex.Status & ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    ExceptionForm.ShowException(Resource.ErrorShowConfigUI, cex.ToString(),
                        Resource.Caption);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is shown the same way, so no exception escapes the click
                // handler.
                ExceptionForm.ShowException(Resource.ErrorShowConfigUI, ex.ToString(),
                    Resource.Caption);
            }
        }

		///<summary>
		///	<see cref="IDigitalSignatureCreationForm.AutoSignCheckBox"/>
		///</summary>
        public CheckBox AutoSignCheckBox
        {
            get { return _CheckBoxAutoSign; }
        }

		///<summary>
		///	<see cref="IDigitalSignatureCreationForm.AutoSignature"/>
		///</summary>
        public bool AutoSignature
        {
            get { return _CheckBoxAutoSign.Checked; }
			set { _CheckBoxAutoSign.Checked = value; }
        }

        
        public Form Form
        {
            get { return this; }
        }

        public void Shutdown()
        {
            // Nothing to shutdown
        }

        #region IPersistComponentSettings
        
        public void LoadComponentSettings()
        {
            // This overwrites the current check state with the stored value, so it has to run
            // before the user changes the box.
            AutoSignature = _Settings.AutoSign;
        }

        public void ResetComponentSettings()
        {
            // Only the stored settings are reset; the check box keeps its state until
            // LoadComponentSettings runs again.
            _Settings.Reset();
        }

        public void SaveComponentSettings()
        {
            // The flag is copied into the settings before Save, which writes it; reversing the two
            // would store the previous value.
            _Settings.AutoSign = AutoSignature;
            _Settings.Save();
        }

        public bool SaveSettings
        {
            get; set;
        }

        public string SettingsKey
        {
            get
            {
                return _Settings.SettingsKey;
            }
            set
            {
                _Settings.SettingsKey = value;
            }
        }
        #endregion

		///<summary>
		///	<see cref="Creation.IDigitalSignatureCreationForm.DescriptionSupplier"/>
		///</summary>
        public IDigitalSignatureDescriptionSupplier DescriptionSupplier
        {
            // No null check is made; a null supplier reaches Preview, which then leaves its text
            // box empty.
            get { return _DescriptionSupplier; }
            set { _DescriptionSupplier = value; }
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void 
			Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._CheckBoxAutoSign = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this._LinkLabel_SignableFields = new System.Windows.Forms.LinkLabel();
            this._LinkLabel_Setup = new System.Windows.Forms.LinkLabel();
            this._LabelMain = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.AccessibleDescription = null;
            this._CancelButton.AccessibleName = null;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.BackgroundImage = null;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Font = null;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            this._OKButton.AccessibleDescription = null;
            this._OKButton.AccessibleName = null;
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.BackgroundImage = null;
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Font = null;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _CheckBoxAutoSign
            // 
            this._CheckBoxAutoSign.AccessibleDescription = null;
            this._CheckBoxAutoSign.AccessibleName = null;
            resources.ApplyResources(this._CheckBoxAutoSign, "_CheckBoxAutoSign");
            this._CheckBoxAutoSign.BackgroundImage = null;
            this._CheckBoxAutoSign.Font = null;
            this._CheckBoxAutoSign.Name = "_CheckBoxAutoSign";
            this._CheckBoxAutoSign.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // _LinkLabel_SignableFields
            // 
            this._LinkLabel_SignableFields.AccessibleDescription = null;
            this._LinkLabel_SignableFields.AccessibleName = null;
            resources.ApplyResources(this._LinkLabel_SignableFields, "_LinkLabel_SignableFields");
            this._LinkLabel_SignableFields.Font = null;
            this._LinkLabel_SignableFields.Name = "_LinkLabel_SignableFields";
            this._LinkLabel_SignableFields.TabStop = true;
            this._LinkLabel_SignableFields.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_SignableFields_LinkClicked);
            // 
            // _LinkLabel_Setup
            // 
            this._LinkLabel_Setup.AccessibleDescription = null;
            this._LinkLabel_Setup.AccessibleName = null;
            resources.ApplyResources(this._LinkLabel_Setup, "_LinkLabel_Setup");
            this._LinkLabel_Setup.Font = null;
            this._LinkLabel_Setup.Name = "_LinkLabel_Setup";
            this._LinkLabel_Setup.TabStop = true;
            this._LinkLabel_Setup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_Setup_LinkClicked);
            // 
            // _LabelMain
            // 
            this._LabelMain.AccessibleDescription = null;
            this._LabelMain.AccessibleName = null;
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // SignatureForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._LinkLabel_Setup);
            this.Controls.Add(this._LinkLabel_SignableFields);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._CheckBoxAutoSign);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignatureForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
