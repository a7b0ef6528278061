/*
 * Defines a CORBA user exception that carries a single wide-string Description. For .NET
 * serialization, that field is written after the base exception data and read back under the same
 * "Description" key.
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
    [RepositoryIDAttribute("IDL:EXT/InterfaceRetrievingError:1.0")]
    public class InterfaceRetrievingError : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string Description;
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("Description", this.Description, typeof(string));
        }
        protected InterfaceRetrievingError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
            Description = ((string)(info.GetValue("Description", typeof(string))));
        }
        public InterfaceRetrievingError() {
        }
    }
}
