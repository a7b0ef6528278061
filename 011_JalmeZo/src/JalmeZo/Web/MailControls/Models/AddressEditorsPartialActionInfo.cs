/*
 * Describes a partial for document cards in the outbound message category. It supplies a fixed
 * view path, top placement with index 3, a display name, and the sender, recipient and
 * display-list address tags to hide. When asked for a controller it builds an
 * AddressEditorsPartialContainerObjectController bound to itself.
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
	public class AddressEditorsPartialActionInfo : IPartialDocumentCardInfo, IDocumentCardFormInfoTagsOverride
	{
		/// <summary>
		/// Each read builds a new array of fifteen tag strings, so a caller that changes the
		/// returned array does not affect later reads.
		/// </summary>
		public string[] PropertyTagsToHide => new string[] {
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
		/// UniqueName returns this field, so the static and instance identifiers stay equal unless
		/// the field is reassigned.
		/// </summary>
		public static string FormUniqueName = typeof(AddressEditorsPartialActionInfo).FullName;

		public AddressEditorsPartialActionInfo() { }

		public string URL
		{
			get
			{
				return "~/Views/_AddressEditorsControl.cshtml";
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
				return new string[]
				{
					OutboundMessage.CategoryName
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			// Every call creates a new controller and hands it this descriptor along with the
			// caller's application controller and form model.
			return new AddressEditorsPartialContainerObjectController(this, applicationController, objectModel);
		}

		public string Name
		{
			get
			{
				return "Address Editors";
			}
		}

		public string Description => "Address Editors";
		public string UniqueName => FormUniqueName;
		public string Icon => string.Empty;

		public int PositionIndex => 3;
	}
}
