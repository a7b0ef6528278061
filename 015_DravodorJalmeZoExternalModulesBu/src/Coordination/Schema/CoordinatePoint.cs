using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema {
    /// <summary>
    /// Schema of the JalmeZo.Business logic.Coordination.Coordinate point category that implement
    /// coordinate point functionality for Dravodor.JalmeZo.Server.UserInterface.Client.Coordination.CoordinationItem item.
    /// </summary>
    public static class CoordinatePoint {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Coordination.Coordinate point
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Coordination.Coordinate point";

            /// <summary>
            /// Category OID: 0000000488A5C86766414E5D84E6143243DD9137
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000488A5C86766414E5D84E6143243DD9137");
        }

        /// <summary>
        /// Attributes of the category.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Coordination result text.
            /// </summary>
            public static class CoordinationResult {
                /// <summary>
                /// Property name: Coordination result
                /// </summary>
                public static readonly string Name = "Coordination result";

                /// <summary>
                /// Property tag: 0x50B00F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50B00F00");

                /// <summary>
                /// Property OID: 000000040367DBB4A0034675B2529AB65D4B353E
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040367DBB4A0034675B2529AB65D4B353E");
            }

            /// <summary>
            /// Date when performer reviews assigned point job (document).
            /// </summary>
            public static class ExaminationDate {
                /// <summary>
                /// Property name: Examination date
                /// </summary>
                public static readonly string Name = "Examination date";

                /// <summary>
                /// Property tag: 0x50A40040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A40040");

                /// <summary>
                /// Property OID: 000000049B089457B18048DBB4304D322385E304
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049B089457B18048DBB4304D322385E304");
            }

            /// <summary>
            /// Simple debug for opened external modules.
            /// </summary>
            public static class PR_BODY {
                /// <summary>
                /// Property name: PR_BODY
                /// </summary>
                public static readonly string Name = "PR_BODY";

                /// <summary>
                /// Property tag: 0x10000102
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x10000102");

                /// <summary>
                /// Property OID: 000000044327451E76704B7F93805C75F59567CF
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044327451E76704B7F93805C75F59567CF");
            }
        }
    }
}
