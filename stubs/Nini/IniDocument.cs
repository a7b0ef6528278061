// Stand-in for Nini.Ini.IniDocument of the Nini library, written from its callers (part 170): holds the lines of an
// INI text in their order and writes them out again.
using System;
using System.Collections.Generic;
using System.IO;

namespace Nini.Ini
{
	public class IniDocument
	{
		// Per line: section name, key, value and comment, each null where the line has none.
		private readonly List<string[]> _Lines = new List<string[]>();

		public IniDocument(IniReader reader)
		{
			string section, key, value, comment;
			while (reader.ReadLine(out section, out key, out value, out comment))
			{
				_Lines.Add(new[] { section, key, value, comment });
			}
		}

		public void Save(TextWriter writer)
		{
			foreach (string[] line in _Lines)
			{
				string text = line[0] != null ? "[" + line[0] + "]" : line[1] != null ? line[1] + " = " + line[2] : string.Empty;
				if (line[3] != null)
				{
					text += (text.Length > 0 ? " " : string.Empty) + line[3];
				}
				writer.WriteLine(text);
			}
			writer.Flush();
		}
	}
}
