/*
 * Describes the payment account report category and its ReportTemplate attribute, which has a
 * name, an object identifier and a property tag.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
	public class PaymentAccountReport
	{

		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Reporting.Payment account report";
			/// <summary>
			/// Parsed once, on first use.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AFDB06AF2DEF4D6AA790718444A346A4");
		}
		public class Attributes
		{
			/// <summary>
			/// Its Tag equals the one in ControlableReport's ReportTemplate; only the OID tells the
			/// two attributes apart.
			/// </summary>
			public class ReportTemplate
			{
				public const string Name = "ReportTemplate";                 
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A7254767D8614F1FACEB99CF658BB1C9");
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
