/*
 * A Settings loader, plus a cached variant whose cache is cleared from object modification data.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Tasks.Coloring
{
    internal interface ISettingsLoader
    {
        Settings Load();
    }

    internal interface ISettingsLoaderCached: ISettingsLoader
    {
        /// <summary>
        /// Receives the modified objects, their categories, the tags per object and the events.
        /// </summary>
        void ClearCacheOnModification(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events);
    }
}
