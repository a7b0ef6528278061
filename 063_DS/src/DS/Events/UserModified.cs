/*
 * Event struct that holds a UserInfo together with two unbounded sequences, the affected property
 * tags and the older property values. The constructor keeps the caller's array references as they
 * are.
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
    [RepositoryIDAttribute("IDL:DS/Events/UserModified:1.0")]
    public struct UserModified : IIdlEntity {
        
        public AAC.AgentEventInfo UserInfo;
        
        [IdlSequenceAttribute(0L)]
        public TPropertyTag[] AffectedProperties;
        
        /// <summary>
        /// The struct does not check that this array matches AffectedProperties in length or order.
        /// Any correspondence between them is a convention between sender and receiver.
        /// </summary>
        [IdlSequenceAttribute(0L)]
        public ObjectProperty[] OldAffectedPropertyValues;
        
        public UserModified(AAC.AgentEventInfo UserInfo, TPropertyTag[] AffectedProperties, ObjectProperty[] OldAffectedPropertyValues) {
            this.UserInfo = UserInfo;
            this.AffectedProperties = AffectedProperties;
            this.OldAffectedPropertyValues = OldAffectedPropertyValues;
        }
    }
}
