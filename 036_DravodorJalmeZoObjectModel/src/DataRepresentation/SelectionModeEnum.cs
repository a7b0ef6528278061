/*
 * The selection mode: none, a single item or multiple items.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public enum SelectionModeEnum
  {
    None,
    SingleSelect,
    MultiSelect
  }
}
