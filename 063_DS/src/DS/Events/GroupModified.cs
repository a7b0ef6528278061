/*
 * Event struct that combines a GroupInfo with two unbounded sequences, the affected property tags
 * and the older property values. The constructor stores the two array references as given, without
 * copying them.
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
    [RepositoryIDAttribute("IDL:DS/Events/GroupModified:1.0")]
    public struct GroupModified : IIdlEntity {
        
        public AAC.AgentEventInfo GroupInfo;
        
        [IdlSequenceAttribute(0L)]
        public TPropertyTag[] AffectedProperties;
        
        /// <summary>
        /// Nothing in this struct ties the length or order of this array to AffectedProperties. Any
        /// pairing between the two is left to whoever builds or reads the event.
        /// </summary>
        [IdlSequenceAttribute(0L)]
        public ObjectProperty[] OldAffectedPropertyValues;
        
        public GroupModified(AAC.AgentEventInfo GroupInfo, TPropertyTag[] AffectedProperties, ObjectProperty[] OldAffectedPropertyValues) {
            this.GroupInfo = GroupInfo;
            this.AffectedProperties = AffectedProperties;
            this.OldAffectedPropertyValues = OldAffectedPropertyValues;
        }
    }
}
