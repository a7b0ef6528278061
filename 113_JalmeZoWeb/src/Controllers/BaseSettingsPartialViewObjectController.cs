/*
 * Base class for settings controllers. The constructor stores the settings form info, the
 * application controller and the settings form model in protected read-only fields. Load and Save
 * are empty virtual hooks that derived classes override to fill and persist that model.
 */
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Controllers
{
    /// <summary>
    /// The base partial view controller
    /// </summary>
    public abstract class BaseSettingsPartialViewObjectController : ISettingsPartialViewObjectController
    {
        #region Protected readonly fields
        protected readonly ISettingsFormInfo _SettingsFormInfo;
        protected readonly ApplicationController _ApplicationController;
        protected readonly SettingsFormModel _SettingsFormModel;
        #endregion

        #region  Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        protected BaseSettingsPartialViewObjectController(ISettingsFormInfo settingsFormInfo, ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            _SettingsFormInfo = settingsFormInfo;
            _ApplicationController = applicationController;
            _SettingsFormModel = settingsFormModel;
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// Both hooks are empty here, so a derived class that overrides neither leaves the settings
        /// model as it was passed in.
        /// </summary>
        public virtual void Load()
        {

        }

        /// <summary>
        /// Save the validated data
        /// </summary>
        public virtual void Save()
        {
        }
        #endregion
    }
}
