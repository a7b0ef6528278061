using System;

using Dravodor.JalmeZo.ApplicationServer.Events;


namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
    /// <summary>
    /// Registers, starts and stops external modules, which are addressed by OID, by name or by URL.
    /// </summary>
    internal interface IExtModulesController : IDisposable
    {
        /// <summary>
        /// Supplies the session factory and the event sender that the other members work with.
        /// </summary>
        void StartController( ISessionFactory sessionFactory, ISender eventsSender );
        DS.OID Register( ExternalModuleInformation information );
        /// <summary>
        /// Takes the extended information type that GetUnregisteredModulesFromFileSystem returns,
        /// so its results can be passed here directly.
        /// </summary>
        DS.OID Register2( ExternalModuleInformation2 information );
        void Unregister( DS.OID externalModuleOID );
        DS.OID[] OIDs { get; }
        ExternalModuleInformation[] GetInformations( DS.OID[] oids );
        Descriptor GetDescriptorByName( string name );
        ExternalModuleInformation GetInformationByURL( string url );
        void Change( ExternalModuleInformation newInformation );
        void Start( DS.OID oid );
        void Stop( DS.OID oid, bool oneway );
        /// <summary>
        /// A module can be looked up by name or by OID; both overloads take the calling user's
        /// session.
        /// </summary>
        object GetInterface( FD.IUserSession userSession, string name, string interfaceName );
        object GetInterface( FD.IUserSession userSession, DS.OID oid, string interfaceName );
        void ReportExternalModuleConnectivityProblem( DS.OID oid );
        ExternalModuleInformation2[] GetUnregisteredModulesFromFileSystem();

        #region User access rights validation

        /// <summary>
        /// Validates access rights of a specified user.
        /// </summary>
        /// <param name="userID">OID of an object that represents a user to validate rights of.</param>
        /// <exception cref="JalmeZoSecurityException">Thrown when user with the specified OID does not have rights to Modify the specified object</exception>
        void ValidateAccessRights( DS.OID userID );

        #endregion

        /// <summary>
        /// Ensures that extmoduleController functions are not called inside transactions (transactions may be active on main transaction level).
        /// </summary>
        void EnsureNotInTransaction();
    }
}
