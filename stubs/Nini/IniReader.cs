// Stand-in for Nini.Ini.IniReader of the Nini library, written from its callers (part 170): reads the lines of an
// INI text as sections, keys with values, and comments.
using System;
using System.IO;

namespace Nini.Ini
{
	public class IniReader
	{
		private readonly TextReader _Reader;
		private char[] _CommentDelimiters = { ';' };

		public IniReader(TextReader reader)
		{
			_Reader = reader;
		}

		/// <summary>
		/// When false, a key's value ends where a comment starts on its line.
		/// </summary>
		public bool ConsumeAllKeyText { get; set; }

		public void SetCommentDelimiters(char[] delimiters)
		{
			_CommentDelimiters = delimiters;
		}

		/// <summary>
		/// Reads the next line: "[name]" gives a section, "key = value" a key and its value; a comment keeps its
		/// delimiter. False at the end of the text.
		/// </summary>
		internal bool ReadLine(out string section, out string key, out string value, out string comment)
		{
			section = key = value = comment = null;
			string line = _Reader.ReadLine();
			if (line == null)
			{
				return false;
			}
			line = line.Trim();
			int commentStart = line.IndexOfAny(_CommentDelimiters);
			int equals = line.IndexOf('=');
			if (commentStart == 0 || (equals < 0 && !line.StartsWith("[")))
			{
				comment = line.Length > 0 ? line : null;
			}
			else if (line.StartsWith("["))
			{
				section = line.Substring(1, line.IndexOf(']') - 1).Trim();
			}
			else
			{
				key = line.Substring(0, equals).Trim();
				value = line.Substring(equals + 1);
				commentStart = ConsumeAllKeyText ? -1 : value.IndexOfAny(_CommentDelimiters);
				if (commentStart >= 0)
				{
					comment = value.Substring(commentStart);
					value = value.Substring(0, commentStart);
				}
				value = value.Trim();
			}
			return true;
		}
	}
}
