/*
 * Describes a settings form for the mail server category to the plugin host: it names the one
 * category it applies to, asks for in-place container display at normal priority, and lists three
 * in-place container forms it overrides. It builds no form itself, since CreateInstance returns
 * null, and supplies no icon, actions or category attribute names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
    class SettingsFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }
        #endregion

        #region IFormInfo Members

        public IForm CreateInstance()
        {
            return null;
        }

        /// <summary>
        /// Cloning is not supported; any caller that clones this form info gets
        /// NotSupportedException.
        /// </summary>
        public IFormInfo Clone()
        {
            throw new NotSupportedException();
        }


        #endregion

        #region IExtensionContextInfo Members

        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return SettingsForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.SettingsFormName; }
        }

        public string Description
        {
            get { return Resources.SettingsFormDescription; }
        }

        #endregion


        #region ICategoryBasedExtensionContextInfo Members

        public string[] CategoryNames
        {
            // The single category is the same one that appears as the middle segment of each
            // overridden form name below.
            get { return new string[] { "JalmeZo.Messaging.Transports.InternetMail.MailServer" }; }
        }


        /// <summary>
        /// Returns null for every category name, including ones not listed in CategoryNames.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
        public string[] OverridenFromsUniqueNames
        {
            // Each entry joins with backslashes the in-place container form name, the mail server
            // category and one channel collection: SMTP inbound, SMTP outbound and POP3.
            get { return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\SMTPInboundChannels", "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\SMTPOutboundChannels", "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Messaging.Transports.InternetMail.MailServer\\POP3Channels" }; }
        }

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get { return null; }
        }

        #endregion
    }
}
