
/*
 * Describes the "Numerator" category with four attributes: Number, ReservedNumbers,
 * PriorityNumbers and Autoregistration, each with a name, identifier and tag. The ReservedNumber
 * and PriorityNumber classes describe separate categories whose own Number attribute uses this
 * same tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Numerator
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Numerator";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B058D0978AF34703A977EA7FC397A7C2");
        }

        public static class Attributes
        {
            public static class Number
            {
                public const string Name = "Number";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BED4F0F3C13047FD9FFB3C8D53B9DC0F");
                /// <summary>
                /// This tag, 0xF0520003, is also the Number tag of PriorityNumber, ReservedNumber
                /// and SimpleNumerator; only the object identifiers differ, so match on OID
                /// whenever the category matters.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0520003);
            }

            public static class ReservedNumbers
            {
                public const string Name = "Reserved numbers";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000472F1DA8CC8FF4426ABB28FD3144F6416");
                /// <summary>
                /// ReservedNumbers (0x80EC1F00) and PriorityNumbers (0x80ED1F00) sit directly below
                /// NumeratorDictionary's Numerators tag, 0x80EE1F00, and all three end in 1F00.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80EC1F00);
            }

			public static class PriorityNumbers
			{
				public const string Name = "Priority numbers";
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042D935EBFD100422D9359AFD95E935915");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80ED1F00);
			}

			public static class Autoregistration
			{
				public const string Name = "Autoregistration";

				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DCCAFAFB8A604294BF237D9440D9C885");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8115000B);
			}
        }
    }
}
