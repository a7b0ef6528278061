/*
 * Queues requests to add an object as a child of another object until that object exists, then
 * adds the link. A queued request is completed either at once, when an eChildCreated notification
 * for the object arrives through OnRowsAdded, or by a one-minute timer that polls for the object's
 * existence. Add, the timer pass and OnRowsAdded share the _Items dictionary under a lock on it,
 * and a request is removed from the queue as soon as it is linked.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks
{
    internal class DeferredAddLinksManager : DisposableMarshalByRefObject, IObjectContainerNotifierEx, IDeferredAddLinksManager
    {
        /// <summary>
        /// 60 * 1000 = 60 000 ms, one minute counted from the end of one pass, because the handler
        /// stops the timer and restarts it when done.
        /// </summary>
        public const Int32 QUEUE_TIMER_REGULAR_MS = 60 * 1000;
        private ISession _Session;
        private System.Timers.Timer _Timer;
        private Dictionary<DS.OID, AdditionRecord> _Items = new Dictionary<DS.OID, AdditionRecord>();

        public DeferredAddLinksManager(ISession session)
        {
            _Session = session;
            _Timer = new System.Timers.Timer(QUEUE_TIMER_REGULAR_MS);
            _Timer.Elapsed += new System.Timers.ElapsedEventHandler(_Timer_Elapsed);
            _Timer.Start();
        }

        public void Add(DS.OID objectOID, DS.TPropertyTag containerTag, DS.OID whereToPutObjectOID)
        {
            AdditionRecord addRecord = new AdditionRecord(objectOID, containerTag, whereToPutObjectOID);
            lock (_Items)
            {
                // Indexer assignment replaces any earlier request for the same object, restarting
                // its polling from zero.
                _Items[objectOID] = addRecord;
            }
        }

        void _Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is stopped for the whole pass and restarted in finally, so passes never
            // overlap and a failing pass still schedules the next one.
            _Timer.Stop();
            try
            {
                if (_Items.Count > 0)
                {
                    lock (_Items)
                    {
                        // Keys are collected and removed after the loop because removing from a
                        // Dictionary while enumerating it throws InvalidOperationException.
                        List<DS.OID> removeItems = new List<DS.OID>();
                        try
                        {
                        foreach (KeyValuePair<DS.OID, AdditionRecord> kvp in _Items)
                        {
                            // First poll: a record whose LastPollTime is still MinValue is linked
                            // if the object exists; otherwise it starts counting polls at 1.
                            if (kvp.Value.LastPollTime == DateTime.MinValue)
                            {
                                if (_Session.ObjectDataManager.GetExistance(kvp.Key))
                                {
                                    _AddLinks(kvp.Value.WhereToPutObjectOID,
                                        kvp.Value.ContainerTag,
                                        kvp.Value.ObjectOID);
                                    removeItems.Add(kvp.Key);
                                }
                                else
                                {
                                    kvp.Value.LastPollTime = DateTime.Now;
                                    kvp.Value.NumberOfPolls = 1;
                                }
                            }
                            else if (kvp.Value.NumberOfPolls < 6)
                            {
                                // Polls 2 through 6 happen on consecutive ticks, about a minute
                                // apart, and each miss adds one to NumberOfPolls, so after six
                                // misses the record moves to the slow branch.
                                if (_Session.ObjectDataManager.GetExistance(kvp.Key))
                                {
                                    _AddLinks(kvp.Value.WhereToPutObjectOID,
                                        kvp.Value.ContainerTag,
                                        kvp.Value.ObjectOID);
                                    removeItems.Add(kvp.Key);
                                }
                                else
                                {
                                    kvp.Value.LastPollTime = DateTime.Now;
                                    kvp.Value.NumberOfPolls += 1;
                                }
                            }
                            else
                            {
                                // Slow phase: the first slow tick sets a deadline 12 hours ahead,
                                // and once that passes the record is dropped without linking.
                                // Example: the sixth miss is at 10:06, the next tick at about
                                // 10:07 sets the deadline to 22:07.
                                if (kvp.Value.TimeToCleaning == DateTime.MinValue)
                                {
                                    kvp.Value.TimeToCleaning = DateTime.Now.AddHours(12);
                                }
                                else if (kvp.Value.TimeToCleaning < DateTime.Now)
                                {
                                    removeItems.Add(kvp.Key);
                                    continue;
                                }
                                // Until then the object is rechecked only when its last check is
                                // over 30 minutes old; the tick that set the deadline skips this
                                // because its last poll was a minute earlier.
                                if (kvp.Value.LastPollTime.AddMinutes(30) < DateTime.Now)
                                {
                                    if (_Session.ObjectDataManager.GetExistance(kvp.Key))
                                    {
                                        _AddLinks(kvp.Value.WhereToPutObjectOID,
                                            kvp.Value.ContainerTag,
                                            kvp.Value.ObjectOID);
                                        removeItems.Add(kvp.Key);
                                    }
                                    else
                                    {
                                        kvp.Value.LastPollTime = DateTime.Now;
                                    }
                                }
                            }
                        }
                        }
                        finally
                        {
                            // In finally, so objects already linked earlier in the pass are
                            // dequeued even if a later item throws; the remaining items wait for
                            // the next tick.
                            if (removeItems.Count > 0)
                            {
                                for (Int32 i = 0; i < removeItems.Count; i++)
                                {
                                    _Items.Remove(removeItems[i]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceWarning(ex.ToString());
            }
            finally
            {
                _Timer.Start();
            }
        }
        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // events and newObjectOIDs are read by the same index i, so they must be parallel
            // arrays.
            for (Int32 i = 0; i < events.Length; i++)
            {
                if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildCreated)
                {
                    AdditionRecord addRecord;
                    lock (_Items)
                    {
                        // A queued object created as a child is linked at once under the lock and
                        // removed, so the timer cannot link it a second time.
                        if (_Items.TryGetValue(newObjectOIDs[i], out addRecord))
                        {
                            _AddLinks(addRecord.WhereToPutObjectOID,
                                addRecord.ContainerTag,
                                addRecord.ObjectOID);
                            _Items.Remove(newObjectOIDs[i]);
                        }
                    }
                }
            }
        }
        private void _AddLinks(DS.OID whereToPutObjectOID, DS.TPropertyTag containerTag, DS.OID objectOID)
        {
            // AddChild runs inside the scope returned by BeginIgnoreObjectLocks, which the using
            // ends right after the call.
            using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                _Session.ObjectDataManager.AddChild(whereToPutObjectOID, containerTag, objectOID);
            }
        }
        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
        }
        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
        }
    }
}
