/*
 * Declares a typed settings class with one user-scoped boolean, GetRegionalSettingsFromMyOS, which
 * defaults to false and is stored through the CachedSettingsProvider named in its attribute.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ClientLocalization
{
    /// <summary>
    /// ClientLocalizationControl Settings
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    [global::System.Configuration.SettingsProvider(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        /// <summary>
        /// Holds one shared instance that is wrapped by ApplicationSettingsBase.Synchronized, so
        /// calls from several threads are serialized on it.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GetRegionalSettingsFromMyOS
        {
            get
            {
                // The indexer returns an object, so the value is unboxed here; until something is
                // stored, the "False" default from the attribute applies.
                return ((bool)(this["GetRegionalSettingsFromMyOS"]));
            }
            set
            {
                this["GetRegionalSettingsFromMyOS"] = value;
            }
        }
    }
}
