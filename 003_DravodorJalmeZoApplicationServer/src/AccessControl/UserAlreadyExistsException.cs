/*
 * Specialises ObjectAlreadyExists, so handlers that catch that type also catch this one. It adds
 * no data and only passes the message or serialization data to the base.
 */
using System;
using System.Runtime.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class UserAlreadyExistsException: ObjectAlreadyExists
    {
        public UserAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public UserAlreadyExistsException() { }
        public UserAlreadyExistsException(string message) : base(message) { }
    }
}
