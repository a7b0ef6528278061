/*
 * Defines the category for objects with users groups and its single users groups attribute, with a
 * name, an identifier and a tag. Both identifiers are built with the fully qualified converter
 * because the fields that hold them are named OID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithUsersGroups
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with Users groups";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EBC480D643D543D7B156FA081F10230C");
        }

        public static class Attributes
        {
            public static class UsersGroups
            {   
                public const string Name = "Users groups";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004556C49C0E049428885D9B3465B125921");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xADFA1F00);
            }
        }
    }
}
