
/*
 * Applies a restriction and sort order to given object OIDs, returning integers.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal interface IObjectDataManagerRestrictObjects
    {
        int[] RestrictObjects( DS.OID [] objectOIDs, DS.TableRestriction restriction, DS.SortOrderSet sort );
    }
}
