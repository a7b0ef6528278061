/*
 * Provider exception that carries an integer ErrorCode next to the message. It writes and reads
 * that code during serialization, so the code survives a serialization round trip.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.GalviNor.Provider.Messaging
{
    [Serializable()]
    public class FPKException : Exception
    {
        public FPKException()
            : base()
        {
        }

        public FPKException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Only this constructor sets ErrorCode; the others leave it at 0.
        /// </summary>
        public FPKException(string message, int errorCode)
            : this(message)
        {
            ErrorCode = errorCode;
        }

        public FPKException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// ErrorCode is read back from the serialization info written by GetObjectData.
        /// </summary>
        protected FPKException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // GetInt32 throws if the entry is absent, so the data must come from GetObjectData
            // below.
            ErrorCode = info.GetInt32("ErrorCode");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The base call keeps the message and inner exception. The key must match the one read
            // in the serialization constructor.
            info.AddValue("ErrorCode", ErrorCode);
        }

        public int ErrorCode { get; protected set; }
    }
}
