/*
 * Pairs a report with its Excel template path as one worker argument.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenRequestsReport2020
{
  class ReportHost
  {
    #region Properties

    public Report2020 ReportToBuild { get; set; }

    public string ExcelFileName { get; set; }


    #endregion Properties
  }
}
