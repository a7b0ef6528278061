/*
 * Checks that objects, given by OIDs with jagged container tags, are not virtual containers.
 */
using SQI = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
    internal interface IVirtualContainerValidator
    {
        void ValidateNotVirtualContainers( DS.OID [] objectIDs, DS.TPropertyTag [][] containerTags );
    }
}
