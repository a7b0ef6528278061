/*
 * Serves as the data object for a report. It holds the row list, a settable report-type caption
 * and column headers; most headers are read from resources, while the execution-date and notes
 * headers are fixed literals.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	public class ControlReport
	{
		private List<ControlInformation> _ControlInformations;
		private string _ReportTypeText = string.Empty;

		public ControlReport()
		{
			this._ControlInformations = new List<ControlInformation>();
		}

		/// <summary>
		/// The setter replaces the list outright, so a null assignment leaves the report with no
		/// list.
		/// </summary>
		public List<ControlInformation> ControlInformations
		{
			get
			{
				return this._ControlInformations;
			}
			set
			{
				this._ControlInformations = value;
			}
		}

		public string HeaderNumber
		{
			get
			{
				return Resource.Header_Number;
			}
		}
		public string HeaderDateIncoming
		{
			get
			{
				return Resource.Header_DateIncoming;
			}
		}
		public string HeaderContent
		{
			get
			{
				return Resource.Header_Content;
			}
		}
		public string HeaderExecutor
		{
			get
			{
				return Resource.Header_Executor;
			}
		}
		public string HeaderConsiderationResult
		{
			get
			{
				return Resource.Header_ConsiderationResult;
			}
		}
		public string HeaderAddress
		{
			get
			{
				return Resource.Header_Address;
			}
		}
		public string HeaderFullName
		{
			get
			{
				return Resource.Header_FullName;
			}
		}

		public string HeaderDateExecution
		{
			get
			{
				// Fixed text, not a resource, so it is not localized.
				return "Control";
			}
		}

		public string HeaderNotes
		{
			get
			{
				return "Notes";
			}
		}
		public string ReportTypeText
		{
			get
			{
				return this._ReportTypeText;
			}
			set
			{
				this._ReportTypeText = value;
			}
		}
	}
}
