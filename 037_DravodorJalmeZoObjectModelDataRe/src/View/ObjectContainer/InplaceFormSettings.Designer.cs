namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class InplaceFormSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static InplaceFormSettings defaultInstance = ((InplaceFormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new InplaceFormSettings())));
        
        public static InplaceFormSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PreviewOrientation {
            get {
                return ((string)(this["PreviewOrientation"]));
            }
            set {
                this["PreviewOrientation"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool SearchVisible {
            get {
                return ((bool)(this["SearchVisible"]));
            }
            set {
                this["SearchVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public int PreviewPanelSplitterDistance {
            get {
                return ((int)(this["PreviewPanelSplitterDistance"]));
            }
            set {
                this["PreviewPanelSplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LinksShow {
            get {
                return ((bool)(this["LinksShow"]));
            }
            set {
                this["LinksShow"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200, 200")]
        public global::System.Drawing.Size PreviewPanelSize {
            get {
                return ((global::System.Drawing.Size)(this["PreviewPanelSize"]));
            }
            set {
                this["PreviewPanelSize"] = value;
            }
        }
    }
}
