/*
 * Schema constants for the routes root: its object identifier, its category, and five attributes.
 * Four attributes carry a name, a tag parsed from hex text and an identifier, while the last has
 * only a name and a tag given as a number.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public static class RoutesRoot
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000060520EDD05804CCEA3FAB302495562FC");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes.RoutesRoot";
            /// <summary>
            /// The full namespace is needed because inside Category the simple name OID means this
            /// field.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000433BC07753B04486C84899665C45E4470");
        }

        public static class Attributes
        {
            public static class Objects
            {
                public const string Name = "Objects";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x85301F00");
                /// <summary>
                /// The tag is readonly but the identifier is a plain static, so code can reassign
                /// the identifier while the tag stays fixed.
                /// </summary>
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004B3BA2976D22F4D44AC744CB0020CFE7D");
            }

            public static class RightDeleteRoutesInDocuments
            {
                public const string Name = "Right to delete routes in the documents";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8532000B");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000468D6332D162042DCB79E2AB8444A5482");
            }

            public static class PersonalWorkflowsOperators
            {
                public const string Name = "Personal workflows operators";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x4727000B");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000401BA0C5FED9A453E8FD3876AA8785A3D");
            }

            public static class RoutesVisibleToAllDefaultState
            {
                public const string Name = "Routes visible to all default state";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8207000B");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000049F164A0B7F144C56A6706C4C180EDABC");
            }

            public static class ExpandActiveWorkflows
            {
                /// <summary>
                /// The display name says "running" while the class says ExpandActiveWorkflows; code
                /// matching on Name must use this exact text.
                /// </summary>
                public const string Name = "Expand running workflows";
                /// <summary>
                /// No identifier is declared, so this attribute can be reached only by its tag,
                /// which comes from FromUInt32 rather than text.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x4886000B);
            }
        }
    }
}
