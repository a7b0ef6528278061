namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Passed into long server operations; an implementation throws StopAction from SetPosition to
    /// cancel the running action.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IProgressCallback:1.0")]
    public interface IProgressCallback : Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SetPosition")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetPosition(float Position);
    }
}
