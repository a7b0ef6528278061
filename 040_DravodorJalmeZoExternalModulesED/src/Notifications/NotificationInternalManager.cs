/*
 * Keeps a set of INotification subscribers and passes each NotificationInfo through all of them in
 * turn. Subscribe, unsubscribe and send share one lock on the instance, so the set cannot change
 * during a send.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
    public class NotificationInternalManager : DisposableMarshalByRefObject, INotificationInternalManager, INotificationInternalSender
    {
        /// <summary>
        /// The HashSet ignores a repeated subscription. Its enumeration order is unspecified, so
        /// the order of the chain is too.
        /// </summary>
        private HashSet<INotification> _Subscribers = new HashSet<INotification>();

        public NotificationInternalManager()
        {
        }

        #region INotificationInternalManager Members

        public void AdviseOnDelivery(INotification notification)
        {
            lock (this)
            {
                _Subscribers.Add(notification);
            }
        }

        public void UnadviseOnDelivery(INotification notification)
        {
            lock (this)
            {
                _Subscribers.Remove(notification);
            }
        }

        #endregion

        #region INotificationInternalSender Members

        /// <summary>
        /// Subscribers are chained, so each one receives the value the previous one returned. A
        /// subscriber that throws is traced and the chain continues with the last returned value.
        /// With no subscribers, the input comes back unchanged.
        /// </summary>
        public NotificationInfo SendNotification(NotificationInfo notificationInfo)
        {
            lock (this)
            {
                if (_Subscribers.Count == 0)
                {
                    return notificationInfo;
                }
                foreach (INotification subscriber in _Subscribers)
                {
                    try
                    {
                        notificationInfo = subscriber.SendNotification(notificationInfo);
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.Instance.TraceError("NotificationInternalManager.SendNotification failed for one subscriber {0}", ex.ToString());
                    }
                }
                return notificationInfo;
            }
        }

        #endregion

        /// <summary>
        /// Returning a null lease gives this remoting object an unlimited lifetime.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
