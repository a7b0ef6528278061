/*
 * Defines three execution categories, each as a nested Category class that pairs a constant name
 * with a DS.OID identifier. The names are compile-time constants, while each OID is built from its
 * string by ApplicationServer.Converters.OID.FromString when that Category class is first
 * initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces.Schema
{
    public static class Executions
    {
        public static class Examination
        {
            public static class Category
            {
                /// <summary>
                /// A const string is copied into each calling assembly at compile time, so changing
                /// it needs those callers rebuilt.
                /// </summary>
                public const string Name = @"JalmeZo.EDMS.Execution.Examination";
                /// <summary>
                /// This is static readonly rather than const because the value comes from a method
                /// call; it is computed once per type and then shared by every reader.
                /// </summary>
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004C6A339A37052427E8B669B504D8DE07A");
            }
        }
        public static class ExecutionAutoClose
        {
            public static class Category
            {
                public const string Name = @"JalmeZo.EDMS.Execution.Execution auto close";
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004F40394D46B704BD698E5643E954762E0");
            }
        }
        public static class ExecutionHandClosing
        {
            public static class Category
            {
                public const string Name = @"JalmeZo.EDMS.Execution.Execution hand closing";
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E1B6834140F74E07805DAEBF363924FE");
            }
        }
    }
}
