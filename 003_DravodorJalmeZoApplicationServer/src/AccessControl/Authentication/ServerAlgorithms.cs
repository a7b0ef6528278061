/*
 * Contracts for server-side authentication. A provider hands out algorithms, and each algorithm
 * names its DSA.AuthMethod and builds a DSA.IContext from a site. The site gives the algorithm an
 * administrative session, brute-force protection, the client address, and a factory that creates a
 * per-user working interface from a user OID. A string constant names the provider interface.
 */
using System;
using System.Net;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication
{
    /// <summary>
    /// Защита от подбора пароля
    /// </summary>
    public interface IBruteForceProtection : IDisposable
    {
        /// <summary>
        /// Each attempt carries the user OID together with the login, user name, password and
        /// client address; as an IDisposable, an implementation is released with Dispose.
        /// </summary>
        void ReportAttempt(DS.OID userID, string login, string userName, string password, IPAddress address);
    }

    /// <summary>
    /// Серверный алгоритм аутентификации
    /// </summary>
    public interface IServerAlgorithm
    {
        DSA.AuthMethod AuthMethod { get; }
        DSA.IContext CreateContext(IServerAlgorithmSite serverSite);
    }

    public interface IServerAlgorithmSite
    {
        ISession AdministrativeSession { get; }
        IBruteForceProtection BruteForceProtection { get; }
        IPAddress Address { get; }
        MarshalByRefObject CreateWorkingInterface(DS.OID userOID);
        object InitializeLifetimeService(object livetimeService);
    }

    public interface IServerAlgorithmsProvider
    {
        IServerAlgorithm[] ServerAlgorithms { get; }
    }

    public static class ServerAlgorithmsProviderExternalModuleInterfaceName
    {
        public const string Value = "Server Authentication Algorithms Provider";
    }
}
