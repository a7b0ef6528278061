namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0" +
        ".0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("not set")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string SelectedInplaceFormUniqueName {
            get {
                return ((string)(this["SelectedInplaceFormUniqueName"]));
            }
            set {
                this["SelectedInplaceFormUniqueName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("120, 120")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Drawing.Point DefaultWindowFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["DefaultWindowFormLocation"]));
            }
            set {
                this["DefaultWindowFormLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Forms.FormWindowState DefaultWindowFormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["DefaultWindowFormState"]));
            }
            set {
                this["DefaultWindowFormState"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Drawing.Size DefaultWindowFormClientSize {
            get {
                return ((global::System.Drawing.Size)(this["DefaultWindowFormClientSize"]));
            }
            set {
                this["DefaultWindowFormClientSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Drawing.Point MainToolStripLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainToolStripLocation"]));
            }
            set {
                this["MainToolStripLocation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection FormsOrder {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["FormsOrder"]));
            }
            set {
                this["FormsOrder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection HiddenFormsUniqueNames {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["HiddenFormsUniqueNames"]));
            }
            set {
                this["HiddenFormsUniqueNames"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string HiddenForms {
            get {
                return ((string)(this["HiddenForms"]));
            }
            set {
                this["HiddenForms"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Forms.DockStyle PreviewOrientation {
            get {
                return ((global::System.Windows.Forms.DockStyle)(this["PreviewOrientation"]));
            }
            set {
                this["PreviewOrientation"] = value;
            }
        }
    }
}
