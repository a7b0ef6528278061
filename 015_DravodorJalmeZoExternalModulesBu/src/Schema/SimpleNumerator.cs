/*
 * Declares the "Simple numerator" category with a Number attribute and a LinkedFolders attribute,
 * each with a display name, an identifier and a tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class SimpleNumerator
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Simple numerator";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000490BA3602EDAD48B08DE4176ABBD758EB");
        }

        public static class Attributes
        {
            public static class Number
            {
                public const string Name = "Number";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047043959E4B054246ABD470B1C68FABBE");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0520003);
            }

			public static class LinkedFolders
			{
				/// <summary>
				/// The display name is "Folders", not the class name, so match on this string when
				/// looking the attribute up by Name.
				/// </summary>
				public const string Name = "Folders";

				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045E1EFCD1096A440AB07585622E6A98E9");
				/// <summary>
				/// 0x360E1F00 is one below DocumentType Fields' 0x360F1F00 in the upper word, and
				/// Number above again shares 0xF0520003 with the other numerator classes.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360E1F00);
			}
        }
    }
}
