/*
 * Implements ISession with members that throw NotImplementedException when used; only Dispose
 * returns normally, and it does nothing.
 */
namespace Dravodor.JalmeZo.ApplicationServer.SchemaValidatorStubs
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Events;
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.Licensing;
    using Dravodor.JalmeZo.ApplicationServer.Localization;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.Remoting;
    using Dravodor.JalmeZo.ApplicationServer.Scripting;
    using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
    using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;

    /// <summary>
    /// A property read raises NotImplementedException instead of yielding null, so code that
    /// touches any part of this session fails at that access and not later on a null reference.
    /// </summary>
    internal class SessionStub : ISession, IDisposable
    {
        /// <summary>
        /// USID throws too, so the stub cannot serve where a session identifier must be read.
        /// </summary>
        public DS.OID USID
        {
            get { throw new NotImplementedException(); }
        }

        public DateTime CreationTime
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Both accessors throw, so even assigning Origin fails.
        /// </summary>
        public string Origin
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public Features Features
        {
            get { throw new NotImplementedException(); }
        }
        public Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.IWorkablingMonitoring WorkablingMonitoring
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// AccessControl, Events, ExternalModules, Messaging, Localization, Licensing and Scripting
        /// are all imported and each defines an IManager, so these properties spell out the
        /// namespace to select the right interface.
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessControlManager
        {
            get { throw new NotImplementedException(); }
        }
        public IObjectDataManager ObjectDataManager
        {
            get { throw new NotImplementedException(); }
        }

        public Dravodor.JalmeZo.ApplicationServer.Events.IManager EventsManager
        {
            get { throw new NotImplementedException(); }
        }
        public IEventManager EventsManagerSimple
        {
            get { throw new NotImplementedException(); }
        }

        public IReccurentTaskManager ReccurentTaskManager
        {
            get { throw new NotImplementedException(); }
        }
        public Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager ExternalModulesManager
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// UTCTime throws as well, so this session supplies no server clock.
        /// </summary>
        public DateTime UTCTime
        {
            get { throw new NotImplementedException(); }
        }

        public ITransactionManager TransactionManager
        {
            get { throw new NotImplementedException(); }
        }

        public Dravodor.JalmeZo.ApplicationServer.Messaging.IManager MessagingManager
        {
            get { throw new NotImplementedException(); }
        }
        public Dravodor.JalmeZo.ApplicationServer.Localization.IManager LocalizationManager
        {
            get { throw new NotImplementedException(); }
        }

        public IVersionsManager VersionsManager
        {
            get { throw new NotImplementedException(); }
        }
        public ITaskManager TaskManager
        {
            get { throw new NotImplementedException(); }
        }
        public Dravodor.JalmeZo.ApplicationServer.Licensing.IManager LicensingManager
        {
            get { throw new NotImplementedException(); }
        }
        public Dravodor.JalmeZo.ApplicationServer.Scripting.IManager ScriptingManager
        {
            get { throw new NotImplementedException(); }
        }
        public IRemotingManager RemotingManager
        {
            get { throw new NotImplementedException(); }
        }

        public IServerSettings ServerSettings
        {
            get { throw new NotImplementedException(); }
        }
        public IUserSettings UserSettings
        {
            get { throw new NotImplementedException(); }
        }
        public IApplicationUpdater ApplicationUpdater
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Clone throws instead of returning a new session.
        /// </summary>
        public ISession Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No stream is produced for any StreamKind.
        /// </summary>
        public StreamEx CreateStream(StreamKind streamKind)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is the one member that returns normally, so the stub can sit in a using block or be
        /// disposed by an owner without error.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Throws before either out parameter is assigned, so the caller receives no profile OID or
        /// modification time.
        /// </summary>
        public void GetCurrentUserProfile(out OID profileOID, out DateTime modificationTime)
        {
            throw new NotImplementedException();
        }
    }
}
