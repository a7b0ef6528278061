/*
 * Wraps a group of child restrictions as a sub-restriction on one property. Tag names that
 * property, Restrictions holds the already built children, and DSRelop is the value
 * GetTableRestriction passes as the inner restriction's first argument. TagAsString and Relop are
 * XML-facing views that work as in PropertyRestriction: an explicit value wins, otherwise one is
 * derived from Tag or DSRelop.
 */
using System;
using System.Xml.Serialization;
using PC = Dravodor.JalmeZo.ApplicationServer.Converters;
using SRH = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    [Serializable()]
    public class SubRestrictions : XMLSerializationHelper, IRestrictionSite
    {
        string _TagAsString = null;
        DS.TPropertyTag _Tag;
        private Relop _Relop;
        private int _DSRelop;

        [XmlAttribute()]
        public string RestrictionName
        { get; set; }

        [XmlAttribute()]
        public string TagAsString {
            get
            {
                if (_TagAsString != null)
                {
                    return _TagAsString;
                }

                return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(_Tag);
            }
            set { _TagAsString = value; }
        }

        [XmlIgnore()]
        public DS.TPropertyTag Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }


        [XmlAttribute()]        
        public Relop Relop
        {
            get
            {
                // When _Relop is Not, the value is derived from DSRelop and stored back. For
                // example, a DSRelop equal to relopGE yields RelopGE on this and every later read,
                // while an unmatched value yields Unspecified.
                if (_Relop.Equals(Relop.Not))
                {
                    switch (_DSRelop)
                    {
                        case (int)DS.relopGE.ConstVal:
                            {
                                _Relop = Relop.RelopGE;
                                break;
                            }
                        case (int)DS.relopEQ.ConstVal:
                            {
                                _Relop = Relop.RelopEQ;
                                break;
                            }
                        default:
                            {
                                _Relop = Relop.Unspecified;
                                break;
                            }
                    }
                }

                return _Relop;
            }
            set { _Relop = value; }
        }

        [XmlIgnore()]
        public int DSRelop
        {
            get { return _DSRelop; }
            set { _DSRelop = value; }
        }
        
        /// <summary>
        /// Not serialized, so it is null after reading XML and GetTableRestriction then throws
        /// NullReferenceException. An empty array gives an inner restriction with no children.
        /// </summary>
        [XmlIgnore()]
        public DS.TableRestriction[] Restrictions
        { get; set; }



        #region IRestrictionSite Members

        public DS.TableRestriction GetTableRestriction()
        {
            object[] objRestrictions = new object[Restrictions.Length];
            
            for (int i = 0; i < Restrictions.Length; i++)
            {
                objRestrictions[i] = Restrictions[i];
            }

            // Nests three levels: the children combined under DSRelop, a SubRestriction tying that
            // result to Tag, and an outer restriction of type resSubRestriction that holds just
            // that one SubRestriction.
            DS.TableRestriction restriction = new DS.TableRestriction(DSRelop, objRestrictions); 
            DS.SubRestriction sr = new DS.SubRestriction(Tag, restriction);

            return new DS.TableRestriction(DS.resSubRestriction.ConstVal, new object[] {sr});
        } 
        #endregion
    }
    
}
