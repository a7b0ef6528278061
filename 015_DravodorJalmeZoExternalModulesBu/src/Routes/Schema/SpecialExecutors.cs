/*
 * Dictionary identifier and category for special executors, with a Records attribute nested inside
 * the category that has only a name and a numeric tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public static class SpecialExecutors
    {
        public static readonly DS.OID DictionaryID = OID.FromString("00000000FA89972A7A4B40169C38E0BC73661959");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes.Special executor.Dictionary";
            public static readonly DS.OID ID = OID.FromString("00000004B201B561B5BA4D43B504BA31672002C6");

            public static class Attributes
            {
                public static class Records
                {
                    public const string Name = "Records";
                    /// <summary>
                    /// With no identifier declared, Records can be reached only by its tag.
                    /// </summary>
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
                }
            }
        }
    }
}
