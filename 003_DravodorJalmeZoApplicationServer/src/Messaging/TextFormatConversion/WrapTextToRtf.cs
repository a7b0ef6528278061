/*
 * Wraps plain text in an RTF document, writing source lines as paragraphs and escaping characters
 * outside plain ASCII.
 */
using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion
{
	public class WrapTextToRtf
	{
		public static void Convert(TextReader sourceTextReader, Stream output)
		{
			// Disposing the writer also closes the output stream.
			using(TextWriter textWriter = new StreamWriter(output, Encoding.Default))
			{
				textWriter.WriteLine(@"{\rtf1\fromtext\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\uc0");

				bool firstLine = true;
				while(true)
				{
					string sourceTextLine = sourceTextReader.ReadLine();
					if(sourceTextLine == null)
						break;
					// \par is written between lines, so empty lines still add a paragraph break.
					if(firstLine)
						firstLine = false;
					else
						textWriter.WriteLine(@"\par");

					if(string.IsNullOrEmpty(sourceTextLine))
						continue;

					foreach(char currentChar in sourceTextLine)
					{
						if(currentChar >= 1 && currentChar <= 0x7F && currentChar != '\\' && currentChar != '{' && currentChar != '}')
							textWriter.Write(currentChar);
						else
						{
							textWriter.Write(@"\u");
							textWriter.Write((int)unchecked((short)currentChar));
							textWriter.Write(" ");
						}
					}
				}

				textWriter.WriteLine(@"}");
				textWriter.Flush();
			}
		}
	}
}
