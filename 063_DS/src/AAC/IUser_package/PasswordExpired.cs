/*
 * Declares a field-less CORBA user exception that the receiver matches by repository ID. Both
 * GetObjectData and the protected constructor defer entirely to the base exception.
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
    [RepositoryIDAttribute("IDL:AAC/IUser/PasswordExpired:1.0")]
    public class PasswordExpired : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        /// <summary>
        /// Adds no values of its own because the class declares no fields, so the base data is the
        /// whole payload.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        protected PasswordExpired(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public PasswordExpired() {
        }
    }
}
