
/*
 * Holds constants for the "Server libraries" category: attributes for multiline field line count,
 * OCR languages, zip-archive checking and its maximum size, PDF generation with QR codes, QR code
 * size and a program path. Six of the seven attribute classes carry a name, an identifier and a
 * tag, while QRCodeSize carries only a name and a tag. Every value is fixed once its nested class
 * is initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class ServerLibraries
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Server libraries";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F45C4EC3C7054C74BBD8826BF8E71847");
        }

        public static class Attributes
        {
            public static class TheNumberOfLinesInMultilineField
            {
                public const string Name = "The number of lines in a multiline field";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B3894789C32244BE980E1C5073C8A0F1");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x806F0003);
            }

            public static class LanguagesForOCR
            {
                public const string Name = "Languages for OCR";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047A7BA9CA141248C7856F2E4257141561");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8266101E);
            }

            public static class CheckZipArchive
            {
                public const string Name = "Check zip-archive";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004023C74469E984D1E8945ABED6D3CCAB6");
                /// <summary>
                /// CheckZipArchive and GeneratePDFAndAddQRCodes share the low word 000B with
                /// ShowObjectModelForm, LinksExist, Autoregistration and both Used attributes.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8299000B);
            }

            public static class MaximumSizeZipArchiveChecked
            {
                public const string Name = "Maximum size of the zip-archive to be checked";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045FD6E5B26C1343F5AE7AA318177B5FE2");
                /// <summary>
                /// MaximumSizeZipArchiveChecked is the only attribute in these schema classes whose
                /// tag ends in 0014.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x82A90014);
            }

            public static class GeneratePDFAndAddQRCodes
            {
                public const string Name = "Generate PDF and add QR codes";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F796C9F3590243ECAF02333084DB0F79");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x82B0000B);
            }

            public static class QRCodeSize
            {
                /// <summary>
                /// QRCodeSize declares no OID, so callers that look attributes up by identifier
                /// cannot reach it; only Name and Tag are available.
                /// </summary>
                public const string Name = "QR code size";

                /// <summary>
                /// 0x29A50002 is the only tag in this class below 0x80000000, so it would also fit
                /// FromInt32.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x29A50002);
            }

            public static class LibreOfficeProgrammPath
            {
                public const string Name = "LibreOffice programm path";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ADEE22FC91274ECDB3C3A1180F6ABB1E");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x82AB001E);
            }
        }
    }
}
