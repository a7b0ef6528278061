namespace EXT {
using System;
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// User exception with no members. It is matched only by its repository ID, which must equal
    /// the server's IDL.
    /// </summary>
    [Serializable()]
    [RepositoryIDAttribute("IDL:EXT/CyclicDependency:1.0")]
    public class CyclicDependency : Ch.Rennolix.Iiop.AbstractUserException, IIdlEntity {
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        protected CyclicDependency(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public CyclicDependency() {
        }
    }
}
