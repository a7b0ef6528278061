/*
 * Describes the controllable report category by name and identifier, and its ReportTemplate
 * attribute, which carries both an object identifier and a property tag.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
	public class ControlableReport
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Reporting.Controlable Report";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AE0F9BEFC22148BD98A035CBCABCA1F8");
		}
		public class Attributes
		{
			/// <summary>
			/// Has the same Name and Tag value as ReportTemplate in PaymentAccountReport but a
			/// different OID, so the tag alone does not tell the two apart.
			/// </summary>
			public class ReportTemplate
			{
				public const string Name = "ReportTemplate";
				/// <summary>
				/// 
				/// Default name ReportTemplate
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044D56B39F96584CF288838C30415BA883");
				/// <summary>
				/// 
				/// Type Binary
				/// Name ReportTemplate
				/// Description 
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x849F001E);
			}
		}
	}
}
