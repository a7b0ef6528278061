/*
 * Creates a described version of the object with the given OID, returning an OID.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{
    public interface IVersionsManager
    {
        OID CreateVersion(OID objectID, string versionDescription);
    }
}
