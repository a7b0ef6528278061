using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
    /// <summary>
    /// Интерфейс "Кэш наиболее часто используемых папок для разнесения документов".
    /// </summary>
    internal interface IDestinationFoldersCache
    {
        /// <summary>
        /// Получить подпапку по уникальному имени в корневой папке.
        /// </summary>
        /// <param name="parentFolderID">Корневая папка.</param>
        /// <param name="folderUniqName">Уникальное имя.</param>
        /// <returns>ID найденного элемента.</returns>
        OID GetFolderByUniqName(OID parentFolderID, string folderUniqName);
        /// <summary>
        /// Удаление информации о корневой папке из кэша.
        /// </summary>
        /// <param name="folderID">OID корневой папки.</param>
        void RemoveRootFolderFromCache(OID folderID);
        /// <summary>
        /// Удаление информации о вложенной папке из кэша.
        /// </summary>
        /// <param name="folderID">OID папки.</param>
        void RemoveFolderFromCache(OID folderID);
    }
}
