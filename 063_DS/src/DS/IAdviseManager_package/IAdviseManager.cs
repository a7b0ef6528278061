/*
 * Maps the IDL struct DS::IAdviseManager::AdviseInfo, which pairs a list of event types with one
 * object OID, for IIOP.NET marshalling.
 */
namespace DS.IAdviseManager_package {

    #region IDL Type: struct AdviseInfoStruct (IDL:DS/IAdviseManager/AdviseInfo:1.0)

    [global::Ch.Elca.Iiop.Idl.IdlStructAttribute()]
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IAdviseManager/AdviseInfo:1.0")]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto)]
    public struct AdviseInfo : global::Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// An unbounded sequence of DS.Events.EventTypeEnum values.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        public global::DS.Events.EventTypeEnum[] EventsToAdvise;
        
        public global::DS.OID ObjectId;
        
        /// <summary>
        /// Stores the array reference as given, without copying it.
        /// </summary>
        public AdviseInfo(DS.Events.EventTypeEnum[] EventsToAdvise, global::DS.OID ObjectId) {
            this.EventsToAdvise = EventsToAdvise;
            this.ObjectId = ObjectId;
        }
    }

    #endregion
}
