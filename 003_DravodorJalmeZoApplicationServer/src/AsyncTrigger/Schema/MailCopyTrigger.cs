/*
 * Fixes the identity of one asynchronous trigger class as constants: a distinguished name, and an
 * OID that Converters.OID.FromString parses from a constant string when Category's static fields
 * are first initialized.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

    public class MailCopyTrigger
    {
        public MailCopyTrigger() { }

        public class Category
        {
            /// <summary>
            /// Отличительное имя класса
            /// </summary>
            public const string UniqueName = "JalmeZo.System.AsyncTriggers.Mail message copy trigger";

            /// <summary>
            /// OID класса
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("0000000484796F5E1CAE4AC286D3B6523A7C8653");
        } // Category
    }
}
