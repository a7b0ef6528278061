/*
 * Exposes one object OID for the message templates dictionary, parsed from text on first access.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public static class MessageTemplatesForNotifications
  {
    public class Objects
    {
      public static DS.OID MessageTemplatesForNotificationsDictionaryOID = OID.FromString("00000000C8D2477FB40148D28459603A462F1E47");
    }
  }
}
