/*
 * Checks that every given correspondent object exists and carries EDMS_FIELD_PERSONAL_ID_CODE,
 * fetching only that property for all ids in one call and reporting the first one lacking it by
 * its display name.
 */
using System;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    using ADSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    internal class CorrespondentValidator
    {
        ODM::IObjectDataManager _Obj;

        /// <summary>
        /// The data manager is required and kept for both the property fetch and the display-name
        /// lookup.
        /// </summary>
        public CorrespondentValidator(ODM::IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        public bool Validate(DS.OID[] corrIDs, out string errorMessage)
        {
            errorMessage = null;

            // An empty array is rejected the same way as null.
            if (corrIDs == null || corrIDs.Length == 0)
                throw new ArgumentNullException("corrIDs");

            DS.ObjectProperty[][] props =
                _Obj.GetProperties(corrIDs, new DS.TPropertyTag[] { ADSchema::PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE });

            // Results are read by position, so the i-th property set is taken to belong to the
            // i-th id.
            for (int i = 0; i < corrIDs.Length; i++)
            {
                var corrId = corrIDs[i];
                var corrProps = props[i];

                /* Проверим, что корреспондент вообще существует */
                if (corrProps == null)
                    throw new ODM::ObjectNotExists(DS.OIDExtensions.ToStringRepresentation(corrId));

                /* Проверим, что свойство EDMS_FIELD_PERSONAL_ID_CODE != null */
                if (!DS.TPropertyTagExtensions.IsEquals(corrProps[0].PropertyTag, ADSchema::PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                {
                    string displayName = _Obj.GetObjectDisplayName(corrId);
                    errorMessage = string.Format(Resource.NoEDRPOUCode, displayName);
                    return false;
                }
            }

            // Reached only when every correspondent passed; errorMessage then stays null.
            return true;
        }
    }
}
