/*
 * Row of one control report entry. Number is the only integer; all other values, dates and day
 * counts included, are held as text. Several property names match the format strings declared in
 * BuilderControlInformation.
 */
using Dravodor.JalmeZo.EDMS.Reporting.Properties;

namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl.FormReport
{
    public class ControlInformation
    {
        public int Number { get; set; }

        public string IndexDataOfDocument { get; set; }

        public string InformationAboutDoucment { get; set; }

        public string SupervisoryPerson { get; set; }

        public string PlanedData { get; set; }

        public string TransefData { get; set; }

        public string DayOfExpried { get; set; }

        public string AboutOfExecuting { get; set; }

        public string GroundsAboutTransferOfTerms { get; set; }

        public string Korrespondent { get; set; }
    }
}
