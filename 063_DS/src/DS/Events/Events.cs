/*
 * Maps the IDL struct DS::Events::Event to the value type _Event, so IIOP.NET can marshal one
 * event record with its timestamp, authorship, session and context data.
 */
namespace DS.Events {

    #region IDL Type: struct _EventStruct (IDL:DS/Events/Event:1.0)

    [global::Ch.Elca.Iiop.Idl.IdlStructAttribute()]
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/Events/Event:1.0")]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto)]
    public struct _Event : global::Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// C# long holds the 64-bit IDL long long.
        /// </summary>
        public long Timestamp;
        
        public global::AAC.AgentEventInfo AuthorInfo;
        
        public global::DS.Events.EventInfo Info;
        
        public global::DS.OID AuthorSessionID;
        
        /// <summary>
        /// Same type as AuthorInfo but a separate field, so the two can carry different agents.
        /// </summary>
        public global::AAC.AgentEventInfo ActingAuthorInfo;
        
        /// <summary>
        /// An unbounded wstring sequence; StringValue keeps its elements plain IDL strings instead
        /// of boxed values.
        /// </summary>
        [global::Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0)]
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        public string[] Contexts;
        
        /// <summary>
        /// Assigns every field. The Contexts array is stored by reference, not copied, so the
        /// caller's later edits show through.
        /// </summary>
        public _Event(long Timestamp, global::AAC.AgentEventInfo AuthorInfo, global::DS.Events.EventInfo Info, global::DS.OID AuthorSessionID, global::AAC.AgentEventInfo ActingAuthorInfo, string[] Contexts) {
            this.Timestamp = Timestamp;
            this.AuthorInfo = AuthorInfo;
            this.Info = Info;
            this.AuthorSessionID = AuthorSessionID;
            this.ActingAuthorInfo = ActingAuthorInfo;
            this.Contexts = Contexts;
        }
    }

    #endregion
}
