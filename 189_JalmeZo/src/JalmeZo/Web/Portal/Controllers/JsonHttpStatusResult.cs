/*
 * JSON action result that lets the caller choose the HTTP status: the constructor stores the data
 * and the status, and execution sets the response status code before the base class writes the
 * JSON body.
 */
using System.Net;
using System.Web.Mvc;

namespace JalmeZo.Web.Portal.Controllers
{
    public class JsonHttpStatusResult : JsonResult
    {
        private readonly HttpStatusCode _httpStatus;

        public JsonHttpStatusResult(object data, HttpStatusCode httpStatus)
        {
            Data = data;
            _httpStatus = httpStatus;
        }
        
        public override void ExecuteResult(ControllerContext context)
        {
            context.RequestContext.HttpContext.Response.StatusCode = (int)_httpStatus;
            base.ExecuteResult(context);
        }
    }
}
