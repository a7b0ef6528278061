/*
 * Tracks subscribers to container change events and passes row-level notifications on to them.
 * AdviseOnContainerEvents puts a subscriber into sets found by parent OID plus container tag and
 * by child OID, and records every set it joined in a reverse map. UnadviseFromContainerEvents
 * walks that reverse map to take the subscriber out again. OnRowsAdded and OnRowsDeleted find one
 * set per row through the parent map and group rows per set before calling it, while
 * OnRowsModified finds sets through the child map. Each of the three maps has its own lock, and
 * each set also locks its own contents.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;



using EVT = Dravodor.JalmeZo.ApplicationServer.Events;

using TPL = Dravodor.TemplateLibrary;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

using Dravodor.JalmeZo.ApplicationServer.Converters;








namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    public class ObjectContainerNotifier : TPL.DisposableMarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.Utilities.Events.IObjectContainerNotifier
    {
        /// <summary>
        /// Session whose ObjectDataManager supplies child OIDs when AdviseOnContainerEvents
        /// receives none; it is cleared on Dispose.
        /// </summary>
        ISession _Session = null;

        #region NotifiedAdvisers...

        /// <summary>
        /// based on IContainerTableEvents
        /// </summary>
        private class NotifiedAdvisers : DS.IContainerTableEvents, Ch.Elca.Iiop.Idl.IIdlEntity
        {
            /// <summary>
            /// Adds a subscriber to this set. A null argument raises ArgumentException. Adding a
            /// subscriber already present, as judged by the comparer below, only rewrites its
            /// entry, so each subscriber is held once per set.
            /// </summary>
            internal void Add(DS.IContainerTableEvents containerTableEvents)
            {
                if (containerTableEvents == null)
                    throw new ArgumentException();

                lock (_ContainerTableEvents)
                    _ContainerTableEvents[containerTableEvents] = null;
            }

            /// <summary>
            /// Removes from this set every subscriber held by the other set, locking this set first
            /// and then the other one; the other set is left unchanged.
            /// </summary>
            internal void RemoveNotifiedAdvisers(NotifiedAdvisers objectNotifiedAdvisers)
            {
                lock (_ContainerTableEvents)
                    lock (objectNotifiedAdvisers._ContainerTableEvents)
                    {
                        // The other set's keys are copied into a list first, so the removals run
                        // over a fixed snapshot of them.
                        List<DS.IContainerTableEvents> atMasterRemove = new List<DS.IContainerTableEvents>();
                        foreach (KeyValuePair<DS.IContainerTableEvents, object> pair in objectNotifiedAdvisers._ContainerTableEvents)
                            atMasterRemove.Add(pair.Key);

                        for(int i = 0; i < atMasterRemove.Count; i++)
                        {
                            this._ContainerTableEvents.Remove(atMasterRemove[i]);
                        }
                    }
            }

            /// <summary>
            /// Removes one subscriber; the notify methods below also call this for any subscriber
            /// whose callback threw.
            /// </summary>
            internal void Remove(DS.IContainerTableEvents containerTableEvents)
            {
                lock (_ContainerTableEvents)
                    this._ContainerTableEvents.Remove(containerTableEvents);
            }


            /// <summary>
            /// The set itself: keys are the subscribers and values are always null. This dictionary
            /// object is also the lock for every member of this class.
            /// </summary>
            private TPL.WeakDictionary<DS.IContainerTableEvents, object> _ContainerTableEvents = new Dravodor.TemplateLibrary.WeakDictionary<DS.IContainerTableEvents, object>(ContainerTableEventsEqualityComparer.Instance);

            /// <summary>
            /// Compares subscribers so that a remoting proxy and a local object never match, two
            /// proxies match when they share an object URI, and local objects match only by
            /// reference.
            /// </summary>
            [Serializable]
            public class ContainerTableEventsEqualityComparer : IEqualityComparer<DS.IContainerTableEvents>
            {
                #region IEqualityComparer<IContainerTableEvents> Members

                public static readonly ContainerTableEventsEqualityComparer Instance = new ContainerTableEventsEqualityComparer();

                #region IEqualityComparer<IContainerTableEvents> Members

                public bool Equals(DS.IContainerTableEvents x, DS.IContainerTableEvents y)
                {
                    bool isTrans = System.Runtime.Remoting.RemotingServices.IsTransparentProxy(x);

                    if (isTrans != System.Runtime.Remoting.RemotingServices.IsTransparentProxy(y))
                        return false;

                    if (isTrans)
                        return RemotingServices.GetObjectUri((MarshalByRefObject)x) == RemotingServices.GetObjectUri((MarshalByRefObject)y);
                    else
                        return object.ReferenceEquals(x, y);
                }

                /// <summary>
                /// Hashes a proxy by its object URI, or returns 0 when the URI is null, and hashes
                /// a local object by its own hash code, which keeps it consistent with Equals.
                /// </summary>
                public int GetHashCode(DS.IContainerTableEvents obj)
                {
                    if(RemotingServices.IsTransparentProxy(obj))
                    {
                        string uri =  RemotingServices.GetObjectUri((MarshalByRefObject)obj);
                        return uri == null ? 0 : uri.GetHashCode();
                    }
                    else
                        return obj.GetHashCode();
                }

                #endregion
                #endregion
            }
            #region DS.IContainerTableEvents Members

            /// <summary>
            /// Number of subscribers, read under the set's lock.
            /// </summary>
            internal int Count
            {
                get
                {
                    lock (_ContainerTableEvents)
                        return this._ContainerTableEvents.Count;
                }
            }

            /// <summary>
            /// Snapshot of the subscribers taken under the lock. Callbacks then run without holding
            /// the lock, and removals made during a loop do not touch the array being walked.
            /// </summary>
            DS.IContainerTableEvents[] Advisers
            {
                get
                {
                    lock (_ContainerTableEvents)
                    {
                        DS.IContainerTableEvents[] result = new DS.IContainerTableEvents[_ContainerTableEvents.Keys.Count];
                        _ContainerTableEvents.Keys.CopyTo(result, 0);
                        return result;
                    }
                }
            }

            #region IContainerTableEvents Members

            /// <summary>
            /// Calls each subscriber in the snapshot in turn; the other three callbacks follow the
            /// same pattern.
            /// </summary>
            public void OnRowsAdded(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
            {
                DS.IContainerTableEvents[] _Advisers = this.Advisers;
                for (int i = 0; i < _Advisers.Length; i++)
                {
                    try
                    {
                        _Advisers[i].OnRowsAdded(rowOIDs, containerTags);
                    }
                    catch
                    {
                        // Any exception, including a remoting failure, drops the subscriber from
                        // this set only. The loop goes on with the rest, and the subscriber's
                        // entries in other sets and in the notifier's reverse map remain.
                        this.Remove(_Advisers[i]);
                    }
                }
            }

            public void OnRowsDeleted(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
            {
                DS.IContainerTableEvents[] _Advisers = this.Advisers;
                for (int i = 0; i < _Advisers.Length; i++)
                {
                    try
                    {
                        _Advisers[i].OnRowsDeleted(rowOIDs, containerTags);
                    }
                    catch
                    {
                        this.Remove(_Advisers[i]);
                    }
                }
            }

            /// <summary>
            /// Passes both arrays on unchanged; unlike the added and deleted paths, rows are not
            /// split per set here.
            /// </summary>
            public void OnRowsModified(DS.OID[] rowOIDs, DS.TPropertyTag[][] modifiedTags)
            {
                DS.IContainerTableEvents[] _Advisers = this.Advisers;
                for (int i = 0; i < _Advisers.Length; i++)
                {
                    try
                    {
                        _Advisers[i].OnRowsModified(rowOIDs, modifiedTags);
                    }
                    catch
                    {
                        this.Remove(_Advisers[i]);
                    }
                }
            }

            public void OnTableReload()
            {
                DS.IContainerTableEvents[] _Advisers = this.Advisers;
                for (int i = 0; i < _Advisers.Length; i++)
                {
                    try
                    {
                        _Advisers[i].OnTableReload();
                    }
                    catch
                    {
                        this.Remove(_Advisers[i]);
                    }
                }
            }

            #endregion
            #endregion
        }
        #endregion

        #region NotifiedAdvisersEventInfoSpliter...
        /// <summary>
        /// Groups the rows of one added or deleted batch by the set that must hear about them, then
        /// sends each set a single call that holds only its own rows.
        /// </summary>
        private class NotifiedAdvisersEventInfoSpliter
        {
            /// <summary>
            /// Keeps references to the caller's arrays. Rows are later read from them by index, so
            /// the two arrays must be parallel.
            /// </summary>
            public NotifiedAdvisersEventInfoSpliter(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags)
            {
                this._ObjectOIDs = objectOIDs;
                this._ContainerTags = containerTags;
            }

            /// <summary>
            /// Maps each set to the row indexes appended for it, in append order. Sets are keyed by
            /// reference, because NotifiedAdvisers does not override equality.
            /// </summary>
            private Dictionary<NotifiedAdvisers, List<int>> _NotifiedAdvisersToEventIndex = new Dictionary<NotifiedAdvisers, List<int>>();

            DS.TPropertyTag[] _ContainerTags = null;
            DS.OID[] _ObjectOIDs = null;

            /// <summary>
            /// Records that row rowIndex belongs to this set and creates the set's index list on
            /// first use; an index appended twice is sent twice.
            /// </summary>
            public void AppendNotification(NotifiedAdvisers notifiedAdvisers, int rowIndex)
            {
                List<int> r;
                if (!this._NotifiedAdvisersToEventIndex.TryGetValue(notifiedAdvisers, out r))
                    this._NotifiedAdvisersToEventIndex.Add(notifiedAdvisers, r = new List<int>());
                r.Add(rowIndex);
            }

            private enum SendType
            {
                RowsDeleted,
                RowsAdded
            }

            /// <summary>
            /// For each set, copies the tags and OIDs at its recorded indexes into new arrays and
            /// calls the set. For example, if rows 0 and 2 were appended for set A and row 1 for
            /// set B, A receives OIDs [o0, o2] with tags [t0, t2], and B receives [o1] with [t1].
            /// </summary>
            private void _InternalSend(SendType sendType)
            {
                DS.TPropertyTag[] cTags;
                DS.OID[] OIDs;


                foreach (KeyValuePair<NotifiedAdvisers, List<int>> pair in this._NotifiedAdvisersToEventIndex)
                    if (pair.Value.Count != 0)
                    {
                        OIDs = new DS.OID[pair.Value.Count];
                        cTags = new DS.TPropertyTag[pair.Value.Count];
                        for (int i = 0; i < pair.Value.Count; i++)
                        {
                            cTags[i] = this._ContainerTags[pair.Value[i]];
                            OIDs[i] = this._ObjectOIDs[pair.Value[i]];
                        }

                        switch (sendType)
                        {
                            case SendType.RowsAdded:
                                pair.Key.OnRowsAdded(OIDs, cTags);
                                break;
                            case SendType.RowsDeleted:
                                pair.Key.OnRowsDeleted(OIDs, cTags);
                                break;
                        }
                    }
            }


            /// <summary>
            /// Throws InvalidOperationException when the splitter was built with null tags; when no
            /// rows were appended, nothing is sent.
            /// </summary>
            public void SendRowsDeleted()
            {
                if (this._ContainerTags == null)
                    throw new InvalidOperationException();
                this._InternalSend(SendType.RowsDeleted);
            }

            public void SendRowsAdded()
            {
                if (this._ContainerTags == null)
                    throw new InvalidOperationException();
                this._InternalSend(SendType.RowsAdded);
            }






        }
        #endregion

        /// <summary>
        /// Reverse map from each subscriber to every set it was put in; one set can appear more
        /// than once in a subscriber's list. Keys use the same proxy-aware comparer as the sets.
        /// </summary>
        private Dictionary<DS.IContainerTableEvents, List<NotifiedAdvisers>> _NotifiedAdvisers = new Dictionary<DS.IContainerTableEvents, List<NotifiedAdvisers>>(NotifiedAdvisers.ContainerTableEventsEqualityComparer.Instance);

        /// <summary>
        /// Maps a child OID to the set notified when that child is modified. There is one set per
        /// child, shared by every subscriber that reached it.
        /// </summary>
        private Dictionary<DS.OID, NotifiedAdvisers> _ChildObjectsOnNotifiedAdvisers = new Dictionary<DS.OID, NotifiedAdvisers>(OID.EqualityComparer.Instance);
        /// <summary>
        /// Maps a parent OID, then a container tag, to the set notified when rows are added to or
        /// deleted from that container.
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, NotifiedAdvisers>> _ParentObjectsOnNotifiedAdvisers = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, NotifiedAdvisers>>(OID.EqualityComparer.Instance);

        #region Public Methods...
        public ObjectContainerNotifier(ISession session)
        {
            this._Session = session;
        }

        /// <summary>
        /// Subscribes containerEvents under every parent OID for the first container tag only, and
        /// under every child OID. When childObjectOIDs is null, the parents' children are fetched
        /// from the session. A subscriber already in a set is not duplicated there, but each call
        /// adds to its reverse-map list.
        /// </summary>
        public void AdviseOnContainerEvents(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, DS.OID[] childObjectOIDs, DS.IContainerTableEvents containerEvents)
        {
            if (parentObjectOIDs == null)
                throw new ArgumentNullException("parentObjectOIDs");
            if (containerTags == null)
                throw new ArgumentNullException("containerTags");
            if (containerEvents == null)
                throw new ArgumentNullException("containerEvents");

#region fill dictionaries

            List<NotifiedAdvisers> listNotifiedAdvisersOfObject;
            // Lock order is the parent map, then the subscriber map. The child block uses child
            // map, then subscriber map, and UnadviseFromContainerEvents uses parent map, then child
            // map, then subscriber map.
            lock (this._ParentObjectsOnNotifiedAdvisers)
            {
                for (int i = 0; i < parentObjectOIDs.Length; i++)
                {
                    Dictionary<DS.TPropertyTag, NotifiedAdvisers> containersOnProperties;

                    // A parent entry is created even when containerTags is empty; in that case no
                    // set is joined.
                    if (!this._ParentObjectsOnNotifiedAdvisers.TryGetValue(parentObjectOIDs[i], out containersOnProperties))
                        this._ParentObjectsOnNotifiedAdvisers.Add(parentObjectOIDs[i], containersOnProperties = new Dictionary<DS.TPropertyTag, NotifiedAdvisers>(PropertyTag.EqualityComparer.Instance));

                    if (containerTags.Length != 0)
                    {
                        NotifiedAdvisers notifiedAdvisers;

                        if (!containersOnProperties.TryGetValue(containerTags[0], out notifiedAdvisers))
                            containersOnProperties.Add(containerTags[0], notifiedAdvisers = new NotifiedAdvisers());

                        notifiedAdvisers.Add(containerEvents);

                        lock (this._NotifiedAdvisers)
                        {
                            if (!this._NotifiedAdvisers.TryGetValue(containerEvents, out listNotifiedAdvisersOfObject))
                                this._NotifiedAdvisers.Add(containerEvents, listNotifiedAdvisersOfObject = new List<NotifiedAdvisers>());

                            listNotifiedAdvisersOfObject.Add(notifiedAdvisers);
                        }
                    }

                }
            } //release this._ParentObjectsOnNotifiedAdvisers

            #endregion


            // The child lookup runs after the parent lock is released, so the parent and child
            // blocks are not applied as one atomic step.
            if (childObjectOIDs == null)
                childObjectOIDs = this._Session.ObjectDataManager.GetChildren(parentObjectOIDs, containerTags, default(DS.TableRestriction), default(DS.SortOrderSet), true);

            lock (this._ChildObjectsOnNotifiedAdvisers)
            {
                for (int i = 0; i < childObjectOIDs.Length; i++)
                {
                    NotifiedAdvisers itemsAdvisedAtChildLevel = null;

                    // An existing child set is reused, so subscribers from different parents or
                    // different calls that reach the same child share one set.
                    if (!this._ChildObjectsOnNotifiedAdvisers.TryGetValue(childObjectOIDs[i], out itemsAdvisedAtChildLevel))
                        this._ChildObjectsOnNotifiedAdvisers.Add(childObjectOIDs[i], itemsAdvisedAtChildLevel = new NotifiedAdvisers());

                    itemsAdvisedAtChildLevel.Add(containerEvents);

                    //Note: This function can be appear twice on the same item.
                    lock (this._NotifiedAdvisers)
                    {
                        if (!this._NotifiedAdvisers.TryGetValue(containerEvents, out listNotifiedAdvisersOfObject))
                            this._NotifiedAdvisers.Add(containerEvents, listNotifiedAdvisersOfObject = new List<NotifiedAdvisers>());

                        listNotifiedAdvisersOfObject.Add(itemsAdvisedAtChildLevel);
                    }
                }
            } //release this._ChildObjectsOnNotifiedAdvisers

        }

        /// <summary>
        /// Unknown subscribers are ignored. When every set the subscriber belongs to becomes empty,
        /// the whole subscriber entry is dropped. Otherwise the emptied sets are unlinked and the
        /// subscriber entry is dropped as well.
        /// </summary>
        public void UnadviseFromContainerEvents(DS.IContainerTableEvents containerEvents)
        {
            if (containerEvents == null)
                throw new ArgumentNullException("containerEvents");

            // The three locks are taken in the order parent map, child map, subscriber map. This
            // keeps the parent-before-subscriber and child-before-subscriber order used by
            // AdviseOnContainerEvents.
            lock (this._ParentObjectsOnNotifiedAdvisers)
            lock (this._ChildObjectsOnNotifiedAdvisers)
            lock (this._NotifiedAdvisers)
            {
                List<NotifiedAdvisers> notifiedAdvisers;

                if (!this._NotifiedAdvisers.TryGetValue(containerEvents, out notifiedAdvisers))
                    return;

                List<NotifiedAdvisers> removeAll = new List<NotifiedAdvisers>();
                // Removes the subscriber from each set it joined and collects the sets left empty.
                for (int i = 0; i < notifiedAdvisers.Count; i++)
                {
                    notifiedAdvisers[i].Remove(containerEvents);
                    if (notifiedAdvisers[i].Count == 0)
                        removeAll.Add(notifiedAdvisers[i]);
                }

                // In both branches, the emptied sets stay reachable through the parent and child
                // maps; only the reverse map loses them.
                if (removeAll.Count == notifiedAdvisers.Count)
                    _RemoveAdviser(containerEvents);
                else
                {
                    for (int i = 0; i < removeAll.Count; i++)
                    {
                        notifiedAdvisers.Remove(removeAll[i]);
                    }
                    _RemoveAdviser(containerEvents);
                }
            }
        }

        /// <summary>
        /// Drops the subscriber's reverse-map entry and clears both lookup maps when no subscriber
        /// is left. Its only callers already hold all three locks, so these lock statements
        /// re-enter them.
        /// </summary>
        private void _RemoveAdviser(DS.IContainerTableEvents containerEvents)
        {
            lock (this._NotifiedAdvisers)
            {
                this._NotifiedAdvisers.Remove(containerEvents);
                if (this._NotifiedAdvisers.Count == 0)
                {
                    lock (this._ChildObjectsOnNotifiedAdvisers)
                        this._ChildObjectsOnNotifiedAdvisers.Clear();
                    lock (this._ParentObjectsOnNotifiedAdvisers)
                        this._ParentObjectsOnNotifiedAdvisers.Clear();
                }
            }
        }

        /// <summary>
        /// Returns null when the parent OID, or its container tag, has no set.
        /// </summary>
        private NotifiedAdvisers _GetNotifiedAdvisersByParent(DS.OID parentOID, DS.TPropertyTag containerTag)
        {
            NotifiedAdvisers r = null;
            lock (this._ParentObjectsOnNotifiedAdvisers)
            {
                Dictionary<DS.TPropertyTag, NotifiedAdvisers> c;
                if (this._ParentObjectsOnNotifiedAdvisers.TryGetValue(parentOID, out c))
                    c.TryGetValue(containerTag, out r);
            }
            return r;
        }

        /// <summary>
        /// Returns null when the child OID has no set.
        /// </summary>
        private NotifiedAdvisers _GetNotifiedAdvisersByObject(DS.OID objectOID)
        {
            NotifiedAdvisers r = null;
            lock (this._ChildObjectsOnNotifiedAdvisers)
                this._ChildObjectsOnNotifiedAdvisers.TryGetValue(objectOID, out r);
            return r;
        }

        #region IObjectContainerNotifier Members

        /// <summary>
        /// The three arrays are parallel: row i is newObjectOIDs[i], added under parentOIDs[i] in
        /// container containerTags[i]. Each matched new child that has no set yet is mapped to the
        /// parent's set, so later changes to it reach the same subscribers. Every set is then
        /// called once, after this loop and outside the notifier's locks.
        /// </summary>
        public void OnRowsAdded(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs)
        {
            NotifiedAdvisersEventInfoSpliter nais = new NotifiedAdvisersEventInfoSpliter(newObjectOIDs, containerTags);

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                NotifiedAdvisers na = this._GetNotifiedAdvisersByParent(parentOIDs[i], containerTags[i]);
                if (na != null)
                {
                    nais.AppendNotification(na, i);

                    lock (this._ChildObjectsOnNotifiedAdvisers)
                    {
                        if (!this._ChildObjectsOnNotifiedAdvisers.ContainsKey(newObjectOIDs[i]))
                            this._ChildObjectsOnNotifiedAdvisers.Add(newObjectOIDs[i], na);
                    }
                }
            }

            nais.SendRowsAdded();
        }

        /// <summary>
        /// Uses the same parallel arrays as OnRowsAdded but only the parent map; the child map is
        /// not changed.
        /// </summary>
        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs)
        {
            NotifiedAdvisersEventInfoSpliter nais = new NotifiedAdvisersEventInfoSpliter(objectOIDs, containerTags);

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                NotifiedAdvisers na = this._GetNotifiedAdvisersByParent(parentOIDs[i], containerTags[i]);
                if (na != null)
                {
                    nais.AppendNotification(na, i);
                }
            }

            nais.SendRowsDeleted();
        }

		/// <summary>
		/// Finds each object's set through the child map and calls each distinct set once, passing
		/// the full arrays rather than only its own rows. For example, if o1 and o2 both map to set
		/// A and o3 maps to none, A gets one call with all three OIDs.
		/// </summary>
		public void OnRowsModified(DS.OID[] objectOIDs, DS.TPropertyTag[][] modifiedTags)
		{
			// Holds the sets already called; its values are always null.
			Dictionary<NotifiedAdvisers, object> notified = new Dictionary<NotifiedAdvisers, object>();
			for(int i = 0; i < objectOIDs.Length; i++)
			{
				NotifiedAdvisers na = this._GetNotifiedAdvisersByObject(objectOIDs[i]);
                if (na != null && !notified.ContainsKey(na))
				{
					notified[na] = null;
					na.OnRowsModified(objectOIDs, modifiedTags);
				}
			}

		}

        #endregion

        #endregion

        /// <summary>
        /// On explicit disposal, clears the three maps and releases the session before the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ChildObjectsOnNotifiedAdvisers.Clear();
                this._NotifiedAdvisers.Clear();
                this._ParentObjectsOnNotifiedAdvisers.Clear();
                this._Session = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returning null gives this remoted object no lease, so .NET Remoting does not disconnect
        /// it when a lease would expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

}
