namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Edit lifecycle: BeginModification, then property writes, then SaveChanges or
    /// RollbackChanges, then EndModification.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ITransactiveEntity:1.0")]
    public interface ITransactiveEntity : FD.XInterface, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Throws EntityOnMod or EntityOnModByAnotherUser when the entity is already being
        /// modified.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("BeginModification")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnMod))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnModByAnotherUser))]
        void BeginModification();

        /// <summary>
        /// Throws EntityModNotStarted if BeginModification was not called first.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("EndModification")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        void EndModification();
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SaveChanges")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.CreateInVirtualObject))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        void SaveChanges();

        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("RollbackChanges")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        void RollbackChanges();
        
        /// <summary>
        /// Unlike SaveChanges it does not declare EntityModNotStarted, but does declare the
        /// on-modification errors that BeginModification declares.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CommitChanges")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.CreateInVirtualObject))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnMod))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnModByAnotherUser))]
        void CommitChanges();
        
        /// <summary>
        /// Returns the current modification state.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("TransactionStatus")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.ITransactiveEntity_package.Info TransactionStatus();
    }
}
