/*
 * Lists five employee template OIDs, each set from a literal before EmployeeTemplates is first
 * used and read through its TEMPLATE_ name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public class EmployeeTemplates
	{
		public static DS.OID TEMPLATE_BOSS = OID.FromString( "000000006D7BB4B399B048078B9752E7E14CE831" );
		public static DS.OID TEMPLATE_BOSS_LIGHT = OID.FromString( "0000000018E2F9D8B8AB4AAE90EB5618FADD988D" );
		public static DS.OID TEMPLATE_KANCELARIA = OID.FromString( "0000000001307D1C59ED4F47B6A79C91A6000044" );
		public static DS.OID TEMPLATE_CONTROLLER = OID.FromString( "0000000025B1172B530B4DFC978C8831F5B99686" );
		public static DS.OID TEMPLATE_EXECUTOR = OID.FromString( "0000000013041BEA01F84A78945922A3D4E795DA" );
	}
}
