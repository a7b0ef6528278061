
/*
 * Schema constants for the registration entry storage: its object identifier, its category, and
 * the Entries attribute given as name, tag and identifier.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class EntryStorage
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000006B49F3F4CFED4DED8157EDF0124BF4ED");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document registration.Entry storage";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004CD06B634E6374CCD9EDFF1E6D1767897");
        }

        public static class Attributes
        {
            public static class Entries
            {
                /// <summary>
                /// Name is static readonly rather than const, so callers read it at run time
                /// instead of copying it in at build time.
                /// </summary>
                public static readonly string Name = "Entries";
                /// <summary>
                /// The same tag value that ResultsDictionary parses from text and ReportStorage
                /// also uses.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x84B01F00);
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000475290C8933B04A0EAA5E24BB36F751AB");
            }
        }
    }
}
