/*
 * Access-denied exception for a refused modification that carries one object OID. GetObjectData
 * stores it as a string under the ObjectID key, and the serialization constructor reads that key
 * back through OID.FromString.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class AccessDeniedModification : AccessDenied
    {
        private const string OBJECTID = "ObjectID";

        /// <summary>
        /// If the ObjectID entry is missing, info.GetString throws SerializationException and the
        /// exception cannot be rebuilt.
        /// </summary>
        public AccessDeniedModification(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(info.GetString(OBJECTID));
        }

        public AccessDeniedModification(string message) : base(message) { }

        public AccessDeniedModification(DS.OID objectID, string message) : base(message)
        {
            this.ObjectID = objectID;
        }

        public AccessDeniedModification(string format, params object[] values) : base(string.Format(format, values)) { }

        public DS.OID ObjectID { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(OBJECTID, DS.OIDExtensions.ToStringRepresentation(this.ObjectID));
            base.GetObjectData(info, context);
        }
    }
}
