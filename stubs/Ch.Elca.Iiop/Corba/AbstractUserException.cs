// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the base of the IDL user exceptions; they travel to the client through .NET serialization.
using System;
using System.Runtime.Serialization;

namespace Ch.Elca.Iiop {

    [Serializable]
    public abstract class AbstractUserException : Exception {
        protected AbstractUserException() { }
        protected AbstractUserException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
