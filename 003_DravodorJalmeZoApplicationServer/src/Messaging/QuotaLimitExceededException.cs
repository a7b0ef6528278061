/*
 * Messaging exception type for exceeded quotas, so callers can catch it apart from other
 * JalmeZoMessagingException errors. Its constructors pass straight through without the formatting
 * overloads.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    [Serializable()]
    public class QuotaLimitExceededException : JalmeZoMessagingException
    {
        public QuotaLimitExceededException() :
            base()
        {
        }
        public QuotaLimitExceededException(string message) :
            base(message)
        {
        }
        public QuotaLimitExceededException(string message, Exception inner) :
            base(message, inner)
        {
        }
        /// <summary>
        /// Required for deserialization.
        /// </summary>
        protected QuotaLimitExceededException(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }
    }
}
