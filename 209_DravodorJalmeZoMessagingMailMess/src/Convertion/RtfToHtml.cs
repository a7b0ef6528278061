using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// A message's compressed RTF body (PR_RTF_COMPRESSED) to an HTML document of its text:
	/// paragraphs (\par) and line breaks (\line) become &lt;br&gt;, \'hh bytes and 8-bit characters
	/// are read in the document's code page (\ansicpg, else 1252) and each \uN character drops the
	/// \ucN fallback characters after it. Font, colour and style tables, document information,
	/// pictures, objects and ignorable destinations (\*) are left out.
	/// </summary>
	public class RtfToHtml : TextConverter
	{
		private static readonly HashSet<string> _SkippedDestinations = new HashSet<string>
		{
			"*", "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer", "listtable", "listoverridetable"
		};

		private static readonly Dictionary<string, string> _Symbols = new Dictionary<string, string>
		{
			{ "par", "\n" }, { "\r", "\n" }, { "\n", "\n" }, { "line", "\n" }, { "tab", "\t" }, { "~", "\u00A0" }, { "\\", "\\" }, { "{", "{" }, { "}", "}" },
			{ "emdash", "\u2014" }, { "endash", "\u2013" }, { "bullet", "\u2022" }, { "lquote", "\u2018" }, { "rquote", "\u2019" }, { "ldblquote", "\u201C" }, { "rdblquote", "\u201D" }
		};

		/// <summary>
		/// Unset, it is the document's code page once the conversion has run.
		/// </summary>
		public Encoding OutputEncoding { get; set; }

		public override void Convert(Stream input, Stream output)
		{
			var rtfStream = new MemoryStream();
			new RtfCompressedToRtf().Convert(input, rtfStream);
			byte[] rtf = rtfStream.ToArray();

			Encoding codePage = Encoding.GetEncoding(1252);
			var text = new StringBuilder();
			var bytes = new List<byte>();
			// The left-out state and \uc count of each enclosing group.
			var groups = new Stack<KeyValuePair<bool, int>>();
			bool skip = false;
			int unicodeSkip = 1;
			// Fallback characters still to drop after a \u character; a group's end drops none more.
			int pendingSkip = 0;
			int i = 0;
			while (i < rtf.Length)
			{
				char c = (char)rtf[i++];
				if (c == '{')
				{
					groups.Push(new KeyValuePair<bool, int>(skip, unicodeSkip));
					pendingSkip = 0;
					continue;
				}
				if (c == '}')
				{
					if (groups.Count > 0)
					{
						skip = groups.Peek().Key;
						unicodeSkip = groups.Pop().Value;
					}
					pendingSkip = 0;
					continue;
				}
				if (c == '\r' || c == '\n')
				{
					continue;
				}
				string word = null;
				int parameter = 0;
				if (c == '\\' && i < rtf.Length)
				{
					c = (char)rtf[i++];
					word = c.ToString();
					if (_IsLetter(rtf[i - 1]))
					{
						int start = i - 1;
						while (i < rtf.Length && _IsLetter(rtf[i]))
						{
							i++;
						}
						word = Encoding.ASCII.GetString(rtf, start, i - start);
						int parameterStart = i;
						while (i < rtf.Length && (char.IsDigit((char)rtf[i]) || (i == parameterStart && rtf[i] == '-')))
						{
							i++;
						}
						int.TryParse(Encoding.ASCII.GetString(rtf, parameterStart, i - parameterStart), out parameter);
						if (i < rtf.Length && rtf[i] == ' ')
						{
							i++;
						}
					}
				}
				if (word == "'")
				{
					c = (char)System.Convert.ToByte(Encoding.ASCII.GetString(rtf, i, 2), 16);
					i += 2;
					word = null;
				}
				if (pendingSkip > 0)
				{
					pendingSkip--;
					continue;
				}
				if (word == null)
				{
					if (!skip && c > 127)
					{
						bytes.Add((byte)c);
					}
					else if (!skip)
					{
						_Append(text, bytes, codePage, c.ToString());
					}
				}
				else if (_SkippedDestinations.Contains(word))
				{
					skip = true;
				}
				else if (word == "ansicpg")
				{
					codePage = Encoding.GetEncoding(parameter);
				}
				else if (word == "uc")
				{
					unicodeSkip = parameter;
				}
				else if (word == "u")
				{
					if (!skip)
					{
						_Append(text, bytes, codePage, ((char)(parameter < 0 ? parameter + 65536 : parameter)).ToString());
					}
					pendingSkip = unicodeSkip;
				}
				else if (_Symbols.ContainsKey(word) && !skip)
				{
					_Append(text, bytes, codePage, _Symbols[word]);
				}
			}
			_Append(text, bytes, codePage, string.Empty);

			if (OutputEncoding == null)
			{
				OutputEncoding = codePage;
			}
			var html = new StringBuilder("<html><body>");
			foreach (char character in text.ToString())
			{
				if (character == '\n')
				{
					html.Append("<br>\r\n");
				}
				else if (character == '\t')
				{
					html.Append("&nbsp;&nbsp;&nbsp;&nbsp;");
				}
				else if (character < 128)
				{
					html.Append(WebUtility.HtmlEncode(character.ToString()));
				}
				else
				{
					// A character that the output encoding lacks is written as a character reference.
					bool encodable = OutputEncoding.GetString(OutputEncoding.GetBytes(new[] { character })) == character.ToString();
					html.Append(encodable ? character.ToString() : "&#" + (int)character + ";");
				}
			}
			html.Append("</body></html>");
			byte[] result = OutputEncoding.GetBytes(html.ToString());
			output.Write(result, 0, result.Length);
		}

		/// <summary>
		/// Control words are made of ASCII letters only.
		/// </summary>
		private static bool _IsLetter(byte value)
		{
			return (value >= 'a' && value <= 'z') || (value >= 'A' && value <= 'Z');
		}

		/// <summary>
		/// Adds the bytes read so far, decoded in the document's code page, and then the text.
		/// </summary>
		private static void _Append(StringBuilder text, List<byte> bytes, Encoding codePage, string value)
		{
			if (bytes.Count > 0)
			{
				text.Append(codePage.GetString(bytes.ToArray()));
				bytes.Clear();
			}
			text.Append(value);
		}
	}
}
