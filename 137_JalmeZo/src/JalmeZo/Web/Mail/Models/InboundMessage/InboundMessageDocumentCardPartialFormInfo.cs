/*
 * Describes the inbound message document card to the form framework. It renders through the shared
 * document card view, applies to the inbound message category, and lists the object properties
 * form by unique name for IFormInfoOverride. CreateObjectController builds a controller that opens
 * the card in edit-only mode. PropertyTagsToHide lists the properties the card leaves out.
 */
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Mail.Models.InboundMessage;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace JalmeZo.Web.Mail.Models.InboundMessage
{
    public class InboundMessageDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, JalmeZo.Web.Modules.DocumentCard.IDocumentCardFormInfoTagsOverride
    {
        /// <summary>
        /// Set once to the class's full name. The inbound message card controller returns this same
        /// field as its UniqueName, even when the report card creates that controller.
        /// </summary>
        public static string FormUniqueName = typeof(InboundMessageDocumentCardPartialFormInfo).FullName;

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
            get { return Resource.InboundMessageName; }
        }


        public string Description
        {
            get { return Resource.InboundMessageDescription; }
        }

        #endregion

        #region IBaseFormInfo Members

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.ReadedMessage.png"; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        #endregion

        #region IObjectFormInfo Members

        public string[] CategoryNames
        {
            // Each read builds a new array holding only the inbound message category name.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryName }; }
        }

        #endregion

        #region IDocumentCardFormInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // The report card builds this same controller type.
            return new InboundMessageDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }



        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            // The full type name is given as a string literal, so a rename of that class is not
            // caught at compile time.
            get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }


        #endregion

        #region IDocumentCardFormInfoTagsOverride Members

        public string[] PropertyTagsToHide
        {
            get 
            {
                // There are thirteen tags, each in string form: some come from schema constants
                // through ToStringRepresentation and some are literal strings. The first eleven
                // also open the report card's list, so a change here may need the same change
                // there.
                return new string[] 
                { 
                    Message.PR_HAS_ATTACH.ToStringRepresentation(),
                    "0x004D001E",
                    Message.PR_CONVERSATION_TOPIC.ToStringRepresentation(),
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.PR_MESSAGE_DELIVERY_TIME.ToStringRepresentation(),
                    PropertyTags.DisplayName.ToStringRepresentation(),
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.Pop3IdTag.ToStringRepresentation(),
                    "0x00260003",
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.SendAccountUidTag.ToStringRepresentation(),
                    Message.PR_CLIENT_SUBMIT_TIME.ToStringRepresentation(),
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.PR_SUBJECT_PREFIX.ToStringRepresentation(),
                    "0x00170003",
                    "0x10130102",
                    "0x10090102"
                };
; }
        }

        #endregion
    }
}
