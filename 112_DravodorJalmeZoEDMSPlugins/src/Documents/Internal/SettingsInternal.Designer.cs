namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class SettingsInternal : global::System.Configuration.ApplicationSettingsBase
    {
        private static SettingsInternal defaultInstance = ((SettingsInternal)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsInternal())));
        public static SettingsInternal Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AskSendForm_DontShowAfterRegistration
        {
            get
            {
                return ((bool)(this["AskSendForm_DontShowAfterRegistration"]));
            }
            set
            {
                this["AskSendForm_DontShowAfterRegistration"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AskSendForm_DontStartRoute
        {
            get
            {
                return ((bool)(this["AskSendForm_DontStartRoute"]));
            }
            set
            {
                this["AskSendForm_DontStartRoute"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AskSendForm_CreateRoute
        {
            get
            {
                return ((bool)(this["AskSendForm_CreateRoute"]));
            }
            set
            {
                this["AskSendForm_CreateRoute"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AskSendForm_SendAuthorToVise
        {
            get
            {
                return ((bool)(this["AskSendForm_SendAuthorToVise"]));
            }
            set
            {
                this["AskSendForm_SendAuthorToVise"] = value;
            }
        }
    }
}
