/*
 * Returns dashboard data for the JWT-authenticated caller and can also register a push token read
 * from request headers. The session comes from the injected ISessionManager for the caller's
 * UserClaim, and DashBoardLoader gets that session and the requested object count.
 */
using System.Web;
using System.Web.Http;

using DS;

using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;

using JalmeZo.WebApi.Data.DashBoard;
using JalmeZo.WebApi.ExceptionFilters;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.PushNotifications;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// DashBoard controller
    /// </summary>
    public class DashBoardController : ApiController
    {
        private ISessionManager _SessionsManager;

        /// <summary>
        /// Constructor DashBoardController
        /// </summary>
        /// <param name="sessionsManager"></param>
        public DashBoardController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Get dashboard info
        /// </summary>
        /// <returns></returns>
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult Get(int count = 50)
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            var session = this._SessionsManager.GetSession(user).Session;
            OID userOID = session.AccessControlManager.RoleManager.ActAsUserOID;
            string deviceName = HttpContext.Current.Request.Headers["DeviceName"];
            string token = HttpContext.Current.Request.Headers["FCMToken"];
            // Registration runs only when both DeviceName and FCMToken are non-blank; if either is
            // missing it is skipped and the dashboard still loads. It runs before loading, so a
            // failure in AddToken ends the request with no dashboard data.
            if (!string.IsNullOrWhiteSpace(deviceName) && !string.IsNullOrWhiteSpace(token))
                using (IPushNotifications pushNotifications = (IPushNotifications)session.ExternalModulesManager.GetExternalModuleInterface("PushNotifications", typeof(IPushNotifications).FullName))
                {
                    pushNotifications.AddToken(deviceName, token, userOID);
                }
            // count is 50 when the query omits it and is otherwise passed on unchanged, so zero or
            // negative values reach the loader as given.
            DashBoardLoader dashBoardLoader = new DashBoardLoader(session, countObj: count);
            var dashBoardInfo = dashBoardLoader.GetDashBoardInfo();
            return Ok(dashBoardInfo);
        }
    }
}
