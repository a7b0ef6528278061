/*
 * Extends IProgressCallback with wstring status text, sent either together with a position or
 * alone; because it is still an IProgressCallback, it can be passed wherever IObject asks for one.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IProgressCallbackEx:1.0")]
    public interface IProgressCallbackEx : DS.IProgressCallback, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Sends position and text in a single remote call instead of two, and, like SetPosition,
        /// may raise StopAction.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetPositionAndDescription")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetPositionAndDescription(float Position, [Ch.Elca.Iiop.Idl.WideCharAttribute(true)] [Ch.Elca.Iiop.Idl.StringValueAttribute()] string description);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetDescription")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void SetDescription([Ch.Elca.Iiop.Idl.WideCharAttribute(true)] [Ch.Elca.Iiop.Idl.StringValueAttribute()] string description);
    }
}
