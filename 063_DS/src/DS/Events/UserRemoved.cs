/*
 * Event struct that holds only the UserInfo of one agent. The constructor copies that
 * AgentEventInfo value into the field, so the event owns its copy.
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
    [RepositoryIDAttribute("IDL:DS/Events/UserRemoved:1.0")]
    public struct UserRemoved : IIdlEntity {
        
        public AAC.AgentEventInfo UserInfo;
        
        public UserRemoved(AAC.AgentEventInfo UserInfo) {
            this.UserInfo = UserInfo;
        }
    }
}
