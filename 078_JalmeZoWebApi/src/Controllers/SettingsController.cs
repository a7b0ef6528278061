/*
 * Reads and saves the caller's settings through a SettingsHelper built on the session that
 * ISessionManager holds for the JWT-authenticated user. Reading uses the same GetSettings call
 * that Login uses to fill AuthDescriptor.Settings. Saving passes the posted UserSettings to
 * SaveSettings and returns the message it produces.
 */
using System.Web;
using System.Web.Http;

using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.WebApi.Data.Settings;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Settings;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// Settings controller
    /// </summary>
    public class SettingsController : ApiController
    {
        /// <summary>
        /// Injected session source; both actions build a fresh SettingsHelper from the session it
        /// returns for the caller.
        /// </summary>
        private ISessionManager _SessionsManager;

        /// <summary>
        /// Constructor SettingsController
        /// </summary>
        /// <param name="sessionsManager"></param>
        public SettingsController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Get user settings
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetSettings")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult GetUserSettings()
        {
            // Requests reach this method through the GetSettings action name.
            var user = new Web.User.UserClaim(HttpContext.Current);
            var settings = new SettingsHelper(this._SessionsManager.GetSession(user).Session);
            return Ok(settings.GetSettings());
        }

        /// <summary>
        /// Save user settings
        /// </summary>
        /// <param name="userSettings"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("SaveUserSettings")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult SaveUserSettings([FromBody] UserSettings userSettings)
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            var settings = new SettingsHelper(this._SessionsManager.GetSession(user).Session);
            // Whatever message SaveSettings returns is sent back with status 200; only an
            // exception from SaveSettings produces an error response.
            string message = settings.SaveSettings(userSettings);
            return Ok(message);
        }
    }
}
