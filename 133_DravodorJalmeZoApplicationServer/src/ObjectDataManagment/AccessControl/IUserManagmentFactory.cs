/*
 * Factory for the user-management service, plus an internal extension that reads a user's login,
 * password hash, full name, description and account options through out parameters.
 */
using AR = Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IUserManagmentFactory
    {
        AR.IUserManagment GetUserManagment();
    }

    internal interface IUserManagmentInternal : AR.IUserManagment
    {
        void GetUserInfo( DS.OID userOID, out string login, out string passwordHash, out string fullName, out string description, out ApplicationServer.AccessControl.AccountOptions accountOptions );
    }
}
