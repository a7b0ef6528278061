using System;
using System.Collections.Generic;

using DS;
using DS.Events;
using Dravodor.JalmeZo.ExternalModules.History.Interfaces;


namespace Dravodor.JalmeZo.ExternalModules.History
{
    public class EventInformation : IEventInformation
    {
        public List<ObjectProperty> EntryProperties { get; set; }

        /// <summary>
        /// Event string
        /// </summary>
        public string EventString { get; set; }

        /// <summary>
        /// Author of the event.
        /// </summary>
        public OID AuthorOID { get; set; }

        /// <summary>
        /// Acting author of the event.
        /// </summary>
        public OID ActingAuthorOID { get; set; }

        /// <summary>
        /// True if this entry reports an object creation.
        /// </summary>
        public bool Created { get; set; }

        /// <summary>
        /// Timestamp of the event.
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// Name of the field where a modification was reported, or null if Created or Deleted is true.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Value of the field where a modification was reported, or null if Created or Deleted is true.
        /// </summary>
        public string FieldValue { get; set; }

        /// <summary>
        /// A modification type of the field.
        /// </summary>
        public EventTypeEnum FieldModificationType { get; set; }

        /// <summary>
        /// Additional messages needed to concatenate to EventString when written.
        /// </summary>
        public List<string> AdditionalMessages { get; set; }

        /// <summary>
        /// Determines the attribute format from HistoryResource enum, allowing strings to be written as indexed resource strings.
        /// </summary>
        public int AttributeFormat { get; set; }

        public EventInformation()
        {
            FieldModificationType = EventTypeEnum.eObjectModified;
            AdditionalMessages = new List<string>();
        }
    }

    public class EventInformationHolder
    {
        public EventInformation EventInformation;
        public OID ObjectOID;

        #region Comparer

        ///<summary>Comparer for reducing modifications of a single object in a small group time period.</summary>
        public class EventInformationHolderEQ : IEqualityComparer<EventInformationHolder>
        {
            /// <summary>
            /// Lazily created without locking; two threads may each build an instance, which is
            /// harmless because the comparer holds no state.
            /// </summary>
            static EventInformationHolderEQ _Instance;

            static public EventInformationHolderEQ Instance { get { if (_Instance == null) _Instance = new EventInformationHolderEQ(); return _Instance; } }

            public bool Equals(EventInformationHolder x, EventInformationHolder y)
            {
                if (Object.ReferenceEquals(x, y))
                    return true;

                // Entries match only when object, author and acting author are the same; differing
                // authors are never merged.
                if (!x.ObjectOID.IsEquals(y.ObjectOID))
                    return false;

                if (!x.EventInformation.ActingAuthorOID.IsEquals(y.EventInformation.ActingAuthorOID))
                    return false;
                if (!x.EventInformation.AuthorOID.IsEquals(y.EventInformation.AuthorOID))
                    return false;

                // Timestamps within 500 units of each other count as one group; in file time units
                // that is 50 microseconds. This is not transitive: 0, 400 and 800 chain as
                // neighbours, but 0 and 800 differ.
                if (Math.Abs(x.EventInformation.Timestamp - y.EventInformation.Timestamp) <= 500)
                    return true;

                return false;
            }

            public int GetHashCode(EventInformationHolder obj)
            {
                // The timestamp is left out of the hash because equality tolerates a difference in
                // it; equal entries therefore always hash alike.
                return obj.ObjectOID.GetHashCode()
                    ^ obj.EventInformation.ActingAuthorOID.GetHashCode()
                    ^ obj.EventInformation.AuthorOID.GetHashCode();
            }
        }

        #endregion Comparer
    }
}
