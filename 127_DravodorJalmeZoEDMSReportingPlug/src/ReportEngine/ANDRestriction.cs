/*
 * Builds an AND table restriction from child restrictions that were already built.
 * RestrictionsName is not read from XML, so it must be assigned before GetTableRestriction is
 * called, or the null array throws.
 */
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    public class ANDRestriction : IRestrictionSite
    {
        [XmlAttribute()]
        public string RestrictionName
        { get; set; }

        [XmlIgnore()]
        public DS.TableRestriction[] RestrictionsName
        { get; set; }

        public DS.TableRestriction GetTableRestriction()
        {
            object[] objRestrictions = new object[RestrictionsName.Length];

            for (int i = 0; i < RestrictionsName.Length; i++)
            {
                objRestrictions[i] = RestrictionsName[i];
            }
            return new DS.TableRestriction(DS.resAND.ConstVal, objRestrictions);
        } 
    }
}
