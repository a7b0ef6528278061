using System;
using System.IO;
using System.Text;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion
{
	/// <summary>
	/// Static class to convert plain text stream to RTF stream
	/// </summary>
	public class WrapTextToRtf
	{
		/// <summary>
		/// Convert source text to RTF text
		/// </summary>
		/// <param name="sourceTextReader">Textual stream to convert. Reading position on that stream has to be
		/// set to position of data that should be converted (usually start of the stream = position 0)</param>
		/// <param name="output">Stream to write RTF data to. Reading position has to be set to the position in
		/// which conversion result should start (usually start of the stream = position 0)</param>
		public static void Convert(TextReader sourceTextReader, Stream output)
		{
			// Disposing the writer also closes the output stream.
			using (TextWriter sink = new StreamWriter(output, Encoding.Default))
			{
				// The header is written before any text, so even empty input gives a valid "{\rtf1
				// ... }" document.
				sink.WriteLine(@"{\rtf1\fromtext\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\uc0");

				bool first = true;
				while (true)
				{
					string line = sourceTextReader.ReadLine();
					if (line == null)
						break;

					// "\par" goes between lines, not after each, so three lines yield two
					// paragraph breaks and a trailing newline adds none.
					if (first)
						first = false;
					else
						sink.WriteLine(@"\par");

					if (!string.IsNullOrEmpty(line))
					{
						foreach (char c in line)
							if (c >= 1 && c <= 127 && c != '\\' && c != '{' && c != '}')
								sink.Write(c);
							else
							{
								// The space ends the control word so a following digit or letter
								// is not read as part of it.
								sink.Write(@"\u" + ((int)unchecked((short)c)).ToString());
								sink.Write(" ");
							}
					}
				}

				sink.WriteLine(@"}");
				sink.Flush();
			}
		}
	}
}
