/*
 * Declares a field-less CORBA user exception that a receiver matches by repository ID. Its
 * GetObjectData and protected constructor pass everything to the base exception, so the exception
 * type alone is the information it conveys.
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
    [RepositoryIDAttribute("IDL:EXT/UnknownExternalModule:1.0")]
    public class UnknownExternalModule : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        protected UnknownExternalModule(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        public UnknownExternalModule() {
        }
    }
}
