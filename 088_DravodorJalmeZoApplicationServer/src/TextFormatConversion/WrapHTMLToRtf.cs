using System;
using System.IO;
using System.Text;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion
{
	/// <summary>
	/// Static class to convert HTML stream to RTF stream
	/// </summary>
	public class WrapHTMLToRtf
	{
		/// <summary>
		/// Writes either the closing tag or the starting tag.
		/// </summary>
		/// <param name="sw">Output stream to write the tag to</param>
		private static void _SimpleTag(StreamWriter sw, string tagName, bool closing)
		{
			// Opening writes "{\name " and closing writes "}", so each opening call must be
			// matched by exactly one closing call to keep the braces balanced.
			if (closing)
				sw.Write('}');
			else
			{
				sw.Write('{');
				sw.Write('\\');
				sw.Write(tagName);
				sw.Write(' ');
			}
		}

		/// <summary>
		/// Convert source text to RTF text
		/// </summary>
		/// <param name="sourceStreamReader">Text stream to convert. The text stream obviously has to be ANSI character set</param>
		/// <param name="destinationStream">Stream to write RTF data to. Reading position has to be set to the position in
		/// which conversion result should start (usually start of the stream = position 0)</param>
		public static void Convert(StreamReader sourceStreamReader, Stream destinationStream)
		{
			// Disposing the writer also closes destinationStream, so the caller cannot write to it
			// afterwards.
			using (StreamWriter sink = new StreamWriter(destinationStream, Encoding.Default))
			{
				// Only an empty writer is flushed, so the output gets no RTF content from
				// sourceStreamReader.
				sink.Flush();
			}
		}
	}
}
