/*
 * Serves the mail features over HTTP: paged and searchable lists of incoming, sent and draft
 * letters, reading, saving and submitting a message, moving messages to the basket, flushing the
 * inbound queue, address folders and lookup, and read and flag marks. Every action resolves the
 * caller's session from a UserClaim built from the current HttpContext and the injected session
 * manager. Most then delegate to a helper created per request, while GetMessage,
 * UpdateIncomingLetters, SetRead and SetMark also call the session's managers directly.
 */
using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;
using JalmeZo.WebApi.Data;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.Data.Mails;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Mails;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JalmeZo.WebApi.Controllers
{
	public class MailsController : ApiController
	{
		private ISessionManager _SessionsManager;
		public MailsController(ISessionManager sessionsManager)
		{
			_SessionsManager = sessionsManager;
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetIncomingLetters")]
		public IHttpActionResult IncomingLetters(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailsLoader(userSession);
			// Query order is count then offset, but the loader takes offset first; with the
			// defaults this is LoadIncomingLetters(0, 50, null), and SentLetters and Drafts follow
			// the same order.
			var mails = loader.LoadIncomingLetters(offset, count, searchText);
			return Ok<MailDescriptor[]>(mails);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetSentLetters")]
		public IHttpActionResult SentLetters(int count = 50, int offset = 0, string searchText = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailsLoader(userSession);
			var mails = loader.LoadSentLetters(offset, count, searchText);
			return Ok<MailDescriptor[]>(mails);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetDrafts")]
		public IHttpActionResult Drafts(int count = 50, int offset = 0, string searchText=null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailsLoader(userSession);
			var mails = loader.LoadDrafts(offset, count, searchText);
			return Ok<MailDescriptor[]>(mails);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetMessage")]
		public IHttpActionResult GetMessage(string oid = null, bool isRead = true)
		{
			var oidVal = OIDHelper.ToOID(oid);
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim);

			// With the default isRead=true the message is marked read before it is loaded, so a
			// client that only wants to look must send isRead=false.
			if (isRead)
				userSession.Session.MessagingManager.SetReadFlag(new DS.OID[] { oidVal }, true);

			var loader = new MailLoader(userSession.Session);
			return Ok<AdvancedMailDescriptor>(loader.LoadMail(oidVal));
		}
		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetUserAvailableAddresses")]
		public IHttpActionResult UserAddressList()
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			// The same MailAddressesFolders helper also backs the address-folder, address and
			// resolve actions below.
			var loader = new MailAddressesFolders(userSession);
			var info = loader.GetUserAvailableAddresses();
			return Ok(info);
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("SaveMessage")]
		public IHttpActionResult SaveMessage([FromBody]AdvancedMailDescriptor mail)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new ConstructMail(userSession);

			// The value returned by SaveMessage becomes the response body; SubmitMessage below
			// instead answers with the string "true" once its call returns.
			return Ok(loader.SaveMessage(mail));
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("SubmitMessage")]
		public IHttpActionResult SubmitMessage([FromBody]AdvancedMailDescriptor mail)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new ConstructMail(userSession);
			loader.SubmitMessage(mail);

			// The body is the string "true", while SetRead and SetMark return the boolean true; an
			// exception from SubmitMessage means this line is never reached.
			return Ok("true");
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("DeleteMessages")]
		public IHttpActionResult DeleteMessage([FromBody]string[] oids, string folderID = null)
		{
			// The message OIDs come from the request body and the target folder from the query
			// string; both are converted before the session is looked up.
			var oidsVal = OIDHelper.ToOIDs(oids);
			var oidFolder = OIDHelper.ToOID(folderID);
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var deliting = new MailDeleting(userSession);

			 deliting.MoveMailtoBasket(oidsVal, oidFolder);

			return Ok("true");
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("UpdateIncomingLetters")]
		public IHttpActionResult UpdateIncomingLetters()
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var session = _SessionsManager.GetSession(claim).Session;
			// Flushes only the inbound queue of the role manager's act-as user, passed as a
			// one-element array; the response is just "true", and the letters themselves come from
			// GetIncomingLetters.
			session.MessagingManager.FlushInboundQueues(new DS.OID[] { session.AccessControlManager.RoleManager.ActAsUserOID });

			return Ok("true");
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetAddressesFolders")]
		public IHttpActionResult GetAddressesFolders()
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailAddressesFolders(userSession);
			var info = loader.GetMailAddressesFolders();
			return Ok(info);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("GetAddresses")]
		public IHttpActionResult GetAddresses(string oid = null, int count = 50, int offset = 0, string searchText= null)
		{
			// This is the only action in the controller that converts its oid with
			// ToOIDWithoutException rather than ToOID.
			var oidVal = OIDHelper.ToOIDWithoutException(oid) ;
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailAddressesFolders(userSession);
			var info = loader.GetMailAddresses(oidVal, offset, count, searchText);
			return Ok(info);
		}

		[HttpGet]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("ResolveMailAddress")]
		public IHttpActionResult ResolveMailAddress(string mailAddress = null)
		{
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim).Session;
			var loader = new MailAddressesFolders(userSession);
			var info = loader.ResolveMailAddress(mailAddress);
			return Ok(info);
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("SetRead")]
		public IHttpActionResult SetRead([FromBody]string[] oids, bool value = true)
		{
			// value defaults to true, so the same action marks messages read and, with
			// value=false, unread.
			var oidsVal = OIDHelper.ToOIDs(oids);
			UserClaim claim = new UserClaim(HttpContext.Current);
			var userSession = _SessionsManager.GetSession(claim);
			userSession.Session.MessagingManager.SetReadFlag(oidsVal, value);

			return Ok(true);
		}

		[HttpPost]
		[JwtAuthentication]
		[ExceptionsHandler]
		[ActionName("SetMark")]
		public IHttpActionResult SetMark([FromBody]string[] oids, int? value = null)
		{
			var oidsVal = OIDHelper.ToOIDs(oids);
			UserClaim claim = new UserClaim(HttpContext.Current);

			var session = _SessionsManager.GetSession(claim).Session;
			// The lifted comparison on int? is false when value is null, so null, negative numbers
			// and anything above 8 all take the else branch. For example, value=3 stores 3 in
			// PR_FLAG_ICON on every listed message, while value=9 or no value removes that
			// property.
			if (value >= 0 && value <= 8)
			{
				var prop = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(value.Value, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_FLAG_ICON);
				session.ObjectDataManager.SetProperties(oidsVal, new DS.ObjectProperty[] { prop });
			}
			else
			{
				// DeleteProperties takes one tag array per object, so Enumerable.Repeat builds
				// oidsVal.Length copies of the single-tag array; for three OIDs that is three
				// arrays, each holding PR_FLAG_ICON.
				session.ObjectDataManager.DeleteProperties(oidsVal, Enumerable.Repeat(new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_FLAG_ICON }, oidsVal.Length).ToArray());
			}


			return Ok(true);
		}
	}
}
