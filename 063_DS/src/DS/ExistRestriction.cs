/*
 * Wraps a single TPropertyTag as an IDL struct under its repository ID. The constructor copies the
 * tag as given and adds no logic of its own.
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
    [RepositoryIDAttribute("IDL:DS/ExistRestriction:1.0")]
    public struct ExistRestriction : IIdlEntity {
        
        public TPropertyTag PropertyTag;
        
        public ExistRestriction(TPropertyTag PropertyTag) {
            this.PropertyTag = PropertyTag;
        }
    }
}
