/*
 * A property page for editing an address object: the local part is typed into a text box, the
 * domain comes from an SMTP server picked under the mail server root, and a display name and a
 * three-state POP3 deletion setting sit beside them. ActivateRoutine loads every value from
 * ObjectHolder, may disable the page or stop early, and only at its end attaches the change
 * handlers that Shutdown later detaches. Each edit to the local part or server reports the
 * composed "local@domain" string through ProcessValueChanged and sets _IsAddressChanged, which
 * decides whether CanSave runs the full address validation. SaveRoutine then writes the address
 * type, server OID and priority, and SaveCompleted moves the baselines to the saved values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.FUIS.Controls.AdditionalInformation;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using Dravodor.FUIS.Util;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.TemplateLibrary.Mail;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using MessagingSettings = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings;
using MailServerSchema = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;
using SMTPAddressNormalizer = Dravodor.InternetMail.Address.SMTPAddressNormalizer;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
    /// <summary>
    /// Hidden from the property grid and the designer toolbox, so the page is only created in code.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class InternetMailAddressForm : BasePropertiesControl
    {
        /// <summary>
        /// Returned by FormUniqueName as the page's identity.
        /// </summary>
        public static string UniqueName = typeof(InternetMailAddressForm).FullName;

        #region fields

        /// <summary>
        /// Characters that _ValidateName rejects anywhere in the display name; the first one found
        /// is named in the error message.
        /// </summary>
        private static char[] _FORBIDDEN_NAME_CHARS = new[] { '"', '@', '<', '>' };

        /// <summary>
        /// Created only when a non-administrator opens a new object, to show the warning above the
        /// disabled page.
        /// </summary>
        private AdditionalInformationControlHelper _WarningControlHelper;

        /// <summary>
        /// Address as loaded, or as last saved; used as the old value in every reported address
        /// change and to skip the duplicate lookup when the address is unchanged.
        /// </summary>
        private string _InitializeEmailAddress = String.Empty;
        /// <summary>
        /// Set by any edit to the local part or server and cleared after a save; while false,
        /// CanSave skips _Validate.
        /// </summary>
        private bool _IsAddressChanged = false;
        /// <summary>
        /// Display name as loaded or last saved, reported as the old value when the name text
        /// changes.
        /// </summary>
        private string _DisplayName = String.Empty;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _AddressGroupBox;
        private System.Windows.Forms.Label _AtLabel;
        private System.Windows.Forms.TextBox _AddressTextBox;
        private ObjectReferenceValueEditorControl _SMTPServerObjectReferenceValueEditorControl;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Panel _Panel1;
        private System.Windows.Forms.Panel _Panel2;
        private System.Windows.Forms.Panel _Panel3;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.GroupBox _GroupBoxSettings;
        private System.Windows.Forms.ComboBox _DeleteMessegeSettingsComboBox;
        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.TextBox _TextBoxName;

        #endregion

        public InternetMailAddressForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        #region overrides

        protected override string FormUniqueName
        {
            get
            {
                return InternetMailAddressForm.UniqueName;
            }
        }

        public override Icon FormIcon
        {
            get
            {
                return IconManager.MakeIconFromImage(Resources.image_InternalEmail, 16, true); 
            }
            set
            {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Order matters: all controls are filled before _AdviceEvents runs, so the initial
        /// assignments raise no change reports, and each early return leaves the page without any
        /// change handlers attached.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();


            // Init Name value
            _DisplayName = string.Empty;
            // A missing or non-existent name attribute leaves the box empty.
            var nameHolder = ObjectHolder[PropertyTags.DisplayName];
            if (nameHolder != null && nameHolder.Exists)
            {
                _DisplayName = nameHolder.StringValue;
            }
            _TextBoxName.Text = _DisplayName;

            // Delete messege via POP3
            if (ObjectHolder[MessagingSettings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag].Exists)
            {
                bool delete = ObjectHolder[MessagingSettings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag].BoolValue;
                // Combo indices map to the attribute as 0 = not set, 1 = true, 2 = false; the
                // deletion handler uses the same mapping.
                this._DeleteMessegeSettingsComboBox.SelectedIndex = delete ? 1 : 2;
            }
            else
            {
                this._DeleteMessegeSettingsComboBox.SelectedIndex = 0;
            }
                       
            // Validate
            if (!ExternalModuleInternetTransportFormValidator.Validate(this, ObjectHolder.Session))
            {
                // On a failed validation the name and POP3 setting stay shown, but the server
                // editor is not configured and no edits are reported.
                return;
            }
                     



            // test current user is in ADMIN
            if (IsNewObject && !this.CurrentUserIsAdmin)
            {
                // The warning is placed on the parent so it stays visible while the page itself is
                // disabled.
                _WarningControlHelper = new AdditionalInformationControlHelper(this.Parent);
                FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
                _WarningControlHelper.Show(Resources.OnlyAdministratorsCanCreateInternalAddress, AdditionalInformationImageType.Warning);
                _WarningControlHelper.Control.BringToFront();

                this.Enabled = false;
                return;
            }

            // Init value for support multi-transports
            IAttributeDescriptionHolder attr = base.ObjectHolder.Category[InternalAccount.Attributes.SMTPServer.Tag];
            // When the category lacks the SMTP server attribute, the editor keeps whatever
            // Attribute it already had.
            if (attr != null)
            {
                _SMTPServerObjectReferenceValueEditorControl.Attribute = attr;
            }


            // DictionaryOID - Set OID for Directory (root object for select)
            _SMTPServerObjectReferenceValueEditorControl.DictionaryOID = MailServerSchema.Objects.MailServerRootOID;

            // DictionaryContainerContents - Set attribute for folder where smtp server is on.
            _SMTPServerObjectReferenceValueEditorControl.DictionaryContainerContents = MailServerSchema.Attributes.SMTPOutboundChannels.Tag;

            if (ObjectHolder[InternalAccount.Attributes.SMTPServer.Tag].Exists)
            {
                _SMTPServerObjectReferenceValueEditorControl.Value = ObjectHolder[InternalAccount.Attributes.SMTPServer.Tag].OID;
            }


            if (ObjectHolder[MessagingSchema.Address.PR_EMAIL_ADDRESS].Exists)
            {
                _InitializeEmailAddress = ObjectHolder[MessagingSchema.Address.PR_EMAIL_ADDRESS].StringValue;

                int index = _InitializeEmailAddress.IndexOf('@');
                if (index != -1)
                {
                    _AddressTextBox.Text = _InitializeEmailAddress.Substring(0, index);
                }
            }

            // is there some smtp server?
            if (_SMTPServerObjectReferenceValueEditorControl.Value == null)
            {
                // Resolution is only attempted when no server OID was stored.
                _SMTPServerObjectReferenceValueEditorControl.ResolveValue();
            }

            // Use loggin
            if (String.IsNullOrEmpty(_AddressTextBox.Text) && this.ObjectHolder.Parent[AccessControlSchema.PropertyTags.UserLogin].Exists)
            {
                // Falls back to the owning user's login, normalized, only while the local part is
                // still empty.
                _AddressTextBox.Text = SMTPAddressNormalizer.Normalize(this.ObjectHolder.Parent[AccessControlSchema.PropertyTags.UserLogin].StringValue);
            }

            // only administrator can change address
            if (!this.CurrentUserIsAdmin)
            {
                // Non-administrators may still change the display name and the POP3 setting.
                _AddressTextBox.Enabled = false;
                _SMTPServerObjectReferenceValueEditorControl.Enabled = false;
            }

            this._AdviceEvents();

            // If new, user had not a chance to change a address,  so we should do it..
            if (base.IsNew)
            {
                // Reports the composed address right away, so a login-based local part or a
                // resolved server is recorded without any user edit and CanSave will validate it.
                this._EmailAddressChanged();
            }
        }

        /// <summary>
        /// False when there is no ObjectHolder; otherwise the session is asked about the single
        /// administrators group and the first (only) result is returned, and it is asked again on
        /// every access.
        /// </summary>
        private bool CurrentUserIsAdmin
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return false;
                }

                var users = ObjectHolder.Session.IsUserInGroups(new OID[] { AccessControlSchema.Objects.AdministratorsGroupOID });
                return users[0];
            }
        }

        /// <summary>
        /// Detaches the handlers so the controls stop reporting changes after the page is shut
        /// down.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            this._UnaviceEvents();
        }

        /// <summary>
        /// Each subscription here has a matching removal in _UnaviceEvents; a handler added here
        /// without one would keep firing after Shutdown.
        /// </summary>
        private void _AdviceEvents()
        {
            _SMTPServerObjectReferenceValueEditorControl.OnValueChanged += new EventHandler(_SMTPServerObjectReferenceValueEditorControl_OnValueChanged);
            _SMTPServerObjectReferenceValueEditorControl.OnTextChanged += new EventHandler(_SMTPServerObjectReferenceValueEditorControl_OnTextChanged);

            this._AddressTextBox.TextChanged += new EventHandler(_AddressTextBox_TextChanged);
            this._AddressTextBox.Validating += new CancelEventHandler(_AddressTextBox_Validating);
            this._DeleteMessegeSettingsComboBox.SelectedIndexChanged += new EventHandler(_DeleteMessegeSettingsComboBox_SelectedIndexChanged);
            this._TextBoxName.TextChanged +=new EventHandler(_TextBoxName_TextChanged);
        }
        /// <summary>
        /// The change is reported even when the name is invalid; only the error icon shows it, and
        /// CanSave blocks the save.
        /// </summary>
        void _TextBoxName_TextChanged(object sender, EventArgs e)
        {
            _ValidateName();
            ProcessValueChanged(PropertyTags.DisplayName,_DisplayName, _TextBoxName.Text);
        }
        /// <summary>
        /// The old value passed is simply the opposite of the new one; index 0 removes the
        /// attribute instead of storing false.
        /// </summary>
        void _DeleteMessegeSettingsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch(this._DeleteMessegeSettingsComboBox.SelectedIndex)
            {
                case 1: this.ProcessValueChanged<bool>(MessagingSettings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag, false, true); break;
                case 2: this.ProcessValueChanged<bool>(MessagingSettings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag, true, false); break;
                default: base.ProcessValueDeleted(MessagingSettings.Attributes.AllowDeletionViaPOP3ForClientInternalAddress.Tag); break;
            }
        }

        /// <summary>
        /// Normalizes the local part when focus leaves the box.
        /// </summary>
        void _AddressTextBox_Validating(object sender, CancelEventArgs e)
        {
            _NormalizeAddress();
        }

        private void _NormalizeAddress()
        {
            _AddressTextBox.Text = SMTPAddressNormalizer.Normalize(_AddressTextBox.Text);
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal when target and
        /// method match.
        /// </summary>
        private void _UnaviceEvents()
        {
            _SMTPServerObjectReferenceValueEditorControl.OnValueChanged -= new EventHandler(_SMTPServerObjectReferenceValueEditorControl_OnValueChanged);
            _SMTPServerObjectReferenceValueEditorControl.OnTextChanged -= new EventHandler(_SMTPServerObjectReferenceValueEditorControl_OnTextChanged);

            this._AddressTextBox.TextChanged -= new EventHandler(_AddressTextBox_TextChanged);
            this._AddressTextBox.Validating -= new CancelEventHandler(_AddressTextBox_Validating);
            this._DeleteMessegeSettingsComboBox.SelectedIndexChanged -= new EventHandler(_DeleteMessegeSettingsComboBox_SelectedIndexChanged);
            this._TextBoxName.TextChanged -= new EventHandler(_TextBoxName_TextChanged);
        }

        /// <summary>
        /// Clears the previous error first; whitespace-only text fails as empty, and otherwise the
        /// first forbidden character is reported, e.g. "A &lt;B" names '&lt;' found at index 2; the
        /// negative padding pulls the icon toward the text box.
        /// </summary>
        private bool _ValidateName()
        {
            _ErrorProvider.SetError(this._TextBoxName, string.Empty);

            string name = _TextBoxName.Text;

            if (string.IsNullOrWhiteSpace(name))
            {
                _ErrorProvider.SetError(this._TextBoxName, Resources.EmptyName);
                _ErrorProvider.SetIconPadding(this._TextBoxName, -17);
                return false;
            }

            int index = name.IndexOfAny(_FORBIDDEN_NAME_CHARS);

            if (index >= 0)
            {
                _ErrorProvider.SetError(this._TextBoxName, String.Format(Resources.DontUseInvalidCharacters, name[index]));
                _ErrorProvider.SetIconPadding(this._TextBoxName, -17);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The address is checked only after it was edited; the name is checked on every save
        /// attempt, and the base class has the last word.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (_IsAddressChanged)
                {
                    if (!_Validate())
                    {
                        return false;
                    }
                }

                if (!_ValidateName())
                {
                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Despite its name, isErr true means valid; most checks only clear it, so several error
        /// icons can appear together, while an invalid domain returns at once.
        /// </summary>
        private bool _Validate()
        {
            bool isErr = true;

            _NormalizeAddress();

            // A server that the editor cannot resolve marks the domain as not selected.
            if (!_SMTPServerObjectReferenceValueEditorControl.ResolveValue())
            {
                _ErrorProvider.SetError(this._SMTPServerObjectReferenceValueEditorControl, Resources.NotSelectedDomain);
                _ErrorProvider.SetIconPadding(this._SMTPServerObjectReferenceValueEditorControl, -63);
                isErr = false;
            }
            else
                _ErrorProvider.SetError(this._SMTPServerObjectReferenceValueEditorControl, String.Empty);

            //user name must be filled fill
            if (String.IsNullOrEmpty(_AddressTextBox.Text))
            {
                this._ErrorProvider.SetError(_AddressTextBox, Resources.EmptyNameBox);
                _ErrorProvider.SetIconPadding(this._AddressTextBox, -17);
                isErr = false;
            }
            else
                _ErrorProvider.SetError(this._AddressTextBox, String.Empty);

            // The domain text needs a dot, so "localhost" fails while "mail.local" passes.
            string selectedDomain = this._SMTPServerObjectReferenceValueEditorControl.FormattedValue;
            if (!_ValidateDomainName(selectedDomain))
            {
                _ErrorProvider.SetError(this._SMTPServerObjectReferenceValueEditorControl, Resources.NotValidDomain);
                _ErrorProvider.SetIconPadding(this._SMTPServerObjectReferenceValueEditorControl, -63);
                return false;
            }

            string emailAddress = this._GetEmailAddress;

            if (!EmailAddressValidator.IsValidSMTPAddress(emailAddress))
            {
                _ErrorProvider.SetError(this._AddressTextBox, Resources.InvalidCharacters);
                _ErrorProvider.SetIconPadding(this._AddressTextBox, -17);
                isErr = false;
            }

            // dont want validate, if there is already error
            if (isErr && !String.Equals(emailAddress, _InitializeEmailAddress, StringComparison.OrdinalIgnoreCase))
            {

                // The lookup runs only when every earlier check passed and the address differs
                // from the loaded one ignoring case, so re-saving the same address never flags it
                // as taken.
                if (!_ValidateEmailAddress(emailAddress))
                {
                    _ErrorProvider.SetError(this._AddressTextBox, Resources.ThisEmailAddressIsAlreadyUsedByAnotherUser);
                    _ErrorProvider.SetIconPadding(this._AddressTextBox, -17);
                    isErr = false;
                }
            }

            return isErr;
        }

        /// <summary>
        /// False for null or empty input; otherwise any string containing a dot is accepted.
        /// </summary>
        private bool _ValidateDomainName(string domainName)
        {
            if (String.IsNullOrEmpty(domainName))
            {
                return false;
            }

            return domainName.Contains(".");
        }

        /// <summary>
        /// Setting Text here raises TextChanged again, so this handler re-enters before the outer
        /// call ends; the caret is restored because replacing the text moves it.
        /// </summary>
        void _AddressTextBox_TextChanged(object sender, EventArgs e)
        {
            this._ErrorProvider.SetError(_AddressTextBox, string.Empty);

            string formatAddress = SMTPAddressNormalizer.Normalize(_AddressTextBox.Text);
            if (formatAddress != _AddressTextBox.Text)
            {
                int selectedIndex = _AddressTextBox.SelectionStart;
                _AddressTextBox.Text = formatAddress;
                _AddressTextBox.SelectionStart = selectedIndex;
            }

            this._EmailAddressChanged();
        }

        /// <summary>
        /// Keeps the server editor's text in normalized form, then clears its error and reports the
        /// new composed address.
        /// </summary>
        void _SMTPServerObjectReferenceValueEditorControl_OnTextChanged(object sender, EventArgs e)
        {
            string formatAddress = SMTPAddressNormalizer.Normalize(_SMTPServerObjectReferenceValueEditorControl.FormattedValue);
            if (formatAddress != _SMTPServerObjectReferenceValueEditorControl.FormattedValue)
            {
                _SMTPServerObjectReferenceValueEditorControl.FormattedValue = formatAddress;
            }

            this._ErrorProvider.SetError(_SMTPServerObjectReferenceValueEditorControl, string.Empty);
            this._EmailAddressChanged();
        }

        /// <summary>
        /// A newly chosen server changes the domain part, so the address is reported again.
        /// </summary>
        void _SMTPServerObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            this._ErrorProvider.SetError(_SMTPServerObjectReferenceValueEditorControl, string.Empty);
            this._EmailAddressChanged();
        }

        /// <summary>
        /// Every address report uses the loaded address as the old value, however many edits came
        /// before.
        /// </summary>
        private void _EmailAddressChanged()
        {
            this._IsAddressChanged = true;
            ProcessValueChanged(MessagingSchema.Address.PR_EMAIL_ADDRESS, _InitializeEmailAddress, this._GetEmailAddress);
        }

        /// <summary>
        /// Composed on each read from both controls; an empty domain yields a value such as "jan@".
        /// </summary>
        private string _GetEmailAddress
        {
            get
            {
                return string.Format("{0}@{1}", _AddressTextBox.Text, _SMTPServerObjectReferenceValueEditorControl.FormattedValue);
            }
        }

        /// <summary>
        /// True only when the transport module says the address does not exist; any exception
        /// leaves the result false, which _Validate shows as the address being in use.
        /// </summary>
        private bool _ValidateEmailAddress(string emailAddress)
        {
            bool retValue = false;

            try
            {
                object managment = ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("InternetMail transport", "Dravodor.JalmeZo.InternetMail.TransportSupplier");
                IProvidersSupplier providerSupplier = (IProvidersSupplier)managment;
                IInternetMailSupplier internetMailSupplier = managment as IInternetMailSupplier;
                retValue = !internetMailSupplier.AddressExist(emailAddress);
            }
            catch (Exception) { }

            return retValue;
        }


        /// <summary>
        /// Runs after the base save, so these three values are written last: the fixed "SMTP" type,
        /// the selected server's OID, and a priority computed from the parent object.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();


            // always save as SMTP
            ObjectHolder[MessagingSchema.Address.PR_ADDR_TYPE].StringValue = "SMTP";

            // OID of SMTP Server
            ObjectHolder[InternalAccount.Attributes.SMTPServer.Tag].OID = (OID)_SMTPServerObjectReferenceValueEditorControl.Value;

           ObjectHolder[MessagingSchema.Address.Priority].IntValue = SettingsToObjectConverter.CalculatePriority(ObjectHolder.Parent);
        }

        /// <summary>
        /// Moving the baselines to the saved values makes the next edit compare against them and
        /// lets the duplicate lookup skip the just-saved address.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _InitializeEmailAddress = ObjectHolder[MessagingSchema.Address.PR_EMAIL_ADDRESS].StringValue;
            _DisplayName = _TextBoxName.Text;
            _IsAddressChanged = false;
           
        }

        private void _AddressTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The components container owns the ErrorProvider, so it is disposed here along with the
        /// page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All texts and layout come from the resource file; the three combo items are added in the
        /// order that indices 0, 1 and 2 are given meaning in ActivateRoutine and the deletion
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternetMailAddressForm));
            this._AddressGroupBox = new System.Windows.Forms.GroupBox();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Panel1 = new System.Windows.Forms.Panel();
            this._AddressTextBox = new System.Windows.Forms.TextBox();
            this._Panel2 = new System.Windows.Forms.Panel();
            this._AtLabel = new System.Windows.Forms.Label();
            this._Panel3 = new System.Windows.Forms.Panel();
            this._SMTPServerObjectReferenceValueEditorControl = new ObjectReferenceValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._GroupBoxSettings = new System.Windows.Forms.GroupBox();
            this._DeleteMessegeSettingsComboBox = new System.Windows.Forms.ComboBox();
            this._LabelName = new System.Windows.Forms.Label();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this._AddressGroupBox.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this._Panel1.SuspendLayout();
            this._Panel2.SuspendLayout();
            this._Panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this._GroupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // _AddressGroupBox
            // 
            resources.ApplyResources(this._AddressGroupBox, "_AddressGroupBox");
            this._AddressGroupBox.Controls.Add(this._TableLayoutPanel);
            this._ErrorProvider.SetError(this._AddressGroupBox, resources.GetString("_AddressGroupBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._AddressGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AddressGroupBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._AddressGroupBox, ((int)(resources.GetObject("_AddressGroupBox.IconPadding"))));
            this._AddressGroupBox.Name = "_AddressGroupBox";
            this._AddressGroupBox.TabStop = false;
            // 
            // _TableLayoutPanel
            // 
            resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
            this._TableLayoutPanel.Controls.Add(this._Panel1, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Panel2, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._Panel3, 2, 0);
            this._ErrorProvider.SetError(this._TableLayoutPanel, resources.GetString("_TableLayoutPanel.Error"));
            this._ErrorProvider.SetIconAlignment(this._TableLayoutPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TableLayoutPanel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TableLayoutPanel, ((int)(resources.GetObject("_TableLayoutPanel.IconPadding"))));
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            // 
            // _Panel1
            // 
            resources.ApplyResources(this._Panel1, "_Panel1");
            this._Panel1.Controls.Add(this._AddressTextBox);
            this._ErrorProvider.SetError(this._Panel1, resources.GetString("_Panel1.Error"));
            this._ErrorProvider.SetIconAlignment(this._Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Panel1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Panel1, ((int)(resources.GetObject("_Panel1.IconPadding"))));
            this._Panel1.Name = "_Panel1";
            // 
            // _AddressTextBox
            // 
            resources.ApplyResources(this._AddressTextBox, "_AddressTextBox");
            this._AddressTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._AddressTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._ErrorProvider.SetError(this._AddressTextBox, resources.GetString("_AddressTextBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._AddressTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AddressTextBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._AddressTextBox, ((int)(resources.GetObject("_AddressTextBox.IconPadding"))));
            this._AddressTextBox.Name = "_AddressTextBox";
            this._AddressTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._AddressTextBox_KeyDown);
            // 
            // _Panel2
            // 
            resources.ApplyResources(this._Panel2, "_Panel2");
            this._Panel2.Controls.Add(this._AtLabel);
            this._ErrorProvider.SetError(this._Panel2, resources.GetString("_Panel2.Error"));
            this._ErrorProvider.SetIconAlignment(this._Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Panel2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Panel2, ((int)(resources.GetObject("_Panel2.IconPadding"))));
            this._Panel2.Name = "_Panel2";
            // 
            // _AtLabel
            // 
            resources.ApplyResources(this._AtLabel, "_AtLabel");
            this._ErrorProvider.SetError(this._AtLabel, resources.GetString("_AtLabel.Error"));
            this._ErrorProvider.SetIconAlignment(this._AtLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_AtLabel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._AtLabel, ((int)(resources.GetObject("_AtLabel.IconPadding"))));
            this._AtLabel.Name = "_AtLabel";
            // 
            // _Panel3
            // 
            resources.ApplyResources(this._Panel3, "_Panel3");
            this._Panel3.Controls.Add(this._SMTPServerObjectReferenceValueEditorControl);
            this._ErrorProvider.SetError(this._Panel3, resources.GetString("_Panel3.Error"));
            this._ErrorProvider.SetIconAlignment(this._Panel3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Panel3.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Panel3, ((int)(resources.GetObject("_Panel3.IconPadding"))));
            this._Panel3.Name = "_Panel3";
            // 
            // _SMTPServerObjectReferenceValueEditorControl
            // 
            resources.ApplyResources(this._SMTPServerObjectReferenceValueEditorControl, "_SMTPServerObjectReferenceValueEditorControl");
            this._SMTPServerObjectReferenceValueEditorControl.Autocomplete = false;
            this._SMTPServerObjectReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_SMTPServerObjectReferenceValueEditorControl.ButtonImageEdit")));
            this._SMTPServerObjectReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_SMTPServerObjectReferenceValueEditorControl.ButtonImageOpen")));
            this._SMTPServerObjectReferenceValueEditorControl.ContentsRestriction = null;
            this._SMTPServerObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._SMTPServerObjectReferenceValueEditorControl.DisplayAttributeTag = null;
            this._SMTPServerObjectReferenceValueEditorControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SMTPServerObjectReferenceValueEditorControl.EnableSelectButton = false;
            this._ErrorProvider.SetError(this._SMTPServerObjectReferenceValueEditorControl, resources.GetString("_SMTPServerObjectReferenceValueEditorControl.Error"));
            this._SMTPServerObjectReferenceValueEditorControl.FormManager = null;
            this._ErrorProvider.SetIconAlignment(this._SMTPServerObjectReferenceValueEditorControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SMTPServerObjectReferenceValueEditorControl.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SMTPServerObjectReferenceValueEditorControl, ((int)(resources.GetObject("_SMTPServerObjectReferenceValueEditorControl.IconPadding"))));
            this._SMTPServerObjectReferenceValueEditorControl.Name = "_SMTPServerObjectReferenceValueEditorControl";
            this._SMTPServerObjectReferenceValueEditorControl.ReadOnly = false;
            this._SMTPServerObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._SMTPServerObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._SMTPServerObjectReferenceValueEditorControl.SelectIfContentMatched = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _GroupBoxSettings
            // 
            resources.ApplyResources(this._GroupBoxSettings, "_GroupBoxSettings");
            this._GroupBoxSettings.Controls.Add(this._DeleteMessegeSettingsComboBox);
            this._ErrorProvider.SetError(this._GroupBoxSettings, resources.GetString("_GroupBoxSettings.Error"));
            this._ErrorProvider.SetIconAlignment(this._GroupBoxSettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBoxSettings.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._GroupBoxSettings, ((int)(resources.GetObject("_GroupBoxSettings.IconPadding"))));
            this._GroupBoxSettings.Name = "_GroupBoxSettings";
            this._GroupBoxSettings.TabStop = false;
            // 
            // _DeleteMessegeSettingsComboBox
            // 
            resources.ApplyResources(this._DeleteMessegeSettingsComboBox, "_DeleteMessegeSettingsComboBox");
            this._DeleteMessegeSettingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ErrorProvider.SetError(this._DeleteMessegeSettingsComboBox, resources.GetString("_DeleteMessegeSettingsComboBox.Error"));
            this._DeleteMessegeSettingsComboBox.FormattingEnabled = true;
            this._ErrorProvider.SetIconAlignment(this._DeleteMessegeSettingsComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DeleteMessegeSettingsComboBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DeleteMessegeSettingsComboBox, ((int)(resources.GetObject("_DeleteMessegeSettingsComboBox.IconPadding"))));
            this._DeleteMessegeSettingsComboBox.Items.AddRange(new object[] {
            resources.GetString("_DeleteMessegeSettingsComboBox.Items"),
            resources.GetString("_DeleteMessegeSettingsComboBox.Items1"),
            resources.GetString("_DeleteMessegeSettingsComboBox.Items2")});
            this._DeleteMessegeSettingsComboBox.Name = "_DeleteMessegeSettingsComboBox";
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._ErrorProvider.SetError(this._LabelName, resources.GetString("_LabelName.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelName, ((int)(resources.GetObject("_LabelName.IconPadding"))));
            this._LabelName.Name = "_LabelName";
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._ErrorProvider.SetError(this._TextBoxName, resources.GetString("_TextBoxName.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBoxName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBoxName, ((int)(resources.GetObject("_TextBoxName.IconPadding"))));
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // InternetMailAddressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TextBoxName);
            this.Controls.Add(this._LabelName);
            this.Controls.Add(this._GroupBoxSettings);
            this.Controls.Add(this._AddressGroupBox);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "InternetMailAddressForm";
            this._AddressGroupBox.ResumeLayout(false);
            this._TableLayoutPanel.ResumeLayout(false);
            this._Panel1.ResumeLayout(false);
            this._Panel1.PerformLayout();
            this._Panel2.ResumeLayout(false);
            this._Panel2.PerformLayout();
            this._Panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this._GroupBoxSettings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
