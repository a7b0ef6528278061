/*
 * Gives the name and object identifier of a reporting category whose name string ends in Task
 * rather than in the class name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
	public class ReportOnControl        //Задание на контроль
	{
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Task";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E1A9E714B2AD4E97BEAF2917037ED711");
        }              
	}
}
