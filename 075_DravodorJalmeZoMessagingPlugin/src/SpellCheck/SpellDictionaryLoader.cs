using System.Globalization;
using System.IO;

namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck
{
	/// <summary>
	/// Finds the Hunspell dictionary (name.aff and name.dic) beside the plug-in or in its Dictionaries folder: the one
	/// of the UI culture (ru_RU), else of its language (ru), else the first pair found.
	/// </summary>
	internal class SpellDictionaryLoader
	{
		public SpellDictionary Load()
		{
			string pluginFolder = Path.GetDirectoryName(typeof(SpellDictionaryLoader).Assembly.Location);
			string[] folders = { Path.Combine(pluginFolder, "Dictionaries"), pluginFolder };
			CultureInfo culture = CultureInfo.CurrentUICulture;
			string[] names = { culture.Name.Replace('-', '_'), culture.TwoLetterISOLanguageName };

			foreach (string folder in folders)
				foreach (string name in names)
				{
					SpellDictionary dictionary = _Find(folder, name);
					if (dictionary != null)
						return dictionary;
				}
			foreach (string folder in folders)
			{
				if (!Directory.Exists(folder))
					continue;
				foreach (string affFile in Directory.GetFiles(folder, "*.aff"))
				{
					SpellDictionary dictionary = _Find(folder, Path.GetFileNameWithoutExtension(affFile));
					if (dictionary != null)
						return dictionary;
				}
			}
			throw new FileNotFoundException("No spelling dictionary (*.aff and *.dic) was found in " + folders[0]);
		}

		private static SpellDictionary _Find(string folder, string name)
		{
			string affFile = Path.Combine(folder, name + ".aff");
			string dicFile = Path.Combine(folder, name + ".dic");
			return File.Exists(affFile) && File.Exists(dicFile) ? new SpellDictionary(affFile, dicFile) : null;
		}
	}
}
