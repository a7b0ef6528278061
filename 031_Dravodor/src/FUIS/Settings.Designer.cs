namespace Dravodor.FUIS.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), 
     global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0"), 
     global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute(), 
         global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
         global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point DefaultWindowFormLocation
        {
            get
            {
                return ((global::System.Drawing.Point)(this["DefaultWindowFormLocation"]));
            }
            set
            {
                this["DefaultWindowFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute(), 
         global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
         global::System.Configuration.DefaultSettingValueAttribute("CenterScreen")]
        public global::System.Windows.Forms.FormStartPosition StartPosition
        {
            get
            {
                return ((global::System.Windows.Forms.FormStartPosition)(this["StartPosition"]));
            }
            set
            {
                this["StartPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute(), 
         global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
         global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState DefaultWindowFormState
        {
            get
            {
                return ((global::System.Windows.Forms.FormWindowState)(this["DefaultWindowFormState"]));
            }
            set
            {
                this["DefaultWindowFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute(), 
         global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Drawing.Size DefaultWindowFormClientSize
        {
            get
            {
                return ((global::System.Drawing.Size)(this["DefaultWindowFormClientSize"]));
            }
            set
            {
                this["DefaultWindowFormClientSize"] = value;
            }
        }
    }
}
