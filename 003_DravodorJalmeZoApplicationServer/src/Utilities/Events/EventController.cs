/*
 * Turns batches of data-store events into row-level container notifications, and provides a base
 * for receiving those notifications on the server. EventTranslator sorts each event by type into
 * an added, deleted, modified or non-container list. Group and user events become rows under the
 * actors dictionary. It then flushes each list to a notifier as parallel arrays, in a fixed order,
 * and clears it. EventControllerBaseNoSubscribe implements the extended notifier: each public
 * callback sets the thread culture to the solution culture, forwards to a protected virtual hook
 * that does nothing by default, and logs any exception instead of rethrowing it.
 * ObjectModifiedTagsFilter strips a fixed set of property tags from a list of modified tags.
 */
#region Using Directives


using _Event = DS.Events._Event;
using _OID = DS.OID;
using EventTypeEnum = DS.Events.EventTypeEnum;
using GroupChildGroupAdded = DS.Events.GroupChildGroupAdded;
using GroupChildGroupRemoved = DS.Events.GroupChildGroupRemoved;
using GroupChildUserAdded = DS.Events.GroupChildUserAdded;
using GroupChildUserRemoved = DS.Events.GroupChildUserRemoved;
using GroupCreated = DS.Events.GroupCreated;
using GroupModified = DS.Events.GroupModified;
using GroupRemoved = DS.Events.GroupRemoved;
using ObjectModified = DS.Events.ObjectModified;
using TPropertyTag = DS.TPropertyTag;
using TValueCategory = DS.TValueCategory;
using UserCreated = DS.Events.UserCreated;
using UserModified = DS.Events.UserModified;
using UserRemoved = DS.Events.UserRemoved;
using AceSID = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using AceOID = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;


