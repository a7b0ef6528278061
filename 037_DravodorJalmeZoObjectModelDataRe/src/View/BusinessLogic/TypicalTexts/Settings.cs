namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts {
    // The text group RecordContainerInplaceForm had selected last, as an OID string.
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectedTextListGroup {
            get {
                return ((string)(this["SelectedTextListGroup"]));
            }
            set {
                this["SelectedTextListGroup"] = value;
            }
        }
    }
}
