/*
 * Creates object versions in a user session: a first version, or a described version whose OID is
 * returned. Declared without a modifier, so it is internal.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{
    interface IVersionController : IDisposable
    {
        void CreateFirstVersion( ApplicationServer.ISession userSession, DS.OID objectID );
        DS.OID CreateVersion( ApplicationServer.ISession userSession, DS.OID objectID, String versionDescription );
    }
}
