/*
 * Event struct that names two agents, ParentGroupInfo and ChildUserInfo, each by an
 * AgentEventInfo. AgentEventInfo is a struct, so the constructor copies both values into the event
 * and no reference is shared with the caller.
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
    [RepositoryIDAttribute("IDL:DS/Events/GroupChildUserAdded:1.0")]
    public struct GroupChildUserAdded : IIdlEntity {
        
        public AAC.AgentEventInfo ParentGroupInfo;
        
        public AAC.AgentEventInfo ChildUserInfo;
        
        public GroupChildUserAdded(AAC.AgentEventInfo ParentGroupInfo, AAC.AgentEventInfo ChildUserInfo) {
            this.ParentGroupInfo = ParentGroupInfo;
            this.ChildUserInfo = ChildUserInfo;
        }
    }
}
