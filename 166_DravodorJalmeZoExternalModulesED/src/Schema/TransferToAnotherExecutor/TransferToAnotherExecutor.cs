/*
 * Describes the transfer-to-another-executor category with its OID and the tags of a single
 * Employee attribute and a plural Employees attribute.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor
{
	/// <summary>
	/// The class has the same name as its namespace, so code elsewhere may need the full path to
	/// reach it.
	/// </summary>
	public static class TransferToAnotherExecutor
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Transfer to another executor";
            public static DS.OID ID = Converters.OID.FromString("00000004EBAD3257E4594EEAADD42BBE63C9F0BF");

        }

		public static class Attributes
		{
			public static class Employee
			{
				public const string Name = "Employee";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C830F00);
			}
			public static class Employees
			{
				public const string Name = "Employees";
				public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C841F00);
			}
		}
	}

}
