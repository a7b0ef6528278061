using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  /// <summary>
  /// Carries the selection context that was active before the change.
  /// </summary>
  public class ContextEventArgs : EventArgs
  {
    public ContextEventArgs(ISelectionContext selectionContext)
    {
      _prevSelectionContext = selectionContext;
    }

    public ISelectionContext PrevSelectionContext
    {
      get
      {
        return _prevSelectionContext;
      }
    }
    private readonly ISelectionContext _prevSelectionContext;
  }

  /// <summary>
  /// Handler for ContextChanged.
  /// </summary>
  public delegate void ContextEventHandler(object sender, ContextEventArgs e);
}
