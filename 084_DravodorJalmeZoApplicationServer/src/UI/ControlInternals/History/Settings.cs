using System.Configuration;
using System.CodeDom.Compiler;
using Dravodor.FUIS.Settings;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
{
    [SettingsProvider(typeof(CachedSettingsProvider))] // cache history
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
