using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ExternalModules.Request
{
    /// <summary>
    /// The error the requests module reports through IRequestsManagement (StartRequest, PrepareRequestRoutes); the request
    /// form (213) shows its message. No part held the type: written from that caller.
    /// </summary>
    [Serializable]
    public class RequestException : Exception
    {
        public RequestException(string message)
            : base(message)
        {
        }

        public RequestException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected RequestException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
