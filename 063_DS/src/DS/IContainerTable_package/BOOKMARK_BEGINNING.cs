/*
 * Exposes the IDL integer constant 0 as ConstVal. The holder class cannot be instantiated because
 * its constructor is private.
 */
namespace DS.IContainerTable_package {
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [RepositoryIDAttribute("IDL:DS/IContainerTable/BOOKMARK_BEGINNING:1.0")]
    public sealed class BOOKMARK_BEGINNING : IIdlEntity {
        public const int ConstVal = 0;
        
        private BOOKMARK_BEGINNING() {
        }
    }
}
