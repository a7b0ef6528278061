using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema {
    /// <summary>
    /// Schema of the JalmeZo.Business logic.Reporting.Object with reports category that
    /// provides reporting functionality.
    /// </summary>
    public static class ObjectWithReports {
        /// <summary>
        /// Category from schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Reporting.Object with reports
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Reporting.Object with reports";

            /// <summary>
            /// Category OID: 0000000413C2A7571E0141959FF76A44698E9B68
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000413C2A7571E0141959FF76A44698E9B68");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Templates for generated reports.
            /// </summary>
            public class Templates {
                /// <summary>
                /// Attribute name: Templates
                /// </summary>
                public const string Name = "Templates";

                /// <summary>
                /// Attribute OID: 00000004170856B937874E448E42E70DFAA8A7EA
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004170856B937874E448E42E70DFAA8A7EA");

                /// <summary>
                /// Attribute tag: 0xF0511F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4031848192u);
            }
        }
    }
}
