using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.DocumentTypeCustomization
{
    /// <summary>
    /// Finds the signature type linked to one document type, fixed at construction, with an
    /// optional fallback to the dictionary default.
    /// </summary>
    class SignTypeManager
    {
        #region members
        private IJalmeZoSession _Session;
        private DS.OID _DocumentTypeID;
        #endregion

        #region constructor
        public SignTypeManager(IJalmeZoSession session, DS.OID documentTypeID)
        {
            _Session = session;
            _DocumentTypeID = documentTypeID;
        }
        #endregion

        #region public interface
        /// <summary>
        /// Get the DS.OID of the digital signature type associated to the specified document type. If the searched digital signature type does not exist,
        /// this method returns DS.OID.Unspecified unless useDefaultIfNotFound is true: in this case (if useDefaultIfNotFound is true and no signature type
        /// is found), the DS.OID of the default digital signature type is then returned.
        /// </summary>
        public DS.OID GetAssociatedSignatureType(bool useDefaultIfNotFound)
        {
            DS.OID ret = OID.Unspecified;

            #region prepare the restriction that looks for the DS types associatd with the doucment type
            // Matches rows whose object OID equals the document type; wrapped below as a
            // subrestriction on the AssociatedCategories table of each signature type.
            PropertyRestrictionHelper propRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                _DocumentTypeID, (int)DS.relopEQ.ConstVal);
            DS.TableRestriction associatedCategorytableRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, propRestriction);
            SubRestrictionHelper subRestriction = new SubRestrictionHelper(DSType.Attributes.AssociatedCategories.Tag, associatedCategorytableRestriction);
            DS.TableRestriction tableRestriction = new TableRestrictionHelper(DS.resSubRestriction.ConstVal, subRestriction);
            #endregion

            //first lookup into the specific types
            DS.OID[] dSTypes = _Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Tag }, tableRestriction, true, true);
            // When several signature types match, the first returned wins silently, unlike the
            // category lookup in SignatureType, which throws.
            if (dSTypes != null && dSTypes.Length > 0)
            {
                ret = dSTypes[0];
            }
            //if not found, use the default signature type
            else
            {
                // The fallback only reads the dictionary default; it never tries the files types,
                // so the result stays Unspecified if no default is set.
                if (useDefaultIfNotFound)
                {
                    var oidAndProperties = _Session.GetObjectsProperties(new DS.OID[]{Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID},  new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag} );
                    // The dictionary was the only OID requested, so index 0 is its property array
                    // and [0][0] the default type property.
                    if ((oidAndProperties[0]!=null) && (oidAndProperties[0][0].Exists))
                    {
                        ret = oidAndProperties[0][0].Property.GetoidVal();
                    }
                }
            }

            return ret;
        }
        #endregion
    }
}
