/*
 * Converts an attachment data object into TNEF attribute records. SaveTo gathers the object's
 * property tags and loads their values into one tag-keyed set. WritePreambule then writes the
 * separate attachment attributes (render data, title, binary data, metafile) before the requested
 * attribute is opened and the remaining properties are written in one block. WritePreambule and
 * WriteProps share that set, so a property removed in the preamble stays out of the later block.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    internal class SimpleAttachmentConverter : ObjectConverter
    {
        public SimpleAttachmentConverter(IManager manager, DS.IObject dataObject)
            : base(manager, dataObject)
        {
        }

        public virtual void SaveTo(TnefWriter tnefWriter)
        {
            // Default entry point: writes the main property block as an attachment attribute at
            // attachment level.
            this.SaveTo(tnefWriter, TnefAttributeTag.ATTACHMENT, TnefAttributeLevel.Attachment);
        }

        public override void SaveTo(TnefWriter tnefWriter, TnefAttributeTag tnefAttributeTag,
               TnefAttributeLevel tnefAttributeLevel)
        {
            PropertyTagSet propertyTags = new PropertyTagSet();
            GetAllTags(propertyTags);
            DS.TPropertyTag[] propertyTagsArray = propertyTags.ToArray();

            // Keyed by tag so WritePreambule can look up and remove entries before WriteProps sees
            // the set.
            PropertyTagSet<DS.ObjectProperty> allProps = new PropertyTagSet<DS.ObjectProperty>();
            DS.ObjectProperty[] dataObjectProperties = GetAllProps(propertyTagsArray, allProps);

            // The preamble attributes come first, so they precede the main attribute in the
            // stream.
            this.WritePreambule(allProps, tnefWriter);
            tnefWriter.StartAttribute(tnefAttributeTag, tnefAttributeLevel);

            WriteProps(tnefWriter, allProps);
        }

        protected void WritePreambule(PropertyTagSet<DS.ObjectProperty> props, TnefWriter tnefWriter)
        {
            DS.ObjectProperty prop;
            DS.ObjectProperty methodProp;


            // The non-short-circuit | makes both lookups run, so prop and methodProp are both
            // assigned. The render-data attribute is started when either property is present.
            if (props.TryGetValue(Schema.Attachment.PR_RENDERING_POSITION, out prop) |
                 props.TryGetValue(Schema.Attachment.PR_ATTACH_METHOD, out methodProp))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.ATTACH_RENDERDATA, TnefAttributeLevel.Attachment);

                // The value is read with GetlVal only when the stored tag has the expected long
                // type.
                if (prop.PropertyTag.Type == Schema.Attachment.PR_RENDERING_POSITION.Type)
                {
                    tnefWriter.WriteProperty(TagToTnef(Schema.Attachment.PR_RENDERING_POSITION),
                        prop.Value.GetlVal());
                }
                if (methodProp.PropertyTag.Type == Schema.Attachment.PR_ATTACH_METHOD.Type)
                {

                    tnefWriter.WriteProperty(TagToTnef(Schema.Attachment.PR_ATTACH_METHOD),
                         methodProp.Value.GetlVal());
                }

            }

            if (props.TryGetValue(Schema.Attachment.PR_ATTACH_FILENAME, out prop))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.ATTACH_TITLE, TnefAttributeLevel.Attachment);
                tnefWriter.WriteProperty(TagToTnef(Schema.Attachment.PR_ATTACH_FILENAME), prop.Value.GetstrVal());
            }

            if (props.TryGetValue(Schema.Attachment.PR_ATTACH_DATA_BIN, out prop))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.ATTACHDATA, TnefAttributeLevel.Attachment);
                tnefWriter.StartProperty(TagToTnef(Schema.Attachment.PR_ATTACH_DATA_BIN));

                PropertiesSerializer.WritePropValue(this._DataObject, tnefWriter, Schema.Attachment.PR_ATTACH_DATA_BIN,
                    prop);
                // The binary data has already been written as its own attribute. Removing it keeps
                // WriteProps from writing it a second time.
                props.Remove(Schema.Attachment.PR_ATTACH_DATA_BIN);
            }

            if (props.TryGetValue(Schema.Attachment.PR_ATTACH_RENDERING, out prop))
            {
                tnefWriter.StartAttribute(TnefAttributeTag.ATTACH_METAFILE, TnefAttributeLevel.Attachment);
                tnefWriter.StartProperty(TagToTnef(Schema.Attachment.PR_ATTACH_RENDERING));
                PropertiesSerializer.WritePropValue(_DataObject, tnefWriter, Schema.Attachment.PR_ATTACH_RENDERING,
                    prop);
            }
        }




    }
}
