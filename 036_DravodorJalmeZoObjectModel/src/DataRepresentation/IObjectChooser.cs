/*
 * An obsolete selection context that adds an event raised when an object is chosen.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  [Obsolete("This interface has been deprecated. Use ISelectionHelper instead.")]
  public interface IObjectChooser : ISelectionContext
  {
    event EventHandler OnObjectChoosed;
  }
}
