// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the CORBA system exceptions the callers raise and catch.
using System;
using System.Runtime.Serialization;

namespace omg.org.CORBA {

    public enum CompletionStatus {
        Completed_No = 1,
        Completed_MayBe = 2
    }

    [Serializable]
    public abstract class AbstractCORBASystemException : Exception {
        protected AbstractCORBASystemException(string reason, int minor, CompletionStatus status, Exception inner = null)
            : base(string.Format("CORBA system exception : {0}, completed: {1} minor: {2}", reason, status, minor), inner) { }

        protected AbstractCORBASystemException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class BAD_OPERATION : AbstractCORBASystemException {
        public BAD_OPERATION(int minor, CompletionStatus status) : base("BAD_OPERATION", minor, status) { }
        protected BAD_OPERATION(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class BAD_PARAM : AbstractCORBASystemException {
        public BAD_PARAM(int minor, CompletionStatus status) : base("BAD_PARAM", minor, status) { }
        protected BAD_PARAM(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class BAD_INV_ORDER : AbstractCORBASystemException {
        public BAD_INV_ORDER(int minor, CompletionStatus status) : base("BAD_INV_ORDER", minor, status) { }
        protected BAD_INV_ORDER(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>Raised on the client when the server cannot be reached or the connection breaks.</summary>
    [Serializable]
    public class COMM_FAILURE : AbstractCORBASystemException {
        public COMM_FAILURE(int minor, CompletionStatus status, Exception inner) : base("COMM_FAILURE", minor, status, inner) { }
        protected COMM_FAILURE(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>Raised when the target object is no longer published by the server.</summary>
    [Serializable]
    public class OBJECT_NOT_EXIST : AbstractCORBASystemException {
        public OBJECT_NOT_EXIST(int minor, CompletionStatus status) : base("OBJECT_NOT_EXIST", minor, status) { }
        protected OBJECT_NOT_EXIST(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
