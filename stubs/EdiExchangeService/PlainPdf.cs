// Replacement for the EDI provider's exchange service: the plainest PDF (one or more A4 pages of Helvetica text lines)
// that stands for the document's printed form (the provider's renderer is not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EdiExchangeService
{
	static class PlainPdf
	{
		const int LinesPerPage = 60;

		public static byte[] Make(IList<string> lines)
		{
			var pages = new List<List<string>>();
			for (int i = 0; i < lines.Count || pages.Count == 0; i += LinesPerPage)
			{
				var page = new List<string>();
				for (int j = i; j < lines.Count && j < i + LinesPerPage; j++)
					page.Add(lines[j]);
				pages.Add(page);
			}

			// objects: 1 catalog, 2 pages, 3 font, then a page and its content per page
			var objects = new List<string>();
			objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
			var kids = new StringBuilder();
			for (int p = 0; p < pages.Count; p++)
				kids.Append(4 + 2 * p).Append(" 0 R ");
			objects.Add("<< /Type /Pages /Kids [" + kids.ToString().TrimEnd() + "] /Count " + pages.Count + " >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			for (int p = 0; p < pages.Count; p++)
			{
				var text = new StringBuilder("BT /F1 10 Tf 14 TL 50 800 Td\n");
				foreach (string line in pages[p])
					text.Append('(').Append(_Escape(line)).Append(") Tj T*\n");
				text.Append("ET");
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
				objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
			}

			var output = new MemoryStream();
			var offsets = new List<long>();
			_Write(output, "%PDF-1.4\n");
			for (int i = 0; i < objects.Count; i++)
			{
				offsets.Add(output.Length);
				_Write(output, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			long xref = output.Length;
			var table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long offset in offsets)
				table.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
			table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			_Write(output, table.ToString());
			return output.ToArray();
		}

		/// <summary>The text as a PDF string literal of the standard font: characters outside it become '?'.</summary>
		static string _Escape(string line)
		{
			var sb = new StringBuilder();
			foreach (char c in line ?? string.Empty)
			{
				if (c == '(' || c == ')' || c == '\\')
					sb.Append('\\').Append(c);
				else if (c >= ' ' && c < 127)
					sb.Append(c);
				else
					sb.Append('?');
			}
			return sb.ToString();
		}

		static void _Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
