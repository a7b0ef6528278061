/*
 * Internal virtual container queries: filter infos grouped by container OID and tag, and a check
 * of which container tags are virtual, with creation flags returned through an out array of the
 * same shape.
 */
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
    internal interface IVirtualContainersManagerInternal
    {
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<FilterInfo>>> GetFilterInfos(DS.OID[] virtualContainerOIDs, DS.TPropertyTag[] containerTags, bool includeTags);
        bool[][] AreVirtualContainers( DS.OID [] objectIDs, DS.TPropertyTag [][] containerTags, out bool [][] enableCreation );
    }
}
