namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Identity of a remote object: a wide-string location and an OID; both are read-only here.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IObjectIdentification:1.0")]
    public interface IObjectIdentification : Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("LocationString")]
        [Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
        [Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
        string LocationString {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_LocationString")]
            [return: Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
            [return: Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
            get;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Id")]
        DS.OID Id {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
            get;
        }
    }
}
