/*
 * Access-denied exception for a refused creation that carries an object OID and a container
 * property tag. GetObjectData stores both as strings under fixed keys before adding the base data,
 * and the serialization constructor parses them back with the Converters helpers. The key
 * constants and the string forms on both sides must therefore stay in step, or deserialization
 * fails.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class AccessDeniedCreation : AccessDenied
    {
        private const string OBJECTID = "ObjectID";
        private const string CONTAINER = "ContainerTag";

        public AccessDeniedCreation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(info.GetString(OBJECTID));
            this.ContainerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(info.GetString(CONTAINER));
        }

        /// <summary>
        /// ObjectID and ContainerTag stay unset here, yet GetObjectData still converts whatever
        /// values they hold.
        /// </summary>
        public AccessDeniedCreation(string message) : base(message) { }

        public AccessDeniedCreation(DS.OID objectID, DS.TPropertyTag containerTag, string message)
            : base(message)
        {
            this.ObjectID = objectID;
            this.ContainerTag = containerTag;
        }

        public AccessDeniedCreation(string format, params object[] values) : base(string.Format(format, values)) { }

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
