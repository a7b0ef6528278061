/*
 * Serves folder data over HTTP GET: the root folder, one folder with a first batch of documents,
 * further pages of documents, and counter info for a folder. Each action builds a UserClaim from
 * the current HttpContext, asks the injected session manager for that caller's session, and passes
 * the session to a loader created for that request, returning its result through Ok.
 */
using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;
using JalmeZo.WebApi.Data;
using JalmeZo.WebApi.Data.Folders;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Folders;
using System.Web;
using System.Web.Http;

namespace JalmeZo.WebApi.Controllers
{
	public class FoldersController : ApiController
	{
		/// <summary>
		/// The only state the controller keeps; each action looks up the caller's session through
		/// it rather than holding a session itself.
		/// </summary>
		private ISessionManager _SessionsManager;
		public FoldersController(ISessionManager sessionsManager)
		{
			_SessionsManager = sessionsManager;
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetRoot")]
		public IHttpActionResult GetRoot()
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			FolderLoader loader = new FolderLoader(_SessionsManager.GetSession(claim).Session);
			return Ok(loader.LoadRoot());
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetFolder")]
		public IHttpActionResult GetFolder(string oid = null, int documentsCount = 50)
		{
			var oidVal = OIDHelper.ToOID(oid);
			UserClaim claim = new UserClaim(HttpContext.Current);
			FolderLoader loader = new FolderLoader(_SessionsManager.GetSession(claim).Session);
			// documentsCount defaults to 50 when the query string leaves it out.
			return Ok(loader.LoadFolder(oidVal, documentsCount));
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("LoadDocumentsFromFolder")]
		public IHttpActionResult LoadDocumentsFromFolder(string oid = null, int count = 50, int offset = 0)
		{
			var oidVal = OIDHelper.ToOID(oid);
			UserClaim claim = new UserClaim(HttpContext.Current);

			FolderLoader loader = new FolderLoader(_SessionsManager.GetSession(claim).Session);
			// The loader takes offset before count, the reverse of this action's parameter order;
			// with the defaults the call is LoadDocumentsFromFolder(oid, 0, 50).
			return Ok(loader.LoadDocumentsFromFolder(oidVal, offset, count));
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetCounterInfo")]
		public IHttpActionResult GetCounterInfo(string oid = null)
		{
			var oidVal = OIDHelper.ToOID(oid);
			UserClaim claim = new UserClaim(HttpContext.Current);

			var userSession = _SessionsManager.GetSession(claim).Session;
			DisplayCountersLoader loader = new DisplayCountersLoader(userSession);
			var info = loader.GetCounterInfo(oidVal);
			return Ok(info);
		}

	}

}
