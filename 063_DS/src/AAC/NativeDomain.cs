/*
 * Exposes an IDL constant as the wide string ConstVal. The holder class cannot be instantiated
 * because its only constructor is private, so the value is read only through the class name.
 */
namespace AAC {
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [RepositoryIDAttribute("IDL:AAC/NativeDomain:1.0")]
    public sealed class NativeDomain : IIdlEntity {
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public const string ConstVal = "JalmeZo";
        
        private NativeDomain() {
        }
    }
}
