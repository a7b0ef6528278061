using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.WebApi.Data.Resourses;
using JalmeZo.WebApi.Interfaces.Documents;
using DS;
using System;
using System.Linq;
using System.Text;

namespace JalmeZo.WebApi.Data.Documents
{
    /// <summary>
    /// Reads a document's field values for display, either only the visible and supported fields or
    /// all described fields.
    /// </summary>
    public class BaseDocument : DocumentFields
    {
        public BaseDocument(ISession session, OID oid) : base(session, oid)
        {
        }

        public AdvancedDocumentDescription GetDocumentWithVisibleAndSupportedField()
        {
            string displayName = Session.ObjectDataManager.GetObjectDisplayName(OID);
            bool hasAttach = false;
            // A missing attachment flag, or a slot answered with another tag, counts as no
            // attachment.
            var propertyHasAttach =
                Session.ObjectDataManager.GetProperties(OID, new[] {Message.PR_HAS_ATTACH});
            if (propertyHasAttach != null)
            {
                hasAttach = propertyHasAttach[0].PropertyTag.IsEquals(Message.PR_HAS_ATTACH)
                    ? propertyHasAttach[0].Value.GetbVal()
                    : false;
            }

            // Tags are built in field order, so result index i belongs to field i.
            var tags = VisibleAndSupportedField.Select(x => PropertyTag.FromString(x.Tag)).ToArray();
            var objectPropertys = Session.ObjectDataManager.GetProperties(OID, tags);
            // Empty or null means the object could not be read; the error names its OID.
            if (objectPropertys == null || objectPropertys.Length == 0)
            {
                throw new ApplicationException(String.Format(Resource.ObjectError, OID.ToStringRepresentation()));
            }

            for (int i = 0; i < objectPropertys.Length; i++)
            {
                // A field whose slot came back with another tag keeps its previous Value.
                if (objectPropertys[i].PropertyTag.IsEquals(tags[i]))
                {
                    // Values are written into the shared field list, so a second call overwrites
                    // the first call's values.
                    VisibleAndSupportedField[i].Value =
                        GetObjectFromProperty(objectPropertys[i], VisibleAndSupportedField[i]);
                }
            }

            return new AdvancedDocumentDescription()
            {
                DisplayName = displayName,
                HasAttach = hasAttach,
                Fields = VisibleAndSupportedField.ToArray()
            };
        }

        public AdvancedDocumentDescription GetDocumentWithAllFields()
        {
            string displayName = Session.ObjectDataManager.GetObjectDisplayName(OID);
            bool hasAttach = false;
            var propertyHasAttach =
                Session.ObjectDataManager.GetProperties(OID, new[] { Message.PR_HAS_ATTACH });
            if (propertyHasAttach != null)
            {
                hasAttach = propertyHasAttach[0].PropertyTag.IsEquals(Message.PR_HAS_ATTACH)
                    ? propertyHasAttach[0].Value.GetbVal()
                    : false;
            }

            var tags = AllFieldDescriptions.Select(x => PropertyTag.FromString(x.Tag)).ToArray();
            var objectPropertys = Session.ObjectDataManager.GetProperties(OID, tags);
            if (objectPropertys == null || objectPropertys.Length == 0)
            {
                throw new ApplicationException(String.Format(Resource.ObjectError, OID.ToStringRepresentation()));
            }

            for (int i = 0; i < objectPropertys.Length; i++)
            {
                if (objectPropertys[i].PropertyTag.IsEquals(tags[i]))
                {
                    AllFieldDescriptions[i].Value =
                        GetObjectFromProperty(objectPropertys[i], AllFieldDescriptions[i]);
                }
            }

            return new AdvancedDocumentDescription()
            {
                DisplayName = displayName,
                HasAttach = hasAttach,
                Fields = AllFieldDescriptions.ToArray()
            };
        }

        /// <summary>
        /// Converts a property to a display value; object references become display names, and
        /// unsupported types give null.
        /// </summary>
        private object GetObjectFromProperty(ObjectProperty objectProperty, FieldDescription fieldDescription)
        {
            // The multi-value flag is removed first, so multi-value scalars match the single-value
            // cases here.
            switch (objectProperty.Value.Discriminator.TypeRemoveMUFlag())
            {
                case Type.Object: // oid
                    return Session.ObjectDataManager.GetObjectDisplayName (objectProperty.Value.GetoidVal ());

                case Type.Bool: //bool
                    return objectProperty.Value.GetbVal();

                case Type.Currency: //decimal
                    // Currency is stored as a scaled 64-bit OLE value; FromOACurrency divides by
                    // 10000, so 123450 becomes 12.345.
                    return Decimal.FromOACurrency(objectProperty.Value.GetcurVal());

                case Type.R8: //double
                    return objectProperty.Value.GetdblVal();
                    
                case Type.Int: //int

                    return objectProperty.Value.GetiVal();

                case Type.I8: //long
                    return objectProperty.Value.GetliVal();

                case Type.Long: //long
                    return objectProperty.Value.GetlVal();

                case Type.R4: //float
                    return objectProperty.Value.GetfVal();

                case Type.Char: //string
                    return objectProperty.Value.GetstrVal();

                case Type.FileTime: //DateTime
                    // File times are returned raw, not converted to DateTime.
                    return objectProperty.Value.GettVal();

                case Type.Text: //string
                    return objectProperty.Value.GetwstrVal();

                case Type.Variant: //string
                    // Only HTML fields are decoded, as UTF-8 bytes; other variants fall through to
                    // null.
                    if (fieldDescription.Format == FieldDescription.FieldFormat.HTML)
                    {
                        byte[] binVal = objectProperty.Value.GetbinVal();
                        return Encoding.UTF8.GetString(binVal);
                    }

                    break;
                    
                case Type.Multi_Object: 
                    // Several referenced objects are shown as one string joined by "; ".
                    return string.Join("; ", Session.ObjectDataManager.GetObjectDisplayNames (objectProperty.Value.GetMVoidVal ()));
            }

            return null;
        }
    }
}
