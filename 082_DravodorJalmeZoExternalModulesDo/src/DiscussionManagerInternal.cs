/*
 * Appends messages to a document's stored discussion and tells recipients about them; every
 * DiscussionManager shares one instance. A send appends a record to the body it has read, then
 * writes the body and the last-message time with a clone of the administrative session, inside a
 * transaction and with object locks ignored. Recipients with no live subscription on that document
 * get a routing notification task, and live subscribers then get an event. One lock serialises
 * sends and guards the document-to-hub map; subscriptions add hubs on demand, and the code shown
 * never removes them.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using OID = DS.OID;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   class DiscussionManagerInternal : Disposable
   {
      ISession _Session;

      object _LockRoot = new object();
      /// <summary>
      /// Holds one hub per document. The platform OID comparer makes equal identifiers from
      /// different calls find the same entry.
      /// </summary>
      Dictionary<OID, NotificationHub> _DocumentToNotifHub = new Dictionary<OID, NotificationHub>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

      /// <summary>
      /// This tag is parsed once from a string literal and set on each notification task created
      /// below, with the discussion form name as its value.
      /// </summary>
      readonly DS.TPropertyTag _ActivatedContainerTag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x3700001E");

      /// <summary>
      /// adminSession is used only through Clone, so each send writes with a fresh copy of it.
      /// </summary>
      public DiscussionManagerInternal(ISession adminSession)
      {
         _Session = adminSession;
      }

      protected override void Dispose(bool disposing)
      {
      }

      /// <summary>
      /// Отравляем обсуждение от имени другого пользователя.
      /// </summary>
      /// <param name="userSession">Сессия пользователя-отправителя.</param>
      /// <param name="document">Объект, в котором идёт обсуждение.</param>
      /// <param name="message">Сообщение.</param>
      /// <param name="recipientUsers">Пользователи-получатели.</param>
      public void SendDiscussionMessageInternal(ISession userSession, DS.OID document, string message, params DS.OID[] recipientUsers)
      {
         // The category check and the read of the current discussion use the sender's own session, so
         // a sender who may not read the document fails here; only the write uses the service session.
         IObjectDataManager objectDataManager = userSession.ObjectDataManager;

         // Документ должен иметь категорию "Обсуждения" или подкатегорию.
         if (!objectDataManager.CategoriesManager.IsObjectBelongsToCategory(document, DiscussionDocument.Category.OID, true))
            throw new ApplicationException(String.Format(Resource.DocumentAbsentDiscussionInheritance, document.ToStringRepresentation()));

         // The record is built before the lock is taken. Its constructor validates the message and
         // recipients and resolves display names, so bad input throws before any read or write.
         DiscussionRecord newRecord = new DiscussionRecord(userSession, message, recipientUsers);

         // The lock is held from the read through event dispatch, so two concurrent sends cannot
         // read the same body and overwrite each other's record. All documents share this one
         // lock.
         lock (_LockRoot)
         {
            // Необходимо настроить ObjectProperties - то есть загрузить текущее обсуждение и добавить запись.
            DS.ObjectProperty[] props = objectDataManager.GetProperties(document, DiscussionDocument.Attributes.Discussion.Tag);
            if (props == null)
               throw new DS.ObjectNotExist();

            DiscussionBody discussionBody;

            // Only the first returned property is checked. If its tag is not the discussion tag,
            // the document is treated as having no discussion yet.
            if (props[0].PropertyTag.IsEquals(DiscussionDocument.Attributes.Discussion.Tag))
            {
               byte[] bodyBytes = props[0].Value.GetbinVal();

               try
               {
                  // An empty stored body holds no history yet, so a new body is started for it.
                  discussionBody = bodyBytes == null || bodyBytes.Length == 0 ? new DiscussionBody() : DiscussionBody.Deserialize(bodyBytes);
               }
               catch (Exception exc)
               {
                  // The error is traced and rethrown, so a stored body that cannot be parsed stops
                  // the send before anything is written.
                  TraceSources.Main.Instance.TraceError(exc.Message);
                  throw;
               }
            }
            else
               discussionBody = new DiscussionBody();

            // Once the body holds 200 records, appending drops the oldest one.
            discussionBody.AddRecord(newRecord);
            byte[] newDiscussionBodyBytes = discussionBody.Serialize();

            // The routing module interface is fetched through the sender's session and is disposed
            // when the send finishes.
            using (ITaskNotificationManager routerManager = (ITaskNotificationManager)userSession.ExternalModulesManager.GetExternalModuleInterface("EDMS.RoutingDocuments", typeof(ITaskNotificationManager).FullName))
            {
               // Воспарять должен не наш session, так как мы его создали и добавили сообщение.
               using (ISession serviceSession = _Session.Clone())
               {
                  IObjectDataManager objectDataManagerOfService = serviceSession.ObjectDataManager;

                  // Commit is called only when a transaction object comes back. With null, the
                  // writes and tasks below are not committed here.
                  using (var serviceTransaction = serviceSession.TransactionManager.BeginTransactionIfNotExist())
                  {
                     // Object locks are ignored only for the property write; the notification
                     // tasks below are created outside this scope.
                     using (objectDataManagerOfService.BeginIgnoreObjectLocks())
                     {
                        // The last-message time is the record's local creation time, not its UTC
                        // file time.
                        DS.ObjectProperty creationTimeProperty = JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(newRecord.CreationDateInternal, DiscussionDocument.Attributes.LastMessageTime.Tag);
                        objectDataManagerOfService.SetProperties(document,
                           JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(newDiscussionBodyBytes, DiscussionDocument.Attributes.Discussion.Tag),
                              creationTimeProperty
                        );
                     }

                     // Рассылаем уведомления о новом сообщении тем, кто не подписан.

                     DS.OID[] notSubscribedRecipients = _GetNonActiveRecipients(document, recipientUsers);

                     // Recipients already subscribed to this document's hub get the live event
                     // instead of a task. With no hub, every recipient gets a task, and a
                     // recipient listed twice gets two.
                     if (notSubscribedRecipients != null && notSubscribedRecipients.Length > 0)
                     {
                        for (int i = 0; i < notSubscribedRecipients.Length; i++)
                        {
                           DS.OID user = notSubscribedRecipients[i];
                           // Each task is created through the routing module and then tagged
                           // through the service session.
                           DS.OID sentTask = routerManager.CreateNotificationTask2(document, user, message, TaskType.TASK_TYPE_NOTIFICATION_DISCUSSION);

                           // назначим нотификационное задание по обсуждению к группе "с приходом документа в категорию "Обсуждения", авто-подключать активную папку к активации объекта в ней
                           serviceSession.ObjectDataManager.SetProperties(sentTask, Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder
                              .Create(DiscussionDocument.UniqueFormName, _ActivatedContainerTag));
                        }
                     }

                     if (serviceTransaction != null)
                        serviceTransaction.Commit();

                     // Events are sent only after the write and commit succeed, so an exception in
                     // either one means no events. Delivery runs on background tasks, so the send
                     // does not wait for subscribers.
                     _SendEvents(document, newRecord);
                  }
               }
            }
         }
      }

      /// <summary>
      /// This is called while the send already holds _LockRoot. Re-entry works because C# locks are
      /// reentrant on the same thread. With no hub for the document, the input array itself is
      /// returned.
      /// </summary>
      private DS.OID[] _GetNonActiveRecipients(DS.OID document, DS.OID[] recipientUsers)
      {
         lock (_LockRoot)
         {
            NotificationHub hub;
            if (_DocumentToNotifHub.TryGetValue(document, out hub))
               return hub.GetNonSubscribedUsers(recipientUsers);
         }

         return recipientUsers;
      }

      /// <summary>
      /// This also runs under the manager lock and then takes the hub's lock, the same order used
      /// by every manager-to-hub call here.
      /// </summary>
      private void _SendEvents(DS.OID document, DiscussionRecord record)
      {
         lock (_LockRoot)
         {
            NotificationHub hub;
            if (_DocumentToNotifHub.TryGetValue(document, out hub))
            {
               hub.SendEvents(record);
            }
         }
      }

      /// <summary>
      /// The first subscription creates the document's hub. Subscribing the same callback object
      /// again replaces its hub entry instead of adding one.
      /// </summary>
      public void SubscribeEvents(OID document, IDiscussionNotificable notificable, OID userID)
      {
         lock (_LockRoot)
         {
            NotificationHub hub;
            if (!_DocumentToNotifHub.TryGetValue(document, out hub))
            {
               hub = new NotificationHub(document);
               _DocumentToNotifHub[document] = hub;
            }

            hub.AddSubscriber(notificable, userID);
         }
      }

      /// <summary>
      /// Nothing happens when the document has no hub. A hub stays in the map even after its last
      /// subscriber leaves.
      /// </summary>
      public void UnSubscribeEvents(OID document, IDiscussionNotificable notificable, OID userID)
      {
         lock (_LockRoot)
         {
            NotificationHub hub;
            if (_DocumentToNotifHub.TryGetValue(document, out hub))
            {
               hub.RemoveSubscriber(notificable, userID);
            }
         }
      }
   }
}
