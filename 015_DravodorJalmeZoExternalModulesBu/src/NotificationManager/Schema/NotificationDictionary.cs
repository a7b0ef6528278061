
/*
 * Fixed identifier of the notification dictionary object, plus the name and identifier of its
 * category.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public class NotificationDictionary
    {
        public static readonly DS.OID ObjectOID = OID.FromString("00000000986C0E0C788F4B81B58A2B61CB8C0AAC");

        public class Category
        {
            public const string Name = "JalmeZo.Business logic.Notifications";

            /// <summary>
            /// The full namespace is needed because the simple name OID inside Category refers to
            /// this field.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004378DD528B6E24BF3B8A23E934A003FCA");
        }
    }
}
