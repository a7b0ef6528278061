/*
 * Exposes the IDL integer constant 1 as ConstVal. The holder class cannot be instantiated because
 * its constructor is private.
 */
namespace DS.IContainerTable_package {
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [RepositoryIDAttribute("IDL:DS/IContainerTable/BOOKMARK_CURRENT:1.0")]
    public sealed class BOOKMARK_CURRENT : IIdlEntity {
        public const int ConstVal = 1;
        
        private BOOKMARK_CURRENT() {
        }
    }
}
