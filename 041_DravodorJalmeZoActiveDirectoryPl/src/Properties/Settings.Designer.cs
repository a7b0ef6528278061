namespace Dravodor.JalmeZo.ActiveDirectory.Plugin.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1071, 446")]
        public global::System.Drawing.Size ExportUsersToJalmeZoForm_Size {
            get {
                return ((global::System.Drawing.Size)(this["ExportUsersToJalmeZoForm_Size"]));
            }
            set {
                this["ExportUsersToJalmeZoForm_Size"] = value;
            }
        }
    }
}
