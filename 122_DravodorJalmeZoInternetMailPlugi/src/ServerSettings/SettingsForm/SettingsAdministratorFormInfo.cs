/*
 * Describes a mail server settings entry for the administrator console: its display name,
 * description and icon, the mail server root object it opens, a help identifier and the licence
 * module it belongs to. All members return constants or resource values.
 */
using System.CodeDom.Compiler;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
    public class SettingsAdministratorFormInfo : IAdministratorFormInfo
    {
        #region IAdministratorFormInfo Members

        public string UniqueName
        {
            get { return typeof(SettingsAdministratorFormInfo).FullName; }
        }

        public string DisplayName
        {
            get { return Resources.SettingsAdministratorFormName; }
        }

        public string Description
        {
            get { return Resources.SettingsAdministratorFormDescription; }
        }

        public Image Image
        {
            get { return Resources.PCI_card_network; }
        }

        /// <summary>
        /// Binds the entry to the mail server root object identifier from the transport schema.
        /// </summary>
        public OID ObjectOID
        {
            get { return MailServer.Objects.MailServerRootOID; }
        }

        /// <summary>
        /// Null, so no container property tag narrows the context.
        /// </summary>
        public TPropertyTag? ContextContainerTag
        {
            get { return null; }
        }

        public string HelpUrl
        {
            get { return "0000000456448C31A7944035B190E9F80E329F84"; }
        }

        /// <summary>
        /// Name of the licensed module the entry is tied to.
        /// </summary>
        public string LicenseModuleName
        {
            get { return "InternetMailTransport"; }
        }
        #endregion
    }
}
