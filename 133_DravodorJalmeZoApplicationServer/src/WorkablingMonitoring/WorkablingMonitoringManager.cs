/*
 * Entry point for reporting events to workabling monitoring. Logging writes each event as a
 * serialized file under a new unique path and adds that path to the queue, which sends the e-mail
 * later. SendTestEmail builds a test event and sends it at once, bypassing the queue and the
 * counters. ChangePassword returns a new password changer over the session factory, and the
 * settings come from the shared loader on each call.
 */
using System;
using DSAIO = Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal class WorkablingMonitoringManager : MarshalByRefObject, IWorkablingMonitoring
    {
        private ISessionFactory _SessionFactory;
        private ISettingsLoader _SettingsLoader;
        private IWorkablingMonitoringQueue _Queue;
        private IEmailSender _EmailSender;
        private IQueueFileStorage _QueueFileStorage;

        public WorkablingMonitoringManager(ISessionFactory sessionFactory, 
                            ISettingsLoader settingsLoader, 
                            IWorkablingMonitoringQueue queue, 
                            IEmailSender emailSender,
                            IQueueFileStorage queueFileStorage)
        {
            _SessionFactory = sessionFactory ?? throw new ArgumentNullException(nameof(sessionFactory));
            _SettingsLoader = settingsLoader ?? throw new ArgumentNullException(nameof(settingsLoader));
            _Queue = queue ?? throw new ArgumentNullException(nameof(queue));
            _EmailSender = emailSender ?? throw new ArgumentNullException(nameof(emailSender));
            _QueueFileStorage = queueFileStorage ?? throw new ArgumentNullException(nameof(queueFileStorage));
        }

        /// <summary>
        /// A null lease keeps this remoted object alive for as long as its application domain runs
        /// instead of expiring with the default remoting lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Sends the error to the specified address.</summary>
        /// <param name="subject">Subject of error.</param>
        /// <param name="error">Description of error or/and inner exception.</param>
        /// <param name="errorTime">Event time.</param>
        /// <param name="logEventLevel">Level of the event log.</param>
        public void Logging(string moduleName, string subject, string error, DateTime errorTime, LogEventLevel logEventLevel)
        {
            var settings = _SettingsLoader.Load();

            // Only Active is required here; incomplete e-mail settings leave the files waiting
            // until the queue finds the settings valid.
            if (settings == null || !settings.Active)
            {
                return;
            }

            // Failures are traced and never thrown back to the reporting module. The false result
            // of Add on a full queue is ignored; the file stays on disk for a later reload.
            try
            {
                var fileName =_QueueFileStorage.GetNewUniqueFileName(moduleName);
                MonitoringFile monitoringFile = new MonitoringFile(moduleName, subject, error, errorTime, logEventLevel);
                monitoringFile.Serialize(fileName);

                _Queue.Add(fileName);
            }
            catch (Exception ex)
            {
                MainTraceSource.Instance.TraceError(ex);
            }
        }

        /// <summary>Returns the <see cref="IPasswordChanger"/>.</summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger ChangePassword()
        {
            return new PasswordChanger(_SessionFactory);
        }

        /// <summary>Sends the test email.</summary>
        public void SendTestEmail()
        {
            var settings = _SettingsLoader.Load();
            // A test needs both Active and Valid settings and otherwise throws
            // ApplicationException with a localized message; errors from the sender propagate to
            // the caller.
            if (settings == null || !settings.Active || !settings.Valid)
            {
                throw new ApplicationException(Resource.CheckSettingsBeforeTestSend);
            }

            MonitoringFile testMonitoringFile = new MonitoringFile("TestModule", Resource.TestSubject, Resource.TestError, DateTime.Now, LogEventLevel.Information);

            _EmailSender.SendEventEmail(settings, testMonitoringFile);
        }
    }
}
