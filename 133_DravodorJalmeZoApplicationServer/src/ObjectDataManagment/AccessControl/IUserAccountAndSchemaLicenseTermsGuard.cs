/*
 * Disposable guard consulted before creating a user, or before creating inside an object's
 * containers; propertyTags is params.
 */
using System;

using AR = Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IUserAccountAndSchemaLicenseTermsGuard : IDisposable
    {
        void EnsureNewUserCreationAllowed(AR.UserInfo info);
        void EnsureCreationInObjectAllowed(DS.OID oid, params DS.TPropertyTag[] propertyTags);
    }
}
