using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Расширитель категории "Подразделение".
	/// </summary>
	public class Department
	{
		/// <summary>
		/// Категория "Подразделение.EDI".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Department.EDI";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("00000004058B2B6A22934780B4DD6A0359FEA04E");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Входящие утверждённые.
			/// </summary>
			public static class EDIApprovedInboxFolder
			{
				/// <summary>
				/// Name and tag of the department's approved-inbox attribute; the tag must stay
				/// distinct from the rejected-inbox tag below.
				/// </summary>
				public const string Name = "EDIApprovedInboxFolder";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8BF00F00);
			}

			/// <summary>
			/// Входящие отклонённые.
			/// </summary>
			public static class EDIRejectedInboxFolder
			{
				/// <summary>
				/// Name and tag of the department's rejected-inbox attribute; a tag equal to the
				/// approved one would send both outcomes to one folder.
				/// </summary>
				public const string Name = "EDIRejectedInboxFolder";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8BF10F00);
			}
		}
	}
}