#endregion

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Events
{
    /// <summary>
    /// Abstract receiver for translated container notifications; subclasses override only the
    /// protected hooks they need. The public callbacks wrap those hooks with thread-culture setup
    /// and catch-all error logging. Being marshal-by-ref, it can be handed to a notifying party as
    /// a remote callback object.
    /// </summary>
    public abstract class EventControllerBaseNoSubscribe : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IObjectContainerNotifierEx2
    {
        #region Construction and Disposal


        /// <summary>
        /// All three arguments are required and each null raises ArgumentNullException. The
        /// solution culture is read once here and reused for every later callback.
        /// </summary>
        public EventControllerBaseNoSubscribe(ISession session, string logPrefix, System.Diagnostics.TraceSource traceSource)
        {
            _Session = session ?? throw new System.ArgumentNullException(nameof(session));
            _TraceSource = traceSource ?? throw new System.ArgumentNullException(nameof(traceSource));
            _LogPrefix = logPrefix ?? throw new System.ArgumentNullException(nameof(logPrefix));

            // Runs only after the null check on session above has passed, so this dereference
            // cannot fail on a null session.
            this._ServerCulture = session.LocalizationManager.SolutionCultureInfo;
        }


        #endregion

        #region Misc


        /// <summary>
        /// Callbacks can arrive on threads whose culture differs from the server's. Setting both
        /// the formatting culture and the UI culture makes hooks format values and look up
        /// resources in the solution culture. The culture is not restored afterwards, so the thread
        /// keeps it after the callback returns.
        /// </summary>
        void _SetupThreadCulture()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = _ServerCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }


        #endregion

        #region IObjectContainerNotifierEx2 members


        /// <summary>
        /// Entry point for events that map to no container row. It follows the same pattern as the
        /// three row callbacks below: set culture, run the hook, log failures.
        /// </summary>
        public void OnNonContainerEvents(_Event[] events)
        {
            this._SetupThreadCulture();

            // Every exception from the hook is caught and only traced, so a failing override never
            // propagates back to whoever raised the notification. The batch is then lost apart
            // from the log line.
            try
            {
                this._OnNonContainerEvents(events);
            }

            catch (System.Exception x)
            {
                _TraceError("NonContainerEvents failed: {0}", x.ToString());
            }
        }


        /// <summary>
        /// Default does nothing, so non-container events are dropped unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual void _OnNonContainerEvents(_Event[] events)
        {
        }


        /// <summary>
        /// The arrays are parallel: index i of every array, including events, describes the same
        /// added row, namely one object placed under one parent via one container tag.
        /// </summary>
        protected virtual void _OnRowsAdded(_OID[] parentOIDs, _OID[] parentCategoryOIDs, TPropertyTag[] containerTags, _OID[] newObjectOIDs, _OID[] newObjectCategoryOIDs, _Event[] events)
        {
        }


        /// <summary>
        /// Same parallel-array layout as the add hook, with index i describing one object taken out
        /// of one parent's container.
        /// </summary>
        protected virtual void _OnRowsDeleted(_OID[] parentOIDs, _OID[] parentCategoryOIDs, TPropertyTag[] containerTags, _OID[] objectOIDs, _OID[] objectCategoryOIDs, _Event[] events)
        {
        }


        /// <summary>
        /// modifiedTags[i] holds the property tags changed on objectOIDs[i], and events[i] is the
        /// source event that produced that entry.
        /// </summary>
        protected virtual void _OnRowsModified(_OID[] objectOIDs, _OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
        }


        /// <summary>
        /// Public wrapper for the add hook. The arguments are passed through unchanged.
        /// </summary>
        public void OnRowsAdded(_OID[] parentOIDs, _OID[] parentCategoryOIDs, TPropertyTag[] containerTags, _OID[] newObjectOIDs, _OID[] newObjectCategoryOIDs, _Event[] events)
        {
            this._SetupThreadCulture();

            try
            {
                this._OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
            }

            catch (System.Exception x)
            {
                _TraceError("OnRowsAdded failed: {0}", x.ToString());
            }
        }


        /// <summary>
        /// Public wrapper for the delete hook. The arguments are passed through unchanged.
        /// </summary>
        public void OnRowsDeleted(_OID[] parentOIDs, _OID[] parentCategoryOIDs, TPropertyTag[] containerTags, _OID[] objectOIDs, _OID[] objectCategoryOIDs, _Event[] events)
        {
            this._SetupThreadCulture();

            try
            {
                this._OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
            }

            catch (System.Exception x)
            {
                _TraceError("OnRowsDeleted failed: {0} ", x.ToString());
            }
        }


        /// <summary>
        /// Public wrapper for the modify hook. The arguments are passed through unchanged.
        /// </summary>
        public void OnRowsModified(_OID[] objectOIDs, _OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            this._SetupThreadCulture();

            try
            {
                this._OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
            }

            catch (System.Exception x)
            {
                _TraceError("OnRowsModified failed: {0}", x.ToString());
            }
        }


        #endregion

        #region Message trace


        /// <summary>
        /// The message is formatted with args first, then prefixed with the log prefix and a dot.
        /// For example, prefix "Ctl" with "OnRowsAdded failed: {0}" and an exception text gives
        /// "Ctl.OnRowsAdded failed: &lt;text&gt;". Because the exception text is an argument rather
        /// than part of the format, braces inside it do not disturb formatting. The event id is
        /// always 0.
        /// </summary>
        protected void _TraceError(string message, params object[] args)
        {
            _TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, $"{_LogPrefix}.{string.Format(message, args)}");
        }


        /// <summary>
        /// Same prefixing and formatting as _TraceError, logged at Information level.
        /// </summary>
        protected void _TraceInfo(string message, params object[] args)
        {
            _TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, $"{_LogPrefix}.{string.Format(message, args)}");
        }


        #endregion

        #region Marshalling


        /// <summary>
        /// Returning null gives the remoting object no lease, so it is not disconnected after a
        /// lease timeout while a notifier still holds a reference to it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }


        #endregion

        #region Private data members


        /// <summary>
        /// Kept for subclasses. This class itself only reads the session in the constructor.
        /// </summary>
        protected ISession _Session;
        System.Globalization.CultureInfo _ServerCulture;
        System.Diagnostics.TraceSource _TraceSource;
        string _LogPrefix;


        #endregion
    }


    /// <summary>
    /// Holds a set of property tags to ignore and removes them from a tag list. It is used to
    /// decide whether a modification still matters once those tags are dropped.
    /// </summary>
    public class ObjectModifiedTagsFilter
    {
        /// <summary>
        /// A null or empty list is rejected with ArgumentException, so a filter always ignores at
        /// least one tag. Duplicate tags collapse into one entry of the set.
        /// </summary>
        public ObjectModifiedTagsFilter(TPropertyTag[] tagsToIgnore)
        {
            if (tagsToIgnore == null || tagsToIgnore.Length == 0)
                throw new System.ArgumentException(nameof(tagsToIgnore), nameof(tagsToIgnore));

            // Tag equality comes from the shared property-tag comparer, not the default comparer
            // for TPropertyTag. The result set built by FilterTags uses the same comparer.
            _Tags = new System.Collections.Generic.HashSet<TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);

            foreach (TPropertyTag tagToIgnore in tagsToIgnore)
            {
                _Tags.Add(tagToIgnore);
            }
        }


        /// <summary>
        /// Returns true only when at least one tag survives the filter, and then tagsAfterFilter
        /// holds the survivors without duplicates. Otherwise it returns false with tagsAfterFilter
        /// null. For example, with {A} ignored, [A, B, B] gives true and {B}, while [A] gives false
        /// and null. A null or empty input also gives false.
        /// </summary>
        public bool FilterTags(TPropertyTag[] tags, out System.Collections.Generic.HashSet<TPropertyTag> tagsAfterFilter)
        {
            tagsAfterFilter = null;

            if ((tags == null) || tags.Length == 0)
                return false;

            foreach (TPropertyTag tag in tags)
            {
                if (_Tags.Contains(tag))
                    continue;

                // The result set is created lazily, so it stays null when every tag is ignored;
                // the final check relies on that.
                if (tagsAfterFilter == null)
                    tagsAfterFilter = new System.Collections.Generic.HashSet<TPropertyTag>(Converters.PropertyTag.EqualityComparer.Instance);

                tagsAfterFilter.Add(tag);
            }

            if (tagsAfterFilter == null)
                return false;

            return true;
        }


        System.Collections.Generic.HashSet<TPropertyTag> _Tags;
    }


    /// <summary>
    /// Collects one batch of events into pending row lists, then delivers them in grouped calls.
    /// The public entry points always use a new instance, so the lists start empty for each batch
    /// and concurrent calls never share them.
    /// </summary>
    public sealed class EventTranslator
    {
        /// <summary>
        /// Translate events and send the result to the object container notifier.
        /// </summary>
        /// <param name="events">the events to translate.</param>
        /// <param name="containerTableEvents">the object container notifier</param>
        /// <remark>this function blocks until all events have been sent</remark>
        public static void Translate(_Event[] events, IObjectContainerNotifier containerTableEvents)
        {
            // A fresh translator per call keeps one batch's pending rows from leaking into
            // another.
            EventTranslator translator = new EventTranslator();
            translator._Translate(events, containerTableEvents);
        }


        /// <summary>
        /// Translate events and send the result to the object container notifier.
        /// </summary>
        /// <param name="events">the event to translate.</param>
        /// <param name="containerTableEvents">the object container notifier</param>
        /// <remark>this function blocks until all events have been sent</remark>
        public static void Translate(_Event[] events, IObjectContainerNotifierEx containerTableEvents)
        {
            EventTranslator translator = new EventTranslator();
            translator._Translate(events, containerTableEvents);
        }


        /// <summary>
        /// Every event is classified into the pending lists before anything is sent, so the
        /// notifier receives at most one call per list. A null events array throws
        /// NullReferenceException here.
        /// </summary>
        void _Translate(_Event[] events, IObjectContainerNotifier containerTableEvents)
        {
            for (int i = 0; i < events.Length; i++)
            {
                _TranslateEventToObjectContainerNotifier(events[i]);
            }

            // With a null notifier the events are still classified but nothing is delivered.
            _SendEvents(containerTableEvents);
        }
        void _Translate(_Event[] events, IObjectContainerNotifierEx containerTableEvents)
        {
            for (int i = 0; i < events.Length; i++)
            {
                _TranslateEventToObjectContainerNotifier(events[i]);
            }

            // Delivery goes through the extended overload, which includes categories, source
            // events and non-container events.
            _SendEvents(containerTableEvents);
        }


        /// <summary>
        /// Converts both categories through _ValueCategoryToOID and stores the row. The other
        /// overloads below follow the same pattern.
        /// </summary>
        void _OnRowAdded(_Event _event, _OID parentOID, TValueCategory parentCategory, TPropertyTag containerTag, _OID newObjectOID, TValueCategory newObjectCategory)
        {
            this._OnRowAdded(_event, parentOID, _ValueCategoryToOID(parentCategory), containerTag, newObjectOID, _ValueCategoryToOID(newObjectCategory));
        }    
        void _OnRowAdded(_Event _event, _OID parentOID, _OID parentCategory, TPropertyTag containerTag, _OID newObjectOID, _OID newObjectCategory)
        {
            _Added.Add(new Row(_event, parentOID, parentCategory, containerTag, newObjectOID, newObjectCategory));
        }


        void _OnRowDeleted(_Event _event, _OID parentOID, _OID parentCategory, TPropertyTag containerTag, _OID objectOID, _OID objectCategory)
        {
            _Deleted.Add(new Row(_event, parentOID, parentCategory, containerTag, objectOID, objectCategory));
        }
        void _OnRowDeleted(_Event _event, _OID parentOID, TValueCategory parentCategory, TPropertyTag containerTag, _OID objectOID, TValueCategory objectCategory)
        {
            this._OnRowDeleted(_event, parentOID, _ValueCategoryToOID(parentCategory), containerTag, objectOID, _ValueCategoryToOID(objectCategory));
        }


        void _OnRowModified(_Event _event, _OID objectOID, _OID objectCategory, TPropertyTag[] modifiedTags)
        {
            _Modified.Add(new ModifiedRow(_event, objectOID, objectCategory, modifiedTags));
        }
        void _OnRowModified(_Event _event, _OID objectOID, TValueCategory objectCategory, TPropertyTag[] modifiedTags)
        {
            this._OnRowModified(_event, objectOID, _ValueCategoryToOID(objectCategory), modifiedTags);
        }


        /// <summary>
        /// Events of a type that maps to no row are kept in arrival order for the extended
        /// notifier.
        /// </summary>
        void _OnNonContainerEvents(_Event item)
        {
            this._NonContainer.Add(item);
        }


        /// <summary>
        /// Delivery to the basic notifier goes in this order: deletes, then adds, then
        /// modifications. Only object, parent and tag data is sent. Categories and source events
        /// are dropped, and non-container events are never sent through this path.
        /// </summary>
        void _SendEvents(IObjectContainerNotifier containerTableEvents)
        {
            if (containerTableEvents == null)
                return;

            if (_Deleted.Count != 0)
            {
                _OID[] parentOIDs_;
                TPropertyTag[] containerTags_;
                _OID[] objectOIDs_;

                _SpliceIt(_Deleted, out parentOIDs_, out containerTags_, out objectOIDs_);

                // Each list is cleared before its notifier call, so a notifier that throws has
                // still consumed the batch.
                _Deleted.Clear();
                containerTableEvents.OnRowsDeleted(parentOIDs_, containerTags_, objectOIDs_);
            }

            if (_Added.Count != 0)
            {
                _OID[] parentOIDs_;
                TPropertyTag[] containerTags_;
                _OID[] objectOIDs_;

                _SpliceIt(_Added, out parentOIDs_, out containerTags_, out objectOIDs_);

                _Added.Clear();
                containerTableEvents.OnRowsAdded(parentOIDs_, containerTags_, objectOIDs_);
            }

            if (_Modified.Count != 0)
            {
                // Builds parallel arrays of object ids and their tag arrays, one entry per pending
                // modification in list order.
                _OID[] objectsOIDs_ = new _OID[_Modified.Count];
                TPropertyTag[][] modifiedTags_ = new TPropertyTag[_Modified.Count][];

                for (int i = 0; i < _Modified.Count; i++)
                {
                    ModifiedRow item = _Modified[i];
                    objectsOIDs_[i] = item.ObjectOID;
                    modifiedTags_[i] = item.ModifiedTags;
                }

                _Modified.Clear();
                containerTableEvents.OnRowsModified(objectsOIDs_, modifiedTags_);
            }
        }
        /// <summary>
        /// Delivers in the order adds, deletes, modifications, then non-container events. Each
        /// group is sent in one call, and each list is cleared just before its call.
        /// </summary>
        void _SendEvents(IObjectContainerNotifierEx containerTableEventsEx)
        {
            if (containerTableEventsEx == null)
                return;

            //
            // We always first handle the adds and then the deletes since these two are connected in move&copy operations
            // - most UI clients will handle a delete in the tree as if they were deleting the object. However in case of a 
            // object move this has the effect that the object will not be selected anymore. Which means that if the UI is 
            // performing a move operations the actor who initialized the operation will see this problem, we thus need to 
            // be able to select the target parent (thus the added event must be handled before the delete event).
            //

            if (_Added.Count != 0)
            {
                _Event[] events_;
                _OID[] parentOIDs_;
                _OID[] parentCategoryOIDs_;
                TPropertyTag[] containerTags_;
                _OID[] objectOIDs_;
                _OID[] objectCategoryOIDs_;

                _SpliceItEx(_Added, out events_, out parentOIDs_, out parentCategoryOIDs_, out containerTags_, out objectOIDs_, out objectCategoryOIDs_);

                _Added.Clear();
                containerTableEventsEx.OnRowsAdded(parentOIDs_, parentCategoryOIDs_, containerTags_, objectOIDs_, objectCategoryOIDs_, events_);
            }

            if (_Deleted.Count != 0)
            {
                _Event[] events_;
                _OID[] parentOIDs_;
                _OID[] parentCategoryOIDs_;
                TPropertyTag[] containerTags_;
                _OID[] objectOIDs_;
                _OID[] objectCategoryOIDs_;

                _SpliceItEx(_Deleted, out events_, out parentOIDs_, out parentCategoryOIDs_, out containerTags_, out objectOIDs_, out objectCategoryOIDs_);

                _Deleted.Clear();
                containerTableEventsEx.OnRowsDeleted(parentOIDs_, parentCategoryOIDs_, containerTags_, objectOIDs_, objectCategoryOIDs_, events_);
            }

            // Each modification keeps its source event and object category alongside the changed
            // tags, at matching indexes.
            if (_Modified.Count != 0)
            {
                int count_ = _Modified.Count;

                _Event[] events_ = new _Event[count_];
                _OID[] objectOIDs_ = new _OID[count_];
                _OID[] objectCategoryOIDs_ = new _OID[count_];
                TPropertyTag[][] modifiedTags_ = new TPropertyTag[count_][];

                for (int i = 0; i < count_; i++)
                {
                    ModifiedRow item = _Modified[i];
                    events_[i] = item.Event;
                    objectOIDs_[i] = item.ObjectOID;
                    objectCategoryOIDs_[i] = item.ObjectCategoryOID;
                    modifiedTags_[i] = item.ModifiedTags;
                }

                _Modified.Clear();
                containerTableEventsEx.OnRowsModified(objectOIDs_, objectCategoryOIDs_, modifiedTags_, events_);
            }


            // Non-container events need the Ex2 interface. If the notifier implements only
            // IObjectContainerNotifierEx, they are silently discarded.
            if (_NonContainer.Count != 0)
            {
                IObjectContainerNotifierEx2 cstex2_ = (containerTableEventsEx as IObjectContainerNotifierEx2);

                if (cstex2_ == null)
                    return;

                _Event[] events_ = _NonContainer.ToArray();
                _NonContainer.Clear();

                cstex2_.OnNonContainerEvents(events_);
            }
        }


        /// <summary>
        /// Transposes rows into three parallel arrays with matching indexes. For example, rows
        /// (P1,T1,O1) and (P2,T2,O2) give parentOIDs [P1,P2], containerTags [T1,T2] and objectOIDs
        /// [O1,O2].
        /// </summary>
        private void _SpliceIt(System.Collections.Generic.List<Row> rows, out _OID[] parentOIDs, out TPropertyTag[] containerTags, out _OID[] objectOIDs)
        {
            int count_ = rows.Count;
            parentOIDs = new _OID[count_];
            containerTags = new TPropertyTag[count_];
            objectOIDs = new _OID[count_];

            for (int i = 0; i < count_; i++)
            {
                Row row = rows[i];
                parentOIDs[i] = row.ParentOID;
                containerTags[i] = row.ContainerTag;
                objectOIDs[i] = row.ObjectOID;
            }
        }
        /// <summary>
        /// Same transposition as _SpliceIt, with the source event and both category OIDs added as
        /// three more parallel arrays.
        /// </summary>
        private void _SpliceItEx(System.Collections.Generic.List<Row> rows, out _Event[] events, out _OID[] parentOIDs, out _OID[] parentCategoryOIDs, out TPropertyTag[] containerTags, out _OID[] objectOIDs, out _OID[] objectCategoryOIDs)
        {
            int count_ = rows.Count;
            events = new _Event[count_];
            parentOIDs = new _OID[count_];
            parentCategoryOIDs = new _OID[count_];
            containerTags = new TPropertyTag[count_];
            objectOIDs = new _OID[count_];
            objectCategoryOIDs = new _OID[count_];

            for (int i = 0; i < count_; i++)
            {
                Row row = rows[i];
                events[i] = row.Event;
                parentOIDs[i] = row.ParentOID;
                parentCategoryOIDs[i] = row.ParentCategoryOID;
                containerTags[i] = row.ContainerTag;
                objectOIDs[i] = row.ObjectOID;
                objectCategoryOIDs[i] = row.ObjectCategoryOID;
            }
        }



        /// <summary>
        /// A category with its discriminator set yields its category OID. Otherwise the schema's
        /// unspecified-object OID is used, so receivers always get a non-empty category slot.
        /// </summary>
        static _OID _ValueCategoryToOID(TValueCategory valueCategory)
        {
            return valueCategory.Discriminator ? valueCategory.GetValueCategory() : ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        }


        /// <summary>
        /// Every event type lands in exactly one pending list. Child events map directly to add,
        /// delete or modify rows. Group and user events become rows whose parent is the actors
        /// dictionary or a group. Any other type goes to the non-container list.
        /// </summary>
        void _TranslateEventToObjectContainerNotifier(_Event item)
        {
            EventTypeEnum discriminator = item.Info.Discriminator;

            switch (discriminator)
            {
                case EventTypeEnum.eChildCopied:
                    {
                        DS.Events.ChildCopied event_ = item.Info.GetaChildCopied();
                        // The copy is reported as an add of the new object under the destination
                        // parent, and the new object's category is taken from the source object.
                        _OnRowAdded(item, event_.DestinationParentObjectId, event_.DestinationParentObjectCategory, event_.NewParentContainerPropertyTag, event_.NewObjectId, event_.SourceObjectCategory);

                        return;
                    }

                case EventTypeEnum.eChildCreated:
                    {
                        DS.Events.ChildCreated event_ = item.Info.GetaChildCreated();
                        _OnRowAdded(item, event_.ParentObjectId, event_.ParentObjectCategory, event_.ContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);

                        return;
                    }

                // The move-from half becomes a delete under the old parent and container tag,
                // while the move-to half below becomes an add under the new one. The extended
                // sender emits the add first.
                case EventTypeEnum.eChildMovedFrom:
                    {
                        DS.Events.ChildMoved event_ = item.Info.GetaChildMovedFrom();
                        _OnRowDeleted(item, event_.SourceParentObjectId, event_.SourceParentObjectCategory, event_.OldParentContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);
                        return;
                    }

                case EventTypeEnum.eChildMovedTo:
                    {
                        DS.Events.ChildMoved event_ = item.Info.GetaChildMovedTo();
                        _OnRowAdded(item, event_.DestinationParentObjectId, event_.DestinationParentObjectCategory, event_.NewParentContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);

                        return;
                    }

                // Copying a reference adds the same object id under the destination parent, not a
                // new object.
                case EventTypeEnum.eChildRefCopied:
                    {
                        DS.Events.ChildRefCopied event_ = item.Info.GetaChildRefCopied();
                        _OnRowAdded(item, event_.DestinationParentObjectId, event_.DestinationParentObjectCategory, event_.NewParentContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);

                        return;
                    }

                case EventTypeEnum.eChildRefDeleted:
                    {
                        DS.Events.ChildRefDeleted event_ = item.Info.GetaChildRefDeleted();
                        _OnRowDeleted(item, event_.ParentObjectId, event_.ParentObjectCategory, event_.ContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);

                        return;
                    }

                case EventTypeEnum.eChildRemoved:
                    {
                        DS.Events.ChildRemoved event_ = item.Info.GetaChildRemoved();
                        _OnRowDeleted(item, event_.ParentObjectId, event_.ParentObjectCategory, event_.ContainerPropertyTag, event_.ObjectId, event_.ObjectCategory);

                        return;
                    }

                // Object modifications pass the event's property tags straight through as the
                // modified tags.
                case EventTypeEnum.eObjectModified:
                    {
                        ObjectModified event_ = item.Info.GetaObjectModified();
                        _OnRowModified(item, event_.ObjectId, event_.ObjectCategory, event_.ObjectPropertyTags);

                        return;
                    }

                case EventTypeEnum.eGroupChildGroupAdded:
                    {
                        GroupChildGroupAdded event_ = item.Info.GetaGroupChildGroupAdded();
                        // The parent's category depends on whether the parent is the actors
                        // dictionary itself or an ordinary group. Group-in-group membership is
                        // reported under the user container tag, and the child is always given the
                        // group category.
                        _OnRowAdded(item, event_.ParentGroupInfo.AgentId, (DS.OIDExtensions.IsEquals(event_.ParentGroupInfo.AgentId, AceOID.ActorsDictionaryOID) ? AceSID.Categories.CategoryActorsDictionaryOID : AceSID.Categories.CategoryGroupOID), AceSID.PropertyTags.UserContainer, event_.ChildGroupInfo.AgentId, AceSID.Categories.CategoryGroupOID);
                        return;
                    }

                case EventTypeEnum.eGroupChildGroupRemoved:
                    {
                        GroupChildGroupRemoved event_ = item.Info.GetaGroupChildGroupRemoved();
                        // Mirrors the group-added case, so an add followed by a remove produces
                        // rows with identical parent, category and tag values.
                        _OnRowDeleted(item, event_.ParentGroupInfo.AgentId, (DS.OIDExtensions.IsEquals(event_.ParentGroupInfo.AgentId, AceOID.ActorsDictionaryOID) ? AceSID.Categories.CategoryActorsDictionaryOID : AceSID.Categories.CategoryGroupOID), AceSID.PropertyTags.UserContainer, event_.ChildGroupInfo.AgentId, AceSID.Categories.CategoryGroupOID);
                        return;
                    }

                case EventTypeEnum.eGroupChildUserAdded:
                    {
                        GroupChildUserAdded event_ = item.Info.GetaGroupChildUserAdded();
                        // A user inside a group is reported as a user-category row under the
                        // group's user container.
                        _OnRowAdded(item, event_.ParentGroupInfo.AgentId, AceSID.Categories.CategoryGroupOID, AceSID.PropertyTags.UserContainer, event_.ChildUserInfo.AgentId, AceSID.Categories.CategoryUserOID);
                        return;
                    }

                case EventTypeEnum.eGroupChildUserRemoved:
                    {
                        GroupChildUserRemoved event_ = item.Info.GetaGroupChildUserRemoved();
                        _OnRowDeleted(item, event_.ParentGroupInfo.AgentId, AceSID.Categories.CategoryGroupOID, AceSID.PropertyTags.UserContainer, event_.ChildUserInfo.AgentId, AceSID.Categories.CategoryUserOID);
                        return;
                    }

                case EventTypeEnum.eGroupCreated:
                    {
                        GroupCreated event_ = item.Info.GetaGroupCreated();
                        // New groups appear as children of the actors dictionary under the group
                        // container tag. New users, further down, use the user container tag
                        // instead.
                        _OnRowAdded(item, AceOID.ActorsDictionaryOID , AceSID.Categories.CategoryActorsDictionaryOID, AceSID.PropertyTags.GroupContainer, event_.GroupInfo.AgentId, AceSID.Categories.CategoryGroupOID);
                        return;
                    }

                case EventTypeEnum.eGroupModified:
                    {
                        GroupModified event_ = item.Info.GetaGroupModified();
                        // The group's affected properties serve as the modified tags, with the
                        // category fixed to the group category.
                        _OnRowModified(item, event_.GroupInfo.AgentId, AceSID.Categories.CategoryGroupOID, event_.AffectedProperties);
                        return;
                    }

                case EventTypeEnum.eGroupRemoved:
                    {
                        GroupRemoved event_ = item.Info.GetaGroupRemoved();
                        // Uses the same parent, category and tag as group creation, so the delete
                        // matches the earlier add.
                        _OnRowDeleted(item, AceOID.ActorsDictionaryOID, AceSID.Categories.CategoryActorsDictionaryOID, AceSID.PropertyTags.GroupContainer, event_.GroupInfo.AgentId, AceSID.Categories.CategoryGroupOID);
                        return;
                    }

                case EventTypeEnum.eUserCreated:
                    {
                        UserCreated event_ = item.Info.GetaUserCreated();
                        _OnRowAdded(item, AceOID.ActorsDictionaryOID, AceSID.Categories.CategoryActorsDictionaryOID, AceSID.PropertyTags.UserContainer, event_.UserInfo.AgentId, AceSID.Categories.CategoryUserOID);
                        return;
                    }

                case EventTypeEnum.eUserModified:
                    {
                        UserModified event_ = item.Info.GetaUserModified();
                        // The user's affected properties serve as the modified tags, with the
                        // category fixed to the user category.
                        _OnRowModified(item, event_.UserInfo.AgentId, AceSID.Categories.CategoryUserOID, event_.AffectedProperties);
                        return;
                    }

                case EventTypeEnum.eUserRemoved:
                    {
                        UserRemoved event_ = item.Info.GetaUserRemoved();
                        // Uses the same parent, category and tag as user creation, so the delete
                        // matches the earlier add.
                        _OnRowDeleted(item, AceOID.ActorsDictionaryOID, AceSID.Categories.CategoryActorsDictionaryOID, AceSID.PropertyTags.UserContainer, event_.UserInfo.AgentId, AceSID.Categories.CategoryUserOID);
                        return;
                    }

                // Any other type reaches a receiver only through
                // IObjectContainerNotifierEx2.OnNonContainerEvents.
                default:
                    {
                        _OnNonContainerEvents(item);
                        return;
                    }
            }
        }


        /// <summary>
        /// Pending rows for the current batch. They fill during translation and are emptied by
        /// _SendEvents; within each list, rows keep event order.
        /// </summary>
        System.Collections.Generic.List<Row> _Added = new System.Collections.Generic.List<Row>();
        System.Collections.Generic.List<Row> _Deleted = new System.Collections.Generic.List<Row>();
        System.Collections.Generic.List<ModifiedRow> _Modified = new System.Collections.Generic.List<ModifiedRow>();
        System.Collections.Generic.List<_Event> _NonContainer = new System.Collections.Generic.List<_Event>();


        /// <summary>
        /// Immutable data shared by added, deleted and modified rows: the object, its category and
        /// the source event.
        /// </summary>
        private class BaseRow
        {
            public readonly _OID ObjectOID;
            public readonly _OID ObjectCategoryOID;
            public readonly _Event Event;


            public BaseRow(_Event _event, _OID objectOID, _OID objectCategoryOID)
            {
                Event = _event;

                ObjectOID = objectOID;
                ObjectCategoryOID = objectCategoryOID;
            }
        }


        /// <summary>
        /// An added or deleted row, which also records the parent and the container property
        /// holding the object.
        /// </summary>
        private class Row : BaseRow
        {
            public readonly _OID ParentOID;
            public readonly _OID ParentCategoryOID;
            public readonly TPropertyTag ContainerTag;


            public Row(_Event _event, _OID parentOID, _OID parentCategoryOID, TPropertyTag containerTag, _OID objectOID, _OID objectCategoryOID) : base(_event, objectOID, objectCategoryOID)
            {
                ParentOID = parentOID;
                ParentCategoryOID = parentCategoryOID;
                ContainerTag = containerTag;
            }
        }


        /// <summary>
        /// A modification row. The tag array reference is stored as given and later passed to the
        /// notifier.
        /// </summary>
        private class ModifiedRow : BaseRow
        {
            public readonly TPropertyTag[] ModifiedTags;


            public ModifiedRow(_Event _event, _OID objectOID, _OID objectCategoryOID, TPropertyTag[] modifiedTags) : base(_event, objectOID, objectCategoryOID)
            {
                ModifiedTags = modifiedTags;
            }
        }
    }


}
