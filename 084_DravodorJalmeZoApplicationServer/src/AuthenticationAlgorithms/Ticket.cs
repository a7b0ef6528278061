using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms
{
    /// <summary>
    /// Authentication provider using authentication ticket as password
    /// </summary>
    internal class Ticket : IAlgorithm
    {
        /// <summary>
        /// Gets name of the algorithm. Should correspond to the value of attribute "Authentication" in connection string.
        /// </summary>
        public String Name
        {
            // Must equal the name the server accepts in GetAuthenticationContext and the key used
            // in the algorithm Registry.
            get { return "Ticket"; }
        }

        /// <summary>
        /// Gets value that indicates necessity of username in log-in credentials
        /// </summary>
        public CredentialUsage LoginUsage { get { return CredentialUsage.AlwaysUsed; } }

        /// <summary>
        /// Gets value that indicates necessity of password in log-in credentials
        /// </summary>
        public CredentialUsage PasswordUsage { get { return CredentialUsage.AlwaysUsed; } }

        /// <summary>
        /// Gets value that indicates whether the authentication algorithm provider is accepting interactive fabric user interface
        /// </summary>
        public Boolean UIAvailable { get { return false; } }

        /// <summary>
        /// Invokes IAccessRoot.Login to obtain IUserSession using authentication algorithm set in connection string
        /// </summary>
        /// <param name="accessRoot">IAccessRoot to use to obtain IUserSession</param>
        /// <param name="parsedConnectionString">Connection string attibutes</param>
        /// <returns>obtained IUserSession</returns>
        public FD.IUserSession Connect(FD.IAccessRoot accessRoot, System.Collections.Specialized.StringDictionary parsedConnectionString)
        {
            // Login and password are removed from the caller's collection before the exchange, so
            // they are gone even when login fails.
            String login = parsedConnectionString["Login"];
            if (login != null)
                parsedConnectionString.Remove("Login");
            String password = parsedConnectionString["Password"];
            if (password != null)
                parsedConnectionString.Remove("Password");

            /* _Identity */
            DSA.IContext identityContext = accessRoot.GetAuthenticationContext(Name);
            try
            {
                {
                    // The login alone is the first step and must answer asContinue; null
                    // is sent when there is no Login attribute.
                    Object parameter = login;
                    DSA.IContext_package.Status result = identityContext._Step(ref parameter);
                    if (result != DSA.IContext_package.Status.asContinue)
                        throw new DSA.Failure();
                }

                {
                    // The password, which carries the ticket, is the second step and must answer
                    // asSuccess.
                    Object parameter = password;
                    DSA.IContext_package.Status result = identityContext._Step(ref parameter);
                    if (result != DSA.IContext_package.Status.asSuccess)
                        throw new DSA.Failure();
                }

                // The session is taken from the context before finally destroys the context.
                return (FD.IUserSession)identityContext.GetWorkingInterface();
            }
            finally
            {
                try
                {
                    // Destroy errors are swallowed so they replace neither the returned session
                    // nor the original exception.
                    identityContext.Destroy();
                }
                catch { }
            }
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="parsedConnectionString">Connection string attributes collection.</param>
        public void HideCredentials(System.Collections.Specialized.StringDictionary parsedConnectionString)
        {
        }
    }
}
