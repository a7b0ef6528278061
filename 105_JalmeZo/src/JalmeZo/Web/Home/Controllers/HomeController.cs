/*
 * Redirects home Index requests to the ObjectBrowser controller's Index action, after running the
 * inherited view bag setup.
 */
using System.Web.Mvc;
using System.Web.Routing;


using JalmeZo.Web.Controllers;


namespace JalmeZo.Web.Home.Controllers
{
	public class HomeController: ApplicationController
	{
		public ActionResult Index()
		{
			_InitializeViewBag();
			
			return RedirectToAction("Index", "ObjectBrowser");
		}
	}
}
