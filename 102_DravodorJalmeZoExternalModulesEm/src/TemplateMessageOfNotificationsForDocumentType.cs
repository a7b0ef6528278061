/*
 * Defines the identifiers of the template message category for document types: the category's
 * unique name and OID, and four attribute classes, each with a display name, an OID and a property
 * tag. The outer class is static and cannot be instantiated, though its nested classes are not
 * static. All OIDs and tags are parsed from literal strings when their nested class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  public static class TemplateMessageOfNotificationsForDocumentType
  {
    /// <summary>
    /// Справочник "Шаблон сообщения уведомлений для вида документа".
    /// </summary>
    public class Category
    {
      public const string UniqueName = "JalmeZo.Email notifications.Template message of notifications for document type";

      /// <summary>
      /// Written out in full because the field named OID hides the converter class of the same name
      /// within Category.
      /// </summary>
      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042A32C758CF73422B8C7B04FBF6BB931C");
    }

    /// <summary>
    /// Атрибуты справочника "Шаблон сообщения уведомлений для вида документа".
    /// </summary>
    public class Attributes
    {
      /// <summary>
      /// Атрибут "Вид документа".
      /// </summary>
      public class DocumentType
      {
        public const string Name = "Document type";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D156DBD42BD74DEFB42E13541A966DF7");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x52000F00");
      }

      /// <summary>
      /// Like its siblings, OID and Tag here are mutable statics, while Name is a compile-time
      /// constant.
      /// </summary>
      public class MessageTemplateForNotification
      {
        public const string Name = "Message template for notification";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AF7772B434B747F1B6CD0C4264564D9E");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x52010F00");
      }

      public class TypeOfNotification
      {
        public const string Name = "Type of notification";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046FD906087C1D4562AE4BEEEE6F59E08B");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x52020003");
      }

      /// <summary>
      /// Renaming Name changes nothing in already compiled callers until they are rebuilt, because
      /// const values are copied into them.
      /// </summary>
      public class UseDefaultForSending
      {
        public const string Name = "Use default for sending";

        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D489336331E2431BB0B147B2B94D99FD");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x5203000B");
      }
    }
  }
}
