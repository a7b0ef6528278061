/*
 * Holds the user-scoped settings for the attribute form: the tree's expanded nodes and selection
 * path, the state of several insert checkboxes, and the window location and size. Each property
 * reads and writes the base class's indexer under its own property name, so the string key and the
 * property name must stay identical. The other half of this partial class supplies a synchronized
 * shared Default instance and routes storage through CachedSettingsProvider, so the values are
 * loaded and saved there.
 */
namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    
    
    internal sealed partial class AttributeFormSettings {
        
        /// <summary>
        /// No default value is declared here, so the getter returns null until a collection has
        /// been assigned and saved; readers must allow for that.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection ExpandedNodes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ExpandedNodes"]));
            }
            set {
                this["ExpandedNodes"] = value;
            }
        }
        
        /// <summary>
        /// The empty default means a fresh user gets an empty string rather than null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectionPath {
            get {
                return ((string)(this["SelectionPath"]));
            }
            set {
                this["SelectionPath"] = value;
            }
        }
        
        /// <summary>
        /// The "False" default gives the setting a value before anything is saved, so the unboxing
        /// cast in the getter always has a bool to convert.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertAsTable {
            get {
                return ((bool)(this["InsertAsTable"]));
            }
            set {
                this["InsertAsTable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowHiddenAttributes {
            get {
                return ((bool)(this["ShowHiddenAttributes"]));
            }
            set {
                this["ShowHiddenAttributes"] = value;
            }
        }
        
        /// <summary>
        /// The default string goes through Point's type converter, giving X = 50 and Y = 180 until
        /// the user's own position is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50, 180")]
        public global::System.Drawing.Point Location {
            get {
                return ((global::System.Drawing.Point)(this["Location"]));
            }
            set {
                this["Location"] = value;
            }
        }
        
        /// <summary>
        /// The default converts to a width of 415 and a height of 449.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("415, 449")]
        public global::System.Drawing.Size Size {
            get {
                return ((global::System.Drawing.Size)(this["Size"]));
            }
            set {
                this["Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertFieldName {
            get {
                return ((bool)(this["InsertFieldName"]));
            }
            set {
                this["InsertFieldName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemoveEmptyTable {
            get {
                return ((bool)(this["RemoveEmptyTable"]));
            }
            set {
                this["RemoveEmptyTable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertAsList {
            get {
                return ((bool)(this["InsertAsList"]));
            }
            set {
                this["InsertAsList"] = value;
            }
        }
    }
}
