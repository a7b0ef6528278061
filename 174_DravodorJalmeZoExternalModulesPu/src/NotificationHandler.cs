/*
 * Turns routing-document notifications into push messages. SendNotification calls the
 * MessageBuilder method that matches the notification type. When that method yields text, it
 * passes the text, the parent, category, object and user ids, and an object type label to
 * NotificationSender. Types not listed are ignored, and the same info object is returned in every
 * case. The handler also keeps a lazily resolved IPushNotifications interface, which Dispose
 * releases only if it was resolved.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.PushNotifications.Models;
using System;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    class NotificationHandler : INotification, IDisposable
    {
        private ISession _Session;
        private NotificationSender _NotificationSender;
        private MessageBuilder _MessageBuilder;
        private IPushNotifications _PushNotifications;
        /// <summary>
        /// Looks up the module interface on first access and caches it. Until this getter runs, the
        /// backing field stays null and Dispose does nothing.
        /// </summary>
        private IPushNotifications PushNotifications
        {
            get
            {
                if (_PushNotifications == null)
                {
                    _PushNotifications = (IPushNotifications)_Session.ExternalModulesManager.GetExternalModuleInterface("PushNotifications", typeof(IPushNotifications).FullName);
                }
                return _PushNotifications;
            }
        }

        public NotificationHandler(ISession session, ITokenHelper tokenHelper)
        {
            _Session = session;
            // The sender and the builder share this session. The token helper goes to the sender
            // for finding and pruning device tokens.
            _NotificationSender = new NotificationSender(_Session, tokenHelper);
            _MessageBuilder = new MessageBuilder(_Session);
        }

        public NotificationInfo SendNotification(NotificationInfo info)
        {
            switch (info.TypeOfNotification)
            {
                // Delivery, approaching deadline and overdue all use the "task" label; only the
                // text differs between them.
                case NotificationType.WorkflowPointDelivery:
                    if (_MessageBuilder.NewTask(info.ObjectID, out string titleNewTask, out string bodyNewTask))
                    {
                        // Send is async void, so this call returns at Send's first await and
                        // delivery continues after SendNotification has returned.
                        _NotificationSender.Send(titleNewTask, bodyNewTask, ClickAction.None, info.ParentOID, info.CategoryObjectID, info.ObjectID, "task", info.UserID);
                    }
                    break;
                case NotificationType.WorkflowPointApproachingTerm:
                    if (_MessageBuilder.NewDeadlineTask(info.ObjectID, out string titleNewDeadlineTask, out string bodyNewDeadlineTask))
                    {
                        _NotificationSender.Send(titleNewDeadlineTask, bodyNewDeadlineTask, ClickAction.None, info.ParentOID, info.CategoryObjectID, info.ObjectID, "task", info.UserID);
                    }
                    break;
                case NotificationType.WorkflowPointOverdue:
                    if (_MessageBuilder.ExpiredTask(info.ObjectID, out string titleExpiredTask, out string bodyExpiredTask))
                    {
                        _NotificationSender.Send(titleExpiredTask, bodyExpiredTask, ClickAction.None, info.ParentOID, info.CategoryObjectID, info.ObjectID, "task", info.UserID);
                    }
                    break;
                // NewDocument always returns true, so a push is attempted for every created
                // document.
                case NotificationType.DocumentCreated:
                    if (_MessageBuilder.NewDocument(info.ObjectID, info.ParentOID, info.CategoryObjectID, out string titleNewDocument, out string bodyNewDocument))
                    {
                        _NotificationSender.Send(titleNewDocument, bodyNewDocument, ClickAction.None, info.ParentOID, info.CategoryObjectID, info.ObjectID, "document", info.UserID);
                    }
                    break;
                case NotificationType.NewEmail:
                    if (_MessageBuilder.NewMail(info.ObjectID, out string titleNewMail, out string bodyNewMail))
                    {
                        _NotificationSender.Send(titleNewMail, bodyNewMail, ClickAction.None, info.ParentOID, info.CategoryObjectID, info.ObjectID, "mail", info.UserID);
                    }
                    break;
            }

            return info;
        }

        public void Dispose()
        {
            ((IDisposable)_PushNotifications)?.Dispose();
        }
    }
}
