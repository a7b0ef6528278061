/*
 * Edits a notifications library object's web server URL and two flags in an inplace properties
 * panel, and shows whether the notification delivery registration record has a default address.
 * ActivateRoutine reads the stored properties into baseline fields and controls, then attaches
 * change handlers. Each handler reports edits to the base class through ProcessValueChanged or
 * ProcessValueDeleted, passing the baseline as the old value. CanSave checks the URL unless
 * validation is switched off, SaveCompleted moves the baseline to the current control values, and
 * Shutdown detaches the handlers.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;
using Library = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library.Library;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    /// <summary>
    /// Hidden from the designer toolbox and the property browser; the panel is created through its
    /// form info instead.
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class NotificationsRoutingManagementForm : BasePropertiesControl
    {
        private ErrorProvider _ErrorProvider;
        /// <summary>
        /// Baseline for the WebServer property: the value last loaded or saved, passed as the old
        /// value to ProcessValueChanged. Empty here means no URL, which keeps the add-link checkbox
        /// disabled.
        /// </summary>
        private string _WebSiteUrl = string.Empty;
        /// <summary>
        /// Baseline for the add-web-link flag, used the same way as the URL baseline.
        /// </summary>
        private bool _AddWebLink;
        /// <summary>
        /// Baseline for the validation-skip flag; its checkbox is also read directly by CanSave.
        /// </summary>
        private bool _IgnoreConnectionStringValidation;
        private IContainer components;
        private Label _WebServerLabel;
        private TextBox _WebServerTextBox;
        private PictureBox _ConfigureAddressPictureBox;
        private LinkLabel _ConfigureAddressLinkLabel;
        private Button _ClearUrlButton;
        private CheckBox _AddWebLinkCheckBox;
        private CheckBox _IgnoreConnectionStringValidationСheckBox;

        public NotificationsRoutingManagementForm()
            : base()
        {
            InitializeComponent();
        }

        #region implemenatation of BaseForm

        protected override string FormUniqueName
        {
            get { return NotificationsRoutingManagementFormInfo.UniqueName; }
        }

        /// <summary>
        /// Controls are filled before any handler is attached, so loading the stored values does
        /// not report them as user edits. If ActivateRoutine ran again without Shutdown first, each
        /// handler would be attached a second time and would fire twice.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Kept across activations so that the error icon stays bound to the same text box.
            if (_ErrorProvider == null)
            {
                _ErrorProvider = new ErrorProvider();
            }
            IObjectPropertyHolder webServerProptHolder = ObjectHolder[Library.Attributes.WebServer.Tag];
            if ((webServerProptHolder != null) && (webServerProptHolder.Exists))
            {
                _WebSiteUrl = webServerProptHolder.StringValue;
                _WebServerTextBox.Text = _WebSiteUrl;
            }
            // The add-link flag only means something when a URL exists. It is read from storage
            // only in that case and otherwise stays unchecked and disabled.
            _AddWebLinkCheckBox.Enabled = false;
            if (!string.IsNullOrEmpty(_WebSiteUrl))
            {
                _AddWebLinkCheckBox.Enabled = true;
                IObjectPropertyHolder addLinkProptHolder = ObjectHolder[Library.Attributes.AddWebLinkEvenWebServerIsShutdown.Tag];
                if ((addLinkProptHolder != null) && (addLinkProptHolder.Exists))
                {
                    _AddWebLink = addLinkProptHolder.BoolValue;
                    _AddWebLinkCheckBox.Checked = _AddWebLink;
                }
            }
            IObjectPropertyHolder ignoreConnectionStringValidationPropertyHolder = ObjectHolder[Library.Attributes.IgnoreConnectionStringValidation.Tag];
            if ((ignoreConnectionStringValidationPropertyHolder != null) && (ignoreConnectionStringValidationPropertyHolder.Exists))
            {
                _IgnoreConnectionStringValidation = ignoreConnectionStringValidationPropertyHolder.BoolValue;
                _IgnoreConnectionStringValidationСheckBox.Checked = _IgnoreConnectionStringValidation;
            }
            // Runs before the link handler is attached, so the status icon and text show the
            // record's current state on first display.
            _UpdateConfigureEmailAddress();
            _WebServerTextBox.TextChanged += _WebServerTextBox_TextChanged;
            _ConfigureAddressLinkLabel.LinkClicked += _ConfigureAddressLinkLabel_LinkClicked;
            _AddWebLinkCheckBox.CheckedChanged += _AddWebLinkCheckBox_CheckedChanged;
            // This handler is detached in Shutdown, like the other three.
            _IgnoreConnectionStringValidationСheckBox.CheckedChanged += _IgnoreConnectionStringValidationСheckBox_CheckedChanged;
        }

        void _IgnoreConnectionStringValidationСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Clears any URL error, because switching validation off makes the URL valid for
            // CanSave whatever its text.
            _ErrorProvider.SetError(_WebServerTextBox, string.Empty);
            ProcessValueChanged(Library.Attributes.IgnoreConnectionStringValidation.Tag, _IgnoreConnectionStringValidation, _IgnoreConnectionStringValidationСheckBox.Checked);
        }

        void _AddWebLinkCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ProcessValueChanged(Library.Attributes.AddWebLinkEvenWebServerIsShutdown.Tag, _AddWebLink, _AddWebLinkCheckBox.Checked);
        }

        /// <summary>
        /// Sets the status icon and link text from whether the registration record holds its
        /// default address property. If the record does not exist, neither control is touched and
        /// both keep their designer resources.
        /// </summary>
        private void _UpdateConfigureEmailAddress()
        {
            if (ObjectHolder.Session.ObjectDataManager.GetExistance(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID))
            {
                var properties = ObjectHolder.Session.ObjectDataManager.GetProperties(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.DefaultAddressTag });
                if ((properties != null) && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.DefaultAddressTag))
                {
                    // Настроен
                    _ConfigureAddressPictureBox.Image = Resource.image_Check;
                    _ConfigureAddressLinkLabel.Text = Resource.AlreadyInstalledAddreesText;
                }
                else
                {
                    // Не настроен
                    _ConfigureAddressPictureBox.Image = Resource.image_Warning;
                    _ConfigureAddressLinkLabel.Text = Resource.MustConfigureEmailAddressText;
                }
            }
        }

        /// <summary>
        /// Clearing the box deletes the stored property instead of saving an empty string.
        /// Unchecking the add-link box here raises its CheckedChanged handler, which also reports
        /// that flag as false.
        /// </summary>
        void _WebServerTextBox_TextChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_WebServerTextBox, string.Empty);
            // Enabled first so that any non-empty text makes the add-link option available again
            // after it was cleared.
            _AddWebLinkCheckBox.Enabled = true;
            if (string.IsNullOrEmpty(_WebServerTextBox.Text))
            {
                ProcessValueDeleted(Library.Attributes.WebServer.Tag);
                _AddWebLinkCheckBox.Enabled = _AddWebLinkCheckBox.Checked = false;
            }
            else
            {
                ProcessValueChanged(Library.Attributes.WebServer.Tag, _WebSiteUrl, _WebServerTextBox.Text);
            }
        }

        /// <summary>
        /// Validation is skipped when the ignore box is checked; otherwise the result comes from
        /// the URL check, which also sets or clears the error icon.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                bool canSave = true;
                if (_IgnoreConnectionStringValidationСheckBox.Checked)
                {
                    return canSave;
                }
                canSave &= _ValidateWebSiteURL();
                return canSave;
            }
        }

        /// <summary>
        /// An empty URL passes, because an empty box means the property is deleted. Otherwise the
        /// text needs at least one dot between host parts and one more trailing character, with an
        /// optional http or https prefix. For example, "example.com" passes, while "localhost:8080"
        /// has no dot and fails.
        /// </summary>
        private bool _ValidateWebSiteURL()
        {
            bool result = true;
            _ErrorProvider.SetError(_WebServerTextBox, string.Empty);
            string webUrl = _WebServerTextBox.Text;
            if (string.IsNullOrEmpty(webUrl))
            {
                return result;
            }
            string urlPattern = @"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$";
            var matches = Regex.Matches(webUrl, urlPattern, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (matches.Count == 0)
            {
                result = false;
                _ErrorProvider.SetError(_WebServerTextBox, Resource.NotValidUrlErrorText);
                // Negative padding moves the error icon left, over the right edge of the text box.
                _ErrorProvider.SetIconPadding(_WebServerTextBox, -20);
            }
            return result;
        }

        /// <summary>
        /// After a save the control values become the new baseline, so later edits are compared
        /// against what was stored.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _WebSiteUrl = _WebServerTextBox.Text;
            _AddWebLink = _AddWebLinkCheckBox.Checked;
            _IgnoreConnectionStringValidation = _IgnoreConnectionStringValidationСheckBox.Checked;
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Reset so that a later activation with no stored URL starts with the add-link option
            // disabled.
            _WebSiteUrl = string.Empty;
            _WebServerTextBox.TextChanged -= _WebServerTextBox_TextChanged;
            _ConfigureAddressLinkLabel.LinkClicked -= _ConfigureAddressLinkLabel_LinkClicked;
            _AddWebLinkCheckBox.CheckedChanged -= _AddWebLinkCheckBox_CheckedChanged;
            _IgnoreConnectionStringValidationСheckBox.CheckedChanged -= _IgnoreConnectionStringValidationСheckBox_CheckedChanged;
        }

        /// <summary>
        /// Opens the registration record's window form as a modal dialog under a wait cursor. The
        /// using blocks dispose both the form and the opened object when it closes.
        /// </summary>
        void _ConfigureAddressLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (new SystemWaitCursor())
            {
                if (ObjectHolder.Session.ObjectDataManager.GetExistance(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID))
                {
                    using (var mailAddressObject = ObjectHolder.Session.OpenObject(Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID))
                    {
                        using (IWindowForm propertiesForm = (IWindowForm)mailAddressObject.Category.FormInfoManager.OpenForm(FormContext.Window, null))
                        {
                            if (propertiesForm == null)
                            {
                                return;
                            }
                            var objectForForm = (IPersistObject)propertiesForm;
                            if (objectForForm == null)
                            {
                                return;
                            }

                            // The form must be sited and its object site obtained before
                            // LoadObject, which takes that site.
                            propertiesForm.SetSite(ObjectHolder.Session.ViewSite);
                            IObjectSite objectSite;
                            ObjectHolder.Session.ViewSite.GetObjectSite(objectForForm, mailAddressObject, out objectSite);

                            objectForForm.LoadObject(mailAddressObject, null, objectSite);

                            propertiesForm.Form.StartPosition = FormStartPosition.CenterParent;
                            // When the window hosts several inplace forms, the first one matching
                            // this unique name that has a live form is activated, so the dialog
                            // opens on the mail account page.
                            if (propertiesForm is IDefaultWindowForm)
                            {
                                IDefaultWindowForm dwForm = propertiesForm as IDefaultWindowForm;
                                foreach (IInplaceFormView item in dwForm.InplaceFormCollectionContainer)
                                {
                                    if (item.FormUniqueName.Equals("Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.InternetMailAccountPropertyForm"))
                                    {
                                        if (item.InplaceForm != null)
                                        {
                                            item.Activate();
                                            break;
                                        }
                                    }
                                }
                            }
                            propertiesForm.ShowModal();
                        }
                    }

                    // Runs after the modal dialog closes, so the status reflects any address the
                    // user just set.
                    _UpdateConfigureEmailAddress();
                }
            }
        }

        /// <summary>
        /// Setting the text raises TextChanged, which deletes the stored URL and disables the
        /// add-link option.
        /// </summary>
        private void _ClearUrlButton_Click(object sender, EventArgs e)
        {
            _WebServerTextBox.Text = string.Empty;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion

        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not during
            // finalization.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationsRoutingManagementForm));
            _WebServerLabel = new Label();
            _WebServerTextBox = new TextBox();
            _ConfigureAddressPictureBox = new PictureBox();
            _ConfigureAddressLinkLabel = new LinkLabel();
            _ClearUrlButton = new Button();
            _AddWebLinkCheckBox = new CheckBox();
            _IgnoreConnectionStringValidationСheckBox = new CheckBox();
            ((ISupportInitialize)(_ConfigureAddressPictureBox)).BeginInit();
            SuspendLayout();
            // 
            // _WebServerLabel
            // 
            resources.ApplyResources(_WebServerLabel, "_WebServerLabel");
            _WebServerLabel.Name = "_WebServerLabel";
            // 
            // _WebServerTextBox
            // 
            resources.ApplyResources(_WebServerTextBox, "_WebServerTextBox");
            _WebServerTextBox.Name = "_WebServerTextBox";
            // 
            // _ConfigureAddressPictureBox
            // 
            resources.ApplyResources(_ConfigureAddressPictureBox, "_ConfigureAddressPictureBox");
            _ConfigureAddressPictureBox.Name = "_ConfigureAddressPictureBox";
            _ConfigureAddressPictureBox.TabStop = false;
            // 
            // _ConfigureAddressLinkLabel
            // 
            resources.ApplyResources(_ConfigureAddressLinkLabel, "_ConfigureAddressLinkLabel");
            _ConfigureAddressLinkLabel.Name = "_ConfigureAddressLinkLabel";
            _ConfigureAddressLinkLabel.TabStop = true;
            // 
            // _ClearUrlButton
            // 
            resources.ApplyResources(_ClearUrlButton, "_ClearUrlButton");
            _ClearUrlButton.Name = "_ClearUrlButton";
            _ClearUrlButton.UseVisualStyleBackColor = true;
            _ClearUrlButton.Click += _ClearUrlButton_Click;
            // 
            // _AddWebLinkCheckBox
            // 
            resources.ApplyResources(_AddWebLinkCheckBox, "_AddWebLinkCheckBox");
            _AddWebLinkCheckBox.Name = "_AddWebLinkCheckBox";
            _AddWebLinkCheckBox.UseVisualStyleBackColor = true;
            // 
            // _IgnoreConnectionStringValidationСheckBox
            // 
            resources.ApplyResources(_IgnoreConnectionStringValidationСheckBox, "_IgnoreConnectionStringValidationСheckBox");
            _IgnoreConnectionStringValidationСheckBox.Name = "_IgnoreConnectionStringValidationСheckBox";
            _IgnoreConnectionStringValidationСheckBox.UseVisualStyleBackColor = true;
            // 
            // NotificationsRoutingManagementForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_IgnoreConnectionStringValidationСheckBox);
            Controls.Add(_AddWebLinkCheckBox);
            Controls.Add(_ClearUrlButton);
            Controls.Add(_ConfigureAddressLinkLabel);
            Controls.Add(_ConfigureAddressPictureBox);
            Controls.Add(_WebServerTextBox);
            Controls.Add(_WebServerLabel);
            Name = "NotificationsRoutingManagementForm";
            ((ISupportInitialize)(_ConfigureAddressPictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
