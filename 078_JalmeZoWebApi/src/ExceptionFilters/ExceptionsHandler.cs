/*
 * Turns exceptions from decorated actions into error responses, answering authentication and
 * act-as failures with 401 Unauthorized and all other exceptions with 500.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;

using DSA;

using JalmeZo.Web.User;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;

using omg.org.CORBA;

namespace JalmeZo.WebApi.ExceptionFilters
{
    /// <summary>
    /// Exceptions Handler
    /// </summary>
    public class ExceptionsHandler : ExceptionFilterAttribute
    {
        /// <summary>
        /// Handle exception content Request/Response
        /// </summary>
        /// <param name="context"></param>
        public override void OnException(HttpActionExecutedContext context)
        {
            if (context?.Exception != null)
            {
                // Failure and AccountDisabled are checked only one level deep, as the direct
                // InnerException; TokenNotValidException and OBJECT_NOT_EXIST are matched on the
                // exception itself. An AccountDisabled nested two levels down therefore falls
                // through to 500.
                if ((context.Exception.InnerException != null && (context.Exception.InnerException is Failure || context.Exception.InnerException is AccountDisabled)) 
                    || context.Exception is TokenNotValidException || context.Exception is OBJECT_NOT_EXIST)
                {
                    context.Response = context.Request.CreateErrorResponse(HttpStatusCode.Unauthorized, context.Exception);
                }
                else
                {
                    // ActAsNotAllowedException also gets 401, through its own branch, when none of
                    // the earlier types matched.
                    if (context.Exception is ActAsNotAllowedException)
                    {
                        context.Response = context.Request.CreateErrorResponse(HttpStatusCode.Unauthorized, context.Exception);
                    }
                    else
                    {
                        // The exception object goes to CreateErrorResponse, so how much of it
                        // appears in the body follows Web API's configured error-detail policy.
                        context.Response = context.Request.CreateErrorResponse(HttpStatusCode.InternalServerError, context.Exception);
                    }
                }
            }
            else
            {
                // Reached only when there is no exception to report; the response is a 500 with a
                // fixed message.
                context.Response = context.Request.CreateErrorResponse(HttpStatusCode.InternalServerError, "Exception is null");
            }
        }
    }
}
