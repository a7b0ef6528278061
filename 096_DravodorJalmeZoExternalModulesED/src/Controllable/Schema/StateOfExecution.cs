/*
 * Holds two fixed object identifiers, Full and Partly, each parsed from hex text once, when the
 * class is first accessed.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public class StateOfExecution
    {
        public static DS.OID Full = OID.FromString("0000000433227B10E9254D279BA452F0DA6D5D26");
        public static DS.OID Partly = OID.FromString("00000004BDA8265E5C7246B18D6EC42B74E2DE37");
    }
}
