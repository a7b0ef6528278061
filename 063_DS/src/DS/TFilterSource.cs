namespace DS {
using System;
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// Filter source given by one object OID plus a flag for sub-objects. Fields are marshalled in
    /// declaration order.
    /// </summary>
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
