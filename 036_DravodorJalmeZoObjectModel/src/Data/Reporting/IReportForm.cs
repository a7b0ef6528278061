/*
 * A form contract with a single call that shows the report.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public interface IReportForm
  { 
    void ShowReport();
  }
}
