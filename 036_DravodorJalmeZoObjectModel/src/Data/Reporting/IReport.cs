/*
 * Extends the persisted report description with a mode: none, preview, print or save to file.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public enum ReportModeEnum
  {
    None,
    Preview,
    Print,
    SaveToFile
  }

  public interface IReport : IPersistReport
  {
    ReportModeEnum ReportMode { get; set;}
  }
}
