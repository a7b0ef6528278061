using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Settings;
using System;
using System.Linq;

namespace JalmeZo.Web.Mail.Models.Account
{
    /// <summary>
    /// This class is a partial view class to transfer data between the model and the view controller.
    /// The class will not be instantiated by the Application Controller but an instance is returned via the interface method CreateObjectController 
    /// method of the object that implements the session partial class interface.
    /// </summary>
    public class AccountPartialViewObjectController : BaseSettingsPartialViewObjectController
    {
        #region Constructors

        /// <summary>
        /// basic constructor, needs a settings form info and application controller to do business.
        /// </summary>
        /// <param name="settingsFormInfo">the settings form information, containing the properties.</param>
        /// <param name="applicationController">the application controller.</param>
        public AccountPartialViewObjectController(ISettingsFormInfo settingsFormInfo, ApplicationController applicationController, SettingsFormModel settingsFormModel) :
            base(settingsFormInfo, applicationController, settingsFormModel)
        {

        }
        #endregion

        #region Load

        /// <summary>
        /// Load the properties.
        /// </summary>
        public override void Load()
        {
            // Uses the user the session acts as, which need not be the logged-in user.
            _SettingsFormModel.Properties[AccountFormInfo.UserOIDText] = _ApplicationController.SessionJalmeZo.ActAsUserOID.ToStringRepresentation();
            //Check if the users is admin.
            _SettingsFormModel.Properties[AccountFormInfo.IsUserAdmin] = _ApplicationController.SessionJalmeZo.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
            //check if the module is not started.
            bool isModuleNotStarted = false;
            // Any exception from the lookup also marks the module as not started, so the page
            // still loads.
            try
            {
                // The transport module is looked up by its registered name; a different name would
                // always report the module as not started.
                ExternalModuleInformation externalModuleInformation = _ApplicationController.SessionJalmeZo.ExternalModuleManager.GetExternalModuleByName("InternetMail transport");
                // A missing module counts the same as one that exists but is not in the Started
                // state.
                if (externalModuleInformation == null || externalModuleInformation.Status != ExternalModuleInformation.StatusEnum.Started)
                    isModuleNotStarted = true;
            }
            catch (Exception er)
            {
                //We need to wrap this in a try catch. For when the class does not exist.
                isModuleNotStarted = true;
            }
            // Stored as a bool although the key name ends in Text.
            _SettingsFormModel.Properties[AccountFormInfo.IsModuleNotStartedText] = isModuleNotStarted;
            //Get a list off addresses that the user is allowed to send from.
            _SettingsFormModel.Properties[AccountFormInfo.FromAddresses] = _ApplicationController.SessionJalmeZo.Session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
            // The view reads the default address under the DefaultAddresses key, next to the list
            // of allowed addresses.
            _SettingsFormModel.Properties[AccountFormInfo.DefaultAddresses] = _ApplicationController.SessionJalmeZo.Session.MessagingManager.GetCurrentUserDefaultAddressDescription();
            // The base load runs last, after all account properties are in the model.
            base.Load();
        }
        #endregion
    }
}
