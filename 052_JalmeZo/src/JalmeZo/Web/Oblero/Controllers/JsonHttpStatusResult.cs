/*
 * Sends a JSON body with a caller-chosen HTTP status: the status is set on the response, then base
 * JsonResult serializes Data.
 */
using System;
using System.Net;
using System.Web.Mvc;

namespace JalmeZo.Web.Oblero.Controllers
{
    public class JsonHttpStatusResult : JsonResult
    {
        private readonly HttpStatusCode _httpStatus;
        public JsonHttpStatusResult(Object data, HttpStatusCode httpStatus)
        {
            this.Data = data;
            _httpStatus = httpStatus;
        }
        public override void ExecuteResult(ControllerContext context)
        {
            // Must come before the base call, which writes the body.
            context.RequestContext.HttpContext.Response.StatusCode = (int) _httpStatus;
            base.ExecuteResult(context);
        }
    }
}
