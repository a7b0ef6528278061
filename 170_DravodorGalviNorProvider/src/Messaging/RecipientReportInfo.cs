using System;

namespace Dravodor.GalviNor.Provider.Messaging
{
	/// <summary>
	/// The report of one recipient of a message package, written to and read from a package's report
	/// list as "address[/RT:CC|/RT:BCC]#(code,yyyyMMddHHmmss)comment". Code 0 is a success; -1 marks a
	/// report line that could not be read.
	/// </summary>
	public class RecipientReportInfo
	{
		private const string _CCTag = "/RT:CC";
		private const string _BCCTag = "/RT:BCC";

		public RecipientReportInfo(string mailAddress, DateTime reportTime, int errorCode)
		{
			MailAddress = mailAddress;
			ReportTime = reportTime;
			ErrorCode = errorCode;
			RecipientType = "To";
		}

		internal RecipientReportInfo(string reportString)
		{
			if (string.IsNullOrEmpty(reportString))
			{
				throw new ArgumentNullException("reportString");
			}
			RecipientType = "To";
			string[] parts = reportString.Split('#');
			int closingParenthesis = parts.Length == 2 ? parts[1].IndexOf(')') : -1;
			string[] codeAndTime = closingParenthesis < 0 ? new string[0] : parts[1].Substring(0, closingParenthesis).Replace("(", "").Split(',');
			int errorCode;
			DateTime reportTime;
			if (codeAndTime.Length != 2 || !int.TryParse(codeAndTime[0], out errorCode)
				|| !Converters.TryParseTimeString(codeAndTime[1], DateTimeKind.Local, out reportTime))
			{
				ReportText = "Failed to parse report stirng." + Environment.NewLine + "String data: " + reportString;
				ReportTime = DateTime.UtcNow;
				ErrorCode = -1;
				return;
			}
			MailAddress = parts[0];
			if (parts[0].EndsWith(_CCTag))
			{
				MailAddress = parts[0].Substring(0, parts[0].Length - _CCTag.Length);
				RecipientType = "CC";
			}
			else if (parts[0].EndsWith(_BCCTag))
			{
				MailAddress = parts[0].Substring(0, parts[0].Length - _BCCTag.Length);
				RecipientType = "Bcc";
			}
			ErrorCode = errorCode;
			ReportTime = reportTime;
			ReportText = parts[1].Substring(closingParenthesis + 1);
			if (ReportText.Length == 0 && errorCode != 0)
			{
				ReportText = string.Format("Unknown error. Error code {0}.", errorCode);
			}
		}

		/// <summary>
		/// "To", "CC" or "Bcc".
		/// </summary>
		public string RecipientType { get; set; }

		public string MailAddress { get; set; }

		public int ErrorCode { get; set; }

		public DateTime ReportTime { get; set; }

		public string ReportText { get; set; }

		public override string ToString()
		{
			string tag = RecipientType == "CC" ? _CCTag : RecipientType == "Bcc" ? _BCCTag : string.Empty;
			return string.Format("{0}{1}#({2},{3}){4}", MailAddress, tag, ErrorCode, Converters.TimeToString(ReportTime.ToLocalTime()), ReportText);
		}
	}
}
