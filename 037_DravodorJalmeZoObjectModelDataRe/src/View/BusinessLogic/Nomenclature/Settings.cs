namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature {
    // The department NomenklatureChooseInplaceForm had selected last, as a tree location string.
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSelectedDepartmentOID {
            get {
                return ((string)(this["LastSelectedDepartmentOID"]));
            }
            set {
                this["LastSelectedDepartmentOID"] = value;
            }
        }
    }
}
