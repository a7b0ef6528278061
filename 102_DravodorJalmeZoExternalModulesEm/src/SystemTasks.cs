/*
 * Holds one read-only task OID, parsed from its text form when the class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public static class SystemTasks
  {
    public static readonly DS.OID EmailCleanupTaskID = OID.FromString("00000000E05026FE7EE442AFA32AE088C8CD11F1");
  }
}
