/*
 * Gives a weight to each object kind, from highest to lowest: DocumentType 1000, DictionaryRecord
 * 500, Folder 2, Dictionary 1, and None 0 as the default.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Library
{
    using System.Collections.Generic;

    using FS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using SO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

    public enum SearchPriority
    {
        DocumentType = 1000,
        DictionaryRecord = 500,

        Dictionary = 1,
        Folder = 2,
        None = 0
    }
}
