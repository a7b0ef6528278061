
/*
 * Defines the "Template filter dictionary" category and its Filters attribute with name,
 * identifier and tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class TemplateFilterDictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Template filter dictionary";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044D06BAD6BB534DC298E7C63723A51A3C");
        }

        public static class Attributes
        {
            public static class Filters
            {
                public const string Name = "Filters";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048F16A12BF3D54132ACFBD1089731B276");
                /// <summary>
                /// Unlike GenderDictionary and NumeratorDictionary, this class has no Object
                /// identifier, only the category and one attribute; 0xF0601F00 needs FromUInt32.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0601F00);
            }
        }
    }

}
