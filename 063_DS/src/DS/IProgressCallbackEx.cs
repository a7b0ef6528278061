namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Adds progress text; each method may also throw StopAction to cancel.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IProgressCallbackEx:1.0")]
    public interface IProgressCallbackEx : DS.IProgressCallback, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Sets position and text in a single remote call, instead of calling SetPosition and
        /// SetDescription separately.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SetPositionAndDescription")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetPositionAndDescription(float Position, [Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)] [Ch.Rennolix.Iiop.Idl.StringValueAttribute()] string description);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SetDescription")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetDescription([Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)] [Ch.Rennolix.Iiop.Idl.StringValueAttribute()] string description);
    }
}
