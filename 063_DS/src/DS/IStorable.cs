/*
 * Combines identification and the modification cycle for a stored entity, and hands out through
 * the read-only DataObject attribute the IObject that carries its properties and children.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IStorable:1.0")]
    public interface IStorable : DS.IObjectIdentification, DS.ITransactiveEntity, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DataObject")]
        DS.IObject DataObject {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_DataObject")]
            get;
        }
    }
}
