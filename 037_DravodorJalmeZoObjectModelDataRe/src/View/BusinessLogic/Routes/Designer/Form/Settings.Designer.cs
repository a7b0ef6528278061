namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11" +
        ".0.0.0")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SaveRoutesTemplatePath {
            get {
                return ((string)(this["SaveRoutesTemplatePath"]));
            }
            set {
                this["SaveRoutesTemplatePath"] = value;
            }
        }
    }
}
