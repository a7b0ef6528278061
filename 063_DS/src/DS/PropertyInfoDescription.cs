/*
 * Describes one property as a flat IDL struct made of a category OID and name, a property-info
 * OID, a TPropertyTag and a property name. Both names are marshalled as wide strings. The
 * constructor assigns all five arguments in the order given and does not validate any of them, so
 * empty or null names are stored exactly as passed.
 */
namespace DS {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [IdlStructAttribute()]
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/PropertyInfoDescription:1.0")]
    public struct PropertyInfoDescription : IIdlEntity {
        
        public OID oidCategory;
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string CategoryName;
        
        public OID oidPropertyInfo;
        
        public TPropertyTag PropertyTag;
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string PropertyName;
        
        public PropertyInfoDescription(OID oidCategory, string CategoryName, OID oidPropertyInfo, TPropertyTag PropertyTag, string PropertyName) {
            this.oidCategory = oidCategory;
            this.CategoryName = CategoryName;
            this.oidPropertyInfo = oidPropertyInfo;
            this.PropertyTag = PropertyTag;
            this.PropertyName = PropertyName;
        }
    }
}
