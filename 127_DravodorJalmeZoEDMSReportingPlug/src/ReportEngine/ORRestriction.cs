/*
 * Works like the AND form but combines its child restrictions with OR: each element of
 * RestrictionsName is copied into an object array and passed with DS.resOR.ConstVal to a new
 * TableRestriction.
 */
using System.Xml.Serialization;
using PC = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    public class ORRestriction : IRestrictionSite
    {
        [XmlAttribute()]
        public string RestrictionName
        { get; set; }

        /// <summary>
        /// Excluded from XML, so it stays null after deserialization until it is set.
        /// </summary>
        [XmlIgnore()]
        public DS.TableRestriction[] RestrictionsName
        { get; set; }

        #region IRestrictionSite Members


        public DS.TableRestriction GetTableRestriction()
        {
            object[] objRestrictions = new object[RestrictionsName.Length];

            for (int i = 0; i < RestrictionsName.Length; i++)
            {
                objRestrictions[i] = RestrictionsName[i];
            }

            return new DS.TableRestriction(DS.resOR.ConstVal, objRestrictions); 
        }

        #endregion
    }
}
