/*
 * Defines a CORBA user exception whose only payload is Names, an unbounded sequence of wide
 * strings. For .NET serialization, GetObjectData appends the array after the base exception data
 * under the key "Names". The protected constructor reads the array back under the same key.
 */
namespace DS {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>PropertyInfos not exist</summary>
    [Serializable()]
    [RepositoryIDAttribute("IDL:DS/PropertyInfosNotExist:1.0")]
    public class PropertyInfosNotExist : Ch.Elca.Iiop.AbstractUserException, IIdlEntity {
        
        [IdlSequenceAttribute(0L)]
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string[] Names;
        
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
            // This key must match the one read in the deserialization constructor. Renaming only
            // one side breaks the round trip.
            info.AddValue("Names", this.Names, typeof(string[]));
        }
        protected PropertyInfosNotExist(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
            Names = ((string[])(info.GetValue("Names", typeof(string[]))));
        }
        public PropertyInfosNotExist() {
        }
    }
}
