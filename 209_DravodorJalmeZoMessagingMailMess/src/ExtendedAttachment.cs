using System.IO;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.Mime;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
	/// <summary>
	/// A mail attachment with the MAPI details of the attachment object it stands for: how it is
	/// attached, its content id, its position in the body and whether it is hidden.
	/// </summary>
	[System.Serializable]
	public class ExtendedAttachment : Attachment
	{
		public ExtendedAttachment(string fileName)
			: base(fileName)
		{
			AttachmentType = AttachMethod.ByValue;
		}

		public ExtendedAttachment(Stream contentStream, string name)
			: base(contentStream, name)
		{
			AttachmentType = AttachMethod.ByValue;
		}

		public ExtendedAttachment(Stream contentStream, string name, string mediaType)
			: base(contentStream, name, mediaType)
		{
			AttachmentType = AttachMethod.ByValue;
		}

		public ExtendedAttachment(Stream contentStream, IContentType contentType)
			: base(contentStream, contentType)
		{
			AttachmentType = AttachMethod.ByValue;
		}

		public AttachMethod AttachmentType { get; set; }

		/// <summary>
		/// PR_ATTACH_CONTENT_ID: how an HTML body refers to the attachment.
		/// </summary>
		public string AttachContentId { get; set; }

		/// <summary>
		/// PR_RENDERING_POSITION; null when not known.
		/// </summary>
		public int? RenderingPosition { get; set; }

		public bool Hidden { get; set; }
	}
}
