namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema
{
    /// <summary>
    /// Internal module name, used as an identifier rather than display text.
    /// </summary>
    public static class ExternalModule
    {
        /// <summary>
        /// INTERNAL name of the external module
        /// </summary>
        public const string Name = "PushNotifications";
    }
}
