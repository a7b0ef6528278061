
/*
 * Names the "Script" category and its one ScriptBody attribute, with display name, identifier and
 * property tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Script
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Script";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048C0CF7258B8949AAB15EC24CB285D5F2");
        }

        public static class Attributes
        {
            public static class ScriptBody
            {
                public const string Name = "Script body";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E4235AECC162410EA9319A7A704018B0");
                /// <summary>
                /// This tag ends in 0102, like DocumentTemplate's ProviderIdentifier and Body,
                /// PublicFieldsCardSettings and LinksData; 0xFF070102 exceeds int range, hence
                /// FromUInt32.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xFF070102);
            }
        }
    }
}
