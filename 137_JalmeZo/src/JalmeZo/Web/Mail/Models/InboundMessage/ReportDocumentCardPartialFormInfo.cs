/*
 * Describes the report document card to the form framework. It uses the shared document card view,
 * the report category and the inbound message card's name, description, icon and controller type.
 * CreateObjectController therefore yields a controller that opens in edit-only mode and reports
 * the inbound message card's unique name. PropertyTagsToHide repeats the inbound card's first
 * eleven hidden tags and adds the report's original-message and report-time attributes.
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
    public class ReportDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, JalmeZo.Web.Modules.DocumentCard.IDocumentCardFormInfoTagsOverride
    {
        public static string FormUniqueName = typeof(ReportDocumentCardPartialFormInfo).FullName;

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
            // These are the same resource strings as the inbound message card's Name and
            // Description.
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
            // Matches only report objects. The inbound message card covers the inbound message
            // category.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Report.Category.Name }; }
        }

        #endregion

        #region IDocumentCardFormInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // This is the inbound message card's controller type. Its UniqueName returns
            // InboundMessageDocumentCardPartialFormInfo.FormUniqueName, not this class's key.
            return new InboundMessageDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }



        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }


        #endregion

        #region IDocumentCardFormInfoTagsOverride Members

        public string[] PropertyTagsToHide
        {
            get 
            {
                // There are twenty-one tags in string form. The first eleven match the inbound
                // card's list in the same order, followed by original BCC, CC, delivery time, To,
                // subject and submit time, one literal tag, the report time and the two literal
                // tags that also end the inbound list.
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
                    Report.Attributes.PR_ORIGINAL_DISPLAY_BCC.Tag.ToStringRepresentation(),
                    Report.Attributes.PR_ORIGINAL_DISPLAY_CC.Tag.ToStringRepresentation(),
                    Report.Attributes.PR_ORIGINAL_DELIVERY_TIME.Tag.ToStringRepresentation(),
                    Report.Attributes.PR_ORIGINAL_DISPLAY_TO.Tag.ToStringRepresentation(),
                    Report.Attributes.PR_ORIGINAL_SUBJECT.Tag.ToStringRepresentation(),
                    Report.Attributes.PR_ORIGINAL_SUBMIT_TIME.Tag.ToStringRepresentation(),
                    "0x1001001E",
                    Report.Attributes.PR_REPORT_TIME.Tag.ToStringRepresentation(),
                    "0x10130102",
                    "0x10090102"
                };
; }
        }

        #endregion
    }
}
