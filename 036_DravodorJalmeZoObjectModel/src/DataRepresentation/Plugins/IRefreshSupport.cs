namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  /// <summary>
  /// By providing this interface, control, feedback some useful information for repaint, etc.
  /// </summary>
  public interface IRefreshSupport
  {
    /// <summary>
    /// Asks the control to refresh its display.
    /// </summary>
    void Refresh();
  }
}
