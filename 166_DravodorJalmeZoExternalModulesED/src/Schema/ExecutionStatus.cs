/*
 * Describes the execution-status category with its name, its OID and the tags of two attributes:
 * the current executor and the status itself.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class ExecutionStatus
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Execution status";
			public static DS.OID ID = Converters.OID.FromString("0000000443D4850398B6481E9C9B1E874694A5BC");
		}

		public static class Attributes
		{
			public static class CurrentExecutor
			{
				public const string Name = "Current executor for document";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4CBB0F00);
			}
			/// <summary>
			/// Inside Attributes this simple name means the nested class, so code here must qualify
			/// the outer ExecutionStatus to reach it.
			/// </summary>
			public static class ExecutionStatus
			{
				public const string Name = "Execution status";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x4CBA001E);
			}
		}
	}
}
