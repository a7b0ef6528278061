namespace Dravodor.JalmeZo.ApplicationServer.IO
{
	using System.IO;
	using DS;

	/// <summary>
	/// Server streams are read and written through remoting, one call per Read or Write: the
	/// wrapper buffers them so that small reads and writes become few large calls. Disposing the
	/// wrapper flushes it and closes the stream.
	/// </summary>
	public static class StreamAccessOptimizer
	{
		public const int BufferSize = 64 * 1024;

		public static Stream WrapStream(this Stream stream)
		{
			// A StreamEx handed over as a Stream takes its own path: a remoting proxy's Read fills no buffer of the caller's.
			var streamEx = stream as StreamEx;
			if (streamEx != null)
				return WrapStream(streamEx);
			return new BufferedStream(stream, BufferSize);
		}

		/// <summary>
		/// A StreamEx stays one, so that it can still be handed on as an IStreamIterator; when it is
		/// a remoting proxy, StreamExWrapper moves the data with one ReadData or WriteData call per
		/// Read or Write.
		/// </summary>
		public static StreamEx WrapStream(this StreamEx stream)
		{
			return new StreamExWrapper(stream);
		}

		/// <summary>
		/// The stream iterators that the server hands out (OpenProperty, ExportToEML) are StreamEx.
		/// </summary>
		public static Stream WrapStream(this IStreamIterator stream)
		{
			return WrapStream((StreamEx)stream);
		}
	}
}
