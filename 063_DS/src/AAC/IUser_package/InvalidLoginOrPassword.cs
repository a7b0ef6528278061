/*
 * Declares a CORBA user exception that declares no fields, so a receiver learns only its type,
 * which it matches by repository ID. .NET serialization round-trips only the state held by the
 * base exception.
 */
namespace AAC.IUser_package {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [Serializable()]
    [RepositoryIDAttribute("IDL:AAC/IUser/InvalidLoginOrPassword:1.0")]
    public class InvalidLoginOrPassword : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        /// <summary>
        /// The deserialization constructor restores only base state, which matches what
        /// GetObjectData writes.
        /// </summary>
        protected InvalidLoginOrPassword(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public InvalidLoginOrPassword() {
        }
    }
}
