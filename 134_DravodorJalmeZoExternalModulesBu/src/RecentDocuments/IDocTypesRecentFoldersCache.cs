using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.RecentDocuments
{
    /// <summary>
    /// Интерфейс "Кэш наиболее часто используемых папок для каждого типа документов".
    /// </summary>
    internal interface IDocTypesRecentFoldersCache
    {
        /// <summary>
        /// Получить информацию о наиболее часто используемых папках
        /// для разнесения документов указанного типа.
        /// </summary>
        /// <param name="categoryID">OID типа документа.</param>
        /// <returns>Список наиболее часто используемых папок.</returns>
        Set<string> GetRecentFolders(DS.OID categoryID);
        /// <summary>
        /// Удалить информацию о типе документа из кэша.
        /// </summary>
        /// <param name="categoryID">OID типа документа.</param>
        void RemoveFromCache(DS.OID categoryID);
    }
}
