
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema
{
  /// <summary>
  /// Notifications about terms of task.
  /// </summary>
  public class NotificationsAboutTermsOfTask
  {
    /// <summary>
    /// Notifications about terms of task
    /// </summary>
    public class Category
    {
      /// <summary>
      /// The unique name is a compile-time constant, so referencing assemblies embed its value and
      /// must be rebuilt if it changes.
      /// </summary>
      public const string UniqueName = "JalmeZo.Email notifications.Notifications about terms of task";
      /// <summary>
      /// Being static readonly, this identifier is fixed once at type initialization, and every
      /// consumer shares the same parsed instance.
      /// </summary>
      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AB9F7B1BC16042E39368DA7E68508E8F");
    }
    
    /// <summary>
    /// Attributes of category Notifications about terms of task
    /// </summary>
    public class Attributes
    {
      /// <summary>
      /// Date of notification of approaching deadline task.
      /// </summary>
      public class DateOfNotificationOfApproachingDeadlineTask
      {
        public const string Name = "Date of notification of approaching deadline task";
        /// <summary>
        /// The OID and Tag are parsed when this class is first touched, so a malformed string would
        /// surface as a TypeInitializationException on first use rather than at build time.
        /// </summary>
        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004938DB1CA6AF34B69A4CBB8F4961A9D71");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x90110040");
      }
      
      /// <summary>
      /// Date of notification of overdue task.
      /// </summary>
      public class DateOfNotificationOfOverdueTask
      {
        public const string Name = "Date of notification of overdue task";
        /// <summary>
        /// Each attribute is identified by an OID, a property tag and a display name.
        /// </summary>
        public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004962BEE8C6914481B832F9175D53E168A");
        public static DS.TPropertyTag Tag = PropertyTag.FromString("0x90120040");
      }
    }
  }
}
