namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category {
    // Stored size and place of ChildCategoriesForm and the widths of its category list columns.
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500, 282")]
        public global::System.Drawing.Size CategoriesFormSize {
            get {
                return ((global::System.Drawing.Size)(this["CategoriesFormSize"]));
            }
            set {
                this["CategoriesFormSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point CategoriesFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["CategoriesFormLocation"]));
            }
            set {
                this["CategoriesFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("120")]
        public int CategoriesListNameWidth {
            get {
                return ((int)(this["CategoriesListNameWidth"]));
            }
            set {
                this["CategoriesListNameWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("120")]
        public int CategoriesListUniqueNameWidth {
            get {
                return ((int)(this["CategoriesListUniqueNameWidth"]));
            }
            set {
                this["CategoriesListUniqueNameWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("120")]
        public int CategoriesListDescriptionWidth {
            get {
                return ((int)(this["CategoriesListDescriptionWidth"]));
            }
            set {
                this["CategoriesListDescriptionWidth"] = value;
            }
        }
    }
}
