/*
 * Holds per-user settings for the department control: the expanded tree nodes, the selected node
 * and the selected search attribute. They are stored through the provider named in the attribute.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    [System.Configuration.SettingsProviderAttribute(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// A single shared instance wrapped by ApplicationSettingsBase.Synchronized, so property
        /// access goes through a thread-safe wrapper; Default returns it.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        /// <summary>
        /// User scoped, so each user keeps a separate collection of strings. The indexer key must
        /// match the property name for the stored value to be found.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection DepartmentExpandedNodes
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["DepartmentExpandedNodes"]));
            }
            set
            {
                this["DepartmentExpandedNodes"] = value;
            }
        }
        /// <summary>
        /// Defaults to an empty string until a value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DepartmentSelectedNode {
            get {
                return ((string)(this["DepartmentSelectedNode"]));
            }
            set {
                this["DepartmentSelectedNode"] = value;
            }
        }
        /// <summary>
        /// Same empty default. The key keeps the property's spelling, so renaming either one breaks
        /// stored values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SearchSelectedAttribuite {
            get {
                return ((string)(this["SearchSelectedAttribuite"]));
            }
            set {
                this["SearchSelectedAttribuite"] = value;
            }
        }
    }
}
