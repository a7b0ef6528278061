/*
 * Names, OIDs and property tags for the user-with-acting-actors category and its two attributes:
 * acting actors and distribution delegated for a time.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema
{
    public static class UserWithActingActors
    {
        public static class Category
        {
            public const string Name = "JalmeZo.System.Access control.Roles.User with acting actors";
            /// <summary>
            /// These members are named ID, so the bare OID here resolves to the Converters.OID type
            /// from the using directive rather than to a field.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("000000046E86BFF402BC4BCBB3E4DB14DDEB55B4");
        }

        public static class Attributes
        {
            public static class ActingActors
            {
                public const string Name = "Acting actors";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x36101F00);
                public static DS.OID ID = OID.FromString("00000004DFC4BA7CF08B44D6A77F69B3BAC8E6AC");
            }

            public static class DistributionDelegatedForATime
            {
                public const string Name = "Distribution delegated for a time";
                /// <summary>
                /// 0xA99F1F00 exceeds int.MaxValue, so FromUInt32 is the parser that accepts this
                /// literal.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xA99F1F00);
                public static DS.OID ID = OID.FromString("00000004B849932CBC4D42DA897B1074D3C1F96E");
            }
        }
    }
}
