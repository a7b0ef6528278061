/*
 * A report design setting that holds the category supplying the source fields.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public interface IReportDesign
  {
    ICategoryDescriptionHolder SourceFiledsCategory { get;set; }
  }
}
