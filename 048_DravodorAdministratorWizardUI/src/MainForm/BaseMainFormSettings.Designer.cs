namespace Dravodor.AdministratorWizard.UI.MainForm {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0" +
        ".0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class BaseMainFormSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static BaseMainFormSettings defaultInstance = ((BaseMainFormSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new BaseMainFormSettings())));
        
        public static BaseMainFormSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Size AdministratorFormClientSize {
            get {
                return ((global::System.Drawing.Size)(this["AdministratorFormClientSize"]));
            }
            set {
                this["AdministratorFormClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Point AdministratorFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["AdministratorFormLocation"]));
            }
            set {
                this["AdministratorFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState AdministratorFormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["AdministratorFormState"]));
            }
            set {
                this["AdministratorFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstStart {
            get {
                return ((bool)(this["FirstStart"]));
            }
            set {
                this["FirstStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectedObjectOID {
            get {
                return ((string)(this["SelectedObjectOID"]));
            }
            set {
                this["SelectedObjectOID"] = value;
            }
        }
    }
}
