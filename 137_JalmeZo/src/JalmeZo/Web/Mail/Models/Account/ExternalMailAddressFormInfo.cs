using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.InternetMail;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Mail.Models.Account;
using DS;
using JalmeZo.Web.Modules.DocumentCard;
using System.Security.Cryptography;

namespace JalmeZo.Web.Mail.Models.Account
{
    /// <summary>
    /// Class that defines the information that is shown for an external pop3 account
    /// </summary>
    public class ExternalMailAddressFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
    {
        #region MemberVariables
        /// <summary>
        /// The unique name of the form
        /// </summary>
        public static string FormUniqueName = typeof(ExternalMailAddressFormInfo).FullName;
        /// <summary>
        /// The tag that get/sets if the item is new and if all fields are set.
        /// </summary>
        public const string IsNew = "IsNew";
        /// <summary>
        /// The tag that gets/sets the name.
        /// </summary>
        public const string DisplayName = "DisplayName";
        /// <summary>
        /// The tag that gets/sets the address.
        /// </summary>
        public const string Address = "Address";
        /// <summary>
        /// The tag that gets/sets the smtp server.
        /// </summary>
        public const string SMTPServer = "SMTPServer";
        /// <summary>
        /// The tag that gets/sets the pop3 server.
        /// </summary>
        public const string POP3Server = "POP3Server";
        /// <summary>
        /// The tag that gets/sets the Login.
        /// </summary>
        public const string Login = "Login";
        /// <summary>
        /// The tag that gets/sets the password.
        /// </summary>
        public const string Password = "Password";
        /// <summary>
        /// Value that indicates if authentication for SMTP server is needed
        /// </summary>
        public const string NeedSMTPAuth = "NeedSMTPAuth";
        /// <summary>
        /// Value that indicates if authentication for SMTP server is done with the same credentials as for the POP3 server
        /// </summary>
        public const string AuthSameAsPOP3 = "AuthSameAsPOP3";
        /// <summary>
        /// Tag name that gets/sets the smtp login name
        /// </summary>
        public const string SmtpLogin = "SmtpLogin";
        /// <summary>
        /// Tag name that gets/sets the smtp password
        /// </summary>
        public const string SmtpPassword = "SmtpPassword";
        /// <summary>
        /// Tag name that gets/sets the smtp authentication type
        /// </summary>
        public const string SmtpAuthType = "SmtpAuthType";
        /// <summary>
        /// Tag name that gets/sets the smtp port
        /// </summary>
        public const string SMTPPort = "SMTPPort";
        /// <summary>
        /// Tag name that gets/sets the POP3 port
        /// </summary>
        public const string POP3Port = "POP3Port";
        /// <summary>
        /// Tag name that gets/sets the POP3 channel type
        /// </summary>
        public const string Pop3ChannelType = "Pop3ChannelType";
        /// <summary>
        /// Tag name that gets/sets the SMTP channel type
        /// </summary>
        public const string SmtpChannelType = "SmtpChannelType";
        /// <summary>
        /// Tag name that sets the the maximum number of messages to download at one time
        /// </summary>
        public const string MaxMessagesToDownload = "MaxMessagesToDownload";
        /// <summary>
        /// This tag holds the value that indicates if downloaded mails can be deleted from the POP3 server
        /// </summary>
        public const string AllowDeleteMessage = "AllowDeleteMessage";
        /// <summary>
        /// Tag name that sets the flag for whether the pop3 password needs to be changed on the server
        /// </summary>
        public const string NeedChangePop3Password = "NeedChangePop3Password";
        /// <summary>
        /// Tag name that sets the flag for whether the smtp password needs to be changed on the server
        /// </summary>
        public const string NeedChangeSmtpPassword = "NeedChangeSmtpPassword";
        #endregion

        #region Properties
        /// <summary>
        /// This property gets the URL to the control
        /// </summary>
        public string URL
        {
            // The path must match the embedded view name in the mail plug-in assembly.
            get
            {
                //you may override the default control that is used by user
                return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Account._ExternalInternetMailAddressControl.cshtml";
            }
        }
        /// <summary>
        /// This property gets the position of a control where it will be started
        /// </summary>
        public PositionEnum Position
        {
            get
            {
                // Shown at the top of the card.
                return PositionEnum.Top;
            }
        }
        /// <summary>
        /// This property gets the category names of the controls that need to be initialized for this formcontroller
        /// </summary>
        public string[] CategoryNames
        {

            get
            {
                // The form only applies to objects of the external POP3 account category.
                return new string[] { "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account" };
            }
        }

        /// <summary>
        /// This method returns an instance of the partial view object controller.
        /// </summary>
        /// <param name="applicationController">the application controller project</param>
        /// <param name="objectModel">the partial form model project</param>
        /// <returns>a IPartialViewObjectController instance</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // Each call gives a new controller bound to this form info and the given model.
            return new ExternalMailAddressPartialViewObjectController(this, applicationController, objectModel);
        }
        /// <summary>
        /// This property gets the name which can be used in forms to identify the control
        /// </summary>
        public string Name
        {
            get
            {
                return Resources.ExternalAccount;
            }
        }
        /// <summary>
        /// This property gets the description which can be used in forms to identify the control
        /// </summary>
        public string Description
        {
            get
            {
                // The description reuses the same resource text as the name.
                return Resources.ExternalAccount;
            }

        }
        /// <summary>
        /// This property gets the unique name identifier of a control
        /// </summary>
        public string UniqueName
        {
            get
            {
                // A fixed unique name, not the type-based FormUniqueName, so it stays the same if
                // the class is renamed.
                return "ExternalInternetAddress";
            }
        }
        /// <summary>
        /// This property gets an optional icon for the form
        /// </summary>
        public string Icon
        {
            get
            {
                // No icon is given for this form.
                return "";
            }
        }
        /// <summary>
        /// This property gets the index of the form that is used to position this form on by the controller
        /// </summary>
        public int PositionIndex
        {
            get
            {
                // Sorted first among forms by position index.
                return 1;
            }
        }
        /// <summary>
        /// This property contains a list of existing forms that must be overriden by this form
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Replaces the default Object Properties control, so the account fields are edited
                // only through this form.
                return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
            }
        }
        /// <summary>
        /// The tool bar to display.
        /// </summary>
        public string ToolBarUrl
        {
            get
            {
                // The toolbar is an embedded view in the same assembly as the form view.
                return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Account._ExternalInternetMailAddressToolBar.cshtml";
            }
        }
        #endregion
    }
}
