namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Notifier {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    public sealed partial class NotifierSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static NotifierSettings defaultInstance = ((NotifierSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new NotifierSettings())));
        
        public NotifierSettings() {
        }
        
        public static NotifierSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StartNotifierWithWindows {
            get {
                return ((bool)(this["StartNotifierWithWindows"]));
            }
            set {
                this["StartNotifierWithWindows"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SoundNotificationPath {
            get {
                return ((string)(this["SoundNotificationPath"]));
            }
            set {
                this["SoundNotificationPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NotifyWithSound {
            get {
                return ((bool)(this["NotifyWithSound"]));
            }
            set {
                this["NotifyWithSound"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CloseNotifierWithClient {
            get {
                return ((bool)(this["CloseNotifierWithClient"]));
            }
            set {
                this["CloseNotifierWithClient"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal TimeToShowNotificationWindow {
            get {
                return ((decimal)(this["TimeToShowNotificationWindow"]));
            }
            set {
                this["TimeToShowNotificationWindow"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public decimal TimeToRepeatNotification {
            get {
                return ((decimal)(this["TimeToRepeatNotification"]));
            }
            set {
                this["TimeToRepeatNotification"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public bool ValuesChanged {
            get {
                return ((bool)(this["ValuesChanged"]));
            }
            set {
                this["ValuesChanged"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public bool RepeatNotification {
            get {
                return ((bool)(this["RepeatNotification"]));
            }
            set {
                this["RepeatNotification"] = value;
            }
        }
    }
}
