/*
 * Describes the contact document card to the form framework. It renders through the shared
 * document card view, applies to the category named by a literal string, and lists the object
 * properties form by unique name for IFormInfoOverride. CreateObjectController builds the card's
 * controller, passing this instance as its form info. PropertyTagsToHide gives the document card
 * one property tag to leave out.
 */
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Mail.Models.InboundMessage;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.Web.Modules.DocumentCard;

namespace JalmeZo.Web.Mail.Models.Contact
{
    public class ContactDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IDocumentCardFormInfoTagsOverride
    {
        /// <summary>
        /// Set once to the class's full name. UniqueName here and the contact card controller's
        /// UniqueName both read it, so the form info and the controller share one key.
        /// </summary>
        public static string FormUniqueName = typeof(ContactDocumentCardPartialFormInfo).FullName;

        #region IControllerFormInfo Members

        public string URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        #endregion

        #region IFormInfo Members



        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        public string Name
        {
            get { return Resource.ContactName; }
        }


        public string Description
        {
            get { return Resource.ContactDescription; }
        }

        #endregion

        #region IBaseFormInfo Members

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.mailUser.png"; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        #endregion

        #region IObjectFormInfo Members

        public string[] CategoryNames
        {
            // The category is written as a literal string rather than read from a schema constant,
            // so a change to the category's name elsewhere does not update it.
            get { return new string[] { "JalmeZo.System.Messaging.Mail user" }; }
        }

        #endregion

        #region IDocumentCardFormInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new ContactDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }



        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            // This is a full type name written as a string rather than taken from typeof, so
            // renaming that class gives no compile error here.
            get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }


        #endregion

        #region IDocumentCardFormInfoTagsOverride Members

        public string[] PropertyTagsToHide
        {
            // Hides one property tag, written as a literal string.
            get { return new string[] { "0x0000001E" }; }
        }

        #endregion
    }
}
