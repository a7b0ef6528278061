using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Settings;
using JalmeZo.Web.Modules.ToolBar;
using System.Linq;

namespace JalmeZo.Web.Mail.Models.Account
{
    /// <summary>
    /// This class contains information about the user to display.
    /// </summary>
    public class AccountFormInfo : ISettingsFormInfo
    {
        #region MemberVariables
        /// <summary>
        /// The unique name of the form
        /// </summary>
        public static string FormUniqueName = typeof(AccountFormInfo).FullName;
        /// <summary>
        /// The property to display the OID of the current user.
        /// </summary>
        public const string UserOIDText = "UserOIDText";
        /// <summary>
        /// The property to display if the mail module is not started.
        /// </summary>
        public const string IsModuleNotStartedText = "IsModuleNotStartedText";
        /// <summary>
        /// The property to display if we are an administrator.
        /// </summary>
        public const string IsUserAdmin = "IsUserAdmin";
        /// <summary>
        /// The property that contains the addresses that we are allowed to send from.
        /// </summary>
        public const string FromAddresses = "FromAddresses";
        /// <summary>
        /// The property that contains the default address.
        /// </summary>
        public const string DefaultAddresses = "DefaultAddresses";
        /// <summary>
        /// The object OID key.
        /// </summary>
        public const string ObjectOID = "ObjectOID";
        #endregion

        #region Properties
        /// <summary>
        /// This property gets the name which is used in forms to identify the control
        /// </summary>
        public string Name
        {
            get
            {
                // Name and description come from the mail module's resources, so they follow the
                // user's language.
                return Resources.AccountName;
            }
        }

        /// <summary>
        /// This property gets the description which is used in forms to identify the control
        /// </summary>
        public string Description
        {
            get
            {
                return Resources.AccountDescription;
            }
        }
        /// <summary>
        /// This property gets the unique name identifier of a control
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Unlike the other forms, this unique name is a fixed string and not
                // FormUniqueName, so renaming the class does not change it.
                return "MailAccounts";
            }
        }
        /// <summary>
        /// This property gets an optional icon for the form
        /// </summary>
        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.server_mail_upload.png";
            }
        }
        /// <summary>
        /// This property gets the index of the form that is used to position this form on by the controller
        /// </summary>
        public int PositionIndex
        {
            get
            {
                // Places the mail account page sixth among the settings forms.
                return 6;
            }
        }
        /// <summary>
        /// This property gets the URL to the control
        /// </summary>
        public string URL
        {
            get
            {
                // Embedded view in the mail plug-in assembly; the controller fills the property
                // keys declared above for this view.
                return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Account._Account.cshtml";
            }
        }
        /// <summary>
        /// Show or hide the save button.
        /// </summary>
        public bool ShowSaveButton
        {
            get
            {
                // No save button is shown because this page only displays user, admin, module and
                // address information loaded by the controller.
                return false;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// This method returns an instance of the partial view object controller. in this model this object is used to transfer data between the model and 
        /// the parent view.
        /// </summary>
        /// <param name="applicationController">the application controller project</param>
        /// <returns>a ISettingsPartialViewObjectController instance</returns>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            // A new controller is made per call, bound to this form info and the given settings
            // form model.
            return new AccountPartialViewObjectController(this, applicationController, settingsFormModel);
        }
        #endregion
    }
}
