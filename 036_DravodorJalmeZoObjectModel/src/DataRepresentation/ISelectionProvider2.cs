/*
 * Adds a selection mode and a nullable contents restriction to the selection provider.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface ISelectionProvider2 : ISelectionProvider
  {
    SelectionModeEnum SelectionMode { get; set; }

    TableRestriction? ContentsRestriction { get; set; }
  }
}
