/*
 * Holds a single task OID, parsed from hex text once, on first access to the class.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecentDocuments.Schema
{
    public static class Task
    {
        public static readonly DS.OID TaskID = OID.FromString("0000000022DDF7D12BD54F39910A10B20972CD91");
    }
}
