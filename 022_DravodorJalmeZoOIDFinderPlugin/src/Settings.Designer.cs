namespace Dravodor.JalmeZo.OIDFinder.Plugin {
    
    
    /// <summary>
    ///Die Klasse "Settings" bietet Methoden an, mit denen folgende Aufgaben ausgeführt werden können: 
    ///Ändern von Einstellungswerten zur Clientanwendungslaufzeit, Speichern eines aktualisierten 
    ///Satzes von Einstellungswerten und Verwalten von anwendungsspezifischen Einstellungsanbietern.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection OIDs {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["OIDs"]));
            }
            set {
                this["OIDs"] = value;
            }
        }
    }
}
