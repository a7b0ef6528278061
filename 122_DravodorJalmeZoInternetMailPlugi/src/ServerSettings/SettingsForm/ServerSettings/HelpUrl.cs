namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings
{
    /// <summary>
    /// Help topics of the mail server settings. The settings open on the topic of the mail server
    /// administrator entry (SettingsAdministratorFormInfo.HelpUrl).
    /// </summary>
    internal static class HelpUrl
    {
        public const string StartUrl = "0000000456448C31A7944035B190E9F80E329F84";
    }
}
