using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign
{
    /// <summary>
    /// A class that manage signature type: it is able to get the associated signature type (specific type, default type, files)
    /// </summary>
    class SignatureType
    {
        #region members
        private IJalmeZoSession _Session;
        #endregion

        #region constructor
        public SignatureType(IJalmeZoSession session)
        {
            _Session = session;
        }
        #endregion

        #region public interface
        /// <summary>
        /// Gets the signature type associated with the given category. If none is associated, the default signature type is used,
        /// then the files type, then the document only files type.
        /// NOTE: do not verify if the OID is well defined, because one association may be defined between 2 different categories
        /// </summary>
        /// <param name="objectCategory">the object category: document produced by, used by and so on</param>
        /// <returns>the DS type, unspecified if none exists</returns>
        /// <exception cref="CryptographyException">more than one DS type is associated with the category</exception>
        public DS.OID GetAssociatedSignatureType(DS.OID objectCategory)
        {
            DS.OID ret = OID.Unspecified;

            #region prepare the restriction that looks for the DS types associatd with the sitting document category
            // Same restriction shape as in SignTypeManager: a type matches when its
            // AssociatedCategories table holds a row whose object OID equals the category.
            PropertyRestrictionHelper propRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                objectCategory, (int)DS.relopEQ.ConstVal);
            DS.TableRestriction associatedCategorytableRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, propRestriction);
            SubRestrictionHelper subRestriction = new SubRestrictionHelper(DSType.Attributes.AssociatedCategories.Tag, associatedCategorytableRestriction);
            DS.TableRestriction tableRestriction = new TableRestrictionHelper(DS.resSubRestriction.ConstVal, subRestriction);
            #endregion

            //first lookup into the specific types
            DS.OID[] dSTypes = _Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Tag }, tableRestriction, true, true);
            if (dSTypes != null && dSTypes.Length > 0)
            {
                // Exactly one match is required; two or more linked types make the choice
                // ambiguous, so the method throws instead of picking one.
                if (dSTypes.Length == 1)
                {
                    ret = dSTypes[0];
                }
                else
                {
                    string message = string.Format(Resource.FoundTooManyDSTypes, OID.ToString(objectCategory), dSTypes.Length);
                    throw new CryptographyException(message);
                }
            }
            // Reached both when no type matched and when the single match was itself empty or
            // unspecified.
            if (OID.IsEmptyOrUnspecified(ret))
            {
                DS.ObjectProperty[] defaultProperties = _Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID,
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag });
                DS.OID defaultDigitalSignatureTypeOID = OID.Unspecified;
                // The tag is compared because the returned array may not carry the requested
                // property; only a matching tag is read as the default.
                if (defaultProperties != null && PropertyTag.Equals(defaultProperties[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag))
                {
                    defaultDigitalSignatureTypeOID = defaultProperties[0].Value.GetoidVal();
                }
                else if (_Session.ObjectDataManager.GetExistance(DSType.Objects.FilesID))
                {
                    defaultDigitalSignatureTypeOID = DSType.Objects.FilesID;
                }
                else
                {
                    // Last resort; if DocumentOnlyFiles does not exist either, the result stays
                    // Unspecified.
                    DS.OID defaultDocumentOnlyAttachment = DSType.Objects.DocumentOnlyFilesID;
                    if (_Session.ObjectDataManager.GetExistance(defaultDocumentOnlyAttachment))
                        defaultDigitalSignatureTypeOID = defaultDocumentOnlyAttachment;
                }

                ret = defaultDigitalSignatureTypeOID;
            }

            return ret;
        }
        #endregion
    }
}
