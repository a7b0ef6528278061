/*
 * Writes an attachment data object into a TNEF stream. The properties are gathered first, and
 * attachment-level attributes for rendering data, title, data and metafile are written from them.
 * The attribute named by the caller is then opened and the remaining properties are written into
 * it. The attachment data property is removed from the set once the preamble writes it, so the
 * final WriteProps call does not receive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    internal class SimpleAttachmentConverter : ObjectConverter
    {
        #region Constructors

        public SimpleAttachmentConverter(IManager manager, IObject dataObject)
            : base(manager, dataObject)
        {
        }

        #endregion

        #region IObjectConverter Members

        /// <summary>
        /// Convenience overload that writes the object under the Attachment tag at attachment
        /// level.
        /// </summary>
        public virtual void SaveTo(TnefWriter tnefWriter)
        {
            SaveTo(tnefWriter, TnefAttributeTag.Attachment, TnefAttributeLevel.Attachment);
        }

        /// <summary>
        /// Order matters: tags are collected and properties are fetched for them. Next the preamble
        /// is written, which may drop the attachment data from props. Only then is the requested
        /// attribute started for what remains.
        /// </summary>
        public override void SaveTo(TnefWriter tnefWriter, TnefAttributeTag tnefAttributeTag, TnefAttributeLevel tnefAttributeLevel)
        {
            PropertyTagSet propsToRetrieve = new PropertyTagSet();
            GetAllTags(propsToRetrieve);
            TPropertyTag[] pptgsToRetrieve = propsToRetrieve.ToArray();
            PropertyTagSet<ObjectProperty> props = new PropertyTagSet<ObjectProperty>();
            GetAllProps(pptgsToRetrieve, props);

            WritePreambule(props, tnefWriter);
            tnefWriter.StartAttribute(tnefAttributeTag, tnefAttributeLevel);
            WriteProps(tnefWriter, props);
        }

        protected void WritePreambule(PropertyTagSet<ObjectProperty> props, TnefWriter tnefWriter)
        {
            ObjectProperty prop, methodProp;
            // The non-short-circuit | makes both lookups run, filling both out variables. The
            // AttachRenddata attribute is opened when either property is present.
            if (props.TryGetValue(Attachment.PR_RENDERING_POSITION, out prop) |
                props.TryGetValue(Attachment.PR_ATTACH_METHOD, out methodProp))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.AttachRenddata, TnefAttributeLevel.Attachment);
                // Each value is written only when the stored property's type matches the schema
                // tag's type, since it is read with GetlVal.
                if (prop.PropertyTag.Type == Attachment.PR_RENDERING_POSITION.Type)
                    tnefWriter.WriteProperty(TagToTnef(Attachment.PR_RENDERING_POSITION), prop.Value.GetlVal());

                if (methodProp.PropertyTag.Type == Attachment.PR_ATTACH_METHOD.Type)
                    tnefWriter.WriteProperty(TagToTnef(Attachment.PR_ATTACH_METHOD), methodProp.Value.GetlVal());
            }

            if (props.TryGetValue(Attachment.PR_ATTACH_FILENAME, out prop))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.AttachTitle, TnefAttributeLevel.Attachment);
                tnefWriter.WriteProperty(TagToTnef(Attachment.PR_ATTACH_FILENAME), prop.Value.GetstrVal());
            }

            if (props.TryGetValue(Attachment.PR_ATTACH_DATA_BIN, out prop))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.AttachData, TnefAttributeLevel.Attachment);
                tnefWriter.StartProperty(TagToTnef(Attachment.PR_ATTACH_DATA_BIN));
                // PropertiesSerializer writes the value into the property just started. Removing
                // the property afterwards keeps the binary data out of the WriteProps call in
                // SaveTo.
                PropertiesSerializer.WritePropValue(_DataObject, tnefWriter, Attachment.PR_ATTACH_DATA_BIN, prop);

                props.Remove(Attachment.PR_ATTACH_DATA_BIN);
            }

            if (props.TryGetValue(Attachment.PR_ATTACH_RENDERING, out prop))
            {
                // The rendering is written as a metafile attribute but, unlike the attachment
                // data, it stays in props.
                tnefWriter.StartAttribute(TnefAttributeTag.AttachMetaFile, TnefAttributeLevel.Attachment);
                tnefWriter.StartProperty(TagToTnef(Attachment.PR_ATTACH_RENDERING));
                PropertiesSerializer.WritePropValue(_DataObject, tnefWriter, Attachment.PR_ATTACH_RENDERING, prop);                
            }
        }

        #endregion
    }
}
