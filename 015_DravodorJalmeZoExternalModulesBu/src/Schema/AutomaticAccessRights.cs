/*
 * Holds the fixed name and OID of the reference list category for automatic access rights
 * applying, so code can refer to it by either key.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{

    public static class AutomaticAccessRights
    {
        /// <summary>
        /// The OID is static readonly, so it is parsed from its string once and then shared.
        /// </summary>
        public static class Category
        {
            /// <summary>Name of the reference list.</summary>
            public const string Name = "JalmeZo.Business logic.Automatic access rights applying";

            /// <summary>OID of the reference list.</summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004020BB3ABF47745A2A020DD8454E9FD6F");
        }
    }
}
