/*
 * Switches the document signature status feature on or off from a license user value and keeps the
 * status category object in line with it. CheckLicense parses the value, then either moves the
 * category object under one of two parent categories through _SetCategory or, when the license is
 * on but that object is missing, deletes a fixed schema object and the module's schema version
 * property. It returns the parsed license flag and needs a non-null session, whose data and
 * licensing managers it uses directly.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using System;
using System.Diagnostics.CodeAnalysis;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Licensing
{
    internal class LicenseValidator
    {
        /// <summary>
        /// Fixed object that is deleted when the license is on but the status category object does
        /// not exist.
        /// </summary>
        private static readonly OID _SCHEMA_STATUS_CATEGORY_ID = ApplicationServer.Converters.OID.FromString("00000000E46EC88859CA477DAB265EF227726B1F");
        public LicenseValidator()
        {
        }
        /// <summary>
        /// The result is true only when the license value parses as boolean true; a missing, blank
        /// or unparsable value such as "yes" leaves it false, and bool.TryParse accepts "True" and
        /// "true" alike.
        /// </summary>
        public bool CheckLicense(ISession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }
            var obj = session.ObjectDataManager;
            var lm = session.LicensingManager;
            bool status = false;
            var licenseValue = lm.GetLicenseUserValue(@"EDMS_DigitalSignature_DocumentStatus");
            if (!string.IsNullOrWhiteSpace(licenseValue) && bool.TryParse(licenseValue, out var b))
            {
                status = b;
            }
            if (status)
            {
                if (!obj.GetExistance(SignatureStatusForDocument.Category.ID))
                {
                    // The fixed object is deleted and then the module's schema version property is
                    // removed; any exception while finding the module or removing the property is
                    // swallowed, and the method still returns true.
                    obj.DeleteObjects(new OID[] { _SCHEMA_STATUS_CATEGORY_ID });
                    try
                    {
                        var externalModuleInformation = session.ExternalModulesManager.GetExternalModuleByName(@"Digital signature");
                        if (externalModuleInformation != null)
                        {
                            obj.DeleteProperties(new OID[] { externalModuleInformation.ObjectID }, new TPropertyTag[][] {
                                new TPropertyTag[]{ApplicationServer.ExternalModules.Schema.PropertyTags.SchemaVersion}
                            });
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return status;
                }
                else
                {
                    _SetCategory(obj, SignatureStatusForDocument.Category.ID, DocumentTypeExtenderCategory.Category.OID);
                }
            }
            else
            {
                _SetCategory(obj, SignatureStatusForDocument.Category.ID, Categories.CategoryCategoryOID);
            }
            return status;
        }
        /// <summary>
        /// Writes categoryID as the object's category, skipping the write when the object is
        /// absent, no properties come back, or the first returned property already holds the
        /// category tag with that OID.
        /// </summary>
        private void _SetCategory(IObjectDataManager obj, OID objectID, OID categoryID)
        {
            if (!obj.GetExistance(objectID))
            {
                return;
            }
            var ar = obj.GetProperties(objectID, new TPropertyTag[] { PropertyTags.ObjectCategoryOID });
            if (ar == null)
            {
                return;
            }
            if (ar[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID) && ar[0].Value.GetoidVal().IsEquals(categoryID))
            {
                return;
            }
            var value = ObjectPropertyBuilder.Create(categoryID, PropertyTags.ObjectCategoryOID);
            obj.SetProperties(objectID, new ObjectProperty[] { value });
        }

    }
}
