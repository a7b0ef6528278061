/*
 * Describes the route-point category for transfer to another executor, with its name, its OID and
 * tags for three flags: automatic reporting, positive result and transfer to another employee.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor
{
	public static class RoutePointTransferToAnotherExecutor
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.RoutePoint.Transfer to another executor";
            public static DS.OID ID = Converters.OID.FromString("000000041D3314E862C845599AFC35EF02AF3D8E");

		}

		/// <summary>
		/// Each tag is converted from its number by Converters.PropertyTag.FromUInt32 when its
		/// nested class is first used.
		/// </summary>
		public static class Attributes
		{
			public static class ReportAutomatically
			{
				public const string Name = "Report automatically";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C87000B);
			}
			public static class PositiveResult
			{
				public const string Name = "Positive result";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C88000B);
			}
			public static class TransferToAnotherEmployee
			{
				public const string Name = "Transfer to another employee";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C8A000B);
			}
		}

	}
}
