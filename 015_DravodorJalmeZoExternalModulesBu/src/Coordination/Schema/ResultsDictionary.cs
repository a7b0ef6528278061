
/*
 * Identifiers for the coordination results dictionary object, its category and its Entries
 * attribute, where the attribute carries a name, a property tag and an identifier together.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema
{
    public static class ResultsDictionary
    {
        /// <summary>
        /// Fully qualified because the simple name OID here would mean this field, not the
        /// converter type.
        /// </summary>
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000C049B348A9E44EFBACB12476458CD119");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Coordination.Results dictionary";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000049A93D74C98914D42897AD6D762EE6528");
        }

        public static class Attributes
        {
            public static class Entries
            {
                public static readonly string Name = "Entries";
                /// <summary>
                /// Parsed from the text "0x84B01F00", the same value that EntryStorage and
                /// ReportStorage pass to PropertyTag.FromUInt32 as a number.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x84B01F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000463C6F87DCE50422C9C55FF3A0A66EE14");
            }
        }
    }
}
