/*
 * Describes the notification dictionary in the schema: its category unique name and OID, one
 * Records attribute with a name, an OID and a property tag, and the OID of the dictionary object.
 * Each value is parsed by the converter helpers when its nested class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public class NotificationDictionary
  {
    /// <summary>
    /// Справочник "Словарь уведомлений".
    /// </summary>
    public class Category
    {
      public const string UniqueName = "JalmeZo.Email notifications.Notification dictionary";

      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004505BBA852CAF4E00AE1544E6B9886557");
    }

    /// <summary>
    /// Атрибуты справочника "Словарь уведомлений".
    /// </summary>
    public class Attributes
    {
      /// <summary>
      /// Атрибут "Записи".
      /// </summary>
      public class Records
      {
        public const string Name = "Records";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000406D4AA3E7478407BBA1BB42FD5CDAE7C");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x360F1F00");
      }
    }

    public class Objects
    {
      /// <summary>
      /// Here OID resolves to the converter class, since Objects declares no member with that name.
      /// </summary>
      public static DS.OID NotificationDictionaryOID = OID.FromString("00000000950EE967211043F9B5D4F0E7DBC75694");
    }
  }
}
