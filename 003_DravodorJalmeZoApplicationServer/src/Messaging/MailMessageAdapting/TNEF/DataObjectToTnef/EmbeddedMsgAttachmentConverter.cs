/*
 * Writes an attachment whose data is a nested message into TNEF. The data-object property is kept
 * among the written tags and is written as an embedded message stream rather than as a plain
 * value. The nested object is opened from the attachment, converted by a MessageConverter into a
 * child writer, and released afterwards. Other properties go through the simple attachment
 * handling in the base class.
 */
using System;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    internal class EmbeddedMsgAttachmentConverter: SimpleAttachmentConverter
    {
        public EmbeddedMsgAttachmentConverter(IManager manager, DS.IObject dataObject)
            : base(manager, dataObject)
        {
        }

        /// <summary>
        /// The data-object tag is never excluded here, whatever the base rule says, so it reaches
        /// CustomProcessProperty.
        /// </summary>
        public override bool IsTagExcluded(DS.TPropertyTag tag)
        {
            if (tag.IsEquals(Schema.Attachment.PR_ATTACH_DATA_OBJ))
                return false;

            return base.IsTagExcluded(tag);
        }

        protected override bool CustomProcessProperty(TnefWriter tnefWriter, DS.TPropertyTag tPropertyTag,
              DS.ObjectProperty objectProperty)
        {
            if (objectProperty.PropertyTag.IsEquals(Schema.Attachment.PR_ATTACH_DATA_OBJ))
            {
                DS.TPropertyTag tempTag = Schema.Attachment.PR_ATTACH_DATA_OBJ;
                // The written tag takes the embedded-message type, so the TNEF property announces
                // a nested message.
                tempTag.Type = (uint)DS.EPropertyType.ptI_MSG;

                tnefWriter.StartProperty(TagToTnef(tempTag));

                // The nested object is found by the object id held in the property value.
                DS.IObject obj = this._DataObject.OpenObject(objectProperty.PropertyTag,
                    objectProperty.Value.GetoidVal());
                try
                {
                    using (TnefWriter embeddedTnefWriter = tnefWriter.GetEmbeddedMessageWriter())
                    {
                        MessageConverter messageConverter =
                            new MessageConverter(this._Manager, obj, true);

                        messageConverter.SaveTo(embeddedTnefWriter, TnefAttributeTag.MAPI_PROPS,
                            TnefAttributeLevel.Message);

                        embeddedTnefWriter.Flush();
                    }
                }
                finally
                {
                    ((FD.XInterface)obj).Destroy();
                }
                // Returning true marks the property as handled here; other tags fall through to
                // the base.
                return true;

            }

            return base.CustomProcessProperty(tnefWriter, tPropertyTag, objectProperty);
        }




    }
}
