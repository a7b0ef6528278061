namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class TableBuilderFormSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static TableBuilderFormSettings defaultInstance = ((TableBuilderFormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TableBuilderFormSettings())));
        
        public static TableBuilderFormSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ExpandedNodes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ExpandedNodes"]));
            }
            set {
                this["ExpandedNodes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectionPath {
            get {
                return ((string)(this["SelectionPath"]));
            }
            set {
                this["SelectionPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowHiddenAttributes {
            get {
                return ((bool)(this["ShowHiddenAttributes"]));
            }
            set {
                this["ShowHiddenAttributes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertAsTable {
            get {
                return ((bool)(this["InsertAsTable"]));
            }
            set {
                this["InsertAsTable"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveEmptyTable {
            get {
                return ((bool)(this["RemoveEmptyTable"]));
            }
            set {
                this["RemoveEmptyTable"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertAsList {
            get {
                return ((bool)(this["InsertAsList"]));
            }
            set {
                this["InsertAsList"] = value;
            }
        }
    }
}
