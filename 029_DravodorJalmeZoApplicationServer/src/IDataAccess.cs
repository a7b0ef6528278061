using System.Collections.Generic;
using System.IO;
using OMD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider
{
    /// <summary>
    /// Reading and writing objects, their properties and their container references through a
    /// connection.
    /// </summary>
    public interface IDataAccess
    {
        OMD.ObjectModificationResult2[] AddObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToAdd);
        OMD.ObjectResult[] ChangeObjectOIDs(DS.OID[] oldObjectOIDs, DS.OID[] newObjectOIDs);
        void ClearStorage();
        bool[] CopyObjectProperties(DS.OID[] sourceObjectsOIDs, DS.OID[] destinationObjectsOIDs, OMD.UserPropertyTag[] propertiesTagsToExclude);
        bool[] DeleteDeferredObjects(int count);
        OMD.ObjectModificationResult[] DeleteObjectProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags);
        bool[] DeleteObjects(DS.OID[] objectOIDs);
        OMD.ObjectModificationResult[] DeleteObjectUserProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags);
        byte[][] GetACLInfos(DS.OID[] objectOIDs);
        long GetBinaryProperyLength(DS.OID objectOID, OMD.UserPropertyTag userPropertyTag);
        DS.OID[] GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        DS.OID[] GetChildObjects(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort);
        int[] GetChildObjectsCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction);
        int[] GetChildObjectsCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, DS.TableRestriction searchRestriction);
        int[] GetChildObjectsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> GetChildObjectsSet(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetChildObjectsWithDeepLevel(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<DS.OID, object> processedObjects);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetChildObjectsWithInheritedACL(DS.OID objectOID, Dictionary<DS.OID, object> processedObjects);
        int GetIdByOID(DS.OID objectOID);
        OMD.UserPropertyTag[][] GetObjectAllPropertyTags(DS.OID[] objectOIDs);
        DS.TPropertyTag[][] GetObjectContainerPropertyTags(DS.OID[] objectOIDs);
        DS.TPropertyTag[][] GetObjectContainers(DS.OID[] childrenOIDs, DS.TPropertyTag[] referencesToParents);
        DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, params OMD.UserPropertyTag[] userPropertyTags);
        DS.ObjectProperty[][] GetObjectProperties(DS.OID[] objectOIDs, OMD.UserPropertyTag[][] userPropertyTags);
        bool[] GetObjectsExistance(DS.OID[] OIDs);
        OMD.UserPropertyTag[][] GetObjectSimplePropertyTags(DS.OID[] objectOIDs);
        DS.OID[] GetObjectsInContainers(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort);
        int GetObjectsInContainersCount(DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction);
        long[] GetObjectSizes(params DS.OID[] objectOIDs);
        DS.OID GetOIDById(int id);
        DS.OID[] GetParentObjects(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetParentObjects(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        DS.OID[] GetParentObjects(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort);
        int[] GetParentObjectsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> GetParentObjectsSet(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);
        Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> GetParentObjectsWithDeepLevel(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, bool includeTags, int deepLevelLimit, Dictionary<DS.OID, object> processedObjects);
        bool[] MarkObjectsToDeferredDelete(DS.OID[] objectOIDs);
        OMD.ObjectModificationResult[] MoveObjectReferences(DS.OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags, DS.OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags, DS.OID[][] objectsToMoveArray);
        OMD.ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove);
        OMD.ObjectModificationResult2[] RemoveObjectReferences(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[][] objectOIDsToRemove);
        int[] RestrictObjects(DS.OID[] objectOIDs, DS.TableRestriction restriction, DS.SortOrderSet sort);
        void SetACLInfos(DS.OID[] objectOIDs, byte[][] bytes);
        void UpdateBinaryStream(DS.OID objectOID, OMD.UserPropertyTag userPropertyTag, ref System.IO.Stream stream, OMD.StreamFetchKind fetchKind, OMD.BinaryStreamAccessMode binaryStreamAccessMode);
        IEnumerable<Stream> UpdateBinaryStreams(DS.OID[] objectOIDs, OMD.UserPropertyTag userPropertyTag, OMD.BinaryStreamAccessMode binaryStreamAccessMode);
        OMD.ObjectModificationResult[] WriteObjectProperties(DS.OID[] objectOIDs, OMD.UserProperty[][] userProperties, bool createObjectIfNotExist);
    }
}
