/*
 * Finds which digital signature type applies to one document type. The session and document type
 * ID are fixed at construction. GetAssociatedSignatureType searches the dictionary object's DS
 * types for one whose associated categories include that ID, and can fall back to the dictionary's
 * default signature type.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.DocumentTypeCustomization
{
    class SignTypeManager
    {
        private IJalmeZoSession _Session;
        private OID _DocumentTypeID;

        public SignTypeManager(IJalmeZoSession session, OID documentTypeID)
        {
            this._Session = session;
            this._DocumentTypeID = documentTypeID;
        }

        /// <summary>
        /// Returns the first matching DS type. If none matches and useDefaultIfNotFound is true, it
        /// returns the dictionary default when that exists; otherwise it returns OID.Unspecified.
        /// </summary>
        public OID GetAssociatedSignatureType(bool useDefaultIfNotFound)
        {
            OID result = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // The restrictions are built inside out: a row whose ObjectOID equals the document
            // type ID becomes a subrestriction on each DS type's AssociatedCategories table, so a
            // type matches when any of its rows is this document type.
            PropertyRestrictionHelper phrlp = new PropertyRestrictionHelper(
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                this._DocumentTypeID, DS.relopEQ.ConstVal);
            TableRestrictionHelper tableRestr1 = new TableRestrictionHelper(DS.resProperty.ConstVal,
                phrlp);
            SubRestrictionHelper subRestr = new SubRestrictionHelper(DSType.Attributes.AssociatedCategories.Tag,
                (DS.TableRestriction)tableRestr1);
            TableRestrictionHelper tableRestr2 = new TableRestrictionHelper(DS.resSubRestriction.ConstVal,
                subRestr);
            OID[] dsTypeObjects = _Session.ObjectDataManager.GetChildren(
                                                 new OID[] { Dictionary.OID },
                                                 new TPropertyTag[] { Dictionary.Attributes.DSTypes.Tag },
                                                 (DS.TableRestriction)tableRestr2, 
                                                 true, true);
            // When several DS types match, only the first returned is used. Null and empty results
            // are treated alike.
            if (dsTypeObjects != null && dsTypeObjects.Length > 0)
                result = dsTypeObjects[0];
            else if (useDefaultIfNotFound)
            {
                IPropertyValueHolder[][] ldefSign = _Session.GetObjectsProperties(new OID[] { Dictionary.OID },
                    new TPropertyTag[] { Dictionary.Attributes.TypeDigitalSignatureDefault.Tag });
                // One object and one tag were requested, so the value sits at [0][0]. A missing
                // property leaves the result Unspecified.
                if (ldefSign[0] != null && ldefSign[0][0].Exists)
                {
                    result = ldefSign[0][0].Property.GetoidVal();
                }
            }
            return result;
        }
    }
}
