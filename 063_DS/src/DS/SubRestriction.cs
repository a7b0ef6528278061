namespace DS {
using System;
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// Pairs the PropertyTagSubObject tag with a nested TableRestriction. The two fields are
    /// marshalled in declaration order, so keep that order.
    /// </summary>
    [IdlStructAttribute()]
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/SubRestriction:1.0")]
    public struct SubRestriction : IIdlEntity {
        
        public TPropertyTag PropertyTagSubObject;
        
        public TableRestriction Restriction;
        
        public SubRestriction(TPropertyTag PropertyTagSubObject, TableRestriction Restriction) {
            this.PropertyTagSubObject = PropertyTagSubObject;
            this.Restriction = Restriction;
        }
    }
}
