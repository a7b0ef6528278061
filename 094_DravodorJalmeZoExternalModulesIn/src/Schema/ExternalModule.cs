/*
 * Holds the display name of the InternetMail transport module as a const.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
  public static class ExternalModule
  {
    public const string Name = "InternetMail transport";
  }
}
