/*
 * Holds the resolved values of one linked document (category and correspondent names, registration
 * number, creation date, content) for one report row.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl
{
    class InfoLinkedDocument
    {
        public string CategoryName { get; set; }
        public string PR_REGNUMBER { get; set; }
        public System.DateTime DateCreation { get; set; }
        public string Content { get; set; }
        public string Korrespondent { get; set; }
    }
}
