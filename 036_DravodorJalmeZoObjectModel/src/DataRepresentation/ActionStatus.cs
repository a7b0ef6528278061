/*
 * The outcome of an action: Ignored, Done, DoneAndIgnoreOthers or Failed.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public enum ActionStatus
  {
    Ignored,
    Done,
    DoneAndIgnoreOthers,
    Failed
  }
}
