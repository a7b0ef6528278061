/*
 * Keeps a set of ITaskDelivery subscribers and passes a TaskDeliveryInfo through them in turn,
 * where each subscriber receives the previous one's result. A single lock guards the set for
 * subscribe, unsubscribe, dispatch and disposal. A subscriber that throws is logged and skipped,
 * and dispatch continues with the last good value.
 */
using System;
using System.Collections.Generic;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryEvents
{
    internal class TaskDeliveryEventController :

        Disposable,
        ITaskDeliveryEventController
    {
        private object _LockRoot = new object();
        /// <summary>
        /// A HashSet, so adding the same subscriber twice keeps one entry, and the call order
        /// during dispatch is not defined.
        /// </summary>
        private HashSet<ITaskDelivery> _Subscribers = new HashSet<ITaskDelivery>();

        public TaskDeliveryEventController()
        {
        }

        public void AdviseOnDelivery(ITaskDelivery delivery)
        {
            lock (_LockRoot) {
                _Subscribers.Add(delivery);
            }
        }

        public void UnadviseOnDelivery(ITaskDelivery delivery)
        {
            lock (_LockRoot) {
                _Subscribers.Remove(delivery);
            }
        }

        /// <summary>
        /// With no subscribers, the input is returned unchanged. The lock is held while subscriber
        /// callbacks run.
        /// </summary>
        public TaskDeliveryInfo SendTaskDeliveryEvents(TaskDeliveryInfo deliveryInfo)
        {
            lock (_LockRoot) {
                if (_Subscribers.Count == 0) {
                    return deliveryInfo;
                }

                foreach (var subscriber in _Subscribers) {
                    try {
                        // When this call throws, deliveryInfo keeps the value from the previous
                        // subscriber.
                        deliveryInfo = subscriber.BeforeTaskDelivery(deliveryInfo);
                    } catch(Exception ex) {
                        TraceSources.Main.Instance.TraceError("TaskInternalManager.SendTaskDeliveryEvents failed for one subscriber {0}", ex.ToString());
                        //Нужно игнорировать ошибки отдельных подписчиков
                    }
                }
                return deliveryInfo;
            }
        }

        /// <summary>
        /// Clears the subscribers under the lock, so later dispatches return their input unchanged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                lock (_LockRoot) {
                    _Subscribers.Clear();
                }
            }
            base.Dispose(disposing);
        }
    }
}
