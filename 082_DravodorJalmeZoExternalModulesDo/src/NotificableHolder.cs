/*
 * Pairs a subscriber callback with the user it was registered for, so a hub can lower that user's
 * count when the callback is removed or fails.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   class NotificableHolder
   {
      OID _UserID;
      IDiscussionNotificable _Notificable;

      public NotificableHolder(OID userID, IDiscussionNotificable notificable)
      {
         _UserID = userID;
         _Notificable = notificable;
      }

      public OID UserID
      {
         get { return _UserID; }
      }

      public IDiscussionNotificable Notificable
      {
         get { return _Notificable; }
      }
   }
}
