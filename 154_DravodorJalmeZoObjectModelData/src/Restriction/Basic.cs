/*
 * Builds a table restriction that leaves out the given objects by OID, with one not-equal test on
 * the object OID property per OID, all joined by a single AND.
 */
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.Restriction {
    public class Basic{

        public static DS.TableRestriction IgnoreOIDsRestriction(params DS.OID[] hiddenOIDs) {

            // A null or empty array gives an empty TableRestriction; two OIDs a and b give
            // AND(ObjectOID != a, ObjectOID != b).
            return (hiddenOIDs == null || hiddenOIDs.Length == 0)
                       ? new DS.TableRestriction()
                       : new TableRestrictionHelper(DS.resAND.ConstVal,
                           hiddenOIDs.Select(_RestrictionNotEqulsOID).ToArray()).GetTableRestriction();
        }

        private static IRestrictionHelper _RestrictionNotEqulsOID(DS.OID hiddenOID) {
            return new PropertyRestrictionHelper(PropertyTags.ObjectOID, hiddenOID, DS.relopNE.ConstVal);
        }
    }
    
}
