using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms
{
    /// <summary>
    /// Authentication provider for digital signature log-ins
    /// </summary>
    public class DigitalSignature : IAlgorithm
    {
        /// <summary>
        /// Name of the algorithm
        /// </summary>
        public const String DIGITALSIGNATURE_ALG = "DigitalSignature";

        /// <summary>
        /// Gets name of the algorithm. Should correspond to the value of attribute "Authentication" in connection string.
        /// </summary>
        public String Name
        {
            // Must equal the name the server accepts in GetAuthenticationContext and the key used
            // in the algorithm Registry.
            get { return DIGITALSIGNATURE_ALG; }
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
        public Boolean UIAvailable { get { return true; } }

        /// <summary>
        /// Invokes IAccessRoot.Login to obtain IUserSession
        /// </summary>
        /// <param name="accessRoot">IAccessRoot to use to obtain IUserSession</param>
        /// <param name="parsedConnectionString">Connection string attibutes</param>
        /// <returns>obtained IUserSession</returns>
        public FD.IUserSession Connect(FD.IAccessRoot accessRoot, System.Collections.Specialized.StringDictionary parsedConnectionString)
        {
            /* _Identity */
            DSA.IContext identityContext = accessRoot.GetAuthenticationContext(Name);

            // Missing attributes give null, and String.Format turns null into an empty string, so
            // a missing login sends ";password".
            String login = parsedConnectionString["Login"];
            String password = parsedConnectionString["Password"];

            // The context is obtained before the try, so a failure in GetAuthenticationContext
            // needs no Destroy.
            try
            {
                {
                    // First step sends "login;password" and must answer asContinue.
                    // Example: login u and password p send "u;p".
                    Object parameter = String.Format("{0};{1}", login, password);
                    DSA.IContext_package.Status result = identityContext._Step(ref parameter);
                    if (result != DSA.IContext_package.Status.asContinue)
                        throw new DSA.Failure();
                }

                {
                    // A second step with empty input completes the exchange and must answer
                    // asSuccess.
                    Object parameter = String.Empty;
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
