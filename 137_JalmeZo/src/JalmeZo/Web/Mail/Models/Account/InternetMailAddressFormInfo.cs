/*
 * Describes the partial form for an internal internet mail address. It creates
 * InternetMailAddressPartialViewObjectController, supplies the view path, category, display names,
 * position and icon, and names the form it overrides. It also defines the keys under which this
 * form's values are stored.
 */
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Mail.Models.Account
{
    public class InternetMailAddressFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        #region PartialFormInfo
        /// <summary>
        /// Builds a new controller on each call, passing this info object together with the given
        /// application controller and model.
        /// </summary>
        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            IPartialViewObjectController ret = new InternetMailAddressPartialViewObjectController(this, applicationController, objectModel);
            return ret;
        }

        public string URL
        {
            get
            {
                return @"~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Account._InternetMailAddressControl.cshtml";
            }
        }
        public PositionEnum Position
        {
            get
            {
                return PositionEnum.Top;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // Returns a single category name.
                return new string[] { "JalmeZo.Messaging.Transports.InternetMail.Address.InternalAccount" };
            }
        }

        /// <summary>
        /// Name and Description return the same resource string.
        /// </summary>
        public string Name
        {
            get { return Resources.InternalAccount; }
        }

        public string Description
        {
            get { return Resources.InternalAccount; }
        }

        public string UniqueName
        {
            get
            {
                // A short name, distinct from FormUniqueName below, which holds the full type
                // name.
                return "InternetAddress";
            }
        }

        public string Icon
        {
            get
            {
                return "";

            }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string[] OverridenFromsUniqueNames
        {
            // The overridden form is named by its full type name as a string, so renaming that
            // type breaks the link without a compile error.
            get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }
        #endregion      

        /// <summary>
        /// Evaluates to JalmeZo.Web.Mail.Models.Account.InternetMailAddressFormInfo.
        /// </summary>
        public static string FormUniqueName =  typeof(InternetMailAddressFormInfo).FullName;
        

        /// <summary>
        /// Form property keys; each constant's value equals its own name.
        /// </summary>
        public const string IsUserAdmin = "IsUserAdmin";
        

        public const string IsNew = "IsNew";

        
        public const string SMTPOutBoundChannels = "SMTPOutBoundChannels";



        public const string UserName = "UserName";

        public const string UserAddressDomain = "UserAddressDomain";

        public const string UserOIDDomain = "UserOIDDomain";

        // Combo box with delete message settings.
        public const string DeleteMessegeSettingsComboBox = "DeleteMessegeSettingsComboBox";

    }
}
