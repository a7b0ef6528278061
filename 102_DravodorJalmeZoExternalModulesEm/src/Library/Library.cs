/*
 * Collects the fixed identifiers of the library dictionary in the email notifications schema: two
 * object OIDs, the category's unique name and OID, and four attribute classes, each with a display
 * name, an OID and a property tag. Every OID and tag is parsed from a literal string by the
 * converter helpers when its enclosing nested class is first touched. A malformed literal would
 * therefore surface as a type initialization error on first use of that class.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library
{
  public class Library
  {
    /// <summary>
    /// Объекты справочника "Библиотека".
    /// </summary>
    public class Objects
    {
      /// <summary>
      /// These object OIDs are static but not readonly, unlike Category.OID, so any code can
      /// reassign them at runtime.
      /// </summary>
      public static DS.OID LibraryOID = OID.FromString("00000004257DE444CDA643C7B373D7167AF7A9EB");
      public static DS.OID RegistrationRecordToDeliveryOfNotificationsOID = OID.FromString("0000000463ADE87E760042F2B200986A87A106E8");
    }

    /// <summary>
    /// Справочник "Библиотека".
    /// </summary>
    public class Category
    {
      public const string UniqueName = "JalmeZo.Email notifications.Library";

      /// <summary>
      /// Fully qualified because inside this class the simple name OID refers to this field, not to
      /// the converter class.
      /// </summary>
      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F6C5B6126E5A409B9E439B713102464A");
    }

    /// <summary>
    /// Атрибуты справочника "Библиотека".
    /// </summary>
    public class Attributes
    {
      /// <summary>
      /// Атрибут "Добавлять web-ссылку даже если выключен web-сервер".
      /// </summary>
      public class AddWebLinkEvenWebServerIsShutdown
      {
        /// <summary>
        /// A const, so its value is copied into callers at compile time, and changing it needs
        /// dependent assemblies rebuilt.
        /// </summary>
        public const string Name = "Add web-link even web-server is shutdown";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004704776592C7A48B4831F2B2AA87920F5");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x9CA4000B");
      }

      /// <summary>
      /// Атрибут "Отслеживаемые папки".
      /// </summary>
      public class WatchedFolders
      {
        public const string Name = "Watched folders";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AE0848521809462492CA86EE7F68DCC7");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x860E1F00");
      }

      /// <summary>
      /// Атрибут "Веб-сервер".
      /// </summary>
      public class WebServer
      {
        public const string Name = "Web server";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046D16EE9DC296482BAB8F6619E17AAE94");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x82D0001E");
      }

      public class IgnoreConnectionStringValidation
      {
        public const string Name = "Ignore connection string validation";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000443F2E056C230409CA78FBD6D42C720D5");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x9CA5000B");
      }
    }
  }
}
