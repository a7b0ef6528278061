using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
	/// <summary>
	/// Approval report category. Its attribute class is nested inside Category, not beside it as in
	/// the other reports.
	/// </summary>
	public class ApprovalReport
	{
		
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Reporting.Approval Report";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B9B90EE52BF4461AB8200B6DD4707858");
			public class Attributes
			{
				/// <summary>
				/// The report definition file is stored as an attribute. Callers locate it by this
				/// tag.
				/// </summary>
				public static class RdlcFileForReport
				{
					/// <summary>
					/// 
					/// Default name Rdlc file for report
					/// </summary>
					public const string Name = "Rdlc file for report";

					/// <summary>
					/// 
					/// Type Binary
					/// Name Rdlc file for report
					/// Description 
					/// </summary>
					public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8437001E);
				}
			}
		}       
	}
}
