/*
 * Gives an updater a session and a readable, writable current version number.
 */
namespace Dravodor.JalmeZo.ApplicationServer.VersionControl
{
    public interface IVersionUpdaterContext
    {
        int CurrentVersion { get; set; }
        ISession Session { get; }
    }
}
