/*
 * Gives the name and OID of a nomenclature classification category and the tag of its one
 * attribute. Both the OID and the tag are static readonly, set once during initialization. Callers
 * address the attribute through the Tag of its nested attribute class.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.NomenklatureClassification
{
    public static class Classification
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Nomenclature Nomenclature classification";
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046893228B342D4034B85B906A715BBB3B");
        }

        public static class Attributes
        {
            public static class NomenclatureСlassification
            {
                public const string Name = "Nomenclature classification";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5C890F00);
            }
        }
    }
}
