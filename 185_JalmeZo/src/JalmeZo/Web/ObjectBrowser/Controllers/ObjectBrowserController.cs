/*
 * Serves the authorized object browser. Index builds a folder helper from the session, client
 * settings and cookies, then redirects to Show with the last open folder's OID, which Show renders
 * as the view's model. SetReadingFlags converts the posted oid strings to OIDs, applies the read
 * flag through the session, signals the event manager and answers with a JSON boolean.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Extenders;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.ObjectBrowser.Controllers
{
	[Authorize]
	public class ObjectBrowserController : Web.Controllers.ApplicationController
	{
		public ActionResult Index()
		{
			_InitializeViewBag();

			var folderHelper = new UserFoldersHelper(SessionJalmeZo, WebClientSettings, Request.Cookies);

			return RedirectToAction("Show", new { id = folderHelper.LastOpenFolderOID });
		}
		
		[NoCache]
		public ActionResult Show(string id)
		{
			_InitializeViewBag();
			
			// The id is the view's model (a string would be taken for the master page's name).
			return View(@"Show", (object)id);
		}

		#region SetReadingFlags

		public ActionResult SetReadingFlags(string[] oids, bool isReaded)
		{
			// A missing oids array answers false and leaves the session untouched.
			if (oids == null) 
				return JsonResult(false, JsonRequestBehavior.AllowGet);

			var oidsArray = oids.Select(OID.FromString).ToArray();

			ObjectHolderReadingHelper.SetReadingFlags(SessionJalmeZo, isReaded, oidsArray);

			SessionJalmeZo.EventManager.OnNewEventSynchronized();

			return JsonResult(true, JsonRequestBehavior.AllowGet);
		}

		#endregion
	}
}
