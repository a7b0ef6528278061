/*
 * Holds one report row as nine independent text fields, such as number, incoming date, content,
 * executor and notes, which are filled by report generation and bound to the report viewer.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	public class ControlInformation
	{
		public string NumberInfo
		{
			get;
			set;
		}
		public string DateIncomingInfo
		{
			get;
			set;
		}
		public string ContentInfo
		{
			get;
			set;
		}
		public string ExecutorInfo
		{
			get;
			set;
		}
		public string AddressInfo
		{
			get;
			set;
		}
		public string FullNameInfo
		{
			get;
			set;
		}
		public string ConsiderationResultInfo
		{
			get;
			set;
		}
		public string DateExecutionInfo
		{
			get;
			set;
		}
		public string NotesInfo
		{
			get;
			set;
		}
	}
}
