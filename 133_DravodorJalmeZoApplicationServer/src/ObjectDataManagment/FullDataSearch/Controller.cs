/*
 * Keeps a full-text index in step with stored objects when the database provider supports one. An
 * administrative session is subscribed to object-modified, child-created and index enable/disable
 * events, and the properties those events name are reindexed. Event notifications are passed to a
 * worker that calls _ProcessEvents. A single background thread runs queued jobs, which can rebuild
 * the whole index in batches before draining pending events. Event passes and full rebuilds share
 * one indexing monitor, so they never write the index at the same time, and a settings object
 * records whether the index was built and which locale it uses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TS = Dravodor.JalmeZo.ApplicationServer;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch.ContentTypeAnalysis;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;
using System.Threading;
using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.FullDataSearch
{
    using DP = TS.DatabaseProvider;
    using PropertyTags = TS.ObjectDataManagment.Schema.PropertyTags;
    using OptimalAnalyzer = ObjectDataManagment.FullDataSearch.ContentTypeAnalysis.OptimalAnalyzer;
    using Restrictions = TS.Converters.Restrictions;
    using TableRestrictionHelper = Converters.Restrictions.TableRestrictionHelper;

    internal class Controller : IDisposable, TS.Events.INotificatable
    {
        /// <summary>
        /// Set only in the constructor, from the provider's feature flag. When it is false the
        /// constructor disposes the session, and UpdateFullDataIndex, RemoveFullDataIndex and
        /// _ChangeSettings return early.
        /// </summary>
        private bool _Active;
        private TS.ISession _AdministrativeSession;
        private TS.ObjectDataManagment.DatabaseProviderGlue.UserConnection _AdministrativeDatabaseProviderUserConnection;
        /// <summary>
        /// Copied from the provider at construction. It decides in _GetContentTypes whether content
        /// types are computed, and through _IsContentTypeAnalysisRequired whether _ProcessEvents
        /// gathers extra tags for analysis.
        /// </summary>
        private DP.FullDataIndex.ContentTypeMode _DatabaseProviderFullDataIndexContentTypeMode;
        /// <summary>
        /// Held by Dispose and for a whole _ProcessEvents pass, so the session and connection are
        /// not released while a batch of events is being indexed.
        /// </summary>
        private readonly object _DispositionSync = new object();
        /// <summary>
        /// Monitor shared by the full rebuild, which waits for it, and by event passes, which give
        /// up if it is already taken.
        /// </summary>
        private object _IndexingSyncObject = new object();

        /// <summary>
        /// Created once by _EnqueueBackgroundJob; only _AbortBackgroundJobs sets it back to null
        /// after stopping it.
        /// </summary>
        private MonitoredThread _BackgroundJobThread;
        /// <summary>
        /// The managed thread running the job loop, recorded so _AbortBackgroundJobs can tell when
        /// it is called from that thread and must not abort or join itself.
        /// </summary>
        private Thread _BackgroundJobManagedThread;
        /// <summary>
        /// Created lazily on the first enqueue; also serves as the monitor on which the job thread
        /// waits and the enqueuer pulses.
        /// </summary>
        private Queue<BackgroundJob> _BackgroundJobQueue;
        /// <summary>
        /// Batch size for both the events received per transaction and the objects reindexed per
        /// transaction during a full rebuild.
        /// </summary>
        private const int _ObjectAtOnceCount = 50;

        /// <summary>
        /// Runs _ProcessEvents away from the thread that delivers event notifications; see
        /// OnNewEvent.
        /// </summary>
        private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);

        /// <summary>
        /// One string names the persistent subscription for subscribing, receiving, transactions
        /// and removing the notification.
        /// </summary>
        private const string _EventSubscriptionName = "FullDataSearch";
        /// <summary>
        /// Tags never indexed even when the provider lists them as searchable; checked in
        /// _GetTagsToIndex.
        /// </summary>
        private readonly DS.TPropertyTag[] _TagsToExcludeIndex;
        private DP.IProvider _Provider;

        /// <summary>
        /// Records provider support in the settings object first, so FullTextActive reflects it in
        /// both outcomes. Without support, the subscription is removed, the built flag is cleared
        /// and the session is disposed, which leaves the controller inert. With support, it
        /// subscribes, opens a provider connection for the session's user, queues a start job and
        /// then applies the index locale.
        /// </summary>
        public Controller(TS.ISessionFactory administrativeSessionFactory, DP.IProvider databaseProvider)
        {
            _Provider = databaseProvider;
            _TagsToExcludeIndex = new DS.TPropertyTag[] { TS.Licensing.Schema.PropertyTags.SolutionDataStorage };

            if (_Provider.Features.FullDataIndex.Supported)
            {
                _Active = true;
                _DatabaseProviderFullDataIndexContentTypeMode = _Provider.Features.FullDataIndex.ContentTypeMode;
            }

            _AdministrativeSession = administrativeSessionFactory.CreateInternalAdministrativeSession();
            DataValidator.Validate(_AdministrativeSession);
            _AdministrativeSession.ObjectDataManager.SetProperties(TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID, new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(_Active, PropertyTags.FullTextActive) });

            if (_Active)
            {
                // Four event types are subscribed. The disabled event has no case in
                // _ProcessEvents, so such events are received and committed with no further
                // action.
                _AdministrativeSession.EventsManager.SubscribeOnEvents(_EventSubscriptionName, false, TimeSpan.MaxValue, TimeSpan.MaxValue, TS.Events.SubscriptionLifetimePolicy.Persistent, new[] { DS.Events.EventTypeEnum.eObjectModified, DS.Events.EventTypeEnum.eChildCreated, DS.Events.EventTypeEnum.eFullDataIndexDisabled, DS.Events.EventTypeEnum.eFullDataIndexEnabled });
                _AdministrativeSession.EventsManager.NotifyOnNewEvents(_EventSubscriptionName, this);
            }
            else
            {
                _AdministrativeSession.EventsManager.UnsubscribeFromEvents(_EventSubscriptionName);
                // This writes through the session to the settings object, so it has to happen
                // before the session is disposed on the next line.
                _FullDataIndexWasBuilt = false;
                Disposable.DisposeAndClear(ref _AdministrativeSession);
                return;
            }

            // Connection used for every direct provider call in this class; the session is cast to
            // obtain the user id it is opened for.
            _AdministrativeDatabaseProviderUserConnection = new TS.ObjectDataManagment.DatabaseProviderGlue.UserConnection(_Provider, ((FD.IUserSession)_AdministrativeSession).UserId);
            // The first job also starts the background thread. It rebuilds the whole index if the
            // built flag is false, and then drains pending events.
            _EnqueueBackgroundJob(new BackgroundStartJob());

            //init full data language
            using (var accessLocker = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
            {
                // Locale setup runs only when the provider exposes the second index interface
                // through its object proxy; otherwise it is skipped with no error.
                if (_Provider.Features.FullDataIndex.Supported)
                {
                    var objectProxy = accessLocker.Connection as TS.Utilities.IObjectProxy;
                    if (objectProxy != null)
                    {
                        var fullDataIndexProvider2 = (DP.FullDataIndex.IFullDataIndexProvider2)objectProxy.GetInterface(typeof(DP.FullDataIndex.IFullDataIndexProvider2));
                        if (fullDataIndexProvider2 != null)
                        {
                            var objProperties = ((DP.IDataAccess)accessLocker.Connection).GetObjectProperties(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID }, new[] { new UserPropertyTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FullTextIndexLocale) });

                            CultureInfo storedCI = Thread.CurrentThread.CurrentUICulture;
                            bool supportedLocale = true;

                            // The stored locale is used only when a value came back with the
                            // locale tag's type; a missing or differently typed value leaves the
                            // current UI culture in place.
                            if (objProperties != null && objProperties.Length != 0 && objProperties[0] != null && objProperties[0].Length != 0 && objProperties[0][0].PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FullTextIndexLocale.Type)
                            {
                                try
                                {
                                    // A stored tag that parses is applied and clears the flag, so
                                    // nothing is written back. An unknown tag throws, the
                                    // exception is swallowed and the flag stays set. For example,
                                    // with no stored locale and a UI culture of en-US, en-US is
                                    // applied and then saved as the locale.
                                    storedCI = CultureInfo.GetCultureInfoByIetfLanguageTag(objProperties[0][0].Value.GetstrVal());
                                    supportedLocale = false;
                                }
                                // if culture info string is set to not supported language then ArgumentException is thrown and fallback
                                // to the current locale which is set now
                                catch { }
                            }

                            // Reached in every case that gets this far, with either the stored
                            // culture or the current UI culture.
                            fullDataIndexProvider2.ChangeFullTextIndexLocale(storedCI);

                            if (supportedLocale) //store the used culture or the logon culture in case of error
                            {
                                // FullTextActive and the locale tag are written together through
                                // the provider connection, inside the same locker as the read
                                // above.
                                var properties = new TS.Utilities.ObjectPropertyList();
                                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_Provider.Features.FullDataIndex.Supported, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FullTextActive));
                                properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(storedCI.IetfLanguageTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.FullTextIndexLocale));
                                ((DP.IDataAccess)accessLocker.Connection).WriteObjectProperties(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID }, new[] { Converters.Properties.ObjectProperiesToUserProperties(properties.ToArray()) }, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, the same monitor _AbortBackgroundJobs takes, so
        /// lazy creation of the queue and thread cannot interleave with an abort.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void _EnqueueBackgroundJob(BackgroundJob job)
        {
            // The queue exists before the thread is started, so the thread's first lock on it
            // never sees null.
            if (this._BackgroundJobQueue == null) this._BackgroundJobQueue = new Queue<BackgroundJob>();

            lock (this._BackgroundJobQueue)
            {
                this._BackgroundJobQueue.Enqueue(job);
                // Wakes the job thread if it is blocked in Monitor.Wait on an empty queue.
                Monitor.Pulse(this._BackgroundJobQueue);
            }

            // A thread is created only when none is recorded; after an abort clears this field,
            // the next enqueue starts a fresh one.
            if (this._BackgroundJobThread == null)
            {
                this._BackgroundJobThread = new MonitoredThread(this._BackgroundJobThreadEntryPoint, "ApplicationServer.ObjectDataManagment.FullDataSearch.Controller -> BackgroundJobThread");
                // As a background thread it does not keep the process alive on its own.
                this._BackgroundJobThread.IsBackground = true;
                this._BackgroundJobThread.Priority = ThreadPriority.BelowNormal;
                this._BackgroundJobThread.Start();
            }
        }

        /// <summary>
        /// Clears pending jobs and stops the job thread, unless it is called from that thread. For
        /// example, an enable event handled inside a job's _ProcessEvents reaches here on the job
        /// thread, so the queue is emptied but the thread keeps running and then picks up the
        /// reindex job enqueued right after.
        /// </summary>
        private void _AbortBackgroundJobs()
        {
            var thread = (MonitoredThread)null;

            lock (this)
            {
                if (this._BackgroundJobQueue != null) lock (this._BackgroundJobQueue) this._BackgroundJobQueue.Clear();
                if (this._BackgroundJobThread != null && Thread.CurrentThread != this._BackgroundJobManagedThread)
                {
                    thread = this._BackgroundJobThread;
                    this._BackgroundJobThread.Abort();
                    this._BackgroundJobThread = null;
                }
            }

            // The join happens after the lock on this is released, so waiting for the old thread
            // does not hold up enqueues and aborts on other threads.
            if (thread != null) thread.Join();
        }

        /// <summary>
        /// Takes one job at a time and runs it outside the queue lock, so new jobs can be enqueued
        /// while a job is working.
        /// </summary>
        private void _BackgroundJobThreadEntryPoint()
        {
            // Recorded for the self-check in _AbortBackgroundJobs.
            this._BackgroundJobManagedThread = Thread.CurrentThread;
            while (true)
            {
                var job = (BackgroundJob)null;

                lock (this._BackgroundJobQueue)
                {
                    // Wait releases the queue lock until a pulse from _EnqueueBackgroundJob; the
                    // count is checked again after each wake before the Dequeue.
                    while (this._BackgroundJobQueue.Count == 0) Monitor.Wait(this._BackgroundJobQueue); //waiting
                    job = this._BackgroundJobQueue.Dequeue();
                }

                job.DoWork(this);
            }
        }

        /// <summary>
        /// Stored as a property on the settings object rather than in a field; reading or writing
        /// it needs a live administrative session.
        /// </summary>
        private bool _FullDataIndexWasBuilt
        {
            get
            {
                var properties = _AdministrativeSession.ObjectDataManager.GetProperties(new DS.OID[] { TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID }, new DS.TPropertyTag[] { _LastFullDataIndexEnabledPropertyTag });
                // Only a value with discriminator 11 is read as a boolean; any other discriminator
                // reads as false.
                return properties[0][0].Value.Discriminator == 11 ? properties[0][0].Value.GetbVal() : false;
            }

            set
            {
                _AdministrativeSession.ObjectDataManager.SetProperties(TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID, new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(value, _LastFullDataIndexEnabledPropertyTag) });
            }
        }

        /// <summary>
        /// The built flag uses the FullTextIndexed tag, which _ReindexDataStorage and
        /// _ChangeSettings also read directly, so all three see one value.
        /// </summary>
        private static readonly DS.TPropertyTag _LastFullDataIndexEnabledPropertyTag = PropertyTags.FullTextIndexed;

        private IAnalyzer _ContentTypeAnalyzer;
        private IAnalyzer ContentTypeAnalyzer
        {
            // Created on first use under a lock on this instance, so concurrent callers share one
            // analyzer.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_ContentTypeAnalyzer == null) _ContentTypeAnalyzer = new OptimalAnalyzer();
                return _ContentTypeAnalyzer;
            }
        }

        private bool _IsContentTypeAnalysisRequired
        {
            get
            {
                // True for every mode except Disabled.
                return (_DatabaseProviderFullDataIndexContentTypeMode != DP.FullDataIndex.ContentTypeMode.Disabled);
            }
        }

        /// <summary>
        /// Returns null when analysis is disabled; otherwise the hints are passed through to the
        /// analyzer. Any mode other than Disabled and ContentTypePropertyOnly throws
        /// NotSupportedException, which surfaces from UpdateFullDataIndex.
        /// </summary>
        private string[][] _GetContentTypes(DS.OID[] oids, UserPropertyTag[][] tags, string[][] contentTypeHints)
        {
            switch (_DatabaseProviderFullDataIndexContentTypeMode)
            {
                case DP.FullDataIndex.ContentTypeMode.Disabled: return null;
                case DP.FullDataIndex.ContentTypeMode.ContentTypePropertyOnly: return this.ContentTypeAnalyzer.Analyze(_AdministrativeSession, _AdministrativeDatabaseProviderUserConnection, oids, tags, contentTypeHints);
                default: throw new NotSupportedException();
            }
        }

        public void Dispose()
        {
            // Takes the disposal lock, so it waits for a running event pass to finish its batch
            // loop before tearing anything down.
            lock (_DispositionSync)
            {
                // Background jobs are stopped before the session and connection they use are
                // released.
                this._AbortBackgroundJobs();

                if (_AdministrativeSession != null) _AdministrativeSession.EventsManager.RemoveNotificationOnNewEvents(_EventSubscriptionName, this);

                // The connection is released before the session it was opened for.
                Disposable.TryDisposeAndClear(ref _AdministrativeDatabaseProviderUserConnection);
                Disposable.TryDisposeAndClear(ref _AdministrativeSession);
            }
        }

        /// <summary>
        /// Returns null when inactive or when the provider has no index object; otherwise it
        /// returns the provider's results. The transaction is committed only after the update
        /// returns, so an update that throws leaves it uncommitted when the locker is disposed.
        /// </summary>
        private ObjectModificationResult[] UpdateFullDataIndex(DS.OID[] oids, UserPropertyTag[][] tags, string[][] contentTypeHints)
        {
            if (!_Active) return null;

            using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
            {
                var fullDataIndex = ((DP.FullDataIndex.IFullDataIndexProvider)accessLocker.Connection).FullDataIndex;
                if (fullDataIndex == null) return null;

                // Content types are computed inside the same locker. Every caller in this class
                // passes null hints.
                var result = fullDataIndex.UpdateFullDataIndex(oids, tags, _GetContentTypes(oids, tags, contentTypeHints));
                accessLocker.CommitTransaction();
                return result;
            }
        }

        /// <summary>
        /// Same locker-and-commit pattern as UpdateFullDataIndex, without the content-type step.
        /// </summary>
        private ObjectModificationResult[] RemoveFullDataIndex(DS.OID[] oids, UserPropertyTag[][] tags)
        {
            if (!_Active) return null;

            using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
            {
                var provider = (DP.FullDataIndex.IFullDataIndexProvider)accessLocker.Connection;

                var result = provider.FullDataIndex.RemoveFullDataIndex(oids, tags);
                accessLocker.CommitTransaction();
                return result;
            }
        }

        /// <summary>
        /// Requires tags to have at least as many entries as oids. Entry i filters tags[i] for
        /// oids[i], so the output stays aligned with oids.
        /// </summary>
        private UserPropertyTag[][] _GetTagsToIndex(DS.OID[] oids, UserPropertyTag[][] tags)
        {
            var indexTags = new UserPropertyTag[oids.Length][];
            for (int i = 0; i < oids.Length; ++i) indexTags[i] = this._GetTagsToIndex(oids[i], tags[i]);
            return indexTags;
        }

        /// <summary>
        /// Keeps a tag only if the provider lists it as searchable and it is not in
        /// _TagsToExcludeIndex, in the original order. For example, with A searchable, B not, and
        /// SolutionDataStorage excluded, [A, B, SolutionDataStorage] becomes [A]. Null or empty
        /// input gives an empty array, which callers treat as nothing to index.
        /// </summary>
        private UserPropertyTag[] _GetTagsToIndex(DS.OID oid, UserPropertyTag[] tags)
        {
            if (tags == null || tags.Length == 0) return new UserPropertyTag[0];

            var list = new List<UserPropertyTag>(tags.Length);
            for (int i = 0; i < tags.Length; ++i)
            {
                var tag = tags[i];
                if (!_Provider.Features.FullDataSearchTagsCollection.Contains(tag.Tag) || Array.IndexOf<DS.TPropertyTag>(this._TagsToExcludeIndex, tag.Tag) != -1) continue;
                list.Add(tag);
            }

            return list.ToArray();
        }

        private void _EnterIndexing()
        {
            // Blocking entry used by the full rebuild, so a rebuild waits for any running event
            // pass rather than being skipped.
            Monitor.Enter(this._IndexingSyncObject);
        }

        private bool _TryEnterIndexing()
        {
            // Non-blocking entry for event passes; false means a rebuild or another pass holds the
            // monitor.
            return Monitor.TryEnter(this._IndexingSyncObject);
        }

        private void _LeaveIndexing()
        {
            Monitor.Exit(this._IndexingSyncObject);
        }

        /// <summary>
        /// Drains the subscription in batches of up to _ObjectAtOnceCount events, each inside its
        /// own events transaction, and updates the index for the properties the events name. It
        /// returns at once if indexing is busy. A skipped pass is made up by the _ProcessEvents
        /// call that each start and reindex job makes after its rebuild, or by a later
        /// notification.
        /// </summary>
        private void _ProcessEvents()
        {
            if (!_TryEnterIndexing()) return;

            try
            {
                lock (_DispositionSync)
                {
                    // Dispose has already run, so there is no session or connection to index with.
                    if (_AdministrativeSession == null) return;

                    var eventsManager = _AdministrativeSession.EventsManager;

                    // Evaluated once per pass; analysis also needs the analyzer to support tag
                    // correlation.
                    var isContentTypeAnalysisRequired = _IsContentTypeAnalysisRequired && ContentTypeAnalyzer.DataPropertyTagsCorrelationSupported;
                    while (true)
                    {
                        try
                        {
                            using (var transaction = eventsManager.BeginTransaction(_EventSubscriptionName))
                            {
                                // An empty or null batch ends the pass; the transaction is
                                // disposed without a commit.
                                var events = eventsManager.ReceiveEvents(_EventSubscriptionName, _ObjectAtOnceCount);
                                if (events == null || events.Length == 0) break;

                                var eventCount = events.Length;
                                var contentTypeAnalyzeOIDs = (List<DS.OID>)null;
                                var contentTypeAnalyzeDataTags = (List<DS.TPropertyTag[]>)null;
                                var contentTypeAnalyzeWhoOIDs = (List<DS.OID>)null;
                                // The three analysis lists stay null when analysis is off and are
                                // touched only under the same flag. They grow in step, so index i
                                // of each list refers to the same event.
                                if (isContentTypeAnalysisRequired)
                                {
                                    contentTypeAnalyzeOIDs = new List<DS.OID>(eventCount);
                                    contentTypeAnalyzeDataTags = new List<DS.TPropertyTag[]>(eventCount);
                                    contentTypeAnalyzeWhoOIDs = new List<DS.OID>(eventCount);
                                }
                                var modifiedOIDs = new List<DS.OID>(eventCount);
                                var modifiedTags = new List<UserPropertyTag[]>(eventCount);
                                for (int eventIndex = 0; eventIndex < eventCount; ++eventIndex)
                                {
                                    var eventItem = events[eventIndex];
                                    switch (eventItem.Info.Discriminator)
                                    {
                                        case DS.Events.EventTypeEnum.eChildCreated:
                                        {
                                            var info = eventItem.Info.GetaChildCreated();
                                            var objectId = info.ObjectId;
                                            if (isContentTypeAnalysisRequired)
                                            {
                                                contentTypeAnalyzeOIDs.Add(objectId);
                                                contentTypeAnalyzeDataTags.Add(info.ObjectPropertyTags);
                                                contentTypeAnalyzeWhoOIDs.Add(eventItem.AuthorInfo.AgentId);
                                            }

                                            // Tags are converted with the event author's id and
                                            // then filtered. An object with no indexable tags is
                                            // left out here but can still be added by the
                                            // correlation step below.
                                            var tags = this._GetTagsToIndex(objectId, Converters.PropertyTag.ToUserPropertyTag(info.ObjectPropertyTags, eventItem.AuthorInfo.AgentId));
                                            if (tags.Length == 0) break;
                                            modifiedOIDs.Add(objectId);
                                            modifiedTags.Add(tags);
                                            break;
                                        }

                                        case DS.Events.EventTypeEnum.eObjectModified:
                                        {
                                            var info = eventItem.Info.GetaObjectModified();
                                            var objectId = info.ObjectId;
                                            // A change to the settings object itself is handled as
                                            // a settings change and is never indexed.
                                            if (DS.OIDExtensions.IsEquals(objectId, TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID))
                                            {
                                                this._ChangeSettings(info.ObjectPropertyTags); break;
                                            }

                                            if (isContentTypeAnalysisRequired)
                                            {
                                                contentTypeAnalyzeOIDs.Add(objectId);
                                                contentTypeAnalyzeDataTags.Add(info.ObjectPropertyTags);
                                                contentTypeAnalyzeWhoOIDs.Add(eventItem.AuthorInfo.AgentId);
                                            }

                                            var tags = this._GetTagsToIndex(objectId, Converters.PropertyTag.ToUserPropertyTag(info.ObjectPropertyTags, eventItem.AuthorInfo.AgentId));
                                            if (tags.Length == 0) break;
                                            modifiedOIDs.Add(objectId);
                                            modifiedTags.Add(tags);
                                            break;
                                        }

                                        case DS.Events.EventTypeEnum.eFullDataIndexEnabled:
                                        {
                                            // Pending jobs are discarded and the built flag is
                                            // cleared, so the queued reindex does not return early
                                            // on FullTextIndexed.
                                            this._AbortBackgroundJobs();
                                            this._FullDataIndexWasBuilt = false;
                                            this._EnqueueBackgroundJob(new BackgroundReindexJob());
                                            break;
                                        }
                                    }
                                }

                                // Entry i of the correlation result is matched to object i of the
                                // collected lists. A non-empty entry adds that object again with
                                // the returned tags, converted with the same author id. For
                                // example, with events for X and Y where only Y's entry is
                                // non-empty, Y is added a second time.
                                if (isContentTypeAnalysisRequired)
                                {
                                    //correlations
                                    var dataTagCorrelations = ContentTypeAnalyzer.GetDataPropertyTagsCorrelation(_AdministrativeSession, _AdministrativeDatabaseProviderUserConnection, contentTypeAnalyzeOIDs.ToArray(), contentTypeAnalyzeDataTags.ToArray());
                                    for (int i = 0; i < dataTagCorrelations.Length; ++i)
                                    {
                                        var dataTags = dataTagCorrelations[i];
                                        if (dataTags.Length == 0) continue;

                                        modifiedOIDs.Add(contentTypeAnalyzeOIDs[i]);
                                        modifiedTags.Add(Converters.PropertyTag.ToUserPropertyTag(dataTags, contentTypeAnalyzeWhoOIDs[i]));
                                    }
                                }

                                if (modifiedOIDs.Count != 0)
                                {
                                    // Optimize takes both arrays by reference, and the update uses
                                    // whatever it leaves in them.
                                    var oids = modifiedOIDs.ToArray();
                                    var tags = modifiedTags.ToArray();
                                    DataObjectAccessOptimizer.Optimize(ref oids, ref tags);
                                    this.UpdateFullDataIndex(oids, tags, null);
                                }

                                // The received events are committed only after the index update,
                                // so a batch that throws is not committed and the next pass
                                // receives it again.
                                transaction.Commit();
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // An invalid-operation error ends the pass without tracing, and the
                            // batch transaction is disposed uncommitted.
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Any other error is traced and also ends the pass instead of retrying
                            // the batch in this loop.
                            TraceSource.Instance.TraceError(ex.ToString());
                            return;
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // A thread abort is rethrown so the job thread can stop; the finally still
                // releases the indexing monitor.
                throw;
            }
            catch (Exception ex)
            {
                MainTraceSource.Instance.TraceError(ex);
            }
            finally
            {
                // Runs on every exit path after the monitor was taken, including the returns
                // inside the loop.
                this._LeaveIndexing();
            }
        }

        /// <summary>
        /// Reacts to an edit of the settings object, given the tags that changed. If
        /// FullTextIndexed is now false or has another type, and it was among the changed tags, a
        /// start job is queued; that job rebuilds because the built flag reads the same tag. If the
        /// locale tag changed, the stored locale is applied to the provider, or the current UI
        /// culture when the stored value cannot be parsed. Errors are only traced at information
        /// level.
        /// </summary>
        private void _ChangeSettings(DS.TPropertyTag[] tags)
        {
            try
            {
                if (!_Active) return;

                var set = new TS.Utilities.TemplateLibrary.PropertyTagSet();
                set.AddRange(tags);

                // The code reads index 0 as FullTextIndexed and index 1 as the locale, the order
                // in which they are requested.
                var properties = _AdministrativeSession.ObjectDataManager.GetProperties(TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID, new[] { PropertyTags.FullTextIndexed, PropertyTags.FullTextIndexLocale });
                if (properties == null || properties.Length == 0) return;

                if (properties[0].PropertyTag.Type != PropertyTags.FullTextIndexed.Type || !properties[0].Value.GetbVal())
                {
                    if (set.ContainsKey(PropertyTags.FullTextIndexed)) this._EnqueueBackgroundJob(new BackgroundStartJob());
                }

                //get langid
                var storedCI = Thread.CurrentThread.CurrentUICulture;
                if (properties[1].PropertyTag.Type == PropertyTags.FullTextIndexLocale.Type)
                {
                    try { storedCI = CultureInfo.GetCultureInfoByIetfLanguageTag(properties[1].Value.GetstrVal()); }
                    catch { /*not supported language*/ }
                }

                //change language
                if (set.ContainsKey(PropertyTags.FullTextIndexLocale))
                {
                    using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
                    {
                        var objectProxy = accessLocker.Connection as TS.Utilities.IObjectProxy;
                        if (objectProxy != null)
                        {
                            var fullDataIndexProvider2 = (DP.FullDataIndex.IFullDataIndexProvider2)objectProxy.GetInterface(typeof(DP.FullDataIndex.IFullDataIndexProvider2));
                            if (fullDataIndexProvider2 != null)
                            {
                                fullDataIndexProvider2.ChangeFullTextIndexLocale(storedCI);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceSource.Instance.TraceInformation(ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the index for every object that has at least one searchable property, unless
        /// FullTextIndexed is already true. It holds the indexing monitor for the whole run, stops
        /// the provider's index population first and starts it again at the end, and sets the built
        /// flag once the batch loop completes.
        /// </summary>
        private void _ReindexDataStorage()
        {
            var properties = _AdministrativeSession.ObjectDataManager.GetProperties(TS.ObjectDataManagment.Schema.Objects.FullDataSearchSettingsOID, new[] { PropertyTags.FullTextIndexed });
            if (properties != null && properties.Length != 0 && properties[0].PropertyTag.Type == PropertyTags.FullTextIndexed.Type && properties[0].Value.GetbVal()) return;
            // The early return above happens before the monitor is taken, so an index that is
            // already built costs only one property read.
            TraceSource.Instance.TraceInformation(Resource.WholeReindexingBeginTransaction);
            this._EnterIndexing();

            try
            {
                //стопаем full data индексацию
                using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
                {
                    var objectProxy = accessLocker.Connection as TS.Utilities.IObjectProxy;
                    if (objectProxy != null)
                    {
                        var fullDataIndexProvider2 = (DP.FullDataIndex.IFullDataIndexProvider2)objectProxy.GetInterface(typeof(DP.FullDataIndex.IFullDataIndexProvider2));
                        if (fullDataIndexProvider2 != null)
                        {
                            fullDataIndexProvider2.StopIndexPopulation();
                        }
                    }
                }

                // One existence restriction per searchable tag, joined with OR, selects objects
                // that carry any of those tags.
                var tableRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal);
                var fullDataPropertyTags = _Provider.Features.FullDataSearchTagsCollection.Tags;
                foreach (var tag in fullDataPropertyTags) tableRestrictionHelper.Add(new Restrictions.ExistRestrictionHelper(tag));
                var oids = _AdministrativeSession.ObjectDataManager.GetObjectsInContainers(null, tableRestrictionHelper.GetTableRestriction(), new DS.SortOrderSet());

                var percents = 0;
                // Objects are processed in batches of _ObjectAtOnceCount, each in its own
                // transaction. For example, with 1000 objects the batches start at 0, 50, 100 and
                // so on. At position 50 the progress is 50 * 100 / 1000 = 5, which is at least 1
                // above the last logged 0, so it is traced.
                for (int position = 0; position < oids.Length; position += _ObjectAtOnceCount)
                {
                    // An abort caught inside the loop is raised again by the runtime at the end of
                    // that catch block, so it still leaves the loop. Other errors are traced, and
                    // the loop goes on with the next batch.
                    try
                    {
                        // The last batch can be shorter: with 120 objects, the third batch copies
                        // 120 - 100 = 20 entries.
                        var buffer = new DS.OID[Math.Min(_ObjectAtOnceCount, oids.Length - position)];
                        Array.Copy(oids, position, buffer, 0, buffer.Length);
                        var curPercents = position * 100 / oids.Length;
                        if (curPercents - percents >= 1)
                        {
                            TraceSource.Instance.TraceVerbose(Resource.WholeReindexingProgressTransaction, curPercents);
                            percents = curPercents;
                        }

                        using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
                        {
                            // The batch's simple property tags are read and then filtered, so only
                            // searchable, non-excluded tags reach the index.
                            var tags = ((DP.IDataAccess)accessLocker.Connection).GetObjectSimplePropertyTags(buffer);
                            var modifiedTags = _GetTagsToIndex(buffer, tags);
                            DataObjectAccessOptimizer.Optimize(ref buffer, ref modifiedTags);

                            // UpdateFullDataIndex opens its own locker on the same connection,
                            // nested inside this one.
                            if (buffer.Length != 0) UpdateFullDataIndex(buffer, modifiedTags, null);

                            accessLocker.CommitTransaction();
                        }

                        // Pauses half a second between batches.
                        Thread.Sleep(500);

                    }
                    catch (ThreadAbortException) { }
                    catch (Exception ex)
                    {
                        TraceSource.Instance.TraceError(ex.ToString());
                    }
                }

                // Marks the build as done, so later start jobs skip the rebuild and this method
                // returns early on its next call.
                _FullDataIndexWasBuilt = true;

                //стартуем full data индексацию
                using (DatabaseProviderGlue.Locker accessLocker = new DatabaseProviderGlue.AutoTransactionLocker(_AdministrativeDatabaseProviderUserConnection))
                {
                    var objectProxy = accessLocker.Connection as TS.Utilities.IObjectProxy;
                    if (objectProxy != null)
                    {
                        var fullDataIndexProvider2 = (DP.FullDataIndex.IFullDataIndexProvider2)objectProxy.GetInterface(typeof(DP.FullDataIndex.IFullDataIndexProvider2));
                        if (fullDataIndexProvider2 != null)
                        {
                            fullDataIndexProvider2.StartIndexPopulation();
                        }
                    }
                }

                TraceSource.Instance.TraceInformation(Resource.WholeReindexingTransactionSuccessfulEnd);
            }
            catch (ThreadAbortException)
            {
                // Rethrown so an abort stops the job thread; the finally releases the monitor on
                // the way out.
                throw;
            }
            catch (Exception ex)
            {
                // An error raised before the flag is written leaves it false, so the next start
                // job runs the rebuild again.
                TraceSource.Instance.TraceError(Resource.WholeReindexingErrorOccupied, ex);
                TraceSource.Instance.TraceInformation(Resource.WholeReindexingStopped);
            }
            finally
            {
                this._LeaveIndexing();
            }
        }

        /// <summary>
        /// Called by the events manager when new events exist. It only queues a pass on
        /// _NotificationsProcessor and traces any error that pass throws.
        /// </summary>
        void TS.Events.INotificatable.OnNewEvent()
        {
            _NotificationsProcessor.EnqueueAction(new ThreadPoolQueueWorker.VoidInvoker(() =>
            {
                try
                {
                    _ProcessEvents();
                }
                catch (Exception ex)
                {
                    TraceSource.Instance.TraceError(ex.ToString());
                }
            }), "FullDataSearch.OnNewEvent");
        }

        #region Nested types

        /// <summary>
        /// Unit of work for the background thread; each job receives the controller so it can call
        /// the controller's private methods.
        /// </summary>
        private abstract class BackgroundJob
        {
            public abstract void DoWork(Controller controller);
        }

        private class BackgroundStartJob : BackgroundJob
        {
            public override void DoWork(Controller controller)
            {
                // The rebuild runs only when the built flag is false; pending events are drained
                // in either case.
                if (!controller._FullDataIndexWasBuilt) controller._ReindexDataStorage();
                controller._ProcessEvents();
            }
        }

        /// <summary>
        /// Carries one batch of objects and tags and indexes it with no content-type hints.
        /// </summary>
        private class BackgroundUpdateIndexJob : BackgroundJob
        {
            private readonly DS.OID[] _OIDs;
            private readonly UserPropertyTag[][] _Tags;

            public BackgroundUpdateIndexJob(DS.OID[] oids, UserPropertyTag[][] tags)
            {
                this._OIDs = oids; this._Tags = tags;
            }

            public override void DoWork(Controller controller)
            {
                controller.UpdateFullDataIndex(_OIDs, _Tags, null);
            }
        }

        private class BackgroundReindexJob : BackgroundJob
        {
            public override void DoWork(Controller controller)
            {
                // Unlike the start job, it does not check the built flag. _ReindexDataStorage
                // still returns early when FullTextIndexed is true, which is why the enable event
                // clears that flag first.
                controller._ReindexDataStorage();
                controller._ProcessEvents();
            }
        }

        #endregion
    }
}
