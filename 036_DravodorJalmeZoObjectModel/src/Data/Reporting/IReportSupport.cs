/*
 * Exposes the IReport instance held by the implementing object.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public interface IReportSupport
  {
    IReport Report { get; }
  }
}
