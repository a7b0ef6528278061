/*
 * Registers three supported locales ("en", "ru", "uk") once, in the static constructor, and
 * applies the localization settings to the calling thread on request.
 */
using FUIS = Dravodor.FUIS;

using Dravodor.JalmeZo.ApplicationServer;


namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>
	/// !!!!!!!!!!!!!!!
	/// ПОДДЕРЖКА КУЛЬТУР
	/// !!!!!!!!!!!!!!!
	/// </summary>
	internal class Localization
	{
		/// <summary>
		/// Runs once, before the first use of the class, so the locales are set before any thread
		/// applies settings.
		/// </summary>
		static Localization()
		{
			FUIS.Localization.LocalizationManager.SetSupportedApplicationLocales(new string[] { "en", "ru", "uk" });
		}

		public static void ApplyLocalizationSettingsToCurrentThread()
		{
			FUIS.Localization.LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
		}
	}
}
