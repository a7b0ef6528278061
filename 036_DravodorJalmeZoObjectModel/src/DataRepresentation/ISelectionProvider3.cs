using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  /// <summary>
  /// Adds a selection change event.
  /// </summary>
  public interface ISelectionProvider3 : ISelectionProvider2
  {
    /// <summary>
    /// This event also raised when selection cleared
    /// </summary>
    event EventHandler SelectionChanged;
  }
}
