namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm {
    // Which route list (private, department, shared) RouteTemplatesContainerControl showed last.
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RadioButton_PrivatRoutes_Checked {
            get {
                return ((bool)(this["RadioButton_PrivatRoutes_Checked"]));
            }
            set {
                this["RadioButton_PrivatRoutes_Checked"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RadioButton_DepatrmentRoutes_Checked {
            get {
                return ((bool)(this["RadioButton_DepatrmentRoutes_Checked"]));
            }
            set {
                this["RadioButton_DepatrmentRoutes_Checked"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RadioButton_SharedRoutes_Checked {
            get {
                return ((bool)(this["RadioButton_SharedRoutes_Checked"]));
            }
            set {
                this["RadioButton_SharedRoutes_Checked"] = value;
            }
        }
    }
}
