/*
 * Describes the mailing subsystem dictionary: its category unique name and OID, plus two attribute
 * classes, one for the notification email address and one for the web server, each with a name, an
 * OID and a property tag. The category OID is readonly, while the attribute OIDs and tags are
 * mutable statics, all parsed from literal strings when their nested class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public class SubsystemMailingNotifications
  {
    /// <summary>
    /// Справочник "Подсистема рассылки уведомлений".
    /// </summary>
    public class Category
    {
      public const string UniqueName = "JalmeZo.Email notifications.Subsystem mailing of notifications";

      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B7DF484624BA4363BF425AB619499202");
    }

    /// <summary>
    /// Атрибуты справочника "Подсистема рассылки уведомлений".
    /// </summary>
    public class Attributes
    {
      /// <summary>
      /// Атрибут "Адрес эл.почты для получения уведомлений".
      /// </summary>
      public class EmailAddressToReceiveNotifications
      {
        public const string Name = "Email address to receive notifications";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000494B187EF3E1B46998A2B655E148BE997");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x9010001E");
      }

      /// <summary>
      /// Атрибут "Веб-сервер".
      /// </summary>
      public class WebServer
      {
        public const string Name = "Web server";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A39D959315C7415DB58BA341763CF8C7");
        /// <summary>
        /// Carries the same tag text as Library.Attributes.WebServer.Tag while the OID differs, so
        /// only the OID distinguishes the two attributes.
        /// </summary>
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x82D0001E");
      }
    }
  }
}
