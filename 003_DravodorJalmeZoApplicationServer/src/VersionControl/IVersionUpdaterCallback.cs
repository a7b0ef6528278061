/*
 * Describes one object's upgrade: its OID, target version, old and current version property tags,
 * and an update routine taking a context.
 */
namespace Dravodor.JalmeZo.ApplicationServer.VersionControl
{
    public interface IVersionUpdaterCallback
    {
        void Update(IVersionUpdaterContext versionUpdater);
        DS.OID ObjectOIDWithVersion { get; }
        int FinalVersion { get; }
        DS.TPropertyTag VersionTag { get; }
        DS.TPropertyTag VersionOldTag { get; }
    }
}
