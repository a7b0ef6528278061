/*
 * Describes the notifier page to the global settings host, with a localized name, description and
 * icon from Resources. CreateInstance returns a new control on every call.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
    class NotificatorTraySettingsControlInfo : IGlobalSettingsInfo
    {
        /// <summary>
        /// Renaming or moving the control class changes this key.
        /// </summary>
        public string UniqueName => typeof(NotificatorTraySettingsControl).FullName;
        public string DisplayName => Resources.Notifier;

        public string Description => Resources.NotifierSettings;

        public FormPriority Priority => FormPriority.Normal;

        public Image Image => Resources.lightbulb_on;

        public IGlobalSettingsControl CreateInstance()
        {
            return new NotificatorTraySettingsControl();
        }
    }
}
