namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
    using UM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectModel;
    using UL = Dravodor.JalmeZo.ApplicationServer.Interfaces.Dom;
    using DS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DataStructures;

    using DT = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypes;
    using DR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryRecord;
    using DeTy = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DetailTypes;

    using FP = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.FolderPersonalization;

    using UPS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.UserPreferences;

    using FD = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    using FsCl = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.FSClass;

    using FSA = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.FSAttributes;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

    using BL = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
    using Te = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TemplateEngine;
    using CC = Dravodor.JalmeZo.ExternalModules.BusinessLogic.ConstantBusiness;

    using IB = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Dialogs.SearchAndBrowse.ImportBusinessroutes;
    using IH = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Dialogs.SearchAndBrowse.ImportHelper;
    using EN = Dravodor.JalmeZo.ObjectModel.Data.EnvironmentWrapper;

    using BSS = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Dialogs;

    using App = ExternalModules.BusinessLogic.Dialogs.Search.OLD;

    /// <summary>
    /// Values are single bits except Current, which is 0; treating this as a bit set would make
    /// Current match every test, so compare values for equality. DocumentsAndDictionaryes is its
    /// own value, not Documents | Dictionaryes, which would be 0x0A.
    /// </summary>
    public enum CategoryesViewListContent
    {
        Current = 0x00,
        DocumentsAndDictionaryes = 0x01,
        Documents = 0x02,
        All = 0x04,
        Dictionaryes = 0x08
    }
}
