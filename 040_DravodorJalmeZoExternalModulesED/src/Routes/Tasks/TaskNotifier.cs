/*
 * Keeps a set of subscribers and calls TaskReceived on each one when SendEvent reports a task;
 * every access to the set is serialized by locking the instance. Adding the same subscriber twice
 * keeps a single entry.
 */
using DS;
using Dravodor.TemplateLibrary;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    public class TaskNotifier : DisposableMarshalByRefObject, ITaskNotification
    {
        private HashSet<ITaskNotificable> _Subscribers = new HashSet<ITaskNotificable>();

        public void Advise(ITaskNotificable notificatable)
        {
            lock (this)
                _Subscribers.Add(notificatable);
        }

        public void Unadvise(ITaskNotificable notificatable)
        {
            lock (this)
                _Subscribers.Remove(notificatable);
        }

        internal void SendEvent(OID taskOID)
        {
            lock (this)
            {
                if (_Subscribers.Count == 0)
                    return ;
                // Iterates a copy, so a subscriber that unadvises during its callback on the same
                // thread (the lock is reentrant) does not break the loop.
                foreach (var subscriber in new List<ITaskNotificable>(_Subscribers))
                {
                    // A failing subscriber is logged and skipped, and the remaining subscribers
                    // still receive the event.
                    try
                    {
                        subscriber.TaskReceived(taskOID);
                    }
                    catch (System.Exception exc)
                    {
                        TraceSources.Main.Instance
                            .TraceError("TaskNotifier.SendEvent failed for one subscriber for taskID={0} {1}", taskOID.ToStringRepresentation(), exc.ToString());
                    }
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                lock (this)
                    _Subscribers.Clear();
            }
        }
    }
}
