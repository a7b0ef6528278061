namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(
        typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class AttributeFormSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static AttributeFormSettings defaultInstance = ((AttributeFormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AttributeFormSettings())));
        
        public static AttributeFormSettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
