/*
 * Names a starting object by OID together with the boolean ProcessSubObjects, as one IDL struct.
 * The constructor copies both arguments as given, and no meaning for the flag is enforced here.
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
    [RepositoryIDAttribute("IDL:DS/TFilterSource:1.0")]
    public struct TFilterSource : IIdlEntity {
        
        public OID ObjectOID;
        
        public bool ProcessSubObjects;
        
        public TFilterSource(OID ObjectOID, bool ProcessSubObjects) {
            this.ObjectOID = ObjectOID;
            this.ProcessSubObjects = ProcessSubObjects;
        }
    }
}
