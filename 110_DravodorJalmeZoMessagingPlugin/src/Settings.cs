namespace Dravodor.JalmeZo.Messaging.Plugin {
    
    
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    internal sealed partial class Settings {
        
        /// <summary>
        /// Default is created through this constructor and wrapped by
        /// ApplicationSettingsBase.Synchronized for shared access.
        /// </summary>
        public Settings() {
        }
    }
}
