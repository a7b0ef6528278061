namespace DS.IContainerTable_package {
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// IDL constant 2. The value must stay equal to the server's IDL definition.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IContainerTable/BOOKMARK_END:1.0")]
    public sealed class BOOKMARK_END : IIdlEntity {
        public const int ConstVal = 2;
        
        private BOOKMARK_END() {
        }
    }
}
