/*
 * Serves the employee partial view and, for authenticated POST requests, returns the entry points
 * that UserEntryPointHelper reports for the current session as a JSON list of strings, answering
 * any failure with a JSON error instead of letting the exception escape.
 */
#region Imports

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using System.Web.Mvc;
using JalmeZo.Web.User;
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;


#endregion

namespace JalmeZo.Web.Employee.Controllers
{
	public class EmployeeController : ApplicationController
	{
		public ActionResult Show(PartialFormModel partialFormModel)
		{
			// The view bag is filled before PartialView is called, so _Show renders with that data
			// available.
			_InitializeViewBag();
			return PartialView("_Show", partialFormModel);
		}
		[Authorize]
		[HttpPost]
		public ActionResult GetUserEntryPoint()
		{
			try
			{
				var usrEntryHelper = new UserEntryPointHelper(SessionJalmeZo);
				DS.OID usrOID;
				var entryPoints = usrEntryHelper.GetUsersEntryPoints(out usrOID);
				return JsonResult(OID.ToStrings(entryPoints), JsonRequestBehavior.AllowGet);
			}
			catch (Exception ex)
			{
				// Any exception becomes a JSON error tagged with the string form of the
				// unspecified OID, so the client still receives a JSON payload.
				return JsonError(DS.OIDExtensions.ToStringRepresentation(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified), ex, JsonRequestBehavior.AllowGet);
			}
		}
	}
}
