/*
 * Describes a single property comparison that can be read from or written to XML and turned into a
 * table restriction. Tag supplies the property and its type, ValueAsString converts text into a
 * typed value on _ObjectProperty, and DSRelop carries the numeric operator that
 * GetTableRestriction passes on. Relop and TagAsString are the XML-facing views: each returns an
 * explicitly set value, otherwise one derived from DSRelop or Tag. Tag should be assigned before
 * ValueAsString, because the setter picks its conversion from the tag type.
 */
using System;
using System.Xml.Serialization;
using PC = Dravodor.JalmeZo.ApplicationServer.Converters;
using SRH = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    [Serializable]
    public class PropertyRestriction : XMLSerializationHelper, IRestrictionSite
    {
        private const short PropTypeString = 30;
        private const short PropTypeSystemTime = 64;
        private const short PropTypeOid = 3840;

        DS.ObjectProperty _ObjectProperty;
        private string _ValueAsString;
        private Relop _Relop;
        private int _DSRelop;
        string _TagAsString = null;
        DS.TPropertyTag _Tag;

        [XmlAttribute()]
        public string RestrictionName
        { get; set; }

        [XmlAttribute()]
        public string ValueAsString
        {
            get {
                return _ValueAsString;
            }
            set
            {
                // The conversion depends on the current tag type. PropTypeSystemTime text is
                // parsed with Convert.ToDateTime and stored as a Windows file time, and
                // PropTypeOid text goes through OID.FromString. String tags and any other type
                // keep the text unchanged.
                switch ((short)_Tag.Type)
                {
                    case PropTypeString:
                        {
                            _ObjectProperty.Value.SetstrVal(value);                            
                            break;
                        }
                    case PropTypeSystemTime:
                        {
                            _ObjectProperty.Value.SetcurVal(Convert.ToDateTime(value).ToFileTime());                            
                            break;
                        }
                    case PropTypeOid:
                        {
                            _ObjectProperty.Value.SetoidVal(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(value));                            
                            break;
                        }
                    default:
                        {
                            _ObjectProperty.Value.SetstrVal(value);
                            break;
                        }
                }

                // Stored only after the conversion succeeds, so text that fails to parse throws
                // and leaves the previous string in place.
                _ValueAsString = value;
            }
        }

        [XmlAttribute()]
        public Relop Relop
        {
            get
            {
                // Relop.Not marks that the value should be derived from DSRelop: GE and EQ map to
                // RelopGE and RelopEQ, and anything else maps to Unspecified. The result is
                // written back, so the mapping runs only once. Setting Relop never changes
                // DSRelop.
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

        [XmlAttribute()]
        public string TagAsString 
        {
            get
            {
                // An explicitly set string wins, otherwise the tag is formatted. Setting this
                // string does not update Tag.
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


        #region IRestrictionSite Members

        public DS.TableRestriction GetTableRestriction()
        {
            // Uses DSRelop, not Relop, both for the property comparison and for the wrapping table
            // restriction, which holds only this one helper.
            SRH.PropertyRestrictionHelper pr = new SRH.PropertyRestrictionHelper(Tag, _ObjectProperty.Value, DSRelop);

            return (DS.TableRestriction)new SRH.TableRestrictionHelper(DSRelop, new SRH.IRestrictionHelper[] {pr});
        } 
        #endregion
    }
}
