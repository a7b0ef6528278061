/*
 * Defines the nomenclature category's name and OID together with two attributes. The attributes'
 * names refer to finding a numerator by nomenclature index and to the index itself. Each couples a
 * const display name, usable in constant expressions, with a static readonly tag computed at type
 * initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.NomenklatureClassification
{
    public static class Nomenklature
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Nomenclature";
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040B99B011A5B0443D8D5EF3DEC5E7832D");
        }

        public static class Attributes
        {
            public static class FindNumeratorByNomenklatureIndex
            {
                public const string Name = "Find numerator by nomenclature index";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6C55000B);
            }

            public static class NomenklatureIndex
            {
                public const string Name = "Nomenclature Index";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6C54001E);
            }
        }
    }
}
