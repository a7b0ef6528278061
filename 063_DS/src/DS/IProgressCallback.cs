/*
 * Receives progress as a float through SetPosition; IObject's bulk operations take one of these,
 * and its declared StopAction is the user exception the implementation may raise back to the
 * caller.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IProgressCallback:1.0")]
    public interface IProgressCallback : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetPosition")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetPosition(float Position);
    }
}
