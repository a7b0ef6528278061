/*
 * Defines the department category's name and OID and the tag of its single attribute, each
 * converted by Converters when its class is first touched.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class Department
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Department";
			public static DS.OID ID = Converters.OID.FromString("0000000473A62E84D2034E488611631417A55204");
		}

		public static class Attributes
		{
			public static class ForExecutionToDepartment
			{
				/// <summary>
				/// The stored name differs from the class name ForExecutionToDepartment.
				/// </summary>
				public const string Name = "Incoming to department";
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x680E0F00);
			}
		}
	}
}
