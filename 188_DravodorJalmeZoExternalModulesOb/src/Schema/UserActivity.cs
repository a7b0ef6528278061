/*
 * Declares only the user activity category's dotted name and its OID, built on first access; no
 * attributes are defined.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class UserActivity
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.User activity";

            public static DS.OID ID = OID.FromString("000000042171CE3AEA884FA2B3ED68724822B347");
        }
    }
}
