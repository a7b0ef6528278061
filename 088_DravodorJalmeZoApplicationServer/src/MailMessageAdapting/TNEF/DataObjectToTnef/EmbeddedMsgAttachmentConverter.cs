/*
 * Writes an attachment whose data is an embedded message, reusing SimpleAttachmentConverter for
 * every property except PR_ATTACH_DATA_OBJ. That tag is let through the exclusion check, then
 * written as a PT_OBJECT property. The property's content is the referenced message object,
 * serialized by MessageConverter into a nested TNEF writer taken from the outer one.
 */
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
	class EmbeddedMsgAttachmentConverter : SimpleAttachmentConverter
	{
		public EmbeddedMsgAttachmentConverter(IManager manager, DS.IObject dataObject)
			: base(manager, dataObject)
		{
		}

		public override bool IsTagExcluded(DS.TPropertyTag tag)
		{
			// PR_ATTACH_DATA_OBJ is never excluded here, so it reaches CustomProcessProperty below
			// whatever the base class would decide.
			if (DS.TPropertyTagExtensions.IsEquals(tag, Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ))
			{
				return false;
			}
			return base.IsTagExcluded(tag);
		}

		protected override bool CustomProcessProperty(TnefWriter tnefWriter, DS.TPropertyTag tPropertyTag, DS.ObjectProperty objectProperty)
		{
			if (DS.TPropertyTagExtensions.IsEquals(objectProperty.PropertyTag, Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ))
			{
				DS.TPropertyTag newPropertyTag = Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ;
				// The id stays that of PR_ATTACH_DATA_OBJ, but the type written to TNEF is
				// PT_OBJECT whatever type the stored property has.
				newPropertyTag.Type = Dravodor.JalmeZo.ApplicationServer.MAPIPropertyTypes.PT_OBJECT;
				tnefWriter.StartProperty(ObjectConverter.TagToTnef(newPropertyTag));
				// The property value holds the oid of the embedded message, which is opened as a
				// sub-object under the same tag.
				DS.IObject msgObject = _DataObject.OpenObject(objectProperty.PropertyTag, objectProperty.Value.GetoidVal());
				try
				{
					using (Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef.TnefWriter embeddedTnefWriter = tnefWriter.GetEmbeddedMessageWriter())
					{
						// The nested message is written as a MsgProps attribute at
						// MessageSubObject level into the embedded writer.
						new MessageConverter(_Manager, msgObject, true).SaveTo(embeddedTnefWriter, TnefAttributeTag.MsgProps, TnefAttributeLevel.MessageSubObject);
						// Flush runs inside the using block, so buffered output reaches the outer
						// writer before the embedded writer is disposed.
						embeddedTnefWriter.Flush();
					}
				}
				finally
				{
					msgObject.Destroy();
				}
				// Returning true tells the base class the property is fully written and must not
				// be processed again.
				return true;
			}
			return base.CustomProcessProperty(tnefWriter, tPropertyTag, objectProperty);
		}
	}
}
