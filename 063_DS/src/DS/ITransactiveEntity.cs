/*
 * Defines the modification cycle of a remote entity: BeginModification opens an edit, SaveChanges,
 * RollbackChanges and EndModification act on it, CommitChanges commits, and TransactionStatus
 * reports an Info value. EndModification, SaveChanges and RollbackChanges all declare
 * EntityModNotStarted, so they depend on an earlier BeginModification.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ITransactiveEntity:1.0")]
    public interface ITransactiveEntity : FD.XInterface, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Declares EntityOnMod and EntityOnModByAnotherUser as separate exceptions, so a caller
        /// can tell a modification it already holds from one held by another user.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("BeginModification")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnMod))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnModByAnotherUser))]
        void BeginModification();

        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("EndModification")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        void EndModification();
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SaveChanges")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.CreateInVirtualObject))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        void SaveChanges();

        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("RollbackChanges")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        void RollbackChanges();
        
        /// <summary>
        /// Declares the same lock exceptions as BeginModification plus CreateInVirtualObject, which
        /// it shares with SaveChanges, but not EntityModNotStarted.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CommitChanges")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.CreateInVirtualObject))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnMod))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityOnModByAnotherUser))]
        void CommitChanges();
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("TransactionStatus")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.ITransactiveEntity_package.Info TransactionStatus();
    }
}
