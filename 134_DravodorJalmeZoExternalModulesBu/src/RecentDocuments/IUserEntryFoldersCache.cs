namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
    /// <summary>
    /// Интерфейс "Кэш папок для пользователя - предназначенных для разноски документов".
    /// </summary>
    internal interface IUserEntryFoldersCache
    {
        /// <summary>
        /// Получить папки для разноски документов для пользователя.
        /// </summary>
        /// <param name="userID">Пользователь.</param>
        /// <returns>Папки для разноса документов.</returns>
        UserEntryFolders GetUserFolders(DS.OID userID);
        /// <summary>
        /// Удаление информации по пользователю из кэша.
        /// </summary>
        /// <param name="userID">OID пользователя.</param>
        void RemoveFromCache(DS.OID userID);
    }
}
