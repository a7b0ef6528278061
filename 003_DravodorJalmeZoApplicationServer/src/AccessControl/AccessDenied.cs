/*
 * Base exception for refused access, built on JalmeZoException; the format overload runs
 * string.Format, which throws FormatException when the braces in the format do not match the
 * values given.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class AccessDenied : JalmeZoException
    {
        public AccessDenied(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public AccessDenied(string message)
            : base(message)
        {
        }

        public AccessDenied(string format, params object[] values) : base(string.Format(format, values)) { }


    }
}
