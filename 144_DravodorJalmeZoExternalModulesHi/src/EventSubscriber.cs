/*
 * Subscribes to a server event stream under a fixed subscription name and turns the events it
 * receives into history entries attached to the modified documents. When the server signals new
 * events, OnNewEvent queues work on a queue worker. That work repeatedly opens an event
 * transaction and pulls up to 200 events, filters them and passes each through _ProcessEvent. It
 * then merges the per-object records in _GroupEvents and persists them in _WriteEvents, which
 * creates or updates entry objects and appends the event text to each entry's binary stream. The
 * session holder field also serves as the disposed flag: Dispose sets it to null under a lock on
 * this, and most reads go through _SSH.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Text;
using System.Security;
using System.Runtime.Remoting.Lifetime;

using DS.Events;

using ObjectDataManager = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OA = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using ObjectSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Auth = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using JalmeZoApplicationServer = Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ExternalModules.History.TraceSources;
using Dravodor.JalmeZo.ExternalModules.History.Properties;
using Dravodor.JalmeZo.ExternalModules.History;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.History
{
    /// <summary>
    /// Lives across remoting boundaries: the event manager calls OnNewEvent on this object, a
    /// ClientSponsor keeps the session's lease renewed, and InitializeLifetimeService keeps this
    /// object's own lease from expiring.
    /// </summary>
    class EventSubscriber : MarshalByRefObject, INotificatable, IDisposable
    {
        /// <summary>
        /// Shared by the description rewriting and merging helpers. Singleline lets the dot cross
        /// line breaks, and because .+ is greedy, a match runs from the first opening Description
        /// tag to the last closing one. Replace therefore swaps that whole span for the new text,
        /// and Match captures all of it as group 1.
        /// </summary>
        static Regex _DescrRegex = new Regex("<Description>(.+)</Description>", RegexOptions.Singleline);

        #region Private fields

        /// <summary>
        /// _WriteEvents throws this after it has already traced the failure. The worker catches it
        /// without tracing again, which ends the receive loop for the current notification.
        /// </summary>
        private class ProcessedException:Exception{}        

        /// <summary>
        /// The same name must be used for subscribing, registering notifications, opening event
        /// transactions and receiving, or those calls address different subscriptions.
        /// </summary>
        private const string _SubscriptionName = "JalmeZo History";
        /// <summary>
        /// Upper bound for one ReceiveEvents call. The loop treats a batch shorter than this as the
        /// last one waiting.
        /// </summary>
        private const int _MaxEventCount = 200;
        /// <summary>
        /// Used only as an argument to trace messages, to tell server instances apart in the log.
        /// </summary>
        private readonly string _ServerInstanceName;
        /// <summary>
        /// Set to null by Dispose after unregistering and closing it.
        /// </summary>
        private ClientSponsor _ClientSponsor;
        /// <summary>
        /// Null after Dispose, and the _Disposed property tests exactly that. Most code reads it
        /// through _SSH so the read happens under the same lock Dispose holds.
        /// </summary>
        private SessionHolder _ServerSessionHolder;
        /// <summary>
        /// Session ID of this subscriber's own session, captured once. Events authored by this
        /// session are skipped, so the entries this class writes are not fed back into the history.
        /// </summary>
        private readonly DS.OID _USID;
        private Configuration _Configuration;
        /// <summary>
        /// Turns one raw event into an EventInformation record and registers author OIDs in the
        /// dictionary it is given.
        /// </summary>
        private EventAnalysis.Analyzer _EventAnalyzer;
        /// <summary>
        /// Applied to the notifying thread and to the worker thread so resource strings and
        /// formatting use the server's culture.
        /// </summary>
        private CultureInfo _ServerCulture;
        /// <summary>
        /// OnNewEvent never processes events itself; every batch runs as an action queued on this
        /// worker.
        /// </summary>
        private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);

        #endregion //Private fields
        #region Constructors/Destructor

        /// <summary>
        /// Stores the dependencies and caches the session ID, then subscribes and registers this
        /// object for notifications. It next registers the remote session with a sponsor so its
        /// lease keeps being renewed, and builds the analyzer over the configuration's meta schema
        /// last.
        /// </summary>
        public EventSubscriber(SessionHolder sessionHolder, CultureInfo serverCulture, Configuration configuration, string serverInstanceName)
        {
            _ServerSessionHolder = sessionHolder;
            _ServerCulture = serverCulture;
            _Configuration = configuration;
            _ServerInstanceName = serverInstanceName;
            _USID = _ServerSessionHolder.USID;
            _Subscribe();
            _ClientSponsor = new ClientSponsor();
            // The explicit cast is what ClientSponsor.Register requires; a session that is not a
            // MarshalByRefObject throws InvalidCastException here and the constructor fails.
            _ClientSponsor.Register((MarshalByRefObject)_ServerSessionHolder.Session);
            _EventAnalyzer = new EventAnalysis.Analyzer(_ServerSessionHolder, _Configuration.MetaSchema);
        }

        #endregion //Constructors/Destructor
        
        #region Properties

        /// <summary>
        /// Dispose takes the same lock, so a reader sees either the live holder or null. Callers
        /// copy the result into a local so one batch keeps using one holder even if Dispose runs
        /// midway.
        /// </summary>
        private SessionHolder _SSH
        {
            get
            {
                lock(this)
                    return _ServerSessionHolder;
            }
        }

        #endregion //Properties
        #region Tools

        /// <summary>
        /// The subscription must exist before NotifyOnNewEvents registers this object as the
        /// notification target for that name.
        /// </summary>
        private void _Subscribe()
        {
            var ssh = _SSH;
            ssh.EventManager.SubscribeOnEvents(_SubscriptionName, TimeSpan.MaxValue, TimeSpan.MaxValue, SubscriptionLifetimePolicy.Transient);
            ssh.EventManager.NotifyOnNewEvents(_SubscriptionName, this);
        }

        private void _Unsubscribe()
        {
            var ssh = _SSH;
            ssh.EventManager.UnsubscribeFromEvents(_SubscriptionName);
        }

        #endregion //Tools
        #region INotificatable Members

        /// <summary>
        /// Returns right after queuing, so the event manager's callback is not held up by
        /// processing. The culture is set here for the trace below and set again inside the action,
        /// because the worker runs the action on a different thread.
        /// </summary>
        public void OnNewEvent()
        {
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;

            // After Dispose there is no session to read from, so the notification is only traced
            // and dropped.
            if(_Disposed)
            {
                TraceSources.History.Instance.TraceInformation(Resource.UnableToProcessEventsBecauseOfSessionDestroyed, EventFormatter.Time, _ServerInstanceName);
                return;
            }

            _NotificationsProcessor.EnqueueAction
            (
                () =>
                {
                    Thread.CurrentThread.CurrentCulture = _ServerCulture;
                    Thread.CurrentThread.CurrentUICulture = _ServerCulture;
                    // The outer handlers end the whole notification. InvalidOperationException and
                    // ProcessedException end it silently, and anything else is traced unless
                    // disposal has happened by then.
                    try
                    {
                        var ssh = _SSH;
                        // Each pass handles one batch inside one event-manager transaction. The
                        // loop stops on an empty batch, on a lost connection, or on a batch
                        // shorter than _MaxEventCount.
                        while(true)
                        {
                            // Opened before ReceiveEvents so the received batch belongs to it. The
                            // finally block commits and disposes it on every exit path, including
                            // break and exceptions.
                            var transaction = ssh.EventManager.BeginTransaction(_SubscriptionName);
                            try
                            {
                                var events = ssh.EventManager.ReceiveEvents(_SubscriptionName, _MaxEventCount);
                                if(events.Length == 0)
                                    break;

                                // Becomes false only when a failure coincides with a lost
                                // connection. The batch is then neither grouped nor written.
                                bool everythingFine = true;

                                // These two lists are parallel: _ProcessEvent appends to both at
                                // once, so index i of eventObjects belongs to
                                // eventInformations[i].
                                var eventObjects = new List<DS.OID>(events.Length);
                                var eventInformations = new List<EventInformation>(events.Length);
                                // Filled with author OIDs while events are analyzed. _WriteEvents
                                // later replaces each value with a readable name, and the keys use
                                // the OID comparer rather than reference equality.
                                var authorOIDToNames = new Dictionary<DS.OID, string>(JalmeZoApplicationServer.Converters.OID.EqualityComparer.Instance);


                                for(int i = 0; i < events.Length; i++)
                                {
                                    // Events from this subscriber's own session and events whose
                                    // payload is not initialized are skipped entirely.
                                    if(!JalmeZoApplicationServer.Converters.OID.Equals(events[i].AuthorSessionID, _USID) && events[i].Info.IsInitalized)
                                    {
                                        // A modification of the settings object that touches its
                                        // Enabled attribute makes the configuration call
                                        // SetGlobalLogEvents. This check runs before the
                                        // administrator filter below, so such changes take effect
                                        // whoever made them.
                                        if(events[i].Info.Discriminator == EventTypeEnum.eObjectModified)
                                        {
                                            ObjectModified objectModified = events[i].Info.GetaObjectModified();
                                            // The empty-OID test and the null and length tests
                                            // guard the tag loop. A tag listed twice triggers
                                            // SetGlobalLogEvents twice.
                                            if(!DS.OIDExtensions.IsEmptyOrUnspecified(objectModified.ObjectId) && JalmeZoApplicationServer.Converters.OID.Equals(objectModified.ObjectId, Schema.Settings.Object.OID)
                                                && objectModified.ObjectPropertyTags != null && objectModified.ObjectPropertyTags.Length > 0)
                                            {
                                                for(int z = 0; z < objectModified.ObjectPropertyTags.Length; z++)
                                                {
                                                    if(PropertyTag.Equals(objectModified.ObjectPropertyTags[z], Schema.Settings.Attributes.Enabled.Tag))
                                                        _Configuration.SetGlobalLogEvents();
                                                }
                                            }
                                        }

                                        // Events whose acting agent is the administrator user are
                                        // not recorded in history.
                                        if(!JalmeZoApplicationServer.Converters.OID.Equals(events[i].ActingAuthorInfo.AgentId, Auth.Schema.Objects.AdministratorUserOID))
                                        {

                                            // A failing event does not stop the batch.
                                            // ObjectNotExists skips it silently, and other
                                            // exceptions are traced and the loop moves on, unless
                                            // the session no longer answers a ping.
                                            try
                                            {
                                                _ProcessEvent(ref events[i], eventObjects, eventInformations, authorOIDToNames);
                                            }
                                            catch(ObjectDataManager.ObjectNotExists)
                                            {
                                            }
                                            catch(Exception ex)
                                            {
                                                // When the connection is gone, the break leaves only
                                                // the for loop. The cleared flag then ends the while
                                                // loop, so the rest of this batch is neither
                                                // processed nor written.
                                                if(_ConnectionLost)
                                                {
                                                    TraceSources.History.Instance.TraceInformation(Resource.UnableToProcessEventBecauseOfConnectionLost, EventFormatter.Time, _ServerInstanceName);
                                                    everythingFine = false;
                                                    break;
                                                }

                                                TraceSources.History.Instance.TraceInformation(Resource.UnableToProcessEvent, EventFormatter.Time, events[i].Info.Discriminator, EventFormatter.FormatTime(events[i].Timestamp),
                                                                                                        _ServerInstanceName, ex.ToString());
                                            }
                                        }
                                    }
                                }

                                if(!everythingFine)
                                    break;

                                // Replaces both lists, through ref, with one merged record per
                                // group while keeping them parallel.
                                _GroupEvents(ref eventObjects, ref eventInformations);

                                _WriteEvents(eventObjects, eventInformations, authorOIDToNames);

                                // For example, a batch of exactly 200 events leads to another
                                // receive, while a batch of 57 ends the loop.
                                if(events.Length < _MaxEventCount)
                                    break;
                            }
                            finally
                            {
                                try
                                {
                                    transaction.Commit();
                                }
                                catch
                                {
                                }

                                try
                                {
                                    transaction.Dispose();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch(InvalidOperationException)
                    {
                    }
                    catch(ProcessedException)
                    {
                    }
                    catch(Exception ex)
                    {
                        // Once Dispose has cleared the holder, failures caused by the missing
                        // session are expected and not traced.
                        if(_Disposed)
                            return;

                        TraceSources.History.Instance.TraceInformation(string.Format(Resource.UnexpectedExceptionWhileProcessEvents, EventFormatter.Time, _ServerInstanceName, ex.ToString()));
                    }
                }, "History.OnNewEvent"
            );
        }

        /// <summary>
        /// Агрегирует события 
        /// </summary>
        void _GroupEvents(ref List<DS.OID> eventObjects, ref List<EventInformation> eventInformations)
        {
            // An empty batch leaves the lists as they are. Otherwise every record is grouped with
            // the comparer of EventInformationHolder, and both lists are rebuilt with one merged
            // record per group.
            if (eventObjects.Count == 0)
                return;

            //Разбиваем объекты по группам
            Dictionary<EventInformationHolder, List<EventInformationHolder>> groupsOfItems = new Dictionary<EventInformationHolder, List<EventInformationHolder>>(EventInformationHolder.EventInformationHolderEQ.Instance);

            for (int i = 0; i < eventObjects.Count; ++i)
            {
                var needSkip = false;
				
                string fieldValue = eventInformations[i].FieldValue;
                // A non-empty value exactly 40 characters long is tried as an OID string. If it
                // parses to a non-empty OID whose display name is empty, the event is dropped.
                // Parse errors and lookup errors are ignored, so a 40-character plain text value
                // is kept.
                if (!string.IsNullOrEmpty(fieldValue) && fieldValue.Length == 40)//length of string representation of OID
                {
                    try
                    {
                        var fieldValueOID = OID.FromString(fieldValue);
                        if (!OID.IsEmptyOrUnspecified(fieldValueOID) && string.IsNullOrEmpty(_ServerSessionHolder.ObjectDataManager.GetObjectDisplayName(fieldValueOID)))
                        {
                            needSkip = true;
                        }
                    }
                    catch
                    {
                    }
                }

                if (!needSkip)
                {
                    var subItem = new EventInformationHolder { EventInformation = eventInformations[i], ObjectOID = eventObjects[i] };
                    List<EventInformationHolder> events;
                    // The first holder seen for a key becomes the dictionary key and is also the
                    // first member of its own list. Later holders that compare equal join that
                    // list in batch order.
                    if (!groupsOfItems.TryGetValue(subItem, out events))
                    {
                        events = new List<EventInformationHolder>();
                        groupsOfItems.Add(subItem, events);
                    }
                    events.Add(subItem);
                }
            }

            // The lists are cleared only after the loop above, because that loop reads them by
            // index.
            eventObjects.Clear();
            eventInformations.Clear();
			
            foreach (var item in groupsOfItems)
            {
                var oneRef = new List<EventInformationHolder>();
                var multiRef = new List<EventInformationHolder>();

                // Holders whose attribute format is one of the three object-reference formats go
                // to oneRef, and every other format goes to multiRef.
                foreach (var holder in item.Value)
                {
                    if (holder.EventInformation.AttributeFormat == (int)ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferences
                        || holder.EventInformation.AttributeFormat == (int)ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference
                        || holder.EventInformation.AttributeFormat == (int)ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferencesSingleLine)
                    {
                        oneRef.Add(holder);
                   }
                    else
                    {
                        multiRef.Add(holder);
                    }
                }


                // Only the holders returned here enter the group. oneRef is shrunk by the call and
                // not read again.
                var coupledEvents = _NormalizeMultiRefFields(oneRef);

                // Works on multiRef in place: it rewrites descriptions and removes the earlier
                // half of each paired remove-and-add.
                _NormalizeRefFields(multiRef);

                
                var events = new List<EventInformationHolder>();
                events.AddRange(coupledEvents);
                events.AddRange(multiRef);

                // The merged record reuses the first holder's EventInformation and is stored
                // against the key holder's object OID.
                EventInformation info = _MakeGroup(events);


                eventObjects.Add(item.Key.ObjectOID);
                eventInformations.Add(info);
            }                 
        }

        List<EventInformationHolder> _NormalizeMultiRefFields(List<EventInformationHolder> items)
        {
            // These dictionaries are keyed by field name and collect holders of one modification
            // kind across the group.
            var addRefsOfOneGroup = new Dictionary<string, List<EventInformationHolder>>();
            var deletedRefsOneGroup = new Dictionary<string, List<EventInformationHolder>>();

            var copyRefsOfOneGroup = new Dictionary<string, List<EventInformationHolder>>();

            // Keyed by the event string with its Time element removed. A deletion whose stripped
            // string was already seen goes to deletedRefsSpecial instead of being kept.
            var deletedRefs = new Dictionary<string, List<EventInformationHolder>> ();
            var deletedRefsSpecial = new Dictionary<string, List<EventInformationHolder>> ();


            List<EventInformationHolder> addRefs = new List<EventInformationHolder> ();
            List<EventInformationHolder> deletedRefsList = new List<EventInformationHolder> ();
            List<EventInformationHolder> copyRefsList = new List<EventInformationHolder> ();

            // Collects at most one holder per kind, in the order copied, deleted, moved-from, and
            // is the method's only result.
            var arithmeticallyEval = new List<EventInformationHolder> ();

            // A single holder goes straight to the list of its kind and is removed from items
            // whatever its kind. A holder of any other kind is therefore not returned.
            if (items.Count == 1)
            {

                if (items[0].EventInformation.FieldModificationType == EventTypeEnum.eChildRefCopied)
                {
                    addRefs.AddRange(items);
                }

                if (items[0].EventInformation.FieldModificationType == EventTypeEnum.eChildRefDeleted)
                {
                    deletedRefsList.AddRange(items);
                }

                if (items[0].EventInformation.FieldModificationType == EventTypeEnum.eChildMovedFrom)
                {
                    copyRefsList.AddRange(items);
                }

                items.RemoveAt(0);
            }
            else
            {
                foreach (var eventItem in items)
                {
                    if (eventItem.EventInformation.FieldModificationType == EventTypeEnum.eChildRefCopied)
                    {
                        if (!addRefsOfOneGroup.ContainsKey(eventItem.EventInformation.FieldName))
                        {
                            addRefsOfOneGroup[eventItem.EventInformation.FieldName] = new List<EventInformationHolder>();
                        }

                        // Contains and the later Remove calls use the holder type's own equality,
                        // so an equal holder is collected once per field name.
                        if (!addRefsOfOneGroup[eventItem.EventInformation.FieldName].Contains(eventItem))
                        {
                            addRefsOfOneGroup[eventItem.EventInformation.FieldName].Add(eventItem);
                        }
                    }
                    else if (eventItem.EventInformation.FieldModificationType == EventTypeEnum.eChildRefDeleted)
                    {
                        if (!deletedRefsOneGroup.ContainsKey(eventItem.EventInformation.FieldName))
                        {
                            deletedRefsOneGroup[eventItem.EventInformation.FieldName] = new List<EventInformationHolder>();
                        }

                        // Two deletions that differ only inside their Time element count as one.
                        // The first is kept and the later one is taken out of items.
                        var parsedEventString = _ParseEventString(eventItem.EventInformation.EventString);

                        if (!deletedRefs.ContainsKey(parsedEventString))
                        {
                            deletedRefs[parsedEventString] = new List<EventInformationHolder>();
                            deletedRefs[parsedEventString].Add(eventItem);
                            deletedRefsOneGroup[eventItem.EventInformation.FieldName].Add(eventItem);
                        }
                        else
                        {
                            deletedRefsSpecial[parsedEventString] = new List<EventInformationHolder>();
                            deletedRefsSpecial[parsedEventString].Add(eventItem);
                        }
                    }
                    else if (eventItem.EventInformation.FieldModificationType == EventTypeEnum.eChildMovedFrom)
                    {
                        if (!copyRefsOfOneGroup.ContainsKey(eventItem.EventInformation.FieldName))
                        {
                            copyRefsOfOneGroup[eventItem.EventInformation.FieldName] = new List<EventInformationHolder>();
                        }

                        if (!copyRefsOfOneGroup[eventItem.EventInformation.FieldName].Contains(eventItem))
                        {
                            copyRefsOfOneGroup[eventItem.EventInformation.FieldName].Add(eventItem);
                        }
                    }
                }
            }

            //Если было добавлено несколько полей, приводим это группу событий к одному 
            if (addRefs.Count > 1 || addRefsOfOneGroup.Count > 0)
            {
                // Flattens the lists of all field names into one list and removes those holders
                // from items. Copies on several fields are therefore merged into a single
                // description under the first holder's field name.
                addRefs = _DeletingItemsFromDictionary(addRefsOfOneGroup, items);
            }

            if (addRefs != null && addRefs.Count > 0)
            {
                 arithmeticallyEval.AddRange( _NormalizeMultiRefFieldsProcess(addRefs));
            }


            //Если было удалено несколько полей, приводим это группу событий к одному 
            if (deletedRefsList.Count > 1 || deletedRefsOneGroup.Count > 0)
            {
                deletedRefsList = _DeletingItemsFromDictionary(deletedRefsOneGroup, items);
            }

            // Removes the duplicate deletions found above from items, so they are not collected
            // under their field name.
            foreach (var refListItem in deletedRefsSpecial)
            {
                foreach (var copyListhoder in refListItem.Value)
                {
                    items.Remove(copyListhoder);
                }
            }

            //Если было перемещено несколько полей, приводим это группу событий к одному 
            if (deletedRefsList != null && deletedRefsList.Count > 0)
            {
                arithmeticallyEval.AddRange(_NormalizeMultiRefFieldsProcess(deletedRefsList));
            }


            //Если было копировано несколько полей, приводим это группу событий к одному 
            if (copyRefsList.Count > 1 || copyRefsOfOneGroup.Count > 0)
            {
                copyRefsList = _DeletingItemsFromDictionary(copyRefsOfOneGroup, items);
            }


            if (copyRefsList != null && copyRefsList.Count > 0)
            {
                arithmeticallyEval.AddRange(_NormalizeMultiRefFieldsProcess(copyRefsList));
            }

            return arithmeticallyEval;
        }

        /// <summary>
        /// Concatenates the dictionary's lists in enumeration order and removes each member from
        /// items. The Count check matters for the deletion dictionary, whose list for a field stays
        /// empty when every deletion on that field was a duplicate.
        /// </summary>
        List<EventInformationHolder> _DeletingItemsFromDictionary(Dictionary<string, List<EventInformationHolder>> dictionary, List<EventInformationHolder> items)
        {
            var kRefs = new List<EventInformationHolder>();

            foreach (var refListItem in dictionary)
            {
                if (refListItem.Value.Count >= 1)
                {
                    kRefs.AddRange(refListItem.Value);

                    foreach (var hoder in refListItem.Value)
                    {
                        items.Remove(hoder);
                    }
                }
            }

            return kRefs;
        }

        /// <summary>
        /// Strips the first-to-last Time span on a line so events that differ only in their
        /// timestamp compare equal. Without Singleline the match does not cross a line break.
        /// </summary>
        private static string _ParseEventString(string eventString)
        {
            var regex = new Regex(@"(<Time>.+</Time>)", RegexOptions.Compiled);
            eventString = regex.Replace(eventString, string.Empty);
            return eventString;
        }

        /// <summary>
        /// Requires a non-empty list, since the first holder is read unguarded. The action text is
        /// chosen from the first holder's kind, and that holder's description is replaced by one
        /// listing every value. Only that holder is returned, and the others are dropped.
        /// </summary>
        List<EventInformationHolder> _NormalizeMultiRefFieldsProcess (List<EventInformationHolder> eventItems)
        {
            var resultItems = new List<EventInformationHolder>();

            string resourseStringAction = string.Empty;

            if (eventItems[0].EventInformation.FieldModificationType == EventTypeEnum.eChildRefCopied)
            {
                resourseStringAction = Resources.ChildRefCopied;
            }

            if (eventItems[0].EventInformation.FieldModificationType == EventTypeEnum.eChildRefDeleted)
            {
                resourseStringAction = Resources.ChildRefDeleted;
            }

            if (eventItems[0].EventInformation.FieldModificationType == EventTypeEnum.eChildMovedFrom)
            {
                resourseStringAction = Resources.ChildRefDeleted;
            }

            eventItems[0].EventInformation.EventString = _DescrRegex.Replace(eventItems[0].EventInformation.EventString, _DescriptionString(eventItems, resourseStringAction));
            resultItems.Add(eventItems[0]);

            return resultItems;
        }

        /// <summary>
        /// Builds one description for a whole set. For example, field Links with values A and B
        /// gives the Description element holding "[Links] = action A, B". Only the values pass
        /// through SecurityElement.Escape.
        /// </summary>
        string _DescriptionString(List<EventInformationHolder> itemsList, string resourseStringAction)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("<Description>");
            strBuilder.AppendFormat("[{0}] = {1} ", itemsList[0].EventInformation.FieldName, resourseStringAction);

            for (int i = 0; i < itemsList.Count; i++)
            {
                strBuilder.Append(SecurityElement.Escape(itemsList[i].EventInformation.FieldValue));

                if (i != itemsList.Count - 1)
                {
                    strBuilder.Append(", ");
                }
            }

            strBuilder.Append("</Description>");

            return strBuilder.ToString();
        }
            
        //Нормализуем события для свойств, не являющихся ссылками
        void _NormalizeRefFields(List<EventInformationHolder> items)
        {
            // Pairs a removal and an addition on the same field into one old-to-new record. For
            // example, Status deleted with A and then copied with B: the deletion waits in
            // refAddList, and the copy gets the description from A to B and marks the field. At
            // the end the waiting deletion is removed, and the reverse order gives the same
            // result.
            if (items == null || items.Count == 0)
                return;

            var refAddList = new Dictionary<string, EventInformationHolder>();

            var refRemovedField = new Dictionary<string, bool> ();

            //Если обнаружили событие "свойство добавлено" - кладем его в список найденных, чтобы потом сравнить его с событием
            //"свойство удалено" и огранизовать их в одну мета-запись
            var refPlused = new Dictionary<string, int>();

            // Holders of any kind other than child-ref deleted or copied are left untouched and
            // stay in items.
            for (int i = 0; i < items.Count; i++)
            {
                var modificationType = items[i].EventInformation.FieldModificationType;

                if (modificationType == EventTypeEnum.eChildRefDeleted)
                {
                    //Обнарудили, что свойство было удалено, значит согласно нашей логике это и есть событие свойство перемещено
                    //значит нужно найти добавление этого свойства
                    EventInformationHolder addedRef;

                    //Скорее всего у нас будет все наоборот: сначала событие перемещения, а потом - добавления. Но интуитивно кажется, что
                    //события свойства добавлено должно быть перед событием перемещения. Для этого удаляем найденную запись и запиываем на ее место свойство перемещено
                    //в словарь refRemovedField. 
                    if (refAddList.TryGetValue(items[i].EventInformation.FieldName, out addedRef))
                    {
                        // This deletion has an earlier waiting holder for the same field. The
                        // deletion keeps its own value as the old value, takes the waiting value
                        // as the new one, and inherits the waiting holder's extra messages.
                        _FormatDescription(items[i], items[i].EventInformation.FieldValue, addedRef.EventInformation.FieldValue);

                        refRemovedField[items[i].EventInformation.FieldName] = true;

                        items[i].EventInformation.AdditionalMessages.AddRange(addedRef.EventInformation.AdditionalMessages);
                    }
                    else
                    {
                        // With nothing waiting, the deletion is described as a change to an empty
                        // value and waits for a matching addition.
                        _FormatDescription(items[i], items[i].EventInformation.FieldValue, string.Empty);

                        refAddList[items[i].EventInformation.FieldName] = items[i];
                        refRemovedField[items[i].EventInformation.FieldName] = false;
                    }
                }
                else if (modificationType == EventTypeEnum.eChildRefCopied)
                {
                    if (!refPlused.ContainsKey(items[i].EventInformation.FieldName))
                    {
                        refPlused.Add(items[i].EventInformation.FieldName, 0);
                    }

                    // Counts copies per field. A pair is formed only on the first copy, so a field
                    // copied twice is never collapsed.
                    refPlused[items[i].EventInformation.FieldName]++;
                    

                    EventInformationHolder holder;
					
                    if (refAddList.TryGetValue(items[i].EventInformation.FieldName, out holder) && refPlused[items[i].EventInformation.FieldName] < 2)
                    {
                        _FormatDescription(items[i], holder.EventInformation.FieldValue, items[i].EventInformation.FieldValue);

                        refRemovedField[items[i].EventInformation.FieldName] = true;

                        items[i].EventInformation.AdditionalMessages.AddRange(holder.EventInformation.AdditionalMessages);
                    }
                    else
                    {
                        // A copy that cannot be paired is described as a change from an empty
                        // value and becomes the waiting holder, replacing any earlier one.
                        _FormatDescription(items[i], string.Empty, items[i].EventInformation.FieldValue);

                        refAddList[items[i].EventInformation.FieldName] = items[i];
                        refRemovedField[items[i].EventInformation.FieldName] = false;
                    }
                }
            }

            //В данном этапе мы должны получить следующее:
            //В словаре refAddList - события добавления свойств, тех для которых добавленных событий для них нет, а удаленные присутствуют
            //В словаре refRemovedField - hashtable для свойств: что они были обработаны объединенные в одно событие или нет 
            //true - была обработка, false не было

            foreach (var item in refRemovedField)
            {
                // A field counts as paired when its flag is true and it was copied fewer than two
                // times. Its waiting holder is then removed, leaving the holder that carries the
                // combined description.
                int count = 0;
                refPlused.TryGetValue(item.Key, out count);

                if (item.Value && count < 2)
                {
                    items.Remove(refAddList[item.Key]);
                }
            }
        }

        /// <summary>
        /// Null and empty values are shown as the literal text Null, so a description never has a
        /// blank old or new value.
        /// </summary>
        string _EmptyStringReplace(string eventString)
        {
            if(string.IsNullOrEmpty(eventString))
            {
                return "Null";
            }
            return eventString;
        }

        /// <summary>
        /// The whole formatted sentence is XML-escaped before it is wrapped. If the event string
        /// has no Description element, Replace leaves it unchanged.
        /// </summary>
        void _FormatDescription(EventInformationHolder eventInformationHolder, string oldValue, string newValue)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Description>");
            sb.Append(SecurityElement.Escape(string.Format(EventAnalysis.Resource.NewPreviousFieldValueFormat,
                                                              eventInformationHolder.EventInformation.FieldName,
                                                              _EmptyStringReplace(oldValue),
                                                              _EmptyStringReplace(newValue))));
            sb.Append("</Description>");
            eventInformationHolder.EventInformation.EventString = _DescrRegex.Replace(eventInformationHolder.EventInformation.EventString, sb.ToString());
        }

        /// <summary>
        /// An empty or null list yields a new, empty EventInformation. Otherwise the first item's
        /// EventInformation is modified and returned, so that object is shared with the first
        /// holder.
        /// </summary>
        static EventInformation _MakeGroup(List<EventInformationHolder> items)
        {
            if (items == null || items.Count == 0)
            {
                return new EventInformation();
            }

            EventInformation resultEventInformation = items[0].EventInformation;
            // Each item adds its trimmed description text and then its extra messages, one per
            // line. The final Trim removes only the leading newline. For example, items with texts
            // A and B give a Description element holding A, newline, B, newline.
            StringBuilder sb = new StringBuilder(Environment.NewLine);
            sb.Append("<Description>");
            for (int i = 0; i < items.Count; i++)
            {
                var match = _DescrRegex.Match(items[i].EventInformation.EventString);
                // An item without a Description element adds only its extra messages.
                if (match.Success && match.Groups.Count == 2)
                {
                    sb.AppendLine(match.Groups[1].Value.Trim());
                }

                for (int j = 0; j < items[i].EventInformation.AdditionalMessages.Count; j++)
                {
                    sb.AppendLine(items[i].EventInformation.AdditionalMessages[j]);
                }
            }
            sb.Append("</Description>");
            resultEventInformation.EventString = _DescrRegex.Replace(resultEventInformation.EventString, sb.ToString().Trim());
            return resultEventInformation;
        }

        #endregion //INotificatable Members
        #region IDisposable Members

        /// <summary>
        /// The check and the teardown run under the lock, so a second call returns at once. The
        /// _Disposed read takes the same lock again, which is allowed because Monitor locks are
        /// re-entrant.
        /// </summary>
        public void Dispose()
        {
            lock(this)
            {
                if(_Disposed)
                    return;

                // Each teardown step has its own handler, so a session that no longer answers does
                // not stop the later steps.
                try
                {
                    _ClientSponsor.Unregister((MarshalByRefObject)_ServerSessionHolder.Session);
                }
                catch
                {

                }

                try
                {
                    _ClientSponsor.Close();
                }
                catch
                {

                }

                _ClientSponsor = null;

                try
                {
                    _ServerSessionHolder.EventManager.RemoveNotificationOnNewEvents(_SubscriptionName, this);
                }
                catch
                {
                }

                // Clearing the holder last is what marks the object as disposed for _SSH,
                // _Disposed and _ConnectionLost.
                _ServerSessionHolder = null;
            }
        }

        #endregion //IDisposable Members

        #region Tools

        bool _Disposed
        {
            get{ return _SSH == null;}
        }

        /// <summary>
        /// A null holder counts as lost. Otherwise the session is pinged while the lock is held, so
        /// Dispose waits for the ping, and any exception from the ping counts as a lost connection.
        /// </summary>
        bool _ConnectionLost
        {
            get
            {
                lock(this)
                {
                    if(_ServerSessionHolder == null)
                        return true;

                    try
                    {
                        ((FD.IPingable)_ServerSessionHolder.Session).Ping();
                        return false;
                    }
                    catch
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one merged batch in one server transaction. It resolves author names, reads each
        /// object's history entry, creation time, owner and display name, and creates entries for
        /// objects without one. It then updates existing entries and appends the event text. Any
        /// exception is traced and rethrown as ProcessedException, which skips Commit.
        /// </summary>
        void _WriteEvents(List<DS.OID> eventObjects, List<EventInformation> eventInformations, Dictionary<DS.OID, string> authorOIDToNames)
        {
            if(eventObjects.Count == 0)
                return;

            var ssh = _SSH;

            using(var transaction = ssh.TransactionManager.BeginTransactionIfNotExist())
            {
                try
                {
                    // Добираем нормальные имена авторов
                    {
                        // Each author name becomes display name followed by login in parentheses,
                        // for example "Operator (op1)". The indexing expects one row per OID, in
                        // the order of authorOIDs and of the two requested tags.
                        var authorOIDs = authorOIDToNames.GetKeyArray();
                        var authorProperties = ssh.ObjectDataManager.GetProperties(authorOIDs, ObjectSchema.PropertyTags.DisplayName, Auth.Schema.PropertyTags.UserLogin);

                        for(int i = 0; i < authorProperties.Length; i++)
                        {
                            authorOIDToNames[authorOIDs[i]] = JalmeZoApplicationServer.Converters.Properties.TryGetPropertyStringValue(authorProperties[i][0].Value) + " (" + JalmeZoApplicationServer.Converters.Properties.TryGetPropertyStringValue(authorProperties[i][1].Value) + ")";
                        }
                    }
  
                    DS.OID[] modifiedObjects = eventObjects.ToArray();

                    //Надо получить историю, название, автора и время создания объекта и DisplayName, 
                    string[] displayNames = new string[modifiedObjects.Length];
                    // Columns by index: 0 is the history entry reference, 1 the creation time, 2
                    // the owner and 3 the display name. Columns 2 and 3 are checked by tag before
                    // use, and a mismatch falls back to a default.
                    var modifiedObjectsProperties = ssh.ObjectDataManager.GetProperties(modifiedObjects, 
                                                                        Schema.Document.Attributes.ModificationsHistory.Tag, 
                                                                        ObjectSchema.PropertyTags.ObjectCreationTime,
                                                                        ObjectDataManager.AccessControl.Schema.PropertyTags.ObjectOwnerOID,
                                                                        ObjectSchema.PropertyTags.DisplayName);

                    //Распихиваем понемногу
                    List<DS.OID> entryOIDs = null;
                    List<DS.ObjectProperty[]> entryPropertyValuesArray = null;
                    List<DS.OID> entryStorageOIDsForCreation = null;
                    List<DS.TPropertyTag> attributePropertyTags = null;
                    List<DS.OID> entryStorageEntryOIDs = null;
                    List<DS.ObjectProperty[]> entryStoragePropertyValuesArray = null;
                    List<DS.OID> documentOIDs = null;
                    List<DS.TPropertyTag[]> documentPropertyTags = null;
                    List<DS.OID[][]> documentOIDCollections = null;
 
                    // Parallel to modifiedObjects and eventInformations. It holds the entry that
                    // each record's text will be appended to.
                    DS.OID[] entryOIDArray = new DS.OID[modifiedObjects.Length];
                    // Maps a document to an entry created earlier in this batch. Later records for
                    // the same document then update that new entry instead of creating another
                    // one.
                    var createdmap = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
                    for(int i = 0; i < modifiedObjects.Length; i++)
                    {
                        DS.ObjectProperty[] properties = modifiedObjectsProperties[i];
                        EventInformation eventInformation = eventInformations[i];

                        if(DS.TPropertyTagExtensions.IsEquals(properties[3].PropertyTag, ObjectSchema.PropertyTags.DisplayName))
                            displayNames[i] = properties[3].Value.GetstrVal();
                        else
                            displayNames[i] = Resource.DisplayNameOfEventObjectOfUnnamedHistoriedObject;

                        // Only for documents that already have a history entry, the author and
                        // acting author on the entry are set to the document owner. The
                        // administrator user is used when no owner came back, and each property is
                        // added when missing.
                        if(properties[0].Value.Discriminator != DS.ptError.ConstVal)
                        {
                            DS.OID objectAuthorOID = Auth.Schema.Objects.AdministratorUserOID;
                            if(DS.TPropertyTagExtensions.IsEquals(properties[2].PropertyTag, ObjectDataManager.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
                                objectAuthorOID = properties[2].Value.GetoidVal();

                            bool foundAuthor = false;
                            bool foundActingAuthor = false;
                            for(int j = 0;j<eventInformation.EntryProperties.Count;j++)
                            {
                                if(DS.TPropertyTagExtensions.IsEquals(eventInformation.EntryProperties[j].PropertyTag, Schema.Entry.Attributes.Author.Tag))
                                {
                                    foundAuthor = true;
                                    DS.ObjectProperty property = eventInformation.EntryProperties[j];
                                    property.Value.SetoidVal(objectAuthorOID);
                                }
                                if(DS.TPropertyTagExtensions.IsEquals(eventInformation.EntryProperties[j].PropertyTag, Schema.Entry.Attributes.ActingAuthor.Tag))
                                {
                                    foundActingAuthor = true;
                                    DS.ObjectProperty property = eventInformation.EntryProperties[j];
                                    property.Value.SetoidVal(objectAuthorOID);
                                }
                            }

                            if(!foundAuthor)
                            {
                                eventInformation.EntryProperties.Add(JalmeZoApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectAuthorOID, Schema.Entry.Attributes.Author.Tag));
                            }
                            if(!foundActingAuthor)
                            {
                                eventInformation.EntryProperties.Add(JalmeZoApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectAuthorOID, Schema.Entry.Attributes.ActingAuthor.Tag));
                            }
                        }

                        List<DS.ObjectProperty> attributeValues = eventInformation.EntryProperties;
                        List<DS.ObjectProperty[]> propertyValuesArray;

                        DS.OID entryOID;
                        bool fromMap = createdmap.TryGetValue(modifiedObjects[i], out entryOID);
                        // Updates when the record is not marked Created and the document has an
                        // entry, either from this batch or from column 0. Otherwise a new entry is
                        // created.
                        if(!eventInformation.Created && (fromMap || properties[0].Value.Discriminator != DS.ptError.ConstVal))
                        {
                            if(!fromMap)
                                entryOID = properties[0].Value.GetoidVal();

                            entryOIDArray[i] = entryOID;
                            if(entryOIDs == null)
                            {
                                entryOIDs = new List<DS.OID>(modifiedObjects.Length);
                                entryPropertyValuesArray = new List<DS.ObjectProperty[]>(modifiedObjects.Length);
                            }
                            entryOIDs.Add(entryOID);
                            propertyValuesArray = entryPropertyValuesArray;
                        }
                        else
                        {
                            if(entryStorageOIDsForCreation == null)
                            {
                                entryStorageOIDsForCreation = new List<DS.OID>(modifiedObjects.Length);
                                attributePropertyTags = new List<DS.TPropertyTag>(modifiedObjects.Length);
                                entryStorageEntryOIDs = new List<DS.OID>(modifiedObjects.Length);
                                entryStoragePropertyValuesArray = new List<DS.ObjectProperty[]>(modifiedObjects.Length);
                                documentOIDs = new List<DS.OID>(modifiedObjects.Length);
                                documentPropertyTags = new List<DS.TPropertyTag[]>(modifiedObjects.Length);
                                documentOIDCollections = new List<DS.OID[][]>(modifiedObjects.Length);
                            }

                            // The new entry OID takes its base from the settings object's OID. It
                            // is created inside the entry storage's Entries attribute and attached
                            // to the document's ModificationsHistory attribute.
                            entryOID = OID.NewOID(Schema.Settings.Object.OID._base);
                            createdmap.Add(modifiedObjects[i], entryOID);
                            entryOIDArray[i] = entryOID;

                            entryStorageOIDsForCreation.Add(Schema.EntryStorage.Object.OID);
                            attributePropertyTags.Add(Schema.EntryStorage.Attributes.Entries.Tag);
                            entryStorageEntryOIDs.Add(entryOID);
                            propertyValuesArray = entryStoragePropertyValuesArray;
                            documentOIDs.Add(modifiedObjects[i]);
                            documentPropertyTags.Add(new DS.TPropertyTag[]{Schema.Document.Attributes.ModificationsHistory.Tag});
                            documentOIDCollections.Add(new DS.OID[][]{new DS.OID[]{entryOID}});
                             	
                            // Устанавливаем категорию
                            attributeValues.Add(JalmeZoApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Schema.Entry.Category.OID, ObjectSchema.PropertyTags.ObjectCategoryOID));
                            // The creation-time column is retagged so the document's creation time
                            // is stored on the new entry under its own attribute.
                            properties[1].PropertyTag = Schema.Entry.Attributes.DocumentCreationTime.Tag;
                            attributeValues.Add(properties[1]);
                        }

                        // Only the first record that reaches an entry in this batch sets its
                        // display name.
                        if(!fromMap)
                            attributeValues.Add(JalmeZoApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayNames[i], ObjectSchema.PropertyTags.DisplayName));

                        // The snapshot goes to whichever list this branch chose, in the same order
                        // as entryOIDs or entryStorageEntryOIDs.
                        propertyValuesArray.Add(attributeValues.ToArray());
                    }

                    // Used as a set of entry OIDs whose creation or update failed; the values are
                    // always null. Text is not appended to these entries.
                    var failedOIDs = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    if(entryStorageOIDsForCreation != null)
                    {
                        // Results line up by index with entryStorageEntryOIDs, and a false result
                        // marks that entry as failed.
                        var createResults = _SSH.ObjectDataManager.CreateObjectsWithOID(entryStorageOIDsForCreation.ToArray(), attributePropertyTags.ToArray(),
                                                 entryStorageEntryOIDs.ToArray(), entryStoragePropertyValuesArray.ToArray());

                        for(int i = 0; i < createResults.Length; i++)
                        {
                            if(!createResults[i])
                                failedOIDs[entryStorageEntryOIDs[i]] = null;
                        }

                        _SSH.ObjectDataManager.AddChildren(documentOIDs.ToArray(), documentPropertyTags.ToArray(), documentOIDCollections.ToArray());
                    }

                    if(entryOIDs != null)
                    {
                        // When an entry OID appears more than once, the later property array
                        // replaces the earlier one, so SetProperties gets each entry once.
                        var entryOIDsToValues = new Dictionary<DS.OID, DS.ObjectProperty[]>();
                        for(int i = 0; i < entryOIDs.Count; i++)
                        {
                            if(entryOIDsToValues.ContainsKey(entryOIDs[i]))
                            {
                                entryOIDsToValues.Remove(entryOIDs[i]);
                                entryOIDsToValues.Add(entryOIDs[i], entryPropertyValuesArray[i]);
                            }
                            else
                                entryOIDsToValues.Add(entryOIDs[i], entryPropertyValuesArray[i]);
                        }

                        var entryOIDsList = new List<DS.OID>();
                        var entryPropertyValues = new List<DS.ObjectProperty[]>();
                        entryOIDsList.AddRange(entryOIDsToValues.Keys);
                        entryPropertyValues.AddRange(entryOIDsToValues.Values);

                        var entryOIDResults = _SSH.ObjectDataManager.SetProperties(entryOIDsList.ToArray(), entryPropertyValues.ToArray());
                        for(int i = 0; i < entryOIDResults.Length; i++)
                        {
                            // Result codes below NoError count as failures.
                            if(entryOIDResults[i].ObjectResult < ObjectDataManager.ObjectResult.NoError)
                                failedOIDs[entryOIDs[i]] = null;
                        }
                    }

                    // The text is appended only after all entries exist and are updated, inside
                    // the same transaction.
                    _WriteHistoryEvents(eventInformations, authorOIDToNames, entryOIDArray, failedOIDs);
                }
                catch(Exception ex)
                {
                    TraceSources.History.Instance.TraceError(Resource.WriteEventsError, EventFormatter.Time, _ServerInstanceName, ex.ToString());
                    throw new ProcessedException();
                }

                // Reached only when nothing threw. A null transaction from
                // BeginTransactionIfNotExist skips Commit, and using disposes whatever was
                // returned.
                if(transaction != null)
                    transaction.Commit();
            }
        }

        /// <summary>
        /// Index i of entryOIDs belongs to eventInformations[i]. Each event string is a composite
        /// format string: {0} takes the author's name and {1} the acting author's name, and a
        /// missing OID throws KeyNotFoundException. Stray braces make string.Format throw
        /// FormatException, which _WriteEvents turns into ProcessedException.
        /// </summary>
        void _WriteHistoryEvents(List<EventInformation> eventInformations, Dictionary<DS.OID, string> authorOIDToNames,DS.OID[] entryOIDs, Dictionary<DS.OID, object> faultOIDs)
        {
            var ssh = _SSH;
            for (int i = 0; i < entryOIDs.Length; i++)
            {
                if (faultOIDs.ContainsKey(entryOIDs[i])) continue;

                // The stream is opened with CreateAndReadWrite, and the text is written after
                // seeking to the end, so repeated events for one entry accumulate. The using block
                // disposes the wrapper after each write.
                using(var entryAdditionalDataStream = new JalmeZoApplicationServer.IO.StreamExWrapper(ssh.ObjectDataManager.UpdateBinaryStream(entryOIDs[i], Schema.Entry.Attributes.AdditionalData.Tag, ObjectDataManager.BinaryStreamAccessMode.CreateAndReadWrite)))
                {
                    //Не подготовленный строковый эвент
                    string undevelopedEventString = eventInformations[i].EventString;

                    EventInformation createdEventInformation = eventInformations[i];

                    //заменяем авторов
                    string finalEventString = string.Format(undevelopedEventString, authorOIDToNames[createdEventInformation.AuthorOID], authorOIDToNames[createdEventInformation.ActingAuthorOID]);

                    // The text is stored as UTF-8 bytes with no separator added between successive
                    // events.
                    var byteEventString = System.Text.Encoding.UTF8.GetBytes(finalEventString);

                    entryAdditionalDataStream.Seek(0, SeekOrigin.End);

                    entryAdditionalDataStream.Write(byteEventString, 0, byteEventString.Length);
                }
            }
        }

        /// <summary>
        /// Tries one bulk lookup first. On an exception or a null result it looks up each OID
        /// separately, traces failures and uses the OID's string form for empty names. Any
        /// remaining empty name, which can only come from the bulk result, becomes fallbackValue.
        /// </summary>
        string[] _GetDisplayStrings(SessionHolder ssh, string fallbackValue, params DS.OID[] oids)
        {
            string[] displayStrings;

            try
            {
                displayStrings = ssh.ObjectDataManager.GetObjectDisplayStrings(oids);
            }
            catch
            {
                displayStrings = null;
            }

            if(displayStrings == null)
            {
                displayStrings = new string[oids.Length];
                for(int i = 0; i < displayStrings.Length; i++)
                {
                    try
                    {
                        displayStrings[i] = ssh.ObjectDataManager.GetObjectDisplayString(oids[i]);
                    }
                    catch(Exception ex)
                    {
                        TraceSources.History.Instance.TraceError(Resource.ErrorWhileGettingDisplayString, EventFormatter.Time, _ServerInstanceName, OID.ToString(oids[i]), ex.ToString());
                        displayStrings[i] = null;
                    }
                    if(string.IsNullOrEmpty(displayStrings[i]))
                        displayStrings[i] = OID.ToString(oids[i]);
                }
            }

            for(int i = 0; i < displayStrings.Length; i++)
            {
                if(string.IsNullOrEmpty(displayStrings[i]))
                {
                    displayStrings[i] = fallbackValue;
                }
            }

            return displayStrings;
        }

        /// <summary>
        /// Drops the event when the configuration does not subscribe to it, after giving
        /// _ValidateEntry a chance to delete a dead object's entry. It also drops events whose
        /// object no longer exists or that were handled as a repair of the history link. Otherwise
        /// it adds to both lists only when the analyzer succeeds, which keeps the lists parallel.
        /// </summary>
        void _ProcessEvent(ref _Event _event, List<DS.OID> eventObjects, List<EventInformation> eventInformations, Dictionary<DS.OID, string> authorOIDs)
        {
            DS.OID eventObject;
            DS.OID eventContainer;
            Boolean entryExists;
            Boolean singleProperty;

            // Besides the decision, this call yields the event's object and container and the
            // flags the analyzer needs.
            if(!_Configuration.IsEventSubscribed(ref _event, out eventObject, out eventContainer ,out entryExists,out singleProperty))
            {
                _ValidateEntry(_event);
                return;
            }

            if(!_SSH.ObjectDataManager.GetExistance(eventObject))
                return;

            if(_RepairObjectEntryRelation(eventObject, _event))
                return;

            var eventInformation = new EventInformation();
            if(!_EventAnalyzer.Analyze(_event, eventObject, eventContainer, entryExists, singleProperty, eventInformation, authorOIDs))
                return;

            eventObjects.Add(eventObject);
            eventInformations.Add(eventInformation);
        }

        /// <summary>
        /// Acts only when the configuration reports the event as a subscribed dead-object event. It
        /// reads the removed object's properties, takes the first ModificationsHistory value as the
        /// entry OID and deletes that entry. An unspecified OID means there is nothing to delete,
        /// and deletion errors are ignored.
        /// </summary>
        void _ValidateEntry(DS.Events._Event _event)
        {
            if(!_Configuration.IsDeadObjectSubscribed(ref _event))
                return;

            var childRemoved = _event.Info.GetaChildRemoved();
            var properties = childRemoved.ObjectProperties;
            DS.OID entryOID = ObjectSchema.Objects.UnspecifiedObjectOID;
            for(int i = 0; i < properties.Length; ++i)
            {
                if(PropertyTag.Equals(properties[i].PropertyTag, Schema.Document.Attributes.ModificationsHistory.Tag))
                {
                    entryOID = properties[i].Value.GetoidVal();
                    break;
                }
            }

            if(OID.IsUnspecified(entryOID))
                return;

            TraceSources.History.Instance.TraceInformation(Resource.DeletingHistoryEntry, EventFormatter.Time, OID.ToString(childRemoved.ObjectId), OID.ToString(entryOID), _ServerInstanceName);
            try
            {
                _SSH.ObjectDataManager.DeleteObjects(new DS.OID[]{entryOID});
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a ChildRefDeleted or ChildMovedFrom event whose container tag is
        /// ModificationsHistory, that is, the history link left the document. It re-adds the
        /// event's object as a child under that attribute. It returns true even if AddChild fails,
        /// so the caller never analyzes such an event.
        /// </summary>
        bool _RepairObjectEntryRelation(DS.OID eventObject, DS.Events._Event _event)
        {
            DS.OID eventContainer;

            switch(_event.Info.Discriminator)
            {
            case EventTypeEnum.eChildRefDeleted:
                ChildRefDeleted dstream = _event.Info.GetaChildRefDeleted();

                if(!PropertyTag.Equals(dstream.ContainerPropertyTag, Schema.Document.Attributes.ModificationsHistory.Tag))
                    return false;
               
                eventContainer = dstream.ObjectId;
                break;
            case EventTypeEnum.eChildMovedFrom:
                var moveStream = _event.Info.GetaChildMovedFrom();

                if(!PropertyTag.Equals(moveStream.OldParentContainerPropertyTag, Schema.Document.Attributes.ModificationsHistory.Tag))
                    return false;

                eventContainer = moveStream.ObjectId;
                break;
            default:
                return false;
            }

            SessionHolder ssh = _SSH;
            // Index 0 names the document, 1 the author and 2 the acting author, with an empty
            // fallback. They are used only in the trace messages.
            string[] displayStrings = _GetDisplayStrings(ssh, string.Empty, eventObject, _event.AuthorInfo.AgentId, _event.ActingAuthorInfo.AgentId);
            TraceSources.History.Instance.TraceInformation(Resource.RepairingHistoryEntry, EventFormatter.Time, displayStrings[0], OID.ToString(eventObject), displayStrings[1], displayStrings[2]);
            try
            {
                ssh.ObjectDataManager.AddChild(eventObject, Schema.Document.Attributes.ModificationsHistory.Tag, eventContainer);
            }
            catch(Exception ex)
            {
                TraceSources.History.Instance.TraceWarning(Resource.RepairingHistoryEntryError, EventFormatter.Time, displayStrings[0], OID.ToString(eventObject), ex);
            }
            return true;
        }

        #endregion //Tools

        /// <summary>
        /// A null lease keeps the remoting infrastructure from releasing this subscriber while the
        /// event manager still holds a reference to it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
