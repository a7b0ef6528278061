/*
 * Schema constants for the WinWord report category, whose name extends the report category's name,
 * and five attributes. Each attribute has a name, a tag built from a number and an identifier
 * exposed as Id. The first two names are upper-case identifiers rather than display text, so
 * lookups by name must match them exactly.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema
{
    public class ReportWinWord
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Reporting.Report.WinWord";
            /// <summary>
            /// The full namespace is needed because the simple name OID inside Category refers to
            /// this field.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004BFBB079852774D2A84BC923F5497D88A");
        }

        public static class Attributes
        {
            public class TemplateFileName
            {
                public const string Name = "WINWORD_TEMPLATE_FILENAME";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5F18001E);
                /// <summary>
                /// The field is named Id, so the plain name OID here binds to the converter type.
                /// </summary>
                public static readonly DS.OID Id = OID.FromString("0000000412E73F8A7BF544F1B7040AFA98B73823");
            }

            public class TemplateSettingsFileName
            {
                public const string Name = "WINWORD_TEMPLATE_SETTINGS_FILENAME";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5F17001E);
                public static readonly DS.OID Id = OID.FromString("00000004FDF5062219FF41058977113F787CFA9C");
            }

            public class DoNotTruncateLongStrings
            {
                public const string Name = "Do not truncate long strings";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xAFD5000B);
                public static readonly DS.OID Id = OID.FromString("0000000441EA5009FE104E29A2B0EC7F2A2BD86F");
            }

            public class UseClientEngine
            {
                public const string Name = "Use client engine";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xAFD6000B);
                public static readonly DS.OID Id = OID.FromString("00000004234D600884F74BF59CE017272D4E75EA");
            }

            public class ResultInPDF
            {
                public const string Name = "Result in PDF";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xAFD7000B);
                public static readonly DS.OID Id = OID.FromString("00000004F5D1ECDE77354F849B41D815F6B6D2AC");
            }
        }
    }
}
