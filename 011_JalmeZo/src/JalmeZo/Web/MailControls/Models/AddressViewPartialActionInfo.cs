/*
 * Describes a partial for document cards in the inbound message and report categories. It uses a
 * view path inside the mail controls plugin assembly, top placement with index 3, and a fixed
 * display name. Its hidden-tag list is the editor descriptor's list plus the message recipients
 * tag. When asked for a controller it builds an AddressViewPartialContainerObjectController bound
 * to itself.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.MailControls.Models
{
	public class AddressViewPartialActionInfo : IPartialDocumentCardInfo, IDocumentCardFormInfoTagsOverride
	{
		/// <summary>
		/// PR_MESSAGE_RECIPIENTS comes first, and the other fifteen tags match the editor
		/// descriptor's list. A new array is built on every read.
		/// </summary>
		public string[] PropertyTagsToHide => new string[] {
			Message.PR_MESSAGE_RECIPIENTS.ToStringRepresentation(),
			Message.PR_SENDER_ADDRTYPE.ToStringRepresentation(),
			Message.PR_SENDER_EMAIL_ADDRESS.ToStringRepresentation(),
			Message.PR_SENDER_NAME.ToStringRepresentation(),
			Message.PR_SENT_REPRESENTING_ADDRTYPE.ToStringRepresentation(),
			Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS.ToStringRepresentation(),
			Message.PR_SENT_REPRESENTING_NAME.ToStringRepresentation(),
			Message.PR_RECEIVED_BY_EMAIL_ADDRESS.ToStringRepresentation(),
			Message.PR_RECEIVED_BY_NAME.ToStringRepresentation(),
			Message.PR_RECEIVED_BY_ADDRTYPE.ToStringRepresentation(),
			Message.PR_RCVD_REPRESENTING_ADDRTYPE.ToStringRepresentation(),
			Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS.ToStringRepresentation(),
			Message.PR_RCVD_REPRESENTING_NAME.ToStringRepresentation(),
			Message.PR_DISPLAY_TO.ToStringRepresentation(),
			Message.PR_DISPLAY_CC.ToStringRepresentation(),
			Message.PR_DISPLAY_BCC.ToStringRepresentation()
		};

		/// <summary>
		/// UniqueName returns this field, so both identifiers give the type's full name unless the
		/// field is reassigned.
		/// </summary>
		public static string FormUniqueName = typeof(AddressViewPartialActionInfo).FullName;

		public AddressViewPartialActionInfo() { }
		
		public string URL
		{
			get
			{
				// Unlike the editor's ~/Views path, this points into the
				// JalmeZo.Web.MailControls.dll plugin and names the view by its dotted,
				// namespace-qualified name.
				return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressViewControl.cshtml";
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
				// Lists inbound messages and reports, while the editor descriptor lists only
				// outbound messages. A fresh array is returned on each read.
				return new string[]
				{
					InboundMessage.CategoryName,
					Report.Category.Name
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			return new AddressViewPartialContainerObjectController(this, applicationController, objectModel);
		}

		public string Name
		{
			get
			{
				return "Address view";
			}
		}

		public string Description => "Address view";
		public string UniqueName => FormUniqueName;
		public string Icon => "";
		public int PositionIndex => 3;
	}
}
