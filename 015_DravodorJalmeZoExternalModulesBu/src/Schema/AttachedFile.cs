/*
 * Defines the attached file category and its two attributes, file name and body, each with a name,
 * an identifier and a tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class AttachedFile
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Attached file";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F09EE269208449FAA1BFA91712EA2692");
        }

        public static class Attributes
        {
            public static class FileName
            {
                public const string Name = "File name";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000464834D0011D4434DB69F29F3B1770040");
                /// <summary>
                /// The tag goes through FromInt32, which the literal allows because it is below
                /// 0x80000000. In C# a hex literal at or above that value has type uint and cannot
                /// be passed to FromInt32 without a cast, so such tags elsewhere use FromUInt32 or
                /// FromString.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x3704001E);
            }

            public static class Body
            {
                public const string Name = "Body";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E7366ADE79144322ADD26056C66E2E49");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x37010102);
            }
        }
    }
}
