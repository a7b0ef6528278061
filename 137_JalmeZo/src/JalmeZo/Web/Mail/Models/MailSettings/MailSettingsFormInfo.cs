/*
 * Describes the mail settings page for a settings host: display text from resources, the fixed key
 * mailsettings, icon and partial view paths, an ordering index of 10 and a visible save button.
 * CreateObjectController is the only member with behaviour, pairing the caller's
 * ApplicationController and SettingsFormModel with a new MailSettingsPartialViewObjectController
 * bound to this descriptor.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Mail.Models.MailSettings;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Settings;
namespace JalmeZo.Web.Mail.Models.MailSettings
{
    public class MailSettingsFormInfo : ISettingsFormInfo
    {
        #region Constants

        /// <summary>
        /// Public const values are copied into every compiled caller, so changing one of these
        /// strings needs those callers rebuilt to stay in step.
        /// </summary>
        public const string ImportanceName = "Importance";

        public const string LabelName = "Label";
        public const string DeliveryRequestName = "DeliveryRequest";
        public const string ReadRequestName = "ReadRequest";

        #endregion Constants

        #region ISettingsFormInfo Members

        public string Name
        {
            get { return Resource.MailSettingsFormName; }
        }

        public string Description
        {
            get { return Resource.MailSettingsFormDescription; }
        }

        public string UniqueName
        {
            get { return "mailsettings"; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.mail_settings.png"; }
        }

        public int PositionIndex
        {
            get
            {
                return 10;
            }
        }

        public string URL
        {
            get { return "/Views/MailSettings/_MailSettings.cshtml"; }
        }

        /// <summary>
        /// Passes this instance in as the form info, so the controller works against the same
        /// descriptor that created it; each call returns a fresh controller.
        /// </summary>
        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new MailSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }

        public bool ShowSaveButton
        {
            get { return true; }
        }

        #endregion ISettingsFormInfo Members
    }
}
