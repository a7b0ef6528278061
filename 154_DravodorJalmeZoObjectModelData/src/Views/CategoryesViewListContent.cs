/*
 * Selects which categories a view list contains. Current is 0 and is the default, and every other
 * value is a distinct power of two, so each can be tested as its own bit.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{





    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;

    using BL = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;




    public enum CategoryesViewListContent
    {
        Current = 0x00,
        DocumentsAndDictionaryes = 0x01,
        Documents = 0x02,
        All = 0x04,
        Dictionaryes = 0x08
    }
}
