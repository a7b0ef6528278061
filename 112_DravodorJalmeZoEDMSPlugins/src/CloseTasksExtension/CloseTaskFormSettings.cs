using System.Configuration;
using Dravodor.FUIS.Settings;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.CloseTasksExtension
{
    [GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [SettingsProviderAttribute(typeof(CachedSettingsProvider))]
    internal sealed partial class CloseTaskFormSettings : ApplicationSettingsBase
    {

        private static CloseTaskFormSettings defaultInstance =
            ((CloseTaskFormSettings)(ApplicationSettingsBase.Synchronized(new CloseTaskFormSettings())));

        public static CloseTaskFormSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("582, 278")]
        public Size Size
        {
            get
            {
                return ((Size)(this["Size"]));
            }
            set
            {
                this["Size"] = value;
            }
        }
    }
}
