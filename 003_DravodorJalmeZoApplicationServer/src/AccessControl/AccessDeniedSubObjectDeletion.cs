/*
 * Access-denied exception for a refused sub-object deletion that holds an object OID and the tag
 * of the container property. Both values travel through serialization as strings under the
 * ObjectID and ContainerTag keys. GetObjectData writes them before the base data, and the
 * serialization constructor parses each one back with the matching Converters helper.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class AccessDeniedSubObjectDeletion : AccessDenied
    {
        private const string OBJECTID = "ObjectID";
        private const string CONTAINER = "ContainerTag";

        /// <summary>
        /// Both keys must be present; info.GetString throws SerializationException for a missing
        /// one, and a string that the converters cannot parse fails here as well.
        /// </summary>
        public AccessDeniedSubObjectDeletion(SerializationInfo info, StreamingContext context) : base(info, context) 
        {
            this.ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(info.GetString(OBJECTID));
            this.ContainerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.GetString(CONTAINER));
        }

        /// <summary>
        /// ObjectID and ContainerTag keep their default values with this overload.
        /// </summary>
        public AccessDeniedSubObjectDeletion(string message) : base(message) { }

        public AccessDeniedSubObjectDeletion(DS.OID objectID, DS.TPropertyTag containerTag, string message)
            : base(message)
        {
            this.ObjectID = objectID;
            this.ContainerTag = containerTag;
        }

        public AccessDeniedSubObjectDeletion(string format, params object[] values) : base(string.Format(format, values)) { }

        public DS.OID ObjectID { get; set; }
        public DS.TPropertyTag ContainerTag { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(OBJECTID, DS.OIDExtensions.ToStringRepresentation(this.ObjectID));
            info.AddValue(CONTAINER, DS.TPropertyTagExtensions.ToStringRepresentation(this.ContainerTag));
            base.GetObjectData(info, context);
        }
    }
}
