/*
 * Serves the history tab by initializing the view bag, then rendering the history partial view
 * with the object's OID string as model.
 */
using System.Web.Mvc;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.History.Controllers
{
	public class HistoryController : ApplicationController
	{
		public ActionResult HistoryContainerControl(PartialContainerModel partialContainerModel)
		{
			_InitializeViewBag();

			return PartialView("~/Views/_HistoryContainerControl.cshtml", partialContainerModel.ObjectModel.ObjectOID);
		}
	}
}
