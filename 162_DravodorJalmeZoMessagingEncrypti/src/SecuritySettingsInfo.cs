/*
 * Registers the security settings page with the global settings. Its unique name is the control
 * type's full name, its display name and description share one resource text, and it has normal
 * priority and a shield image.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    public class SecuritySettingsInfo : IGlobalSettingsInfo
    {
        #region IGlobalSettingsInfo Members

        public string UniqueName
        {
            get { return typeof (SecuritySettingsControl).FullName; }
        }

        public string DisplayName
        {
            get { return Resource.Security; }
        }

        public string Description
        {
            get { return Resource.Security; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public System.Drawing.Image Image
        {
            get { return Resource.shield; }
        }

        /// <summary>
        /// Each call builds a fresh control.
        /// </summary>
        public IGlobalSettingsControl CreateInstance()
        {
            return new SecuritySettingsControl();
        }

        #endregion
    }
} 
