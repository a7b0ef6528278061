/*
 * Writes each attachment sub-object of a data object into a TNEF stream, choosing a converter by
 * the attachment's attach-method value. None and EMBEDDED go through SimpleAttachmentConverter.
 * ByValue goes through it only when the convertSimpleAttachments flag given at construction is
 * true. Embedded messages go through EmbeddedMsgAttachmentConverter, while OLE and the reference
 * methods write nothing. Each opened attachment object is destroyed after use, even if writing
 * throws.
 */
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	class AttachmentsSerializer
	{
		private IManager _Manager;
		private DS.IObject _DataObject;
		/// <summary>
		/// When false, ByValue attachments are left out of the TNEF output.
		/// </summary>
		private bool _ConvertSimpleAttachments;

		public AttachmentsSerializer(IManager manager, DS.IObject dataObject, bool convertSimpleAttachments)
		{
			_ConvertSimpleAttachments = convertSimpleAttachments;
			_DataObject = dataObject;
			_Manager = manager;
		}

		public virtual void Write(TnefWriter tnefWriter)
		{
			DS.OID[] attachmentOIDs = _DataObject.GetObjectOIDsByPropertyTag(Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS);
			for (int i = 0; i < attachmentOIDs.Length; i++)
			{
				DS.IObject attachmentObject = _DataObject.OpenObject(Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS, attachmentOIDs[i]);
				try
				{
					DS.ObjectProperty attachMethodObjectProperty = attachmentObject.GetPropertyNoThrow(Messaging.Schema.Attachment.PR_ATTACH_METHOD);
					Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod attachMethod = Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.None;
					// The value is read only when the returned property's type matches the schema
					// type of PR_ATTACH_METHOD. Otherwise attachMethod stays None and the
					// attachment is written as a simple one.
					if (attachMethodObjectProperty.PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD.Type)
					{
						attachMethod = (Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod)attachMethodObjectProperty.Value.GetlVal();
					}
					// A method value not named in any case falls out of the switch, so that
					// attachment writes nothing.
					switch (attachMethod)
					{
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.None:
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.EMBEDDED:
							{
								new SimpleAttachmentConverter(_Manager, attachmentObject).SaveTo(tnefWriter);
								break;
							}
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue:
							{
								if (_ConvertSimpleAttachments)
								{
									new SimpleAttachmentConverter(_Manager, attachmentObject).SaveTo(tnefWriter);
								}
								break;
							}
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.EmbeddedMessage:
							{
								new EmbeddedMsgAttachmentConverter(_Manager, attachmentObject).SaveTo(tnefWriter);
								break;
							}
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.OLE:
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByReference:
						case Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.BY_WEB_REFERENCE:
							{
								break;
							}
					}
				}
				finally
				{
					// Destroying in finally releases the opened attachment even when a converter
					// throws partway through writing.
					attachmentObject.Destroy();
				}
			}
		}
	}
}
