/*
 * Tracks the live listeners for one document's discussion and sends new messages out to them.
 * Callbacks are keyed by their hash code. A separate per-user counter records how many callbacks
 * each user holds, and GetNonSubscribedUsers uses it to find users who still need a notification
 * task. SendEvents copies the callbacks under the lock and calls each one on its own task outside
 * it. A communication failure leads to paced retries; any other failure, or running out of
 * retries, removes the callback and lowers its user's count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using OID = DS.OID;
using System.Threading.Tasks;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   /// <summary>
   /// Определяет подписчиков на определённое обсуждение.
   /// </summary>
   /// <remarks>Например, если кто-то в обсуждении по документу #2 сообщает о новом обсуждении,
   /// то NotificationHub документа #2 рассылает уведомления всем подписчикам.</remarks>
   class NotificationHub
   {
      /// <summary>
      /// Keyed by the callback's GetHashCode. Registering a callback whose hash is already present
      /// replaces the stored holder.
      /// </summary>
      Dictionary<int, NotificableHolder> _Subscribers = new Dictionary<int, NotificableHolder>();
      /// <summary>
      /// The counts are ints boxed as object and read back with an unboxing cast.
      /// </summary>
      Dictionary<OID, object> _SubscriberUsers = new Dictionary<OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      object _LockRoot = new object();

      public NotificationHub(OID document)
      {
         Document = document;
      }

      public OID Document
      {
         get;
         private set;
      }

      public void AddSubscriber(IDiscussionNotificable notificable, OID userID)
      {
         lock (_LockRoot)
         {
            int key = notificable.GetHashCode();
            NotificableHolder holder = new NotificableHolder(userID, notificable);

            object count;
            // The count rises only when the key is new or the user has no entry yet. Subscribing
            // the same callback twice for one user leaves the count at 1; adding a second callback
            // for that user raises it to 2.
            if (!_Subscribers.ContainsKey(key) || !_SubscriberUsers.TryGetValue(userID, out count))
            {
               // When the user is absent, count stays null, and the next line turns that into 0 +
               // 1.
               _SubscriberUsers.TryGetValue(userID, out count);
               _SubscriberUsers[userID] = (count == null ? 0 : (int)count) + 1;
            }

            _Subscribers[key] = holder;
            // User set is kept apart from callbacks and counts each user's callbacks; the user
            // stays until the last of them is removed.
         }
      }

      public void RemoveSubscriber(IDiscussionNotificable notificable, OID userID)
      {
         lock (_LockRoot)
         {
            int key = notificable.GetHashCode();

            object count;
            // The count drops only if the key was actually registered, so removing an unknown
            // callback changes nothing. A count of 2 becomes 1, and a count of 1 removes the user.
            if (_Subscribers.Remove(key) && _SubscriberUsers.TryGetValue(userID, out count))
            {
               int left = (count == null ? 0 : (int)count) - 1;
               if (left > 0)
                  _SubscriberUsers[userID] = left;
               else
                  _SubscriberUsers.Remove(userID);
            }
         }
      }

      public void SendEvents(DiscussionRecordInfo info)
      {
         // The copy sets five fields on a plain DiscussionRecordInfo, so members that exist only
         // on the record, such as ToIDs, are not sent to subscribers.
         DiscussionRecordInfo recInfo = new DiscussionRecordInfo();

         recInfo.CreationDate = info.CreationDate;
         recInfo.From         = info.From;
         recInfo.FromID       = info.FromID;
         recInfo.Message      = info.Message;
         recInfo.To           = info.To;

         // Callbacks run on a snapshot outside the lock, so a slow remote subscriber does not hold
         // up subscription changes. A callback removed in the meantime may still receive this
         // event.
         Dictionary<int, NotificableHolder> subscribersCopy = new Dictionary<int, NotificableHolder>();

         lock (_LockRoot)
         {
            if (_Subscribers.Count == 0)
               return;

            foreach (var @val in _Subscribers)
            {
               subscribersCopy[@val.Key] = @val.Value;
            }
         }

         foreach (var subscr in subscribersCopy)
         {
            // Tasks are started and not awaited, so the send returns without waiting, and the
            // order in which subscribers receive the event is not fixed.
            Task.Factory.StartNew(() =>
            {
               try
               {
                  subscr.Value.Notificable.MessagePosted(recInfo);
               }
               catch (omg.org.CORBA.COMM_FAILURE corba)
               {
                  TraceSources.Main.Instance.TraceInformation("COMM_FAILURE subscriber id={0} cannot send event:{1}", subscr.Key,
                     corba.Message);

                  // The retry runs inside this task, so its sleeps delay only this subscriber.
                  _RetrySendEvents(subscr, recInfo);
               }
               catch (Exception exc)
               {
                  // This runs on a pool thread alongside subscribe and unsubscribe calls, which is
                  // why the lock is taken.
                  lock (_LockRoot)
                  {
                     TraceSources.Main.Instance.TraceInformation("Removing lost subscriber id={0} cannot send event:{1}", subscr.Key, exc.Message);
                     _RemoveLostSubscriber(subscr);
                  }
               }
            });
         }
      }

      /// <summary>
      /// Makes up to ten more attempts, sleeping one second before each, so about ten seconds in
      /// all. A success returns at once. If every attempt fails with COMM_FAILURE, the subscriber
      /// is removed after the loop.
      /// </summary>
      void _RetrySendEvents(KeyValuePair<int, NotificableHolder> subscr, DiscussionRecordInfo info)
      {
         // прибивается в TSM-е через 25 секунд.

         int timeout = 10;

         do
         {
            try
            {
               Thread.Sleep(1000);
               timeout--;
               subscr.Value.Notificable.MessagePosted(info);
               return;
            }
            catch (omg.org.CORBA.COMM_FAILURE)
            {
               TraceSources.Main.Instance.TraceInformation("COMM_FAILURE subscriber id={0} retry count:{1}", subscr.Key, timeout);
               continue;
            }
            catch (Exception exc)
            {
               lock (_LockRoot)
               {
                  TraceSources.Main.Instance.TraceInformation("_RetrySendEvents removing lost subscriber id={0} cannot send event:{1}", subscr.Key, exc.Message);
                  _RemoveLostSubscriber(subscr);
               }
               continue;
            }
         }
         while (timeout > 0);

         lock (_LockRoot)
         {
            TraceSources.Main.Instance.TraceInformation("_RetrySendEvents removing lost subscriber id={0}", subscr.Key);
            _RemoveLostSubscriber(subscr);
         }
      }

      /// <summary>
      /// Drops a subscriber whose callback failed, and its user with the last of the user's
      /// callbacks, as RemoveSubscriber does. Called under the lock.
      /// </summary>
      void _RemoveLostSubscriber(KeyValuePair<int, NotificableHolder> subscr)
      {
         // Remove returns false when the key is already gone, so removing the same lost callback
         // twice lowers the user's count only once.
         object count;
         if (_Subscribers.Remove(subscr.Key) && _SubscriberUsers.TryGetValue(subscr.Value.UserID, out count))
         {
            int left = (count == null ? 0 : (int)count) - 1;
            if (left > 0)
               _SubscriberUsers[subscr.Value.UserID] = left;
            else
               _SubscriberUsers.Remove(subscr.Value.UserID);
         }
      }

      /// <summary>
      /// Keeps input order and duplicates. For example, [a, b, a] with only b subscribed gives [a,
      /// a]. A new array is returned even when nothing is filtered out.
      /// </summary>
      internal OID[] GetNonSubscribedUsers(OID[] users)
      {
         lock (_LockRoot)
         {
            List<OID> res = new List<OID>();
            for (int i = 0; i < users.Length; i++)
            {
               OID user = users[i];
               if (_SubscriberUsers.ContainsKey(user) == false)
                  res.Add(user);
            }

            return res.ToArray();
         }
      }
   }
}
