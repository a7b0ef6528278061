namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class SettingsContent : global::System.Configuration.ApplicationSettingsBase
    {
        private static SettingsContent defaultInstance = ((SettingsContent)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsContent())));

        public static SettingsContent Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowContent
        {
            get
            {
                return ((bool)(this["ShowContent"]));
            }
            set
            {
                this["ShowContent"] = value;
            }
        }
    }
}
