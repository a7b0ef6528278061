/*
 * Holds one department's count of overdue tasks and its count of overdue tasks that have no
 * report, and renders them as a three-cell HTML table row with the name first, in bold.
 */
using Dravodor.JalmeZo.ApplicationServer;
using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod
{
    class DepartmentReportItem
    {
		/// <summary>
		/// Returns Name when it has any non-whitespace character; otherwise it falls back to the
		/// default object text.
		/// </summary>
		public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(this.Name))
            {
				return this.Name;
            }

            return base.ToString();
        }

        public DS.OID ID { get; set; }
        public string Name { get; set; }

        public int OverdueTasks { get; set; }
        public int OverdueTasksNonReported { get; set; }

        /// <summary>
        /// The row is a tr tag, a bold name cell, then the two counts, each piece followed by
        /// Environment.NewLine; for Name "Sales" with 3 and 1 the cells read Sales, 3 and 1.
        /// </summary>
        internal string GetHTMLRow()
        {
            string vHtmlRow = string.Empty +
                    @"<tr>" + Environment.NewLine +
                    String.Format(@"<td><strong>{0}</strong></td>", this.Name) + Environment.NewLine +
                    String.Format(@"<td>{0}</td>", this.OverdueTasks) + Environment.NewLine +
                    String.Format(@"<td>{0}</td>", this.OverdueTasksNonReported) + Environment.NewLine +
                    @"</tr>" + Environment.NewLine;
            
            return vHtmlRow;
        }
    }
}
