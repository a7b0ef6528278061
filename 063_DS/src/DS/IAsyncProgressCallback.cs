/*
 * Progress callback interface. A caller first supplies the list of item descriptions, may change
 * one of them by index, and reports progress through SetPositionCompleteState. Each operation may
 * raise DS.StopAction to the caller.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/IAsyncProgressCallback:1.0")] 
    public interface IAsyncProgressCallback : Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// StringValue with WideChar(true) marshals each element as an IDL wstring, not a narrow
        /// string.
        /// </summary>
        [FromIdlNameAttribute("SetProgressItemsDescription")]
        [ThrowsIdlException(typeof(DS.StopAction))]
        void SetProgressItemsDescription(
    [IdlSequence(0)][StringValue()][WideChar(true)]string[] position);


        /// <summary>
        /// index is a plain int with no declared range. It addresses one entry of the list sent to
        /// SetProgressItemsDescription.
        /// </summary>
        [FromIdlNameAttribute("SetProgressItemDescription")]
        [ThrowsIdlException(typeof(DS.StopAction))]
        void SetProgressItemDescription(
    int index, [StringValue()][WideChar(true)]string description);


        [FromIdlNameAttribute("SetPositionCompleteState")]
        [ThrowsIdlException(typeof(DS.StopAction))]
        void SetPositionCompleteState(
    int position);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
