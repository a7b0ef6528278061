/*
 * Holds one DS.OID that identifies an agent. IIOP.NET marshals it as an IDL struct under its
 * repository ID. Other event structs, such as GroupCreated and UserModified, embed it to name the
 * agents they refer to.
 */
namespace AAC {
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
    [RepositoryIDAttribute("IDL:AAC/AgentEventInfo:1.0")]
    public struct AgentEventInfo : IIdlEntity {
        
        public DS.OID AgentId;
        
        public AgentEventInfo(DS.OID AgentId) {
            this.AgentId = AgentId;
        }
    }
}
