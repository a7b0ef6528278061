namespace AAC.IUser_package {
using System;
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// Exception with no members, so it cannot indicate whether the login or the password was the
    /// cause. It is identified only by its repository ID.
    /// </summary>
    [Serializable()]
    [RepositoryIDAttribute("IDL:AAC/IUser/InvalidLoginOrPassword:1.0")]
    public class InvalidLoginOrPassword : Ch.Rennolix.Iiop.AbstractUserException, IIdlEntity {
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        protected InvalidLoginOrPassword(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public InvalidLoginOrPassword() {
        }
    }
}
