/*
 * Offers one GET action that returns the caller's root folders as HomeRoots: it builds a UserClaim
 * from the current HttpContext, fetches that user's session from the injected session manager and
 * hands it to a new HomeLoader.
 */
using System.Web;
using System.Web.Http;
using JalmeZo.Web.Filters;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Data.Home;
using JalmeZo.WebApi.Data;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.Interfaces.Home;
using DS;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;

namespace JalmeZo.WebApi.Controllers
{
	public class HomeController : ApiController
	{
		private ISessionManager _SessionsManager;
		public HomeController(ISessionManager sessionsManager)
		{
			_SessionsManager = sessionsManager;
		}


		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetRoots")]
		public IHttpActionResult Roots()
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new HomeLoader(userSession);
			var rootFolders = loader.GetRoots();
			return Ok<HomeRoots>(rootFolders);
		}
	}


}
