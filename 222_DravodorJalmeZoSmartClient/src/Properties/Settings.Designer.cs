namespace Dravodor.JalmeZo.SmartClient.Properties {
    
    
    /// <summary>
    /// The smart client's user settings: the registered servers (each "name, connection string,
    /// profile" joined by new lines), the object tree's expanded nodes and its selection.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection RegisteredServers {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RegisteredServers"]));
            }
            set {
                this["RegisteredServers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection ExpandedNodes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ExpandedNodes"]));
            }
            set {
                this["ExpandedNodes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ObjectsTreeViewSelection {
            get {
                return ((string)(this["ObjectsTreeViewSelection"]));
            }
            set {
                this["ObjectsTreeViewSelection"] = value;
            }
        }
    }
}
