namespace Dravodor.JalmeZo.ActiveDirectory.Plugin {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Dravodor.FUIS.Settings.CachedSettingsProvider))]
    internal sealed class Settings {
    }
}
