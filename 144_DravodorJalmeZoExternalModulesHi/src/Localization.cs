/*
 * The static constructor registers the en, ru and uk locales before the first call applies
 * localization settings to the current thread.
 */
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	internal class Localization
	{
		static Localization()
		{
			LocalizationManager.SetSupportedApplicationLocales( new string[] { "en", "ru", "uk" } );
		}

		public static void ApplyLocalizationSettingsToCurrentThread()
		{
			LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
		}
	}
}
