/*
 * Holds four fixed control-status object identifiers, each parsed from hex text once at type
 * initialization. Three share names with the summary-folder entries in FoldersInObjects, but those
 * are property tags, not OIDs, so the two sets are not interchangeable.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public class StatusControl
    {
        public static DS.OID ToControl = OID.FromString("00000004801809FE000C4B16B53B1FE51F4566AB");
        public static DS.OID Control = OID.FromString("000000049134D2CBE7F940FB9D89A353902C31B0");
        public static DS.OID TakenOffFromControl = OID.FromString("00000004AF1ADDA669964592A205937204FE2E5D");
        public static DS.OID NotControllable = OID.FromString("00000004C442670FE348451592A7068CE7FE2972");
       
    }
}
