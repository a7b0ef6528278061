/*
 * Selection event data: the cancelable before-change args carry the item whose cell is losing
 * focus, and the after-change args carry the newly focused item, which is null for an empty cell.
 */
using System;
using System.ComponentModel;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  public class BeforeSelectionChangeEventArgs : CancelEventArgs
  {
    public BeforeSelectionChangeEventArgs(StepItem stepItem)
    {
      StepItem = stepItem;
    }

    public StepItem StepItem { get; private set; }
  }
  public class AfterSelectionChangeEventArgs : EventArgs
  {
    public AfterSelectionChangeEventArgs(StepItem stepItem)
    {
      StepItem = stepItem;
    }

    public StepItem StepItem { get; private set; }
  }

}
