using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Modules.Settings
{
    /// <summary>
    /// Informations about the settings form. This forms does not contain any categories, it presents the core settings module to be modified.
    /// </summary>
    public interface ISettingsFormInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the form URL
        /// </summary>
        string URL { get; }
        /// <summary>
        /// Whether the SAVE button is visible or not
        /// </summary>
        bool ShowSaveButton { get; }
        /// <summary>
        /// Creates instance of <see cref="ISettingsPartialViewObjectController"/>
        /// </summary>
        /// <param name="applicationController">the controller for handling the settings form</param>
        /// <param name="settingsFormModel">the model for handling the settings form</param>
        /// <returns>instance of <see cref="ISettingsPartialViewObjectController"/></returns>
        ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel);
    }
}
