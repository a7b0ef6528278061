/*
 * Describes the archive-server settings page to the host: an identifier, a display name, a
 * description, a priority, an icon and a license key string. It also builds a new
 * DocumentArchiveSettingsControl on each CreateInstance call.
 */
using Dravodor.JalmeZo.ArchiveServers.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings
{
    public class DocumentArchiveSettingsControlInfo : IGlobalSettingsInfo2
    {
        /// <summary>
        /// The full type name is used, so the identifier changes if the class is renamed or moved
        /// to another namespace.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return typeof(DocumentArchiveSettingsControlInfo).FullName;
            }
        }

        public string DisplayName
        {
            get
            {
                return Resources.ManagementFormName;
            }
        }

        /// <summary>
        /// Returns the same resource text as DisplayName.
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.ManagementFormName;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        public global::System.Drawing.Image Image
        {
            get
            {
                return Resources.ManagementFormImage;
            }
        }

        /// <summary>
        /// Each call returns a new control, which holds no settings until Initialize runs.
        /// </summary>
        public IGlobalSettingsControl CreateInstance()
        {
            return new global::Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings.DocumentArchiveSettingsControl();
        }

        public string LicenseKey
        {
            get
            {
                return "DocumentArchive";
            }
        }
    }
}
