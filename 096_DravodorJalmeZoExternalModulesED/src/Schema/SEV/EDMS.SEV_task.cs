/*
 * Holds one fixed object identifier for the SEV task, parsed from hex on first use.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    public static class Task
    {
        /// <summary>
        /// Task task
        /// </summary>
        public static DS.OID TaskID = OID.FromString("000000002FBFA7C0794E447B8F90D8884E848C85");
    }
}
