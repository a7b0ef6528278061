/*
 * Internal access-control manager operations for the object data layer. They cover creating,
 * writing and deleting objects and properties, moving and removing references, ownership, ACL
 * recalculation for actors, and deferred deletion. Explicit Validate* methods check read,
 * modification, creation, removal and deletion. Most operations work in batches over arrays of
 * object OIDs.
 */
using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IAccessControlManagerInternal : IDisposable
    {
        /// <summary>
        /// parentOID and containerTag are nullable, so an object can be created without naming a
        /// parent container.
        /// </summary>
        void CreateObject( DS.OID? parentOID, DS.TPropertyTag? containerTag, DS.OID objectOID, List<UserProperty> properties );
        bool[] CreateObjects( DS.OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[] objectOIDs, List<List<UserProperty>> properties );
        void SetOwnerInternal( DS.OID[] ownedOIDs, DS.OID ownerOID );
        bool IsGroupOrUser( DS.OID objectOID );
        ObjectModificationResult2[] RemoveObjectReferences( DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[][] objectOIDsToRemove, bool skipAccessRightsValidation );
        /// <summary>
        /// This overload adds one array level to both the tags and the OIDs, so several container
        /// tags, each with its own OID list, can be given per object.
        /// </summary>
        ObjectModificationResult2[] RemoveObjectReferences( DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove, bool skipAccessRightsValidation );
        void ReCalculateObjectACLForActors( DS.OID[] actorOIDs, DS.OID[] groupOIDs );
        bool[] DeleteObjects( DS.OID[] objectOIDs );
        void ValidateRead( DS.OID[] objectOIDs );
        bool IgnoreObjectLocks { get; set; }
        /// <summary>
        /// propertyTags is a params jagged array, so callers can list tag arrays inline after the
        /// object OIDs.
        /// </summary>
        void ValidateModification( ObjectDataManagment.AccessControl.Extensions.ContextActionEnum contextAction, DS.OID[] objectOIDs, params DS.TPropertyTag[][] propertyTags );
        void ValidateCreateInObjects( ObjectDataManagment.AccessControl.Extensions.ContextActionEnum action, DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags );
        void ValidateRemoveFromObjects( DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove );
        void ValidateDeleteObjects( DS.OID[] objectOIDs );
        bool[] CanBeModified( DS.OID[] objectOIDs );
        bool CanBeModified( DS.OID objectOID );
        ObjectModificationResult[] WriteObjectProperties( DS.OID[] objectOIDs, UserProperty[][] userProperties, bool createObjectIfNotExist );
        void WriteObjectProperties( DS.OID objectOID, List<UserProperty> properties );
        ObjectModificationResult[] DeleteObjectProperties( DS.OID[] objectOIDs, UserPropertyTag[][] userPropertyTags );
        ObjectModificationResult[] MoveObjectReferences( DS.OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags, DS.OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags, DS.OID[][] objectsToMoveArray );
        /// <summary>
        /// This overload takes a dictionary keyed by OID whose value type is left open by T. The
        /// next overload takes several OID lists through params.
        /// </summary>
        Dictionary<DS.OID, DS.OID> MakeObjectIDToCategoryOIDDictionary<T>( Dictionary<DS.OID, T> oidsMap );
        Dictionary<DS.OID, DS.OID> MakeObjectIDToCategoryOIDDictionary( params IList<DS.OID>[] objectIDsArrays );
        bool[] DeleteDeferredObjects( int count );
    }
}
