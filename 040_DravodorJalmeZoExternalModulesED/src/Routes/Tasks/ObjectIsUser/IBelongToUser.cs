/*
 * A boolean test of whether an object OID belongs to a user.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.ObjectIsUser
{
    internal interface IBelongToUser
    {
        bool IsUser(OID userObjectID);
    }
}
