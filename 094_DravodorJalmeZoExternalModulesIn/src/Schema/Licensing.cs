/*
 * Holds the LicenseKey constant, inlined into any assembly that reads it.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
  public static class Licensing
  {
    public const string LicenseKey = "InternetMailTransport";
  }
}
