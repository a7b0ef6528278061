/*
 * The static constructor registers the supported UI locales (en, ru, uk), so any call to
 * ПрименитьКТекущемуПотоку applies localization only after they are registered.
 */
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
    internal static class Локализация
    {
        static Локализация()
        {
            LocalizationManager.SetSupportedApplicationLocales(new string[] { "en", "ru", "uk" });
        }

        public static void ПрименитьКТекущемуПотоку()
        {
            LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
        }
    }
}
