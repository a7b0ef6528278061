/*
 * Registers and removes an IEventsCallback for event notifications. Registration is either per
 * object, through AdviseInfo entries, or for chosen event types on all objects. The callback
 * reference is itself the handle for unsubscribing: UnadviseFromEvents takes only the callback,
 * while UnadviseFromObjectsEvents also narrows the removal by object OIDs.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/IAdviseManager:1.0")] 
    public interface IAdviseManager : Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// This is the one subscription that names specific objects, and the one that declares
        /// DS.ObjectNotExist. The other operations here declare only DS.InvalidParameter.
        /// </summary>
        [FromIdlNameAttribute("AdviseOnObjectsEvents")]
        [ThrowsIdlException(typeof(DS.ObjectNotExist))]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void AdviseOnObjectsEvents(
    [IdlSequence(0)]DS.IAdviseManager_package.AdviseInfo[] AdviseInfo, 
    DS.IEventsCallback Callback);


        [FromIdlNameAttribute("AdviseOnAllEvents")]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void AdviseOnAllEvents(
    [IdlSequence(0)]DS.Events.EventTypeEnum[] EventsToAdvise, 
    DS.IEventsCallback Callback);


        /// <summary>
        /// Needs the same callback reference that was passed when subscribing, since that reference
        /// is the only argument.
        /// </summary>
        [FromIdlNameAttribute("UnadviseFromEvents")]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void UnadviseFromEvents(
    DS.IEventsCallback Callback);


        [FromIdlNameAttribute("UnadviseFromObjectsEvents")]
        [ThrowsIdlException(typeof(DS.InvalidParameter))]
        void UnadviseFromObjectsEvents(
    DS.IEventsCallback Callback, 
    [IdlSequence(0)]DS.OID[] seqObjectIds);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
