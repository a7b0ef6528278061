/*
 * Wraps a stream as a StreamExWrapper; the Read override hands every call unchanged to the base
 * implementation.
 */
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.IO
{
    internal class ServerSideStreamExWrapper : StreamExWrapper
    {
        public ServerSideStreamExWrapper(Stream stream) : base(stream) { }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return base.Read(buffer, offset, count);
        }
    }
}
