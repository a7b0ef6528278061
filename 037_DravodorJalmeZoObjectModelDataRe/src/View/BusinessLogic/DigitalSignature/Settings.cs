namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    /// <summary>
    /// User settings of the signing dialog (SignatureForm): whether to sign without asking.
    /// </summary>
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoSign
        {
            get { return ((bool)(this["AutoSign"])); }
            set { this["AutoSign"] = value; }
        }
    }
}
