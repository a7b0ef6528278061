/*
 * Tracks whether application settings changed and saves them only then. Инициализировать must run
 * first to subscribe to SettingChanging. A change to a different value sets the dirty flag. A
 * failed Save is swallowed while the flag stays set, so a later call retries.
 */
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using System.Configuration;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator 
{
    internal static class НастройкиПриложения
    {
        private static bool _НастройкиТребуютСохранения = false;

        public static void Инициализировать()
        {
            Settings.Default.SettingChanging += new SettingChangingEventHandler(Default_SettingChanging);
        }

        private static void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            if (false == e.NewValue.Equals(Settings.Default[e.SettingName]))
            {
                _НастройкиТребуютСохранения = true;
            }
        }


        public static void СохранитьЕслиБылиИзменены()
        {
            if (_НастройкиТребуютСохранения)
            {
                try
                {
                    Settings.Default.Save();
                    _НастройкиТребуютСохранения = false;
                }
                catch
                {
                }
            }
        }
    }
}
