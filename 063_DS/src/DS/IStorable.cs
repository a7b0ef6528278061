namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Combines identity and transactions, with the content reachable through DataObject.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IStorable:1.0")]
    public interface IStorable : DS.IObjectIdentification, DS.ITransactiveEntity, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DataObject")]
        DS.IObject DataObject {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_DataObject")]
            get;
        }
    }
}
