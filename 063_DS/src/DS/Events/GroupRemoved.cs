/*
 * Event struct that holds only the GroupInfo of one agent. The constructor copies that
 * AgentEventInfo value into the field, so the event keeps its own copy.
 */
namespace DS.Events {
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
    [RepositoryIDAttribute("IDL:DS/Events/GroupRemoved:1.0")]
    public struct GroupRemoved : IIdlEntity {
        
        public AAC.AgentEventInfo GroupInfo;
        
        public GroupRemoved(AAC.AgentEventInfo GroupInfo) {
            this.GroupInfo = GroupInfo;
        }
    }
}
