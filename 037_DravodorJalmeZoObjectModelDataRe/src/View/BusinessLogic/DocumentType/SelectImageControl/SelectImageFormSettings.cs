namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl
{
    /// <summary>
    /// User settings of SelectImageForm: its size and the folder images were last taken from.
    /// </summary>
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class SelectImageFormSettings : global::System.Configuration.ApplicationSettingsBase
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size FormSize
        {
            get { return ((global::System.Drawing.Size)(this["FormSize"])); }
            set { this["FormSize"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFolder
        {
            get { return ((string)(this["LastFolder"])); }
            set { this["LastFolder"] = value; }
        }
    }
}
