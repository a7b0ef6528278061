/*
 * Keeps a set of subscribers and tells each one when a recurrent task has produced route tasks.
 * Advise and Unadvise add and remove subscribers. TaskManager calls SendEvent after starting a
 * route, and every access to the set is guarded by a lock on the instance.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
    /// <summary>
    /// Класс, который представляет механизм оповещения о создании задач по регулярным поручениям.
    /// </summary>
    internal class TaskNotifier : DisposableMarshalByRefObject, IRecurrentTaskNotification
    {
        /// <summary>
        /// Being a set, this ignores duplicate subscriptions. Unadvise of an unknown subscriber has
        /// no effect.
        /// </summary>
        HashSet<IRecurrentTaskNotificable> _Subscribers = new HashSet<IRecurrentTaskNotificable>();

        public void Advise(IRecurrentTaskNotificable notificatable)
        {
            lock (this)
            {
                this._Subscribers.Add(notificatable);
            }
        }
        public void Unadvise(IRecurrentTaskNotificable notificatable)
        {
            lock (this)
            {
                this._Subscribers.Remove(notificatable);
            }
        }

        internal void SendEvent(OID taskID, OID[] routePoints)
        {
            lock (this)
            {
                // With no subscribers, the method returns before making a copy.
                if (this._Subscribers.Count == 0)
                {
                    return;
                }
                // The loop runs over a copy of the set. A subscriber's exception is logged and the
                // loop moves on to the next subscriber.
                foreach (IRecurrentTaskNotificable notificabler in new List<IRecurrentTaskNotificable>(this._Subscribers))
                {
                    try
                    {
                                notificabler.TaskStarted(taskID, routePoints);
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.Instance.TraceError(
                          "TaskNotifier.SendEvent failed for one subscriber for taskID={0} {1}",
                            taskID.ToStringRepresentation(), ex.ToString());
                    }
                }
            }
        }


        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the remote object is not collected
        /// while subscribers are attached.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// The subscriber set is cleared under the same lock after base disposal, so no later
        /// SendEvent reaches the old subscribers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                lock (this)
                {
                    this._Subscribers.Clear();
                }
            }
        }
    }
}
