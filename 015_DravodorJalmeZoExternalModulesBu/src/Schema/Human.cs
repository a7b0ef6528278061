
/*
 * Gives constants for the "Human" category: a Gender attribute identifier, plus FisrtName,
 * LastName, BirthDay and SecondName. Each of those four holds a property name string and a tag
 * parsed from a hex string.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Human
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Human";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CDFF7C2FA36E45558347001C7A1A81F3");
        }

        public static class Attributes
        {
			/// <summary>
			/// Inside Attributes, this nested Gender hides the top-level Schema.Gender class, so
			/// code placed there must qualify the name to reach Male and Female.
			/// </summary>
			public static class Gender
			{
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A3C37441BDBE4E41BD747CCDEC8B6021");
			}

			public static class FisrtName
			{
				public static readonly string Name = "PR_GIVEN_NAME";
				/// <summary>
				/// These four tags are parsed from strings by FromString instead of being built
				/// from integer literals, so the compiler cannot check them, and any problem
				/// appears only when the class is first initialized.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x3A06001E");
			}

			public static class LastName
			{
				public static readonly string Name = "PR_SURNAME";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x3A11001E");
			}

			public static class BirthDay
			{
				public static readonly string Name = "PR_BIRTHDAY";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x3A420040");
			}

			public static class SecondName
			{
				public static readonly string Name = "PR_MIDDLE_NAME";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x3A44001E");
			}
        }
    }
}
