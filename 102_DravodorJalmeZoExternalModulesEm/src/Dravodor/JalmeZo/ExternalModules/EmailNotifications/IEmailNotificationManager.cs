using System;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
  /// <summary>
  ///   Manager for sending notification emails.
  /// </summary>
  public interface IEmailNotificationManager : IDisposable
  {
    /// <summary>
    ///   Send notification email to specified user.
    /// </summary>
    /// <param name="userID">User ID.</param>
    /// <param name="documentID">Document ID.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="text">Text.</param>
    /// <returns>True if sent email, otherwise false.</returns>
    bool SendNotificationEmail(DS.OID userID, DS.OID documentID, string subject, string text);
  }
}
