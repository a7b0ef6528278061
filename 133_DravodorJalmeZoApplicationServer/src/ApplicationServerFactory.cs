/*
 * Declares the internal factory and capability interfaces through which server components obtain
 * their collaborators. Several getters take an ISession, a user connection or an OID, so the
 * object returned is built for that context; others take no arguments at all.
 * IDataBaseProviderFactory extends ISessionFactory rather than standing alone, and the remaining
 * small interfaces expose a single flag, event, string or marking method.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

using Ch.Elca.Iiop;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Manager = Dravodor.JalmeZo.ApplicationServer.Events.Manager;

namespace Dravodor.JalmeZo.ApplicationServer
{
    internal interface IUserSessionsCreationNotificatorFactory
    {
        IUserSessionsCreationNotificator GetSessionsCreationNotificator();
    }

    internal interface ILastModificationTimeManagerFactory
    {
        ILastModificationTimeManager GetLastModificationTimeManager();
    }

    /// <summary>
    /// Because it extends ISessionFactory, an implementer must provide that contract alongside the
    /// administrative connection method.
    /// </summary>
    internal interface IDataBaseProviderFactory : ISessionFactory
    {
        IUserConnection CreateAdministrativeDatabaseProviderConnection();
    }

    internal interface IXmlObjectDeployerFactory
    {
        IXmlObjectDeployer GetObjectDeployer(IUserConnection userConnection, IObjectDataManager objectDataManager);
    }

    internal interface IObjectDataManagerFactoryInternal
    {
        /// <summary>
        /// All collaborators, including the transaction manager, event sender and modification-time
        /// manager, are passed in, so the factory wires them into the result rather than locating
        /// them itself.
        /// </summary>
        IObjectDataManagerInternal GetObjectDataManager(IUserConnection userConnection, ISession userSession, OID usid, ITransactionManager transactionManager, bool nonAdministrativeSession, IEffectiveSender effectiveEventSender, Manager eventsManager, ILastModificationTimeManager2 lastModificationTimeManager);
        /// <summary>
        /// Unlike GetObjectDataManager, this variant takes a prepared access manager and no
        /// session, usid or transaction manager.
        /// </summary>
        IObjectDataManagerInternal GetObjectDataManagerForSchemaValidator(IUserConnection userConnection, IAccessControlManagerComplex accessManager, Manager eventsManager);
    }

    internal interface IAccessControlManagerFactory
    {
        /// <summary>
        /// Takes an ISender for the events queue, whereas the object data manager factory takes an
        /// IEffectiveSender.
        /// </summary>
        IAccessControlManagerComplex GetAccessManager(IUserConnection connection, OID usid, ISession userSession, ISender eventsQueueManager, Manager eventsManager);
        /// <summary>
        /// Besides the returned access manager, the caller receives an IAssistant through the out
        /// parameter, so both come from one call.
        /// </summary>
        IAccessControlManagerComplex GetAccessManagerForSchemaValidator(IUserConnection connection, ISender eventsQueueManager, Manager eventsManager, out IAssistant assistant);
    }

    internal interface ISessionFactoryInternal
    {
        /// <summary>
        /// The network address is typed as object, so this interface imposes no particular address
        /// representation.
        /// </summary>
        ISession CreateSession(OID userOID, object networkAddressOfInitiation);
        /// <summary>
        /// Takes no user OID, unlike CreateSession.
        /// </summary>
        ISession CreateInternalAdministrativeSession();
    }

    internal interface IVersionsManagerFactory
    {
        VersionsManagement.IVersionsManagerInternal GetVersionsManager(ISession session);
    }

    internal interface ITaskManagerFactory
    {
        Managment.TaskManager.ITaskManagerInternal GetTaskManager(ISession session);
    }

    internal interface IDigitalSignatureControllerFactory
    {
        ObjectDataManagment.DigitalSignature.IDigitalSignatureController GetDigitalSignatureController();
    }

    internal interface IScriptingManagerFactory
    {
        Scripting.IScriptingManagerInternal GetScriptingManager();
    }

    internal interface IRemotingManagerFactory
    {
        Remoting.IRemotingManager GetRemotingManager();
    }

    internal interface IMessagingManagerFactory
    {
        Messaging.IMessagingManagerInternal GetMessagingManager(ISession session, IEffectiveSender effectiveEventSender);
    }

    internal interface IEventManagerFactory
    {
        Events.IEventManager GetEventManager();
    }

    internal interface IServerMaintainceMode
    {
        bool InMaintainceMode { get; }
    }

    internal interface ICloneableSession
    {
        /// <summary>
        /// The parent session is handed over so the implementer can link the clone to it.
        /// </summary>
        void MarkSessionAsCloned(ISession parentSession);
    }

    internal interface IServerStarted
    {
        /// <summary>
        /// Uses the standard EventHandler signature, so handlers receive a sender and EventArgs.
        /// </summary>
        event EventHandler OnSeverStarted;
    }

    internal interface IServerPublishInformation
    {
        string PublishInformation { get; }
    }

    internal interface IExternalModulesManagerFactory
    {
        ExternalModules.IManagerInternal GetExternalModulesManager(FD.IUserSession session, OID userOID);
    }
}
