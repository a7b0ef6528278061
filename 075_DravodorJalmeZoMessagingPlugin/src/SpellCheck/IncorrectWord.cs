namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck
{
	/// <summary>
	/// A word the dictionary does not know, with its suggestions and what the user decided for it.
	/// </summary>
	internal class IncorrectWord
	{
		public IncorrectWord(string word, string[] suggestions)
		{
			Word = word;
			Suggestions = suggestions;
		}

		public string Word { get; private set; }
		public string[] Suggestions { get; private set; }
		public Decision CheckingDecision { get; set; }
		public string Replacement { get; set; }
	}
}
