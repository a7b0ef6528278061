
/*
 * Filters an OID result array by read access.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
    internal interface IFilterByAccessRights
    {
        DS.OID[] FilterObjectsByReadAccess( DS.OID [] directResult );
    }
}
