/*
 * Holds fixed object IDs parsed once from strings when the type is initialized; AddressBooksTree
 * uses ContactPersonsDictionaryID to add the contact persons root node.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.AddrBooks
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;


    class Schema
    {
        public static readonly DS.OID ContactPersonsDictionaryID = OID.FromString("000000007C859E03057E448EB38906F29A1B7CEF");
        public static readonly DS.OID ContactPersonsDictionaryCategoryID = OID.FromString("0000000402E89140F79B4F8AACE6627E0DD5727C");
    }
}
