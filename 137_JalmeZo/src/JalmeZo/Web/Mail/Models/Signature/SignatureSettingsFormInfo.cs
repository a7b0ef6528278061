/*
 * Describes the signature settings page: resource text, the key SignatureSettings, an icon, an
 * ordering index of 15 and a view path inside the JalmeZo.Web.Mail.dll plugin. Each
 * CreateObjectController call pairs the caller's controller and model with a new
 * SignatureSettingsPartialViewObjectController.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Mail.Models.Signature;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.Settings;
namespace JalmeZo.Web.Mail.Models.Signature
{
    public class SignatureSettingsFormInfo : ISettingsFormInfo
    {
        #region ISettingsFormInfo Members

        public string Name
        {
            get { return Resource.SignatureSettings; }
        }

        public string Description
        {
            get { return Resource.SignatureSettings; }
        }

        public string UniqueName
        {
            get { return "SignatureSettings"; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.sign_settings.png"; }
        }

        public int PositionIndex
        {
            get
            {
                return 15;
            }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.SignatureSettings._SignatureSettings.cshtml"; }
        }

        public ISettingsPartialViewObjectController CreateObjectController(ApplicationController applicationController, SettingsFormModel settingsFormModel)
        {
            return new SignatureSettingsPartialViewObjectController(this, applicationController, settingsFormModel);
        }

        /// <summary>
        /// Returns false where MailSettingsFormInfo returns true, so of the two settings pages only
        /// the mail page asks for a save button.
        /// </summary>
        public bool ShowSaveButton
        {
            get { return false; }
        }

        #endregion ISettingsFormInfo Members
    }
}
