/*
 * Provides Empty, a static read-only DS.SortOrderSet left at its type's default value.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public static class SortOrderSet
  {
    static public readonly DS.SortOrderSet Empty;
  }
}
