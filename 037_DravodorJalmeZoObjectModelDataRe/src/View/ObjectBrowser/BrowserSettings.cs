namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser {
    // Stored window state, size and place of BrowserForm, the tree width and the tool strip places.
    [global::System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class BrowserSettings : global::System.Configuration.ApplicationSettingsBase {
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState BrowserFormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["BrowserFormState"]));
            }
            set {
                this["BrowserFormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size BrowserFormClientSize {
            get {
                return ((global::System.Drawing.Size)(this["BrowserFormClientSize"]));
            }
            set {
                this["BrowserFormClientSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point BrowserFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["BrowserFormLocation"]));
            }
            set {
                this["BrowserFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int BrowserFormSplitterDistance {
            get {
                return ((int)(this["BrowserFormSplitterDistance"]));
            }
            set {
                this["BrowserFormSplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainToolStripLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainToolStripLocation"]));
            }
            set {
                this["MainToolStripLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point AdvancedToolStripLocation {
            get {
                return ((global::System.Drawing.Point)(this["AdvancedToolStripLocation"]));
            }
            set {
                this["AdvancedToolStripLocation"] = value;
            }
        }
    }
}
