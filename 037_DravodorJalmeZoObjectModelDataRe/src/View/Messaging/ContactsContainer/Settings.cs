namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer {
    using Dravodor.FUIS.Settings;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(CachedSettingsProvider))]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
    }
}
