/*
 * Describes the delegation settings form: its localized name and description, unique name
 * "delegation", icon, position index, the Razor view it renders and that it shows no save button.
 * CreateObjectController supplies the controller that loads the form. On Load that controller
 * places the act-as user's OID string in the form's Properties.
 */
namespace JalmeZo.Web.Settings.Models.Delegation
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Settings;
    using JalmeZo.Web.Modules;

    public class DelegationFormInfo : ISettingsFormInfo
    {
        public string Name
        {
            get
            {
                return Resources.DelegationName;
            }
        }

        public string Description
        {
            get
            {
                return Resources.DelegationDescription;
            }
        }

        public string UniqueName
        {
            get
            {
                return "delegation";
            }
        }

        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Settings.Content.Images.changedelegatedusers.png";
            }
        }

        public int PositionIndex
        {
            get
            {
                return 5;
            }
        }

        public string URL
        {
            get
            {
                return "~/Views/Delegation/_Delegation.cshtml";
            }
        }

        public bool ShowSaveButton
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Key under which DelegationPartialViewObjectController.Load stores the act-as user's OID
        /// string in the form model's Properties.
        /// </summary>
        public const string UserOIDText = "UserOIDText";
        public const string IsModuleStartedText = "UserOIDText";


        /// <summary>
        /// A new controller is created on each call and receives this descriptor together with the
        /// calling controller and model.
        /// </summary>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new DelegationPartialViewObjectController(this, applicationController, settingsFormModel);
        }
    }
}
