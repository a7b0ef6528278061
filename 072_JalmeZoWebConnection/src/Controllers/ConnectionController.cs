/*
 * Provides two JSON endpoints that return whether the current session acts as a given user OID.
 * The result is true only when a session exists and its ActAsUserOID equals the parsed OID. Any
 * exception yields false.
 */
using JalmeZo.Web.Extenders;
using DS;
using JalmeZo.Web.Controllers;
using System;
using System.Web.Mvc;

namespace JalmeZo.Web.Connection.Controllers
{
    public class ConnectionController : ApplicationController
    {
        #region public

        [NoCacheAttribute]
        public ActionResult Status(String[] userOID)
        {
            try
            {
                // Only the first array element is read. A null or empty array throws and falls
                // into the catch, which returns false.
                DS.OID userOid = userOID[0].ToOID();
                return base.JsonResult((SessionJalmeZo != null && SessionJalmeZo.ActAsUserOID.IsEquals(userOid)), JsonRequestBehavior.AllowGet);
            }
            catch 
            {
                return base.JsonResult(false, JsonRequestBehavior.AllowGet);
            }
        }

        [NoCacheAttribute]
        [Authorize]
        public ActionResult StatusAuthorize(String userOID)
        {
            try
            {
                // This is the single-string form, reachable only by authorized requests.
                DS.OID userOid = userOID.ToOID();
                return base.JsonResult((SessionJalmeZo != null && SessionJalmeZo.ActAsUserOID.IsEquals(userOid)), JsonRequestBehavior.AllowGet);
            }
            catch 
            {
                return base.JsonResult(false, JsonRequestBehavior.AllowGet);
            }
        }

        #endregion public
    }
}
