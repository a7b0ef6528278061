/*
 * Registers the IMAP autodetection wizard with the form plugin system, offering it in the wizard
 * context at normal priority for the external IMAP account category; each CreateInstance call
 * builds a fresh Wizard.
 */
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP
{
    public class WizardFormInfo : IFormInfo
    {
        #region ---- IFormInfo implementation

        public FormContext Context
        {
            get { return FormContext.Wizard; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new Wizard();
        }

        public IFormInfo Clone()
        {
            // A shallow copy is enough, since the class has no fields.
            return (IFormInfo)MemberwiseClone();
        }

        #endregion // ---- IFormInfo implementation
        #region ---- IExtensionContextInfo implementation

        public Image Icon
        {
            get { return Resource.server_mail; }
        }

        public string UniqueName
        {
            // The unique name is the class name, so it reads "Wizard".
            get { return typeof(Wizard).Name; }
        }

        public string Name
        {
            get { return "E-mail configuration wizard (IMAP)"; }
        }

        public string Description
        {
            get { return "E-mail configuration wizard (IMAP)"; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new[]
                           {
                               "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount"
                           };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // No attribute names are given for any category, and null is returned rather than an
            // empty array.
            return null;
        }

        #endregion // ---- IExtensionContextInfo implementation
        #region ---- ICommandsInfo implementation

        public IActionInfo[] ActionInfos
        {
            // No commands are offered, and null is returned rather than an empty array.
            get { return null; }
        }

        #endregion  ---- ICommandsInfo implementation
    }
}
