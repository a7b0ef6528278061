namespace Dravodor.JalmeZo.ObjectModel.Settings
{
    /// <summary>
    /// User settings of the object views. The client keys them by its program type and saves
    /// them when it exits.
    /// </summary>
    public sealed class ViewSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly ViewSettings defaultInstance = (ViewSettings)Synchronized(new ViewSettings());

        public static ViewSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// When set, objects that are themselves categories show their own category's icon in
        /// the object lists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowCategoryIconsOnCategories
        {
            get { return (bool)this["ShowCategoryIconsOnCategories"]; }
            set { this["ShowCategoryIconsOnCategories"] = value; }
        }
    }
}
