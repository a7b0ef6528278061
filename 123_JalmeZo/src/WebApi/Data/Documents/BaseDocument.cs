/*
 * Reads a stored object's properties through the session's object data manager and packs them into
 * an AdvancedDocumentDescription, together with the object's display name and attachment flag. The
 * two public methods follow one pattern over different inherited field lists. Each fetches the
 * display name, reads PR_HAS_ATTACH on its own, and requests one property tag per field. It then
 * writes each converted value back into that field before copying the list into the result.
 * GetObjectFromProperty does the conversion, choosing a .NET value from the property's type
 * discriminator and resolving object references to display names.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.WebApi.Data.Resourses;
using JalmeZo.WebApi.Interfaces.Documents;
using DS;
using OID = DS.OID;
using String = System.String;
using System;
using System.Linq;
using System.Text;

namespace JalmeZo.WebApi.Data.Documents
{
    /// <summary>
    /// Document view built on DocumentFields; the session and object OID passed here are reached
    /// below as Session and OID.
    /// </summary>
    public class BaseDocument : DocumentFields
    {
        public BaseDocument(ISession session, OID oid) : base(session, oid)
        {
        }

        /// <summary>
        /// Fills only the fields in VisibleAndSupportedField. Throws ApplicationException with
        /// Resource.ObjectError when the server returns no properties for the object; a missing
        /// attachment property only makes HasAttach false.
        /// </summary>
        public AdvancedDocumentDescription GetDocumentWithVisibleAndSupportedField()
        {
            string displayName = Session.ObjectDataManager.GetObjectDisplayName(OID);
            bool hasAttach = false;
            var propertyHasAttach =
                Session.ObjectDataManager.GetProperties(OID, new[] {Message.PR_HAS_ATTACH});
            // Null means the property could not be read, and a returned tag other than
            // PR_HAS_ATTACH is treated as not set, so in both cases HasAttach stays false.
            if (propertyHasAttach != null)
            {
                hasAttach = propertyHasAttach[0].PropertyTag.IsEquals(Message.PR_HAS_ATTACH)
                    ? propertyHasAttach[0].Value.GetbVal()
                    : false;
            }

            // Tags are built in field order, so result i is expected to belong to field i; the
            // loop below relies on this match by position.
            var tags = VisibleAndSupportedField.Select(x => PropertyTag.FromString(x.Tag)).ToArray();
            var objectPropertys = Session.ObjectDataManager.GetProperties(OID, tags);
            if (objectPropertys == null || objectPropertys.Length == 0)
            {
                throw new ApplicationException(String.Format(Resource.ObjectError, OID.ToStringRepresentation()));
            }

            for (int i = 0; i < objectPropertys.Length; i++)
            {
                // A returned tag that differs from the requested one, as when the property is not
                // set on this object, leaves that field's Value as it was.
                if (objectPropertys[i].PropertyTag.IsEquals(tags[i]))
                {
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

        /// <summary>
        /// Same steps as GetDocumentWithVisibleAndSupportedField but over AllFieldDescriptions, so
        /// every described field is requested and filled, and the same exception is thrown on an
        /// empty result.
        /// </summary>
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
        /// Maps one property value to a .NET object by its type discriminator; returns null for
        /// types not handled here and for binary values of non-Text fields.
        /// </summary>
        private object GetObjectFromProperty(ObjectProperty objectProperty, FieldDescription fieldDescription)
        {
            // The multi-user flag is removed first, so multi-user properties match the plain
            // cases here.
            switch ((short)(objectProperty.Value.Discriminator & ~DS.ptfMultiUser.ConstVal))
            {
                case DS.ptOID.ConstVal: // oid
                    // Object references come back as the referenced object's display name, not as
                    // the OID itself.
                    return Session.ObjectDataManager.GetObjectDisplayName (objectProperty.Value.GetoidVal ());

                case DS.ptBoolean.ConstVal: //bool
                    return objectProperty.Value.GetbVal();

                case DS.ptCurrency.ConstVal: //decimal
                    // Currency is held as a 64-bit integer scaled by 10000; FromOACurrency turns,
                    // for example, 15000 into 1.5m.
                    return Decimal.FromOACurrency(objectProperty.Value.GetcurVal());

                case DS.ptDouble.ConstVal: //double
                    return objectProperty.Value.GetdblVal();
                    
                case DS.ptI2.ConstVal: //int

                    return objectProperty.Value.GetiVal();

                case DS.ptI8.ConstVal: //long
                    return objectProperty.Value.GetliVal();

                case DS.ptLong.ConstVal: //long
                    return objectProperty.Value.GetlVal();

                case DS.ptR4.ConstVal: //float
                    return objectProperty.Value.GetfVal();

                case DS.ptString8.ConstVal: //string
                    return objectProperty.Value.GetstrVal();

                case DS.ptTime.ConstVal: //DateTime
                    // The time value is returned as GettVal gives it, with no conversion to
                    // DateTime here.
                    return objectProperty.Value.GettVal();

                case DS.ptUnicodeString.ConstVal: //string
                    return objectProperty.Value.GetwstrVal();

                case DS.ptBinary.ConstVal: //string
                    // Only Text-format fields are decoded, as UTF-8 bytes; other variants fall through to
                    // null.
                    if (fieldDescription.Format == FieldFormat.Text)
                    {
                        byte[] binVal = objectProperty.Value.GetbinVal();
                        return Encoding.UTF8.GetString(binVal);
                    }

                    break;
                    
                case DS.ptmvOID.ConstVal: 
                    // Multi-valued references become one string of display names joined by a
                    // semicolon and space, so references named A and B give A; B.
                    return string.Join("; ", Session.ObjectDataManager.GetObjectDisplayNames (objectProperty.Value.GetMVoidVal ()));
            }

            return null;
        }
    }
}
