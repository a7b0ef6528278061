/*
 * Abstract Stream that also declares the stream-iterator, reference-counting, lifetime and ping
 * members of the interfaces it lists; StreamExWrapper implements them by delegating to a wrapped
 * stream.
 */
using DS;
using FD;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.IO
{
	public abstract class StreamEx : Stream, IStreamIterator, XInterface, IPingable, Ch.Elca.Iiop.Idl.IIdlEntity
	{

        public abstract float Progress { get; }

        public abstract byte[] ReadData(int Size);

        public abstract long Size { get; set; }

		public abstract void WriteData(byte[] Bulk);

		public abstract void WriteDataComplete();

		public abstract void AddRef();
		
        public abstract void Destroy();

        public abstract int LifeTime { get; set; }

		public abstract void RemoveRef();

        public abstract void OnewayPing();

        public abstract void Ping();

	}
}
