/*
 * Gives the EDMS distribution list one OID, reachable both as DistributionListEDMS.OID and as
 * Category.OID, plus the name, OID and tag of its mailing addresses attribute.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ASInterfaces = DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public static class DistributionListEDMS
	{
		public static readonly ASInterfaces.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004965CE00B9254467DA7CD989FE6875E15" );

		public static class Category
		{
			public const string Name = "JalmeZo.System.Messaging.Distribution list.EDMS";
			/// <summary>
			/// Qualified with the outer class name because a bare OID here would bind to this field
			/// itself; reading the outer field starts the outer class's initialization first, so
			/// this field gets the parsed value.
			/// </summary>
			public static readonly ASInterfaces.OID OID = DistributionListEDMS.OID;
		}

		public static class Attributes
		{
			public static class MailingAddresses
			{
				public const string Name = "Mailing addresses";
				public static readonly ASInterfaces.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString( "00000004332A526AD54E45528725235CA0FBA55E" );
				public static readonly ASInterfaces.TPropertyTag Tag = PropertyTag.FromUInt32( 0x360F1F00 );
			}
		}
	}
}
