/*
 * Describes a container card on outbound messages, driven by the Mail controller's
 * TrackingMessagesControl action and built around the message recipients attribute. Unlike the
 * signatures container, it is marked to show at load; like that container, it creates no object
 * controller. The Attributes used here resolve through the static import of the Object schema
 * class.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Mail.Models.TrackingMessage;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using System;
namespace JalmeZo.Web.Mail.Models.TrackingMessage
{
    public class TrackingMessagesPartialContainerInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Static Fields

        public static string FormUniqueName = typeof(TrackingMessagesPartialContainerInfo).FullName;

        #endregion Static Fields

        #region IPartialFormInfo Members

        public string URL
        {
            get { throw new NotImplementedException(); }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public string Name
        {
            get { return Resource.TrackingMessagesName; }
        }

        public string Description
        {
            get { return Resource.TrackingMessagesDescription; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.TrackingForm.png"; }
        }

        public int PositionIndex
        {
            get
            {
                return 1;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                // Uses OutboundMessage.CategoryName as the single entry, so the card is tied to
                // outbound messages only.
                return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Returns null, so callers get no object controller for this card.
            return null;
        }

        #endregion IPartialFormInfo Members

        #region IControllerFormInfo Members

        /// <summary>
        /// The tag comes from the schema's PR_MESSAGE_RECIPIENTS attribute and is returned in
        /// string form via ToStringRepresentation.
        /// </summary>
        public string ContainerTag
        {
            get { return Attributes.PR_MESSAGE_RECIPIENTS.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            // Written as a literal, unlike the tag above, so it has to be kept equal to that
            // attribute's name by hand; SignaturesPartialControllerCardInfo reads the name from
            // the attribute instead.
            get { return "PR_MESSAGE_RECIPIENTS"; }
        }

        public string ControllerName
        {
            get { return "Mail"; }
        }

        public string ActionName
        {
            get { return "TrackingMessagesControl"; }
        }

        public bool ShowInLoad
        {
            get { return true; }
        }

        #endregion IControllerFormInfo Members
    }
}
