/*
 * Per-field view model that is passed to the edit-control partial views. Tag, Format and Type are
 * resolved lazily. A value set explicitly wins; otherwise the value comes from
 * AttributeDescription; otherwise a default is used: PropertyTag.Empty, -1, or the tag's type.
 * TypeIsSupport tells callers in advance whether a property type and format have an editor.
 * EditorControlID combines the prefix, the object OID and either the tag or the custom name.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace JalmeZo.Web.SimpleControls.Model
{
    public class SimpleControlSettings
    {
        private string _ObjectOID;
        /// <summary>
        /// Null in these nullable fields means "not set", which lets the getters fall back to
        /// AttributeDescription.
        /// </summary>
        private TPropertyTag? _Tag;
        private int? _Format;
        private short? _Type;

        public static bool TypeIsSupport(AttributeDescription attributeDescription)
        {
            // Format 1050 is rejected before the type is looked at, whatever the type.
            if(attributeDescription.Format == 1050) return false;
            return TypeIsSupport(attributeDescription.Tag.Type, attributeDescription.Format);
        }

        /// <summary>
        /// Type 258 counts as supported only with the MULTI_STRING format, and multi-OID only with
        /// format 1234 or 1235. Every other listed type is supported for any format.
        /// </summary>
        public static bool TypeIsSupport(short type, int format)
        {
            switch (type)
            {
                case DsPropertyType.PT_SHORT:
                case DsPropertyType.PT_LONG:
                case DsPropertyType.PT_CURRENCY:
                case DsPropertyType.PT_DOUBLE:
                case DsPropertyType.PT_BOOL:
                case DsPropertyType.PT_INT8:
                case DsPropertyType.PT_SYSTIME:
                case DsPropertyType.PT_UNICODE:
                case DsPropertyType.PT_STRING2:
                    return true;

                case DsPropertyType.PT_SUB_DOCUMENT:
                case DsPropertyType.PT_MV_SYSTIME:
                    return true;

                case 258:
                    return format == DsClassFormat.MULTI_STRING;

                case DsPropertyType.PT_MV_OID:
                    return format == 1234 || format == 1235;

                default: return false;
            }
        }

        public string ObjectOID { get { return _ObjectOID; } set { _ObjectOID = value; } }
        public string CategoryOID { get; set; }

        public TPropertyTag Tag
        {
            get
            {
                if (_Tag != null) return _Tag.Value;
                if (AttributeDescription != null) return AttributeDescription.Tag;
                return PropertyTag.Empty;
            }
            set { _Tag = value; }
        }

        public AttributeDescription AttributeDescription { get; set; }
        public Dravodor.JalmeZo.ObjectModel.Data.AttributeDescription2 AttributeDescription2 { get; set; }

        public int Format
        {
            get
            {
                if (_Format != null) return _Format.Value;
                if (AttributeDescription != null) return AttributeDescription.Format;
                return -1;
            }
            set { _Format = value; }
        }

        public short Type
        {
            // With neither Type nor Tag set, and no AttributeDescription, this yields the type of
            // PropertyTag.Empty.
            get { return (_Type ?? Tag.Type); }
            set { _Type = value; }
        }

        public object Property { get; set; }
        public string PropertyName { get; set; }

        public bool Hidden { get; set; }

        public string EditorControlID
        {
            get
            {
                // The tag string is used unless the tag is empty, in which case CustomName is
                // used. For example, ObjectOID "X", CustomName "Name" and Prefix "p_" give
                // "p_X_Name". A blank or whitespace-only prefix is ignored.
                string id = string.Format("{0}_{1}", ObjectOID, PropertyTag.IsEmpty(Tag) ? CustomName : Tag.ToStringRepresentation());
                if (string.IsNullOrWhiteSpace(Prefix)) return id;
                return Prefix + id;
            }
        }

        public string Prefix { get; set; }
        public string CustomName { get; set; }

        public bool IsDisabled { get; set; }
    }
}
