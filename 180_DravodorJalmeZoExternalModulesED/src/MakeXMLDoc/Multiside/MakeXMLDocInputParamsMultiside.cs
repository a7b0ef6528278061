/*
 * Extends the XML document parameters with a Route array of RouteSide entries, each holding
 * Edrpou, Dept, Inn and Name. The inherited Serialize writes Route too, as null when unset.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside
{
    class MakeXMLDocInputParamsMultiside: MakeXMLDocInputParams
    {
        public MakeXMLDocInputParamsMultiside()
        {
        }

        public RouteSide[] Route { get; set; }
    }

    public class RouteSide
    {
        public RouteSide()
        {
        }

        public string Edrpou { get; set; }

        public string Dept { get; set; }

        public string Inn { get; set; }

        public string Name { get; set; }
    }
}
