namespace AAC {
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// IDL wide-string constant. Read ConstVal directly, since the private constructor blocks
    /// instances.
    /// </summary>
    [RepositoryIDAttribute("IDL:AAC/NativeDomain:1.0")]
    public sealed class NativeDomain : IIdlEntity {
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public const string ConstVal = "JalmeZo";
        
        private NativeDomain() {
        }
    }
}
