namespace Dravodor.JalmeZo.ObjectModel.Data.Library
{
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Structures;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModel;
    using DS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModel;

    using DK = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryKeeper;
    using FR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.FrequentlyUsed;
    using SAB = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Dialogs.SearchAndBrowse;
    using FS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using DTS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypes;
    using ConstB = Dravodor.JalmeZo.ExternalModules.BusinessLogic.ConstantBusiness;
    using DR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryRecord;
    using UM = Dravodor.JalmeZo.ApplicationServer.Interfaces.Dom;
    using SO = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
    using FM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.FastSearch;

    /// <summary>
    /// Larger values mean higher priority: DocumentType 1000 and DictionaryRecord 500 outrank
    /// Dictionary 2 and Folder 1... None is 0 and ranks lowest.
    /// </summary>
    public enum SearchPriority
    {
        DocumentType = 1000,
        DictionaryRecord = 500,

        Dictionary = 1,
        Folder = 2,
        None = 0
    }
}
