/*
 * Defines an IDL struct event that pairs two agent event records: one for the parent group and one
 * for the child group added under it.
 */
namespace DS.Events {
    using System;
    using Ch.Elca.Iiop.Idl;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [IdlStructAttribute()]
    [RepositoryIDAttribute("IDL:DS/Events/GroupChildGroupAdded:1.0")]
    public struct GroupChildGroupAdded : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        public AAC.AgentEventInfo ParentGroupInfo;
        
        public AAC.AgentEventInfo ChildGroupInfo;
        
        // Constructor which takes all attributes
        public GroupChildGroupAdded(AAC.AgentEventInfo ParentGroupInfo, AAC.AgentEventInfo ChildGroupInfo) {
            // Both parameters have the same type, so a caller passing them in swapped order
            // silently swaps parent and child without any error.
            this.ParentGroupInfo = ParentGroupInfo;
            this.ChildGroupInfo = ChildGroupInfo;
        }
    }
}
