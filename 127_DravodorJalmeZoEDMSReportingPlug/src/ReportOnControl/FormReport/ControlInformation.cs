/*
 * Holds one row of the control report: a sequence number followed by nine text cells, with dates,
 * people and the correspondent all stored as plain strings, so any date or name must already be
 * formatted when it is set.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.FormReport {
    public class ControlInformation {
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
