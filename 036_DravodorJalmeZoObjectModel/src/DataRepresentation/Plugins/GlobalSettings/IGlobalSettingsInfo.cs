using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings
{
    /// <summary>
    /// Provides information about the global settings.
    /// </summary>
    public interface IGlobalSettingsInfo
    {
        /// <summary>
        /// An unique name of the group to which public packages
        /// can register their options.
        /// </summary>
        string UniqueName { get; }
        /// <summary>
        /// Global settings display name. The DisplayName must 
        /// be unique too, because the window, which display the
        /// global settings, find the control with concrete 
        /// name.
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// Description for the global setting.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Priority for the settings. The settings are ordered
        /// by this property in the settings window.
        /// </summary>
        FormPriority Priority { get; }
        /// <summary>
        /// An image which use in the Settings window.
        /// </summary>
        Image Image { get; }
        /// <summary>
        /// Creates an instance of the settings
        /// control, which will be shown on the screen.
        /// </summary>
        IGlobalSettingsControl CreateInstance();
    }
}
