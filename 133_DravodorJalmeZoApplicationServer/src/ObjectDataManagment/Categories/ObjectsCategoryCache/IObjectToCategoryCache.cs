/*
 * Queue-processing cache that maps object OIDs to category OIDs. It receives the object data
 * manager through Initialize, and single objects can be removed from it.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.TemplateLibrary.Queue;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectsCategoryCache
{
    internal interface IObjectToCategoryCache : IQueueProcessing
    {
        void Initialize( IObjectDataManager obj);
        DS.OID[] GetCachedCategoryOIDs( DS.OID[] objectOIDs );
        void RemoveFromCache( DS.OID objectID );
    }
}
