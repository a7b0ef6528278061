/*
 * Holds the module's display name as a single compile-time string constant.
 */
namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public static class ExternalModule
  {
    public const string Name = "Email notifications";
  }
}
