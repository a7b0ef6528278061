/*
 * Declares identifiers for online help. Dictionary has the dictionary object's identifier, its
 * category and a Records attribute tag. OnlineHelpRecord has a record category and a URL attribute
 * tag. DictionaryID sits directly on Dictionary, next to its nested Category class, instead of
 * under an Objects class as elsewhere.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp
{
    public static class Schema
    {

        public static class Dictionary
        {
            public static readonly DS.OID DictionaryID = OID.FromString("0000000095829F40725C4F04B19663FC4CBC6940");
            public static class Category
            {
                public const string Name = "JalmeZo.Business logic.Online help dictionary";
                public static readonly DS.OID ID = OID.FromString("0000000425EF96BB02A4426DBD8E8B80C8528F60");
            }
            public static class Attributes
            {
                public static class Records
                {
                    public const string Name = "Records";
                    /// <summary>
                    /// The same numeric value, 0x360F1F00, is the tag of
                    /// Schema.Dictionary.Attributes.Documents, which builds it with FromInt32
                    /// instead of FromUInt32.
                    /// </summary>
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
                }
            }
        }

        public static class OnlineHelpRecord
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Business logic.Online help";
                public static readonly DS.OID ID = OID.FromString("00000004BC7954ACD44240F4B966527E7DF5AD3E");
            }

            public static class Attributes
            {
                public static class URL
                {
                    public const string Name = "URL";
                    /// <summary>
                    /// URL is the only attribute declared for the online help record category.
                    /// </summary>
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x9374001E);
                }
            }
        }

    }
}
