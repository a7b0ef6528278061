/*
 * Reloads the lockout settings whenever the password policy object has one of its three lockout
 * properties modified. The constructor subscribes to events under EVENT_KEY and registers this
 * object for new-event notifications. Each notification queues a drain job on a
 * ThreadPoolQueueWorker. The job pulls events in batches of up to 200 until none are left and
 * passes each batch to OnEvent, which filters object-modified events for the policy object and
 * calls ISettings.Reload. Dispose removes the notification and the subscription and clears the
 * fields, which also stops a running drain loop before its next batch.
 */
using System;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.AccountsLockoutThreshold
{
    class SettingsMonitor : Disposable, INotificatable
    {
        /// <summary>
        /// Names both the subscription and the notification registration, and tags each queued
        /// drain job.
        /// </summary>
        public const string EVENT_KEY = "AccessControl.Authentication.BruteForceProtection";

        Events.IManager _EventsManager;
        ISettings _Settings;

        object _LockRoot = new object();
        ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);

        public SettingsMonitor(Events.IManager eventsManager, ISettings settings)
        {
            _EventsManager = eventsManager ?? throw new ArgumentNullException("eventsManager");
            _Settings = settings ?? throw new ArgumentNullException("settings");

            //single subscription without expiration and prolog
            _EventsManager.SubscribeOnEvents(EVENT_KEY, TimeSpan.MaxValue, TimeSpan.MaxValue, SubscriptionLifetimePolicy.Transient, new EventTypeEnum[0]);
            //our implementation of INotificatable is specified
            _EventsManager.NotifyOnNewEvents(EVENT_KEY, this);
        }

        /// <summary>
        /// Called on new events; it only queues work, so the notifying caller is not held up by the
        /// reload.
        /// </summary>
        public void OnNewEvent()
        {
            // After Dispose has cleared the manager, further notifications are ignored.
            if (_EventsManager == null)
            {
                return;
            }
            _NotificationsProcessor.EnqueueAction(
                () =>
                {
                    try
                    {
                        // The loop keeps reading until a call returns no events, so one job
                        // handles every event waiting at that point.
                        while (true)
                        {
                            // Checked before every batch, so a Dispose on another thread ends the
                            // loop at the next pass.
                            if (_EventsManager == null)
                            {
                                break;
                            }

                            var events = _EventsManager.ReceiveEvents(EVENT_KEY, 200);
                            if (events == null || events.Length == 0)
                            {
                                break;
                            }

                            this.OnEvent(events);
                        }
                    }
                    catch (Exception exception)
                    {
                        // An exception from receiving or handling ends this drain job after it is
                        // traced.
                        TraceSourcePolicy.Instance.TraceError(exception);
                    }
                }, EVENT_KEY);
        }

        /// <summary>
        /// Each event is handled in its own try block, so one failing event is traced and the rest
        /// of the batch is still processed.
        /// </summary>
        public void OnEvent(_Event[] events)
        {
            if (events == null || events.Length == 0)
            {
                return;
            }

            for (int i = 0; i < events.Length; i++)
            {
                try
                {
                    var _event = events[i];
                    if (_event.Info.Discriminator != EventTypeEnum.eObjectModified)
                    {
                        continue;
                    }

                    var obj_modified = _event.Info.GetaObjectModified();
                    if (obj_modified.ObjectId.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Objects.PasswordPolicy.OID))
                    {
                        var tags = obj_modified.ObjectPropertyTags;
                        if (tags != null)
                        {
                            // One matching tag is enough; changes to other properties of the
                            // policy object do not trigger a reload.
                            bool changed = false;
                            foreach (var tag in tags)
                            {
                                if (tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Attributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag) ||
                                    tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Attributes.ReenableAccountTimeInMinutes.Tag) ||
                                    tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Attributes.ResetIncorrectAttemptsCounterInMinutes.Tag))
                                {
                                    changed = true;
                                    break;
                                }
                            }

                            if (changed)
                            {
                                TraceSourcePolicy.Instance.TraceInformation("BruteForceProtection settings changed");
                                // Uses the same lock as Dispose, so a reload does not overlap the
                                // teardown.
                                lock (_LockRoot)
                                {
                                    _Settings.Reload();
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    TraceSourcePolicy.Instance.TraceError(exception);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    lock (_LockRoot)
                    {
                        // A second Dispose finds the manager already cleared and returns without
                        // unsubscribing again.
                        if (_EventsManager == null)
                        {
                            return;
                        }

                        _EventsManager.RemoveNotificationOnNewEvents(EVENT_KEY, this);
                        _EventsManager.UnsubscribeFromEvents(EVENT_KEY);
                        _EventsManager = null;
                        _Settings = null;
                    }
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }
    }
}
