namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Serialize returns a stream iterator; the direction enum selects whether data is read out or
    /// written in.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ISerializable:1.0")]
    public interface ISerializable : Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Serialize")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection);
    }
}
