/*
 * Declares a field-less CORBA user exception that receivers identify by its repository ID.
 * GetObjectData and the deserialization constructor both defer to the base exception, so no extra
 * data is carried.
 */
namespace EXT {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [Serializable()]
    [RepositoryIDAttribute("IDL:EXT/CyclicDependency:1.0")]
    public class CyclicDependency : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// Restores only base state, matching GetObjectData, which adds nothing.
        /// </summary>
        protected CyclicDependency(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public CyclicDependency() {
        }
    }
}
