/*
 * Holds fixed identifiers for the routing-documents module as nested static classes: the module
 * name, execution category names each paired with an object ID parsed from a hex string, and one
 * attribute name paired with a property tag built from a 32-bit number. Callers read them by path,
 * such as Executions.Examination.Category.OID, and each class sets its values when it is first
 * touched.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    public static class ExternalModule
    {
        public const string Name = "EDMS.RoutingDocuments";
    }

    public static class Executions
    {
        public static class Examination
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Execution.Examination";
                /// <summary>
                /// Parsing happens in the static initializer, so a string that fails to parse would
                /// surface as a TypeInitializationException on first access to this class.
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C6A339A37052427E8B669B504D8DE07A");
            }
        }

        public static class ExecutionHandClosing
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Execution.Execution hand closing";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E1B6834140F74E07805DAEBF363924FE");
            }
        }
        public static class ExecutionAutoClose
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Execution.Execution auto close";
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F40394D46B704BD698E5643E954762E0");
            }
        }
        public static class Task
        {
            /// <summary>
            /// This category and the one below expose their identifier as ID rather than OID, so
            /// callers must use that name.
            /// </summary>
            public static class Category
            {
                public const string Name = "Dravodor.Document.CA.Task";
                public static DS.OID ID = OID.FromString("000000042F0D8352BF654462978A19CDE7886081");
            }
        }

        public static class DocumentWithTasksPanel
        {
            public static class Category
            {
                public const string Name = "JalmeZo.EDMS.Routing documents.Document with tasks panel";
                public static DS.OID ID = OID.FromString("0000000444DE06CE36A74AF0BC9D7B5CE57D02D5");
            }
            public static class Attributes
            {
                public static class EDMS_FIELD_DOCUMENT_EXECUTION
                {
                    public const string Name = "EDMS_FIELD_DOCUMENT_EXECUTION";
                    /// <summary>
                    /// The tag comes from the unsigned integer through PropertyTag.FromUInt32, and
                    /// the Name string matches the enclosing class name.
                    /// </summary>
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2154045184u);
                }
            }
        }
    }
}
