/*
 * Defines two serializable exceptions for lock state: one raised when an object is already locked,
 * carrying the object's OID and a user's OID, and one raised when an object is not locked,
 * carrying only the object's OID. Each lists ISerializable again and implements GetObjectData
 * explicitly. That method writes the OIDs under fixed keys and then calls the base, and the
 * protected constructor reads the same keys back.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock
{
    /// <summary>
    /// Объект уже заблокирован
    /// </summary>
    [Serializable]
    public class JalmeZoObjectLockedException : JalmeZoException, ISerializable
    {
        /// <summary>
        /// Stays at its default unless set by the OID constructor or by deserialization; the
        /// message-only constructors leave both OIDs at default.
        /// </summary>
        DS.OID _ObjectOID;
        DS.OID _UserOID;

        public JalmeZoObjectLockedException() { }
        public JalmeZoObjectLockedException(string message) : base(message) { }
        public JalmeZoObjectLockedException(string message, Exception inner) : base(message, inner) { }
        protected JalmeZoObjectLockedException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) 
            : base(info, context) 
        {

            // GetValue throws SerializationException if a key is missing, so these names must
            // match the ones written in GetObjectData.
            _ObjectOID = (DS.OID)info.GetValue("ObjectOID", typeof(DS.OID));
            _UserOID = (DS.OID)info.GetValue("UserOID", typeof(DS.OID));
        }


        public JalmeZoObjectLockedException(DS.OID objectOID,DS.OID userOID,string message)
            : base(message)
        {
            _ObjectOID = objectOID;
            _UserOID = userOID;
        }

        /// <summary>
        /// Because the class lists ISerializable again, calls made through the interface come here;
        /// the OIDs are added first, then the base writes the exception's own data.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectOID",ObjectOID);
            info.AddValue("UserOID", UserOID);

            base.GetObjectData(info, context);
        }


        public DS.OID ObjectOID
        {
            get
            {
                return _ObjectOID;
            }
        }

        public DS.OID UserOID
        {
            get
            {
                return _UserOID;
            }
        }
    }


    /// <summary>
    /// Объект не заблокирован
    /// </summary>
    [global::System.Serializable]
    public class JalmeZoObjectNotLockedException : JalmeZoException, ISerializable
    {
        /// <summary>
        /// ObjectOID is set by this constructor and restored by the serialization constructor.
        /// </summary>
        public JalmeZoObjectNotLockedException(DS.OID objectOID, string message) : base(message) { ObjectOID = objectOID; }
        public JalmeZoObjectNotLockedException() { }
        public JalmeZoObjectNotLockedException(string message) : base(message) { }
        /// <summary>
        /// The message is used as is, so braces in the message are not interpreted.
        /// </summary>
        public JalmeZoObjectNotLockedException(string message,Exception innerException) : base(message, innerException)  { }
        /// <summary>
        /// The message is a composite format string, so literal braces must be doubled or
        /// string.Format throws FormatException.
        /// </summary>
        public JalmeZoObjectNotLockedException(string message, params object[] args) : base(string.Format(message, args)) { }
        public JalmeZoObjectNotLockedException(Exception innerException, string message, params object[] args) : base(string.Format(message, args), innerException){ }

        protected JalmeZoObjectNotLockedException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            ObjectOID = (DS.OID)info.GetValue("ObjectOID", typeof(DS.OID));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectOID", ObjectOID);

            base.GetObjectData(info, context);
        }

        /// <summary>
        /// The setter is private, so only the constructors here assign it.
        /// </summary>
        public DS.OID ObjectOID { get; private set; }


    }


}
