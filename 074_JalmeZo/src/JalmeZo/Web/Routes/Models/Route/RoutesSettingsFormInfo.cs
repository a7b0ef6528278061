
/*
 * Describes the user settings page for routes: its title and description from resources, icon,
 * order index, view path, and that it shows a save button. CreateObjectController returns the
 * controller that loads and saves the two route counts.
 */
using Controllers = JalmeZo.Web.Controllers;
using Modules = JalmeZo.Web.Modules;
using Models = JalmeZo.Web.Models;
using Routes = JalmeZo.Web.Routes.Models.Route;
using Properties = JalmeZo.Web.Routes.Properties;

using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesSettingsFormInfo : Modules.Settings.ISettingsFormInfo
    {
        /// <summary>
        /// These property keys are read and written by RoutesSettingsPartialViewObjectController,
        /// so both classes use these constants rather than literals.
        /// </summary>
        public const string NumberOfRoutesName = "NumberOfRoutes";
        public const string NumberOfHiddenRoutesName = "NumberOfHiddenRoutes";

        public string Name
        {
            get { return Properties.Resources.RoutesSettingsFormName; }
        }

        public string Description
        {
            get { return Properties.Resources.RoutesSettingsFormDescription; }
        }

        public string UniqueName
        {
            // Fixed lower-case literal, unlike the card form infos, which use their type's full
            // name.
            get { return "routessettings"; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Routes.Content.Images.yast_route.png"; }
        }

        public int PositionIndex
        {
            get { return 10; }
        }

        public string URL
        {
            get { return "/Views/Route/_RoutesSettings.cshtml"; }
        }

        public Modules.Settings.ISettingsPartialViewObjectController CreateObjectController(
            JalmeZo.Web.Controllers.ApplicationController applicationController,
            JalmeZo.Web.Models.SettingsFormModel settingsFormModel)
        {
            return new RoutesSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }

        public bool ShowSaveButton
        {
            get { return true; }
        }
    }
}
