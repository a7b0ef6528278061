/*
 * Handles sign-in and queries about the signed-in user. Login is the only anonymous action. It
 * opens a fresh session through ConnectionManager with the posted credentials, gets a token from
 * the TokenAuthentication external module, and returns the token together with the act-as user's
 * OID, display name, settings, delegate users and server localization. The other actions require
 * JwtAuthentication and reuse the session that the injected ISessionManager holds for the caller's
 * UserClaim. External modules are fetched by module name and interface full name, cast to that
 * interface, and disposed once the call is done.
 */
using System;
using System.Web;
using System.Web.Http;

using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Data.Delegate;
using JalmeZo.WebApi.Data.Settings;

using JalmeZo.WebApi.Interfaces.Authorization;
using JalmeZo.WebApi.Interfaces.Delegate;
using Dravodor.JalmeZo.ApplicationServer;
using System.Net;
using Dravodor.JalmeZo.ExternalModules.TokenAuthentication;
using DS;
using Dravodor.JalmeZo.ExternalModules.PushNotifications;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// Authorization controller.
    /// </summary>
    public class AuthorizationController : ApiController
    {
        /// <summary>
        /// Used by the authenticated actions only; Login builds its own session and never touches
        /// it.
        /// </summary>
        private ISessionManager _SessionsManager;

        /// <summary>
        /// Constructor for Authorization controller.
        /// </summary>
        /// <param name="sessionsManager"></param>
        public AuthorizationController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Login client.
        /// </summary>
        /// <param name="loginDescriptor"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("Login")]
        [ExceptionsHandler]
        [AllowAnonymous]
        public IHttpActionResult Login([FromBody]LoginDescriptor loginDescriptor)
        {
            var connection = new ConnectionManager();
            // The login session lives only for this block, so the token and every value in the
            // descriptor must be read from it before the action returns.
            using (ISession session = connection.Login(loginDescriptor.Login, loginDescriptor.Password, loginDescriptor.AuthType))
            {
                // The returned module object is cast directly, so an object that does not
                // implement ITokenManager fails with an InvalidCastException.
                using (ITokenManager tokenManager = (ITokenManager)session.ExternalModulesManager.GetExternalModuleInterface("TokenAuthentication", typeof(ITokenManager).FullName))
                {
                    string token;
                    token = tokenManager.GetToken();
                    // A blank token stops the login; this plain Exception has no inner exception,
                    // so ExceptionsHandler answers it with 500.
                    if (string.IsNullOrWhiteSpace(token))
                        throw new Exception("Token is null");
                    // The OID and name in the descriptor are those of the role manager's act-as
                    // user.
                    OID userOID = session.AccessControlManager.RoleManager.ActAsUserOID;
                    string userName = session.ObjectDataManager.GetObjectDisplayName(userOID);
                    SettingsHelper settings = new SettingsHelper(session);
                    DelegateHelper delegateHelper = new DelegateHelper(session);
                    var authDescriptor = new AuthDescriptor()
                    {
                        OID = userOID.ToStringRepresentation(),
                        Token = token,
                        UserName = userName,
                        Settings = settings.GetSettings(),
                        DelegateUsers = delegateHelper.GetDelegateUsers(),
                        ServerLocalization = settings.GetServerLocalization()
                    };
                    // Returning from inside both using blocks disposes the token manager and the
                    // session as the method exits, so every value in the descriptor is read while
                    // they are still open.
                    return Ok(authDescriptor);
                }
            }
        }

        /// <summary>
        /// Return users to delegate
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetDelegateUsers")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult GetDelegateUsers()
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            // Same DelegateHelper call that Login uses, run here against the cached session rather
            // than a fresh login session.
            DelegateHelper delegateHelper = new DelegateHelper(this._SessionsManager.GetSession(user).Session);
            DelegateUser[] users = delegateHelper.GetDelegateUsers();
            return Ok(users);
        }

        /// <summary>
        /// User name return.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetUserName")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult UserName()
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user).Session;
            // Resolves the display name the same way Login does, from the act-as user's OID.
            OID userOID = session.AccessControlManager.RoleManager.ActAsUserOID;
            string userName = session.ObjectDataManager.GetObjectDisplayName(userOID);
            return Ok(userName);
        }

        /// <summary>
        /// Register Push token
        /// </summary>
        /// <param name="pushToken"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("RegisterPushToken")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult RegisterPushToken([FromBody]PushToken pushToken)
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user).Session;
            OID userOID = session.AccessControlManager.RoleManager.ActAsUserOID;
            // The push token is stored under the act-as user, and the module is disposed as soon
            // as AddToken returns.
            using (IPushNotifications pushNotifications = (IPushNotifications)session.ExternalModulesManager.GetExternalModuleInterface("PushNotifications", typeof(IPushNotifications).FullName))
            {
                pushNotifications.AddToken(pushToken.DeviceName, pushToken.Token, userOID);
            }
            // Answers with a JSON boolean true once AddToken has run without throwing.
            return Ok(true);
        }
    }
}
