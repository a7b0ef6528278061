/*
 * Holds one recipient's delivery report and converts it to and from a text line shaped as address,
 * an optional /RT:CC or /RT:BCC suffix, '#', a parenthesized "code,time" pair, then a free
 * comment. The internal constructor parses such a line step by step, and a failure at any step
 * stops parsing and records a parse error instead. The public constructor builds a report from
 * parts, and ToString writes the same layout back with the time formatted by Program.TimeToString.
 */
using System;
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	public class RecipientReportInfo
	{
		/// <summary>
		/// Defaults to To, which the public constructor leaves in place; the parsing constructor
		/// sets it from the address suffix.
		/// </summary>
		private string _RecipientType = "To";
		public string RecipientType
		{
			get { return _RecipientType; }
			set { _RecipientType = value; }
		}

		private string _MailAddress;
		public string MailAddress
		{
			get { return _MailAddress; }
			set { _MailAddress = value; }
		}

		private int _ErrorCode;
		public int ErrorCode
		{
			get { return _ErrorCode; }
			set { _ErrorCode = value; }
		}

		private DateTime _ReportTime;
		public DateTime ReportTime
		{
			get { return _ReportTime; }
			set { _ReportTime = value; }
		}

		private string _ReportText;
		public string ReportText
		{
			get { return _ReportText; }
			set { _ReportText = value; }
		}

		internal RecipientReportInfo(string reportString)
		{
			if(string.IsNullOrEmpty(reportString))
			{
				throw new ArgumentNullException("reportString");
			}
			// Exactly one '#' is required, so an address or comment containing '#' fails here.
			string[] parts = reportString.Split(new char[] {'#'});
			if(parts.Length != 2)
			{
				_MakeParsingError(reportString + ". Failed to split address and error code with report time."); return;
			}

			string addressPart = parts[0];
			// Example: "user@host/RT:CC" gives address "user@host" and type CC; suffix matching is
			// case-sensitive.
			if(addressPart.EndsWith(CCInReportStringTag))
			{
				_MailAddress = addressPart.Substring(0, addressPart.Length - CCInReportStringTag.Length);
				_RecipientType = "CC";
			}
			else if(addressPart.EndsWith(BCCInReportStringTag))
			{
				_MailAddress = addressPart.Substring(0, addressPart.Length - BCCInReportStringTag.Length);
				_RecipientType = "Bcc";
			}
			else
			{
				_MailAddress = addressPart;
				_RecipientType = "To";
			}


			// The first ')' closes the code and time group; everything after it becomes the
			// comment.
			int closingParenthesis = parts[1].IndexOf(")");
			if(closingParenthesis < 0)
			{
				_MakeParsingError(reportString); return;
			}
			closingParenthesis += 1;
			string codeWithTimePart = parts[1].Substring(0, closingParenthesis);
			string commentPart = parts[1].Substring(codeWithTimePart.Length, parts[1].Length - codeWithTimePart.Length);
			// Removing every parenthesis leaves "code,time"; a time text that itself contains a
			// comma fails the two-part check below.
			codeWithTimePart = codeWithTimePart.Replace("(", "");
			codeWithTimePart = codeWithTimePart.Replace(")", "");
			parts = codeWithTimePart.Split(new char[] { ',' });
			if(parts.Length != 2)
			{
				_MakeParsingError(reportString + ". Failed to split error code and report time."); return;
			}
			if(!int.TryParse(parts[0], out _ErrorCode))
			{
				_MakeParsingError(reportString + ". Failed to parse error code."); return;
			}
			
			if(!Program.TryParseTimeString(parts[1], DateTimeKind.Local, out _ReportTime))
			{
				_MakeParsingError(reportString + ". Failed to parse report time."); return;
			}

			// With no earlier text the comment is taken as is; otherwise a non-blank comment is
			// trimmed, given a final period and a lowercase first letter, then appended after a
			// fixed label.
			if(string.IsNullOrEmpty(_ReportText))
			{
				_ReportText = commentPart;
			}
			else
			{
				if(!string.IsNullOrEmpty(commentPart))
				{
					commentPart = commentPart.Trim();
					if(commentPart.Length > 0)
					{
						if(!commentPart.EndsWith(".", StringComparison.InvariantCultureIgnoreCase))
						{
							commentPart += ".";
						}
						// Example: "Delivered" becomes "delivered." before being appended.
						commentPart = char.ToLowerInvariant(commentPart[0]) + commentPart.Substring(1);
						_ReportText += " Дополнительная информация: " + commentPart;
					}
				}
			}

			// A nonzero code with no comment gets a generic text; code 0 with an empty comment
			// keeps the empty text.
			if(string.IsNullOrEmpty(_ReportText) && _ErrorCode != 0)
			{
				_ReportText = string.Format("Unknown error. Error code {0}.", _ErrorCode);
			}
		}//ctor

		public RecipientReportInfo(string mailAddress, DateTime reportTime, int errorCode)
		{
			this._MailAddress = mailAddress;
			this._ReportTime = reportTime;
			this._ErrorCode = errorCode;
		}

		private static string _ErrorCodeToReportText(int _ErrorCode)
		{
			switch(_ErrorCode)
			{
				case 0: //успешная доставка
					return "Сообщение было прочитано.";

				case 2:
					return "Получен дубликат сообщения.";

				case 3:
					return "Получатель был удален или не имеет адреса электронной почты.";

				case 4: //время доставки истекло
					return "Истекло время доставки получателю.";


				case 5:
					return "Нарушена целостность почтового сообщения.";

				case 6:
					return "Сообщение было доставлено и не прочитано.";

				case 7:
					return "Несоответствие адреса электронной почты отправителя, имени отправителя.";
				default:
					return string.Format("Неизвестная ошибка GalviNor {0}.", _ErrorCode);
			}//switch
		}//ErrorCodeToReportText

		/// <summary>
		/// Fields set before the failing step, such as the address and recipient type, are kept;
		/// only text, time and code are overwritten, the code with -1.
		/// </summary>
		private void _MakeParsingError(string reportString)
		{
			_ReportText = "Failed to parse report stirng." + Environment.NewLine + "String data: " + reportString;
			_ReportTime = DateTime.UtcNow;
			_ErrorCode = -1;
		}

		/// <summary>
		/// ToString writes these same suffixes back, so parsed CC and Bcc recipients keep their
		/// type in the output line.
		/// </summary>
		const string CCInReportStringTag = "/RT:CC";
		const string BCCInReportStringTag = "/RT:BCC";

		public override string ToString()
		{
			string RecType = string.Empty;
			// Only the exact spellings "CC" and "Bcc", the ones the parser assigns, get a suffix;
			// any other type is written without one.
			if (this.RecipientType.CompareTo("CC") == 0) { RecType = "/RT:CC"; }
			if (this.RecipientType.CompareTo("Bcc") == 0) { RecType = "/RT:BCC"; }
			// The time is converted to local before formatting, in line with the parser reading
			// times as DateTimeKind.Local.
			return string.Format("{0}{1}#({2},{3}){4}", 
				this.MailAddress, RecType, this.ErrorCode, Program.TimeToString(this.ReportTime.ToLocalTime()), this.ReportText);
		}
	}//public class RecipientReportInfo
}//namespace Dravodor.GalviNor.Provider.FPKProcessor
