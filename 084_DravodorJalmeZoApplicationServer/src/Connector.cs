/*
 * Opens remote sessions to the application server from connection strings. Connect2 resolves the
 * string through KnownConnectionStringsRegistry, strips the URL and algorithm keys, and sets up
 * any tunnel and channel. It then either connects straight to a user session or lets the named
 * authentication algorithm log in through the access root. Server and CORBA errors become
 * ApplicationException with a localized message, and each new session is registered with
 * ActiveConnectionsRegistry for pinging and shutdown. The process-monitor login, object URL
 * building and reachability checks reuse the same parsing and channel setup.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using omg.org.CORBA;

using Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;
using Dravodor.JalmeZo.ApplicationServer.Monitoring;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Properties = Dravodor.JalmeZo.ApplicationServer.Connection.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public static class Connector
    {
        /// <summary>
        /// The plain Connect overloads discard any password update that Connect2 writes back.
        /// </summary>
        public static FD.IUserSession Connect(string connectionString)
        {
            return Connect(connectionString, null);
        }

        public static FD.IUserSession Connect(string connectionString, FD.IAccessRoot accessRoot)
        {
            return Connect2(ref connectionString, accessRoot);
        }

        public static FD.IUserSession Connect2(ref string connectionString)
        {
            return Connect2(ref connectionString, null);
        }

        /// <summary>
        /// Real updatable connection string
        /// </summary>
        public static FD.IUserSession Connect2(ref string connectionString, FD.IAccessRoot accessRoot)
        {
            // Kept from the unresolved string so that a changed password can be written back in
            // the caller's own form.
            StringDictionary originalParts = ConnectionString.Parse(connectionString);

            connectionString = KnownConnectionStringsRegistry.ResolveConnectionString(connectionString);
            
            StringDictionary parts = ConnectionString.Parse(connectionString);
            string url = parts["URL"];

            if (string.IsNullOrEmpty(url))
            {
                if (accessRoot == null)
                    throw new ArgumentException(Properties.LocalizableResources.URLNotSpecified, "connectionString");
            }
            else
            {
                // URL and AuthenticationAlgorithm are removed so that the remaining pairs can go
                // as they are to the tunnel, the channel provider and the algorithm.
                parts.Remove("URL");
            }

            // A supplied access root wins: with url set to null, no channel is validated and no
            // remoting connection is made for the access root.
            if (accessRoot != null)
                url = null;

            IAlgorithm algorithm = null;
            string authenticationAlgorithm = parts["AuthenticationAlgorithm"];

            if (string.IsNullOrEmpty(authenticationAlgorithm) == false)
            {
                parts.Remove("AuthenticationAlgorithm");
                algorithm = Registry.Get(authenticationAlgorithm);
            }

            // May return null, in which case no tunnel setup is awaited.
            Tunnel tunnel = Tunnel.Create(parts);

            if (url != null)
                ChannelValidator.Validate(url, parts);

            FD.IUserSession userSession;

            try
            {
                // Without an algorithm, the URL is taken to point directly at a user session, and
                // no password write-back happens.
                if (algorithm == null)
                {
                    userSession = RemotingServices.Connect(typeof(FD.IUserSession), url) as FD.IUserSession;
                }
                else
                {
                    if (accessRoot == null)
                        accessRoot = (FD.IAccessRoot)RemotingServices.Connect(typeof(FD.IAccessRoot), url);

                    if (tunnel != null)
                        tunnel.WaitForSetup(accessRoot);
                    
                    // The algorithm receives the wrapped reference, not the raw remoting proxy.
                    accessRoot = (FD.IAccessRoot)Connector.WrapObjectReference(accessRoot);

                    string tmpPassword = parts["Password"];

                    userSession = algorithm.Connect(accessRoot, parts);

                    // _Connect могла изменить пароль...
                    string realPassword = parts["Password"];

                    // The password is written back only when one existed both before and after.
                    // Example: Password=old turning into Password=new rewrites the caller's
                    // string, with the lowercased keys Compile produces.
                    if (!string.IsNullOrEmpty(realPassword) && !string.IsNullOrEmpty(tmpPassword))
                    {
                        if (tmpPassword != realPassword)
                        {
                            originalParts["Password"] = realPassword;
                            connectionString = ConnectionString.Compile(originalParts);
                        }
                    }
                }
            }
            catch (DSA.BadMethod Ex)
            {
                // Only these server and CORBA exceptions are rewrapped, each keeping the original
                // as its inner exception; any other exception reaches the caller unchanged.
                throw new ApplicationException(Resource.IvalidServerAutentification, Ex);
            }
            catch (DSA.Failure Ex)
            {
                throw new ApplicationException(Properties.LocalizableResources.AccessDenied, Ex);
            }
            catch (DSA.AccountDisabled Ex)
            {
                throw new ApplicationException(Properties.LocalizableResources.AccountDisabled, Ex);
            }
            catch (OBJECT_NOT_EXIST Ex)
            {
                throw new ApplicationException(Properties.LocalizableResources.AccessDenied, Ex);
            }
            catch (BAD_PARAM Ex)
            {
                throw new ApplicationException(Properties.LocalizableResources.InvalidConnectionParameters, Ex);
            }
            catch (DSA.ServerIsInMaintainceMode Ex)
            {
                throw new ApplicationException(Ex.Description, Ex);
            }
            catch (COMM_FAILURE Ex)
            {
                throw new ApplicationException(Properties.LocalizableResources.ServerUnavailable, Ex);
            }

            string actAsLogin = parts["ActAsLogin"];

            // Act-as begins only after a successful login, and the session must also implement
            // ISession or the cast throws.
            if (string.IsNullOrEmpty(actAsLogin) == false)
                ((ISession)userSession).AccessControlManager.RoleManager.BeginActAs(actAsLogin);

            // From here on, the session is pinged every minute and destroyed at process exit.
            ActiveConnectionsRegistry.Add(userSession);

            OriginSupplier.SupplyOrigin(userSession);

            return userSession;
        }

        public static IProcessMonitor Connect2ProcessMonitor(string connectionString)
        {
            // This first parse only makes unparseable input fail early; its result is replaced
            // below.
            StringDictionary parts = ConnectionString.Parse(connectionString);
            connectionString = KnownConnectionStringsRegistry.ResolveConnectionString(connectionString);
            
            parts = ConnectionString.Parse(connectionString);
            string url = parts["URL"];

            if (string.IsNullOrEmpty(url))
                throw new ArgumentException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.URLNotSpecified, "connectionString");

            ChannelValidator.Validate(url, new StringDictionary());

            try
            {
                DSA.IAuthentication authentication = (DSA.IAuthentication)ObjectReferenceProxy.Wrap(RemotingServices.Connect(typeof(FD.IAccessRoot), url));
                DSA.IContext context = authentication.GetAuthenticationContext("ProcessMonitor");

                try
                {
                    object login = parts["Login"];
                    string password = parts["Password"];

                    // The first step sends the login, and the context returns its reply in the
                    // same variable.
                    context._Step(ref login);
                    // Example: if the first step returned L and the password is p, the second step
                    // sends Hash(L + Hash(p)).
                    login = AuthenticationAlgorithms.JalmeZo.Hash((string)login + AuthenticationAlgorithms.JalmeZo.Hash(password));

                    // Any status other than success on the second step means the credentials were
                    // rejected.
                    if (context._Step(ref login) != DSA.IContext_package.Status.asSuccess)
                        throw new AccessDenied("Invalid user login or password.");

                    return (IProcessMonitor)context.GetWorkingInterface();
                }
                finally
                {
                    // The context is destroyed whether or not the login succeeded; a failure to
                    // destroy it is ignored so it cannot hide the real outcome.
                    try
                    {
                        ((FD.XInterface)context).Destroy();
                    }
                    catch { }
                }
            }
            catch (DSA.BadMethod Ex)
            {
                throw new ApplicationException(Resource.IvalidServerAutentification, Ex);
            }
            catch (DSA.Failure Ex)
            {
                throw new ApplicationException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.AccessDenied, Ex);
            }
            catch (DSA.AccountDisabled Ex)
            {
                throw new ApplicationException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.AccountDisabled, Ex);
            }
            catch (OBJECT_NOT_EXIST Ex)
            {
                throw new ApplicationException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.AccessDenied, Ex);
            }
            catch (BAD_PARAM Ex)
            {
                throw new ApplicationException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.InvalidConnectionParameters, Ex);
            }
            catch (DSA.ServerIsInMaintainceMode Ex)
            {
                throw new ApplicationException(Ex.Description, Ex);
            }
            catch (COMM_FAILURE Ex)
            {
                throw new ApplicationException(Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.ServerUnavailable, Ex);
            }
        }

        /// <summary>
        /// Builds a URL for any remote object on the same server as the connection string. An IOR
        /// reference is already complete and comes back unchanged, and an object without a URI
        /// gives null. Otherwise every /AccessRoot in the URL is replaced by the object's URI.
        /// </summary>
        public static string GetObjectURL(string connectionString, MarshalByRefObject obj)
        {
            connectionString = KnownConnectionStringsRegistry.ResolveConnectionString(connectionString);
            
            string uri = RemotingServices.GetObjectUri(obj);

            if (uri == null)
                return null;

            if (uri.StartsWith("IOR:"))
                return uri;

            StringDictionary parts = ConnectionString.Parse(connectionString);
            string url = parts["URL"];

            if (string.IsNullOrEmpty(url))
                throw new ArgumentException(Properties.LocalizableResources.URLNotSpecified, "connectionString");

            return url.Replace("/AccessRoot", uri);
        }

        public static object WrapObjectReference(object objectReference)
        {
            return ObjectReferenceProxy.Wrap(objectReference);
        }

        /// <summary>
        /// Check server accessibility
        /// </summary>
        /// <param name="url">Server URL</param>
        public static bool IsServerAccessible(string url)
        {
            // Creating the proxy does not contact the server; the Ping below is what tests
            // reachability.
            FD.IAccessRoot accessRoot = (FD.IAccessRoot)RemotingServices.Connect(typeof(FD.IAccessRoot), url);
 
            return IsServerAccessible(accessRoot);
        }

        /// <summary>
        /// Any exception from Ping, whatever its kind, counts as not accessible.
        /// </summary>
        public static bool IsServerAccessible(FD.IAccessRoot accessRoot)
        {
            try
            {
                accessRoot.Ping();
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
