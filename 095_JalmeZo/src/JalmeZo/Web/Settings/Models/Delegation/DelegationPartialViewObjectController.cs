/*
 * Loads the delegation settings form. It records the current act-as user's OID, as a string, in
 * the form model's Properties and then runs the base settings loading.
 */
namespace JalmeZo.Web.Settings.Models.Delegation
{
    using DS;
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Settings;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;


    public class DelegationPartialViewObjectController : BaseSettingsPartialViewObjectController
    {
        public DelegationPartialViewObjectController(ISettingsFormInfo settingsFormInfo, ApplicationController applicationController, SettingsFormModel settingsFormModel)
            : base(settingsFormInfo, applicationController, settingsFormModel)
        {
        }

        public override void Load()
        {
            // Written before base.Load, so the entry already exists while the base loading runs.
            _SettingsFormModel.Properties[DelegationFormInfo.UserOIDText] = _ApplicationController.SessionJalmeZo.ActAsUserOID.ToStringRepresentation();

            base.Load();
        }

    }
}
