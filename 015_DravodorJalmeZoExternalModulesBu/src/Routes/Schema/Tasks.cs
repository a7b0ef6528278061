
/*
 * Fixed identifiers for two tasks, held in plain static fields that any code can reassign.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Tasks
    {
        public static DS.OID RouteConverterTaskOID = OID.FromString("00000000C801751B179A44A697C4779BBC4911C9");
        public static DS.OID TemporaryWorkflowsRemovingTaskID = OID.FromString("0000000086C3138034EE47358C782779C51E20C7");
    }
}
