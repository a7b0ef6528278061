using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Информация о типе документа.
    /// </summary>
    internal interface IDocumentType
    {
        // OID для объектов Тип документа
        OID FolderType { get; }
        // Приоритет
        int SearchPriority { get; }
    }
}
