namespace Dravodor.JalmeZo.History.Plugin.HistoryForm {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int TimeColumnWidth {
            get {
                return ((int)(this["TimeColumnWidth"]));
            }
            set {
                this["TimeColumnWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int UserColumnWidth {
            get {
                return ((int)(this["UserColumnWidth"]));
            }
            set {
                this["UserColumnWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int ActingUserColumnWidth {
            get {
                return ((int)(this["ActingUserColumnWidth"]));
            }
            set {
                this["ActingUserColumnWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int TypeColumnWidth {
            get {
                return ((int)(this["TypeColumnWidth"]));
            }
            set {
                this["TypeColumnWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int DescriptionColumnWidth {
            get {
                return ((int)(this["DescriptionColumnWidth"]));
            }
            set {
                this["DescriptionColumnWidth"] = value;
            }
        }
    }
}
