namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.WebSite
{
    /// <summary>
    /// Интерфейс для получения заданного или сгенерированного адреса сайта
    /// </summary>
    internal interface IWebSiteURL
    {
        /// <summary>
        /// Returns either a configured or a generated site address.
        /// </summary>
        string GetWebSiteURL();
    }
}
