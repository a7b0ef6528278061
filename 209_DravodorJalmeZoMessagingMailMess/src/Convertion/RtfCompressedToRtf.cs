using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// Turns the content of PR_RTF_COMPRESSED (MS-OXRTFCP) into plain RTF. After a 16-byte header
	/// (compressed size, raw size, type, CRC) comes either the raw RTF ("MELA") or LZ-compressed
	/// data ("LZFu"): runs of a control byte, whose bits (lowest first) mark a literal byte (0) or
	/// a two-byte big-endian reference (1) of a 12-bit offset into a 4096-byte circular
	/// dictionary and a length less 2. A reference to the current write position ends the data.
	/// </summary>
	public class RtfCompressedToRtf
	{
		private const int _Compressed = 0x75465A4C;
		private const int _Uncompressed = 0x414C454D;
		private const int _DictionarySize = 4096;

		/// <summary>
		/// The dictionary is preset with these 207 bytes.
		/// </summary>
		private static readonly byte[] _InitialDictionary = Encoding.ASCII.GetBytes(
			"{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx");

		public void Convert(Stream source, Stream destination)
		{
			var reader = new BinaryReader(source);
			int compressedSize = reader.ReadInt32();
			int rawSize = reader.ReadInt32();
			int compressionType = reader.ReadInt32();
			reader.ReadInt32(); // CRC
			if (compressionType == _Uncompressed)
			{
				byte[] raw = reader.ReadBytes(rawSize);
				destination.Write(raw, 0, raw.Length);
				return;
			}
			if (compressionType != _Compressed)
			{
				throw new InvalidDataException("The compressed RTF has neither the LZFu nor the MELA signature.");
			}

			byte[] input = reader.ReadBytes(compressedSize - 12);
			var output = new MemoryStream(Math.Max(rawSize, 0));
			var dictionary = new byte[_DictionarySize];
			Array.Copy(_InitialDictionary, dictionary, _InitialDictionary.Length);
			int writePosition = _InitialDictionary.Length;
			int inputPosition = 0;
			while (inputPosition < input.Length)
			{
				int control = input[inputPosition++];
				for (int bit = 0; bit < 8 && inputPosition < input.Length; bit++)
				{
					if ((control & (1 << bit)) == 0)
					{
						byte literal = input[inputPosition++];
						output.WriteByte(literal);
						dictionary[writePosition] = literal;
						writePosition = (writePosition + 1) % _DictionarySize;
						continue;
					}
					if (inputPosition + 1 >= input.Length)
					{
						throw new InvalidDataException("The compressed RTF ends inside a reference.");
					}
					int reference = (input[inputPosition] << 8) | input[inputPosition + 1];
					inputPosition += 2;
					int offset = reference >> 4;
					int length = (reference & 0x0F) + 2;
					if (offset == writePosition)
					{
						output.WriteTo(destination);
						return;
					}
					for (int i = 0; i < length; i++)
					{
						byte value = dictionary[(offset + i) % _DictionarySize];
						output.WriteByte(value);
						dictionary[writePosition] = value;
						writePosition = (writePosition + 1) % _DictionarySize;
					}
				}
			}
			output.WriteTo(destination);
		}
	}
}
