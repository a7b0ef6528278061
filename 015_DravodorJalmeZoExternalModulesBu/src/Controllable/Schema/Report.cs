/*
 * Holds the identifiers for the report category: its name, its OID, and two attribute property
 * tags with their display names.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema
{
	public class Report
	{
		public class Category
		{
			public const string Name = "JalmeZo.Business logic.Report.Report";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045BB6C31DEC7F415B9C57D2B04598E286");
		}

		public class Attributes
		{
			public class TypeReport
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5D12001E);
				public const string Name = "TypeReport";
			}

			public class HeaderOfReport
			{
				/// <summary>
				/// This is the same tag value as
				/// Controllable.Attributes.GroundsForRemovalFromControl, so the two attributes
				/// share one tag.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7647001E);
				public const string Name = "Header report";
			}
		}
	}
}
