/*
 * Wraps a stream so Close and Dispose only set Position to zero and never reach the base class
 * close or dispose.
 */
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.IO
{
    internal class NonClosableStreamWrapper : ServerSideStreamExWrapper
    {
        public NonClosableStreamWrapper(Stream stream) : base(stream) { }

        public override void Close()
        {
            Position = 0;
        }

        protected override void Dispose(bool disposing)
        {
            Close();
        }
    }
}
