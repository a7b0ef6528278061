
/*
 * Lists the "Document type" category and eleven attributes, each a nested static class holding a
 * display name, an object identifier and a property tag. Callers reach them as
 * DocumentType.Attributes.X.OID or .Tag. No method here runs logic, and each nested class builds
 * its readonly fields once, on first use, with no call order required.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class DocumentType
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document type";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000458925B5007B14F9E8701BF31A503D7D9");
        }

        public static class Attributes
        {

            public static class FieldsUsedCopyingFunctionDocument
            {
                public const string Name = "Fields used copying function the document";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000425B4FE57FAAE43C49B64B9F3816FF2C0");
                /// <summary>
                /// This tag and ReсentFolders' 0x5000101E differ only in the upper word and share
                /// the low word 0x101E, which ServerLibraries' LanguagesForOCR (0x8266101E) also
                /// uses.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5002101E);
            }

            public static class ReсentFolders
            {
                public const string Name = "Recent folders";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042E171181D97745D8B91B661A6464644E");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5000101E);
            }

            public static class ShowObjectModelForm
            {
                public const string Name = "Show ObjectModel Form";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D12FACD2EACD8A2194DF3FD37EF7C45F");
                /// <summary>
                /// 0xACDC000B exceeds int range, which is why the unsigned overload is used, as for
                /// most tags in this class.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xACDC000B);
            }

            public static class Fields
            {
                public const string Name = "Fields";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D2866A33739C4F2FAED9D971478145CE");
                /// <summary>
                /// GenderDictionary.Attributes.Genders uses this same tag value, 0x360F1F00, with a
                /// different object identifier, so a tag alone does not identify one attribute
                /// across categories.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x360F1F00);
            }

            public static class Templates
            {
                public const string Name = "Templates";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E4E34808185847A9867E58BE12CDB962");
                /// <summary>
                /// Fields above passes an in-range value to FromInt32, while 0xF0511F00 needs
                /// FromUInt32; both calls yield a TPropertyTag of the same type.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0511F00);
            }

            public static class FieldsCardSettingsSwitch
            {
                public const string Name = "Fields card settings switch";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FB33E274DFB54CAA9F90D42C5FBB87B2");
                /// <summary>
                /// The switch, public and personal card settings use separate tags (0x8007800B,
                /// 0x800E0102, 0x800F8102), so each is read and written as its own property.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8007800B);
            }

            public static class PublicFieldsCardSettings
            {
                public const string Name = "Public fields card settings";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004363D7E1144394A76B5E6844ACB2115BF");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x800E0102);
            }

            public static class PersonalFieldsCardSettings
            {
                public const string Name = "Personal fields card settings";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042BC7BAF3AF8C41ACBA4C995CF2023B34");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x800F8102);
            }

            public static class SearchPriority
            {
                public const string Name = "Search priority";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000483CB0D6832054C02856491E70D554026");
                /// <summary>
                /// SearchPriority's 0x51040003 fits int, so FromInt32 compiles here without a cast.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x51040003);
            }

			public static class Library
			{
				public const string Name = "Library";

				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049FAB38D691164AAC99EFD0645DAA1533");
				/// <summary>
				/// Library (0x84440F00) and FolderType (0x84430F00) differ by one in the upper
				/// word; both are plain TPropertyTag values, so the compiler would not catch a swap
				/// between them.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x84440F00);
			}

			public static class FolderType
			{
				public const string Name = "Folder type";

				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A8F4033188FB469C94DC9A78B321E0B1");
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x84430F00);
			}
        }
    }
}
