
/*
 * Finds objects inside the given container properties, filtered by a restriction and sorted.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal interface IObjectDataManagerGetObjectsInContainers
    {
        DS.OID [] GetObjectsInContainers( DS.TPropertyTag [] containerPropertyTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort );
    }
}
