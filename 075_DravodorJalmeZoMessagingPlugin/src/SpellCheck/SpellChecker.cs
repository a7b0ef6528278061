using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck
{
	/// <summary>
	/// Checks the words of a text against a Hunspell dictionary. Each unknown word is reported once, at most
	/// maxWords of them.
	/// </summary>
	internal class SpellChecker
	{
		private static readonly Regex _Word = new Regex(@"[\p{L}][\p{L}'\-]*", RegexOptions.Compiled);
		private readonly int _MaxWords;

		public SpellChecker(int maxWords)
		{
			_MaxWords = maxWords;
		}

		public IncorrectWord[] Check(string text, NHunspell.Hunspell checker)
		{
			List<IncorrectWord> result = new List<IncorrectWord>();
			HashSet<string> seen = new HashSet<string>();
			foreach (Match match in _Word.Matches(text ?? string.Empty))
			{
				string word = match.Value.Trim('\'', '-');
				if (word.Length == 0 || !seen.Add(word) || checker.Spell(word))
					continue;
				result.Add(new IncorrectWord(word, checker.Suggest(word).ToArray()));
				if (result.Count >= _MaxWords)
					break;
			}
			return result.ToArray();
		}
	}
}
