using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
    /// <summary>
    /// An error in working with a virtual container; the clients show its message as it is.
    /// </summary>
    [Serializable]
    public class VirtualContainerExeption : Exception
    {
        public VirtualContainerExeption(string message) : base(message) { }

        protected VirtualContainerExeption(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
