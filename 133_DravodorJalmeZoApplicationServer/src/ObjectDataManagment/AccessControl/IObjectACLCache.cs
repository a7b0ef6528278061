/*
 * Cache of per-object ACL information. It stores entries per object and clears or reads them in
 * batches. Cached parents and owners can be updated in place. ClearObjectACLs accepts OIDs as
 * params.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IObjectACLCache
    {
        void StoreObjectACLs( DS.OID objectOID, ObjectInformation objectInformation );
        void ClearObjectACLs( params DS.OID [] objectOIDs );
        ObjectInformation[] GetObjectACLs( DS.OID[] objectOIDs );
        void ChangeObjectParents( DS.OID [] objectOIDs, DS.OID [] newParentOIDs );
        void ChangeOwner( DS.OID objectOID, DS.OID ownerOID );
    }
}
