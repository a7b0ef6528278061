/*
 * Checks that every given correspondent object exists and has a personal ID code. It reads only
 * that one property for all IDs in a single call. It returns false with a formatted message at the
 * first object that lacks the code.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using ApplicationSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Correspondent.Validation
{
    class CorrespondentValidator
    {
        private IObjectDataManager _Obj;

        public CorrespondentValidator (IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        public bool Validate(DS.OID[] corrIDs, out string errorMessage)
        {
            errorMessage = null;
            // A null or empty list throws instead of returning false, so the bool result only
            // reports correspondents without a code.
            if (corrIDs == null || corrIDs.Length == 0)
            {
                throw new ArgumentNullException(nameof(corrIDs));
            }
            var props = _Obj.GetProperties(corrIDs, new[] {
                    EDMSSchema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE,
                }
            );
            for (int i = 0; i < corrIDs.Length; i++)
            {
                var id = corrIDs[i];
                var propsForTable = props[i];
                if (propsForTable == null)
                {
                    // A missing object throws ObjectNotExists rather than producing a validation
                    // message.
                    throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(id.ToStringRepresentation());
                }
                if ( ! propsForTable[0].PropertyTag.IsEquals(EDMSSchema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                {
                    // The display name is fetched only for the failing object. The loop ends here,
                    // so later IDs are left unchecked.
                    var name = _Obj.GetObjectDisplayName(id);
                    errorMessage = String.Format(Resource.NoEDRPOUCode, name);
                    return false;
                };
            }
            return true;
        }
    }
}
