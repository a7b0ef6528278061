/*
 * Serves task endpoints: four paged, searchable lists of incoming and outgoing tasks (each with a
 * finished variant), reading a single task, and applying actions to one. Each action gets the
 * caller's session from a UserClaim built from the current HttpContext and the injected session
 * manager. It then works through a helper created for that request: TasksLoader for the lists,
 * TaskAnalyzer for one task and TaskActionsHandler for actions.
 */
using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;
using JalmeZo.WebApi.Data;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.Data.Tasks;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Tasks;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JalmeZo.WebApi.Controllers
{
	public class TasksController : ApiController
	{
		private ISessionManager _SessionsManager;
		public TasksController(ISessionManager sessionsManager)
		{
			_SessionsManager = sessionsManager;
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetIncomingTasks")]
		public IHttpActionResult IncomingTasks(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var loader = new TasksLoader(_SessionsManager.GetSession(claim).Session);
			// The loader takes offset before count; with the defaults this is LoadIncomingTasks(0,
			// 50, null), and the other three list actions use the same order.
			var tasks = loader.LoadIncomingTasks(offset, count, searchText);
			return Ok<TaskDescriptor[]>(tasks);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetIncomingFinishedTasks")]
		public IHttpActionResult IncomingFinishedTasks(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var loader = new TasksLoader(_SessionsManager.GetSession(claim).Session);
			var tasks = loader.LoadIncomingFinishedTasks(offset, count, searchText);
			return Ok<TaskDescriptor[]>(tasks);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetOutgoingTasks")]
		public IHttpActionResult OutgoingTasks(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var loader = new TasksLoader(_SessionsManager.GetSession(claim).Session);
			var tasks = loader.LoadOutgoingTasks(offset, count, searchText);
			return Ok<TaskDescriptor[]>(tasks);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetOutgoingFinishedTasks")]
		public IHttpActionResult OutgoingFinishedTasks(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var loader = new TasksLoader(_SessionsManager.GetSession(claim).Session);
			var tasks = loader.LoadOutgoingFinishedTasks(offset, count, searchText);
			return Ok<TaskDescriptor[]>(tasks);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetTask")]
		public IHttpActionResult Task(string oid = null, bool isRead = true)
		{
			var oidVal = OIDHelper.ToOID(oid);
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim);

			// The analyzer is created before the read flag is set, the reverse of
			// MailsController.GetMessage, where the flag is set before MailLoader is built.
			var analyzer = new TaskAnalyzer(userSession.Session, oidVal);
			if (isRead)
				userSession.Session.MessagingManager.SetReadFlag(new DS.OID[] { oidVal }, true);

			return Ok<AdvancedTaskDescriptor>(analyzer.GetTaskDescriptor());
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("ApplyActions")]
		public IHttpActionResult ApplyActions([FromBody]TaskActionDescriptor action)
		{
			// The task OID travels inside the posted TaskActionDescriptor, not the query string,
			// and the same descriptor is then passed whole to ApplyActions. A missing body leaves
			// action null, so reading action.OID throws before any session lookup.
			var oidVal = OIDHelper.ToOID(action.OID);
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			TaskActionsHandler handler = new TaskActionsHandler(userSession, oidVal);
			// The response is the AdvancedTaskDescriptor that ApplyActions returns for the task
			// after the actions.
			return Ok<AdvancedTaskDescriptor>(handler.ApplyActions(action));
		}
	}
}
