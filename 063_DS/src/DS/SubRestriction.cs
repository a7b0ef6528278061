/*
 * Pairs a property tag, PropertyTagSubObject, with a nested TableRestriction as one IDL struct.
 * The constructor stores both arguments as given and does no checks, so the nested restriction
 * travels along with the tag.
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
