namespace Dravodor.JalmeZo.PhysicalPerson.Plugin.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point QuestionMoveDocForm_Location {
            get {
                return ((global::System.Drawing.Point)(this["QuestionMoveDocForm_Location"]));
            }
            set {
                this["QuestionMoveDocForm_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("502, 185")]
        public global::System.Drawing.Size QuestionMoveDocumentsForm_Size {
            get {
                return ((global::System.Drawing.Size)(this["QuestionMoveDocumentsForm_Size"]));
            }
            set {
                this["QuestionMoveDocumentsForm_Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CheckBoxAddAnotherCity {
            get {
                return ((bool)(this["CheckBoxAddAnotherCity"]));
            }
            set {
                this["CheckBoxAddAnotherCity"] = value;
            }
        }
    }
}
