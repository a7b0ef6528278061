/*
 * Gives the name and object identifier of the category for accounts with an Internet mail address;
 * the identifier is parsed by OID.FromString when the nested Category class is initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using DS;
    using OID = DS.OID;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    /// <summary>
    /// Abstract, so it cannot be instantiated directly; its members are reached as
    /// AccountWithInternetMailAddress.Category.
    /// </summary>
    public abstract class AccountWithInternetMailAddress
    {
        public static class Category
        {
            /// <summary>
            /// Наименование категории объектов
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.Account with InternetMail address";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000048902D6033A564CCC937280FF58D09F04");
        }
    }
}
