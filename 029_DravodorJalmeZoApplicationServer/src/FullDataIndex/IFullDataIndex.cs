using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
    /// <summary>
    /// Full data index of a connection: adds and removes the indexed data of object properties.
    /// </summary>
    public interface IFullDataIndex
    {
        ObjectModificationResult[] UpdateFullDataIndex(DS.OID[] objectOIDs, UserPropertyTag[][] userPropertyTags, string[][] contentTypes);

        ObjectModificationResult[] RemoveFullDataIndex(DS.OID[] objectOIDs, UserPropertyTag[][] userPropertyTags);
    }
}
