namespace Dravodor.JalmeZo.ApplicationServer.IO
{
	using System.IO;

	/// <summary>
	/// Server streams are read and written through remoting, one call per Read or Write: the
	/// wrapper buffers them so that small reads and writes become few large calls. Disposing the
	/// wrapper flushes it and closes the stream.
	/// </summary>
	public static class StreamAccessOptimizer
	{
		public const int BufferSize = 64 * 1024;

		public static Stream WrapStream(Stream stream)
		{
			return new BufferedStream(stream, BufferSize);
		}
	}
}
