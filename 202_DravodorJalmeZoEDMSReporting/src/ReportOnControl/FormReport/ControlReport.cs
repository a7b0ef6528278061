/*
 * Supplies the control report's header and column captions, reading each from resources on every
 * get. It also holds a settable HeaderEnd and the list of ControlInformation rows. The constructor
 * creates an empty list, so ControlInformations is non-null unless a caller assigns null.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl.FormReport
{
	public class ControlReport
	{
		public ControlReport()
		{
			// Starts with an empty list so rows can be added without a null check.
			ControlInformations = new List<ControlInformation>();
		}
		public string HeaderBegin 
		{
			get
			{ 
				return Resource.HeaderBegin;
			}
		}
		public string HeaderBody
		{
			get
			{
				return Resource.HeaderBody;
			}
		}
		/// <summary>
		/// The only caption with a setter; it is not initialized, so it stays null until assigned.
		/// </summary>
		public string HeaderEnd { get; set; }
		/// <summary>
		/// The setter allows the whole list to be replaced, including with null.
		/// </summary>
		public List<ControlInformation> ControlInformations { get; set; }
		public string Number 
		{
			get 
			{
				return Resource.Number;
			}
		}
		public string IndexDataOfDocument
		{
			get
			{
				return Resource.IndexDataOfDocument;
			}
		}
		public string InformationAboutDoucment
		{
			get
			{
				return Resource.InformationAboutDoucment;
			}
		}
		public string SupervisoryPerson
		{
			get
			{
				return Resource.SupervisoryPerson;
			}
		}
		public string Korrespondent
		{
			get
			{
				return Resource.Korrespondent;
			}
		}
		public string PlanedData
		{
			get
			{
				return Resource.PlanedData;
			}
		}
		public string TransefData
		{
			get
			{
				return Resource.TransefData;
			}
		}
		public string DayOfExpried
		{
			get
			{
				return Resource.DayOfExpried;
			}
		}
		public string AboutOfExecuting
		{
			get
			{
				return Resource.AboutOfExecuting;
			}
		}
		public string GroundsAboutTransferOfTerms
		{
			get
			{
				return Resource.GroundsAboutTransferOfTerms;
			}
		}

		
	}
}
