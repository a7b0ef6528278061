/*
 * Holds the ID, display name and personal ID code of correspondent objects. It also converts these
 * into RouteSide entries. Load fetches the code and the display name for all given IDs in one
 * GetProperties call. It builds one instance per ID in input order, and stops with an exception at
 * the first object that is missing or has no code. CreateRouteSides maps each loaded instance to a
 * RouteSide carrying its code and name.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using ApplicationSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using DS;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Correspondent
{
    class CorrespondentInfo
    {
        public CorrespondentInfo(DS.OID id, string name, string code)
        {
            this.ID = id;
            this.Name = name;
            this.Code = code;
        }

        public DS.OID ID { get; private set; }
		public string Name { get; private set; }
        public string Code { get; private set; }

        public override string ToString()
        {
            // Example: Name "North Depot" and Code "12345678" give "North Depot (12345678)".
            return this.Name + " (" + this.Code + ")";
        }

        /// <summary>
        /// corrIDs is not null-checked and sizes the result, so callers must pass an array.
        /// props[i] is expected to match corrIDs[i], with properties in the requested order: the
        /// code at index 0, the display name at index 1.
        /// </summary>
        public static CorrespondentInfo[] Load(IObjectDataManager obj, DS.OID[] corrIDs)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            var result = new CorrespondentInfo[corrIDs.Length];
            var props = obj.GetProperties(corrIDs, new[] {
                    EDMSSchema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE,
                    ApplicationSchema.PropertyTags.DisplayName
                }
            );
            for (int i = 0; i < corrIDs.Length; i++)
            {
                var id = corrIDs[i];
                var propsForTable = props[i];
                if (propsForTable == null)
                {
                    //если такая ситуация по какой то непонятной причине возникнет то дальнейшее сохранение сделает только часть получателей или привые два аргумента
                    throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(id.ToStringRepresentation());
                }
                // The name falls back to the ID's string form when DisplayName is not returned. It
                // is resolved before the code check so that the error message can name the
                // correspondent.
                string name = id.ToStringRepresentation();
                if (propsForTable[1].PropertyTag.IsEquals(ApplicationSchema.PropertyTags.DisplayName))
                {
                    name = propsForTable[1].Value.GetstrVal();
                }
                // A correspondent without a personal ID code aborts the whole load with an
                // ApplicationException. No partial array is returned.
                if (!propsForTable[0].PropertyTag.IsEquals(EDMSSchema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                {
                    throw new ApplicationException(String.Format(Resource.NoEDRPOUCode, name));
                };
                string code = (string)propsForTable[0].Value.GetstrVal();
                result[i] = new CorrespondentInfo(id, name, code);
            }
            return result;
        }

        /// <summary>
        /// Rejects a null or empty array and any null element. The output keeps the input order,
        /// with Code mapped to Edrpou and Name mapped to Name.
        /// </summary>
        public static RouteSide[] CreateRouteSides(CorrespondentInfo[] correspondents)
        {
            if (correspondents == null || correspondents.Length == 0)
            {
                throw new ArgumentException(nameof(correspondents), nameof(correspondents));
            }
            var routeSides = new RouteSide[correspondents.Length];
            for (int i = 0; i < correspondents.Length; ++i)
            {
                var corr = correspondents[i];
                if (corr == null)
                {
                    throw new ArgumentNullException($"corr[{i}] == null", nameof(correspondents));
                }
                var side = new RouteSide() { Edrpou = corr.Code, Name = corr.Name };
                routeSides[i] = side;
            }
            return routeSides;
        }
    }
}
