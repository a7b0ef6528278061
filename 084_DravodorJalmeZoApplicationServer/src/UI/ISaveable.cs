/*
 * Declares a single save operation that takes no arguments and returns nothing.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
  public interface ISaveable
  {
    void Save();
  }
}
