/*
 * Exposes the IDL integer constant 2 as ConstVal. The holder class cannot be instantiated because
 * its constructor is private.
 */
namespace DS.IContainerTable_package {
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [RepositoryIDAttribute("IDL:DS/IContainerTable/BOOKMARK_END:1.0")]
    public sealed class BOOKMARK_END : IIdlEntity {
        public const int ConstVal = 2;
        
        private BOOKMARK_END() {
        }
    }
}
