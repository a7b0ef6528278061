namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck
{
	/// <summary>
	/// A Hunspell dictionary: its affix file and its word list.
	/// </summary>
	internal class SpellDictionary
	{
		public SpellDictionary(string affFile, string dicFile)
		{
			AffFile = affFile;
			DicFile = dicFile;
		}

		public string AffFile { get; private set; }
		public string DicFile { get; private set; }
	}
}
