/*
 * Implements an inplace settings panel for the mail server object category, and the descriptor
 * that registers it in place of the category's default channel container views.
 * MainSettingsFormInfo tells the host how to create MainSettingsForm, which forms it overrides and
 * which actions it offers. It reuses the base property control's actions rather than defining its
 * own. Once activated, MainSettingsForm wires five settings links and five help links. Four of the
 * settings links open a modal dialog bound to the same ObjectHolder, and four of the help links
 * open culture-dependent help pages. Click handlers are attached in ActivateRoutine and detached
 * in Shutdown, so those two calls must stay paired.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using System.Globalization;
using System.Diagnostics;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
    /// <summary>
    /// Stateless descriptor: every member returns a constant, a resource value or a newly built
    /// object.
    /// </summary>
    public class MainSettingsFormInfo : IFormInfoOverride, ICommandsInfo, IFormInfoOnlineHelp
    {
        #region IFormInfo Membres

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return (FormContext)FormContext.Inplace; }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return (FormPriority)FormPriority.Normal; }
        }

        /// <summary>
        /// Each call yields a new form instance, so no UI state is shared between callers.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new MainSettingsForm();
        }

        /// <summary>
        /// The descriptor holds no fields, so a fresh instance is a complete copy.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return new MainSettingsFormInfo();
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Reads the same static value that MainSettingsForm.FormUniqueName returns, so the
        /// descriptor and the form identify themselves alike.
        /// </summary>
        public string UniqueName
        {
            get { return MainSettingsForm.UniqueName; }
        }

        /// <summary>
        /// Name and Description both read the same resource string.
        /// </summary>
        public string Name
        {
            get { return Resources.MainSettingsForm; }
        }

        public string Description
        {
            get { return Resources.MainSettingsForm; }
        }

        public string[] CategoryNames
        {
            get
            {
                // The one category this panel is registered for.
                return new string[] { "JalmeZo.Messaging.Transports.InternetMail.MailServer" };
            }
        }

        /// <summary>
        /// Returns null for every category name, including the one above.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region IFormInfoOverride Members

        /// <summary>
        /// Names the three channel container forms under the mail server category that this panel
        /// overrides: SMTP inbound, SMTP outbound and POP3. Each entry joins the container form
        /// name, the category and the collection name with backslashes.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\SMTPInboundChannels",
                                      "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\SMTPOutboundChannels",
                                      "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\POP3Channels"};
            }
        }

        #endregion

        #region IFormInfoOnlineHelp Members

        public string URL
        {
            get { return "0000000452B7A8E9A03B47EA9BBD7835C64EF05A"; }
        }

        #endregion

        #region ICommandsInfo Membres

        /// <summary>
        /// Builds a new array on each read that holds only the base property control's actions, so
        /// changing the returned array leaves the shared list untouched.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> list = new System.Collections.Generic.List<IActionInfo>();
                list.AddRange(BasePropertiesControlActions.ActionInfos);
                return list.ToArray();
            }
        }

        #endregion
    }

    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class MainSettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// The type's full name serves both as FormUniqueName and as the descriptor's UniqueName.
        /// </summary>
        public static string UniqueName = typeof(MainSettingsForm).FullName;

        #region Component Designer generated code

        public MainSettingsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region internal parts

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Base activation runs first; then the personal design mode action is hidden again on
        /// every activation.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            _HideButton();
        }

        /// <summary>
        /// Reaches the host container's action manager through the inplace form's Control. When
        /// that control is null or the action is not registered, nothing is hidden.
        /// </summary>
        private void _HideButton()
        {
            InplaceFormCollectionContainerControl icfcc = (InplaceFormCollectionContainerControl)((IInplaceForm)InplaceFormCollectionContainer).Control;
            if (icfcc != null)
            {
                IAction action = icfcc.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }

        /// <summary>
        /// Subscribes the link handlers after the base routine, and Shutdown undoes this. A second
        /// ActivateRoutine without a Shutdown in between would attach each handler twice, so one
        /// click would open its dialog twice.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _AdviseOnEvents();
        }

        public override void Shutdown()
        {
            base.Shutdown();
            _UnadviseOnEvents();
        }

        private void _AdviseOnEvents()
        {
            _InternetMailCommonSettingsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_InternetMailCommonSettingsLinkLabel_LinkClicked);
            _MailServerSettingsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_MailServerSettingsLinkLabel_LinkClicked);
            _ExternalAccountsSetingsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_ExternalAccountsSetingsLinkLabel_LinkClicked);
            _ChannelsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_ChannelsLinkLabel_LinkClicked);
            _DKIMSettingsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_DKIMSettingsLinkLabel_LinkClicked);

            _HelpLinkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(_HelpLinkLabel1_LinkClicked);
            _HelpLinkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(_HelpLinkLabel2_LinkClicked);
            _HelpLinkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(_HelpLinkLabel3_LinkClicked);
            _HelpLinkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(_HelpLinkLabel4_LinkClicked);
            _HelpLinkLabel5.LinkClicked += new LinkLabelLinkClickedEventHandler(_HelpLinkLabel5_LinkClicked);
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal when target
        /// and method match. Removing a handler that was never added has no effect.
        /// </summary>
        private void _UnadviseOnEvents()
        {
            _InternetMailCommonSettingsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_InternetMailCommonSettingsLinkLabel_LinkClicked);
            _MailServerSettingsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_MailServerSettingsLinkLabel_LinkClicked);
            _ExternalAccountsSetingsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_ExternalAccountsSetingsLinkLabel_LinkClicked);
            _ChannelsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_ChannelsLinkLabel_LinkClicked);
            _DKIMSettingsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_DKIMSettingsLinkLabel_LinkClicked);

            _HelpLinkLabel1.LinkClicked -= new LinkLabelLinkClickedEventHandler(_HelpLinkLabel1_LinkClicked);
            _HelpLinkLabel2.LinkClicked -= new LinkLabelLinkClickedEventHandler(_HelpLinkLabel2_LinkClicked);
            _HelpLinkLabel3.LinkClicked -= new LinkLabelLinkClickedEventHandler(_HelpLinkLabel3_LinkClicked);
            _HelpLinkLabel4.LinkClicked -= new LinkLabelLinkClickedEventHandler(_HelpLinkLabel4_LinkClicked);
            _HelpLinkLabel5.LinkClicked -= new LinkLabelLinkClickedEventHandler(_HelpLinkLabel5_LinkClicked);
        }

        private void _HelpLinkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    throw new JalmeZoException("Not link for DKIM settings (ru or uk)");
                }
                else
                {
                    throw new JalmeZoException("Not link for DKIM settings (en)");
                }
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, this._DKIMSettingsLinkLabel.Text);
            }
        }

        /// <summary>
        /// Help handlers 1 to 4 share one pattern. When the current culture name contains "ru" or
        /// "uk" (for example "ru-RU" or "uk-UA"), the localized article opens; otherwise, as for
        /// "en-US", the default article opens. Each handler targets its own section anchor. Any
        /// exception from Process.Start is caught and ignored, so the click then does nothing.
        /// </summary>
        private void _HelpLinkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    Process.Start("https://help-local.example/articles/email-server-settings#channels");
                }
                else
                {
                    Process.Start("https://help.example/articles/email-server-settings#channels");
                }
            }
            catch (Exception) { }
        }

        private void _HelpLinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    Process.Start("https://help-local.example/articles/email-server-settings#accounts-settings");
                }
                else
                {
                    Process.Start("https://help.example/articles/email-server-settings#accounts-settings");
                }
            }
            catch (Exception) { }
        }

        private void _HelpLinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    Process.Start("https://help-local.example/articles/email-server-settings#servers-settings");
                }
                else
                {
                    Process.Start("https://help.example/articles/email-server-settings#servers-settings");
                }
            }
            catch (Exception) { }
        }

        private void _HelpLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (CultureInfo.CurrentCulture.Name.Contains("ru") || CultureInfo.CurrentCulture.Name.Contains("uk"))
                {
                    Process.Start("https://help-local.example/articles/email-server-settings#common-settings");
                }
                else
                {
                    Process.Start("https://help.example/articles/email-server-settings#common-settings");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Modal DKIM dialog bound to this panel's ObjectHolder; the using block disposes it as
        /// soon as ShowDialog returns.
        /// </summary>
        private void _DKIMSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.DKIM.SettingsForm settingsForm = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.DKIM.SettingsForm(base.ObjectHolder))
            {
                settingsForm.StartPosition = FormStartPosition.CenterParent;
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Same modal pattern, with the window titled from the Channels resource.
        /// </summary>
        private void _ChannelsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (ServerSettings.ServerSettingsForm serverSettingsForm = new ServerSettings.ServerSettingsForm(base.ObjectHolder))
            {
                serverSettingsForm.Text = Resources.Channels;
                serverSettingsForm.StartPosition = FormStartPosition.CenterParent;
                serverSettingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Same modal pattern for external account settings, so edits go to the same held object.
        /// </summary>
        private void _ExternalAccountsSetingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (ExternalAccountSettingsForm settingsForm = new ExternalAccountSettingsForm(base.ObjectHolder))
            {
                settingsForm.Text = Resources.ExternalAccountSettingsFormName;
                settingsForm.StartPosition = FormStartPosition.CenterParent;
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Same modal pattern for internal account settings.
        /// </summary>
        private void _MailServerSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (InternalAccountsSettingsForm settingsForm = new InternalAccountsSettingsForm(base.ObjectHolder))
            {
                settingsForm.Text = Resources.InternalAccountSettingsFormName;
                settingsForm.StartPosition = FormStartPosition.CenterParent;
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Same modal pattern for the common settings dialog. SettingsForm here resolves to the
        /// class in this namespace.
        /// </summary>
        private void _InternetMailCommonSettingsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (SettingsForm settingsForm = new SettingsForm(base.ObjectHolder))
            {
                settingsForm.Text = Resources.SettingsFormName;
                settingsForm.StartPosition = FormStartPosition.CenterParent;
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Passes every action straight to the base control; no action is handled here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion
    }
}
