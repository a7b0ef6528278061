/*
 * Reports whether the implementing object is new.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IsNewHost
  {
    bool IsNew { get; }
  }
}
