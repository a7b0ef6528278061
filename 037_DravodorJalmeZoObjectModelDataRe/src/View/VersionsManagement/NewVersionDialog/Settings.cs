namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog
{
    /// <summary>
    /// User-scoped layout of the new-version dialog. Every default is zero, which
    /// LoadComponentSettings treats as not saved.
    /// </summary>
    [global::System.Configuration.SettingsProvider(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point Position
        {
            get { return ((global::System.Drawing.Point)(this["Position"])); }
            set { this["Position"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size Size
        {
            get { return ((global::System.Drawing.Size)(this["Size"])); }
            set { this["Size"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PreviewSplitterDistance
        {
            get { return ((int)(this["PreviewSplitterDistance"])); }
            set { this["PreviewSplitterDistance"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int GeneralSplitterDistance
        {
            get { return ((int)(this["GeneralSplitterDistance"])); }
            set { this["GeneralSplitterDistance"] = value; }
        }
    }
}
