/*
 * Moves the two route-count settings between the user settings store and the settings form model.
 * Load copies the stored counts into model properties under the keys from RoutesSettingsFormInfo,
 * then calls base.Load. Save reads them back as nullable ints, writes only the ones present,
 * persists the settings and then calls base.Save.
 */
using Controllers = JalmeZo.Web.Controllers;
using Modules = JalmeZo.Web.Modules;
using Models = JalmeZo.Web.Models;
using Routes = JalmeZo.Web.Routes.Models.Route;
using Extenders = JalmeZo.Web.Extenders;

using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.Routes.Models.Route
{
    class RoutesSettingsPartialViewObjectController : JalmeZo.Web.Controllers.BaseSettingsPartialViewObjectController
    {
        public RoutesSettingsPartialViewObjectController(Modules.Settings.ISettingsFormInfo settingsFormInfo, JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.SettingsFormModel settingsFormModel)
            : base(settingsFormInfo, applicationController, settingsFormModel)
        {

        }

        #region ISettingsPartialViewObjectController Members

        public override void Load()
        {
            // The model properties are filled before base.Load runs.
            _SettingsFormModel.Properties[RoutesSettingsFormInfo.NumberOfRoutesName] = _ApplicationController.UserSettingsManager.Settings.NumberOfRoutes;
            _SettingsFormModel.Properties[RoutesSettingsFormInfo.NumberOfHiddenRoutesName] = _ApplicationController.UserSettingsManager.Settings.NumberOfHiddenRoutes;

            base.Load();
        }

        public override void Save()
        {
            // A null result leaves that setting unchanged. If NumberOfRoutes gives null and
            // NumberOfHiddenRoutes gives 3, only NumberOfHiddenRoutes becomes 3.
            int? numberOfRoutes = _SettingsFormModel.GetPropertyIntValue(RoutesSettingsFormInfo.NumberOfRoutesName);
            int? numberOfHiddenRoutes = _SettingsFormModel.GetPropertyIntValue(RoutesSettingsFormInfo.NumberOfHiddenRoutesName);

            Dravodor.JalmeZo.ApplicationServer.UserSettings.IUserSettingsManager executor = _ApplicationController.UserSettingsManager;

            if (numberOfRoutes.HasValue)
            {
                executor.Settings.NumberOfRoutes = numberOfRoutes.Value;
            }

            if (numberOfHiddenRoutes.HasValue)
            {
                executor.Settings.NumberOfHiddenRoutes = numberOfHiddenRoutes.Value;
            }

            // SaveSettings runs even when neither value was present, and always before base.Save.
            executor.SaveSettings();

            base.Save();
        }

        #endregion
    }
}
