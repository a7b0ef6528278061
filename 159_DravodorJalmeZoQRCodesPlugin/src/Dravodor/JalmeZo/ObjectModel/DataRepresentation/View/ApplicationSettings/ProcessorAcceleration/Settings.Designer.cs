namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration {
    using System.Runtime.CompilerServices;
    using System.Configuration;
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    public sealed class Settings {
        public Settings() {
        }
    }
}
