namespace Dravodor.JalmeZo.ApplicationServer
{
	using System.Text;

	public static class EncodingExtensions
	{
		/// <summary>
		/// Decodes the bytes; a leading preamble (BOM) of the encoding is skipped, so the text does
		/// not start with U+FEFF.
		/// </summary>
		public static string GetStringWithoutPreamble(this Encoding encoding, byte[] bytes)
		{
			byte[] preamble = encoding.GetPreamble();
			int start = preamble.Length;
			if (bytes.Length < start)
				start = 0;
			for (int i = 0; i < start; i++)
			{
				if (bytes[i] != preamble[i])
					start = 0;
			}
			return encoding.GetString(bytes, start, bytes.Length - start);
		}
	}
}
