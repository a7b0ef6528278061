/*
 * Delivers queued monitoring events by e-mail, one file per timer tick. Paths of serialized
 * monitoring files are held in an in-memory set capped at 1000 entries. Add puts new paths in, and
 * a reload refills the set from disk at Start and every four hours. Every ten seconds the regular
 * timer takes one path, deserializes the file, sends it, bumps the per-level counter on the
 * monitoring object and deletes the file. Each timer is stopped while its handler runs and
 * restarted afterwards, and all access to the set goes through one lock.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using DSAIO = Dravodor.JalmeZo.ApplicationServer.IO;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal class Queue : IWorkablingMonitoringQueue
    {
        public const int MAX_MEMORY_QUEUE_RECORDS = 1000;
        public const int QUEUE_TIMER_REGULAR_MS = 10000;
        public const int QUEUE_TIMER_LONG_RELOAD_MS = 14400000; // 4 hours in milliseconds

        /// <summary>
        /// Guards _Queue and the lazy creation of _Session.
        /// </summary>
        private object _LockObject = new object();

        private System.Timers.Timer _Timer;
        private System.Timers.Timer _ReloadTimer;

        /// <summary>
        /// Used as a set of file paths: only the keys matter and every value is null.
        /// </summary>
        private Dictionary<string, object> _Queue = new Dictionary<string, object>();

        private readonly ISettingsLoader _SettingsLoader;
        private readonly IEmailSender _EmailSender;
        private ISessionFactory _SessionFactory;
        private ISession _Session;
        private IQueueFileStorage _QueueFileStorage;

        /// <summary>
        /// Maps the log level of a processed file to the counter attribute incremented for it; a
        /// level missing from this map makes the lookup throw.
        /// </summary>
        private static readonly Dictionary<LogEventLevel, DS.TPropertyTag> _LogLevelToTag =
            new Dictionary<LogEventLevel, DS.TPropertyTag>() {
                { LogEventLevel.Debug, Schema.WorkablingMonitoring.Attributes.NumberOfDebug.Tag },
                { LogEventLevel.Error, Schema.WorkablingMonitoring.Attributes.NumberOfError.Tag },
                { LogEventLevel.Fatal, Schema.WorkablingMonitoring.Attributes.NumberOfFatal.Tag },
                { LogEventLevel.Information, Schema.WorkablingMonitoring.Attributes.NumberOfInformation.Tag },
                { LogEventLevel.Verbose, Schema.WorkablingMonitoring.Attributes.NumberOfVerbose.Tag },
                { LogEventLevel.Warning, Schema.WorkablingMonitoring.Attributes.NumberOfWarning.Tag }
            };

        public Queue(ISessionFactory sessionFactory,
                        ISettingsLoader settingsLoader,
                        IEmailSender emailSender,
                        IQueueFileStorage queueFileStorage)
        {
            _SessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException(nameof(settingsLoader));
            _EmailSender = emailSender ?? throw new ArgumentNullException(nameof(emailSender));
            _QueueFileStorage = queueFileStorage ?? throw new ArgumentNullException(nameof(queueFileStorage));
        }

        /// <summary>Starts the <see cref="Queue"/>.</summary>
        public void Start()
        {
            _Timer = new System.Timers.Timer(QUEUE_TIMER_REGULAR_MS);
            _Timer.Elapsed += _Timer_Elapsed;
            _ReloadTimer = new System.Timers.Timer(QUEUE_TIMER_LONG_RELOAD_MS);
            _ReloadTimer.Elapsed += _ReloadTimer_Elapsed;

            // The set is filled before the timers start, so the first tick can already send. An
            // exception here propagates to the caller, and then neither timer is started.
            _ReloadQueue();

            _Timer.Start();
            _ReloadTimer.Start();
        }

        /// <summary>
        /// Adds new xml file name.
        /// </summary>
        /// <param name="xmlFileNameQueueObject"></param>
        /// <returns></returns>
        public bool Add(string xmlFileNameQueueObject)
        {
            lock (_LockObject)
            {
                // At 1000 entries new paths are refused with false, and any file behind a refused
                // path waits for a later reload from disk. Adding a path that is already present
                // overwrites it without changing the count.
                if (_Queue.Count >= MAX_MEMORY_QUEUE_RECORDS)
                {
                    return false;
                }

                _Queue[xmlFileNameQueueObject] = null;

                return true;
            }
        }

        /// <summary>
        /// Clears the internal queue and refills it with headers from server.
        /// </summary>
        public void ReloadQueue()
        {
            _ReloadQueue();
        }

        private void _ReloadTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping the timer during the reload keeps runs from overlapping; finally restarts
            // it even after a failure, which is only traced.
            _ReloadTimer.Stop();

            try
            {
                _ReloadQueue();
            }
            catch (Exception ex)
            {
                MainTraceSource.Instance.TraceWarning(ex.ToString());
            }
            finally
            {
                _ReloadTimer.Start();
            }
        }

        private void _ReloadQueue()
        {
            var settings = _SettingsLoader.Load();

            // An inactive or folderless configuration returns without clearing, so the set keeps
            // whatever it held.
            if (!settings.Active)
            {
                return;
            }

            if (string.IsNullOrEmpty(settings.FilesLogPath))
            {
                return;
            }

            MainTraceSource.Instance.TraceInformation("Reloading workabling monitoring queue...");

            var fileEntries = _QueueFileStorage.GetQueueFiles(MAX_MEMORY_QUEUE_RECORDS);

            // Add takes the same lock again on this thread, which the reentrant lock statement
            // allows. The loop stops at the first refusal, though the storage already caps the
            // list at the same limit.
            lock (_LockObject)
            {
                _Queue.Clear();
                if (fileEntries != null)
                {
                    foreach (var fileEntry in fileEntries)
                    {
                        if (!Add(fileEntry))
                        {
                            break;
                        }
                    }
                }
                MainTraceSource.Instance.TraceInformation($"Reloading workabling monitoring queue done, objects in queue: {_Queue.Count}");
            }
        }

        private void _Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _Timer.Stop();

            try
            {
                var settings = _SettingsLoader.Load();

                // Unlike the reload, sending also requires Valid settings, so files pile up on
                // disk while the e-mail settings are incomplete.
                if (!settings.Active || !settings.Valid)
                {
                    return;
                }

                string fileName = string.Empty;

                lock (_LockObject)
                {
                    if (_Queue.Count == 0)
                    {
                        return;
                    }

                    // Takes whichever key the enumeration yields first; no order of arrival is
                    // implied.
                    foreach (var s in _Queue)
                    {
                        fileName = s.Key;
                        break;
                    }
                }

                // The path leaves the set in finally even when reading, sending or counting fails.
                // The file is deleted only after a successful send and count, so a failed file
                // stays on disk and returns with the next reload, while other paths are processed
                // meanwhile.
                try
                {
                    MonitoringFile monitoringFile = null;
                    using (var fileStream = System.IO.File.OpenRead(fileName))
                    {
                        monitoringFile = MonitoringFile.Deserialize(fileStream);
                    }

                    _EmailSender.SendEventEmail(settings, monitoringFile);

                    var propertyTag = _LogLevelToTag[monitoringFile.LogLevel];
                    _IncrementAndSetValue(propertyTag);

                    _QueueFileStorage.RemoveFile(fileName);
                }
                finally
                {
                    lock (_LockObject)
                    {
                        _Queue.Remove(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MainTraceSource.Instance.TraceWarning(ex.ToString());
            }
            finally
            {
                _Timer.Start();
            }
        }

        /// <summary>
        /// Increments one counter attribute on the monitoring object. The administrative session is
        /// created once, with the null check repeated inside the lock so concurrent first calls
        /// create a single session. A missing counter, detected by a returned tag that differs from
        /// the requested one, starts at 1; a stored 4 becomes 5.
        /// </summary>
        void _IncrementAndSetValue(DS.TPropertyTag numberTag)
        {
            if (_Session == null)
            {
                lock (_LockObject)
                {
                    if (_Session == null)
                    {
                        _Session = _SessionFactory.CreateInternalAdministrativeSession();
                    }
                }
            }
            var objectDataManager = _Session.ObjectDataManager;

            var properties = objectDataManager.GetProperties(Schema.WorkablingMonitoring.Objects.WorkablingMonitoringOID, new[] { numberTag });

            int number = 1;
            if (properties != null && properties.Length > 0)
            {
                if (properties[0].PropertyTag.IsEquals(numberTag))
                {
                    number = properties[0].Value.GetlVal() + 1;
                }    
            }

            objectDataManager.SetProperties(Schema.WorkablingMonitoring.Objects.WorkablingMonitoringOID, new[] { ObjectPropertyBuilder.Create(number, numberTag) });
        }
    }
}
