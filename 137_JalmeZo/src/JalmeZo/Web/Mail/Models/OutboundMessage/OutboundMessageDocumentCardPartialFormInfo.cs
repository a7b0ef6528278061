/*
 * Describes how outbound messages appear in the document card. It uses the shared card view, a
 * localized name and description, an icon path built from the assembly name, and applies to the
 * outbound-message category. It overrides the generic object-properties form named in
 * OverridenFromsUniqueNames. It also hides a fixed set of message property tags from the card,
 * some given by schema constants and some as literal tag strings. CreateObjectController supplies
 * the outbound-message card controller, which acts on the SendAfterSave partial property.
 */
using JalmeZo.Web.Modules;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Mail.Models.OutboundMessage
{
	/// <summary>
	/// Описывает отображение исходящих сообщений в карточке документа.
	/// </summary>
	public class OutboundMessageDocumentCardPartialFormInfo : IPartialFormInfo, JalmeZo.Web.Modules.DocumentCard.IDocumentCardFormInfoTagsOverride, JalmeZo.Web.Modules.Forms.IFormInfoOverride
	{
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string FormUniqueName = typeof(OutboundMessageDocumentCardPartialFormInfo).FullName;

		/// <summary>
		/// This is the key of the partial property that, when true after a save, makes the
		/// controller send the message and close the window.
		/// </summary>
		public const string SendAfterSave = "SendAfterSave";

		#region IPartialFormInfo Members

		public string URL
		{
			// The generic document card view is reused here rather than a mail-specific view.
			get { return "~/Views/DocumentCard/_Show.cshtml"; }
		}

		/// <summary>
		/// Определяет место отображения формыв карточке.
		/// </summary>
		public PositionEnum Position
		{
			get { return default(PositionEnum); }
		}

		#endregion

		#region IDocumentCardFormInfo Members

		public string Name
		{
			get { return Resource.OutboundMessageName; }
		}

		public string Description
		{
			get { return Resource.OutboundMessageDescription; }
		}

		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		public string Icon
		{
			// For an assembly named JalmeZo.Web.Mail, the result is
			// /Content/Temp/JalmeZo.Web.Mail.Content.Images.ReadedMessage.png.
			get { return string.Format("/Content/Temp/{0}.{1}", typeof(OutboundMessageDocumentCardPartialFormInfo).Assembly.GetName().Name, "Content.Images.ReadedMessage.png"); }
		}

		public int PositionIndex
		{
			get { return 1; }
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[] {
					Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName
				};
			}
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new OutboundMessageDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
		}

		#endregion

		#region IDocumentCardFormInfoTagsOverride Members

		public string[] OverridenFromsUniqueNames
		{
			// The replaced form is named by a literal string holding its full type name, so the
			// compiler does not check this name.
			get { return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
		}

		public string[] PropertyTagsToHide
		{
			get
			{
				// Schema constants are converted with ToStringRepresentation, so every entry is a
				// tag string in the same textual form as the literal entries.
				return new string[] { 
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
												Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.PR_PROVIDER_SUBMIT_TIME.ToStringRepresentation(),
												"0x10130102",
												"0x10090102"
				};
			}
		}
		#endregion
	}
}
