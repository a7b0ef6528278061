/*
 * Holds the module's license key as a compile-time string constant.
 */
namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public static class Licensing
  {
    public const string LicenseKey = "NotificationsRouting";
  }
}
