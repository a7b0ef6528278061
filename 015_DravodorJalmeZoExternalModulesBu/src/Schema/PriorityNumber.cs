
/*
 * Holds constants for the "Priority number" category with two attributes, Number and Used, each
 * with a name, identifier and tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class PriorityNumber
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Priority number";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000401BC976702ED4AD391D61F94670DEC7D");
        }

        public static class Attributes
        {
            public static class Number
            {
                public const string Name = "Number";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EEE55CD5104646328356248CBA330FF7");
                /// <summary>
                /// This is the same tag as the Number attributes of Numerator, ReservedNumber and
                /// SimpleNumerator (0xF0520003); only the OID distinguishes them.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0520003);
            }

            public static class Used
            {
                public const string Name = "Used";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C5FDC8F9A3F943C297D0F4944420ED72");
                /// <summary>
                /// Used shares 0x7079000B with ReservedNumber.Attributes.Used, again with a
                /// different identifier.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7079000B);
            }
        }
    }
}
