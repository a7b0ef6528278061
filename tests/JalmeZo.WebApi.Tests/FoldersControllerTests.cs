using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dependencies;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using JalmeZo.Web.Sessions;
using JalmeZo.Web.User;
using JalmeZo.WebApi.Controllers;
using Xunit;

namespace JalmeZo.WebApi.Tests
{
    // The Web API in memory: the module's FoldersController behind its ExceptionsHandler filter.
    public class FoldersControllerTests
    {
        private const string UserOID = "0000000407B2957B7D904003ABE8256A11934C37";

        private class ActAsRefusingSessions : ISessionManager
        {
            public UserSession GetSession(IUserClaim userClaim) { throw new ActAsNotAllowedException("act as"); }
            public void Dispose() { }
        }

        private class Resolver : IDependencyResolver
        {
            public object GetService(Type serviceType)
            {
                return serviceType == typeof(FoldersController) ? new FoldersController(new ActAsRefusingSessions()) : null;
            }
            public IEnumerable<object> GetServices(Type serviceType) { return new object[0]; }
            public IDependencyScope BeginScope() { return this; }
            public void Dispose() { }
        }

        private static HttpResponseMessage Get(string url)
        {
            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("api", "api/{controller}/{action}");
            config.DependencyResolver = new Resolver();
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            using (var client = new HttpClient(new HttpServer(config)))
                return client.GetAsync("http://localhost/api/Folders/" + url).Result;
        }

        [Fact]
        public void ActAsRefusedByTheSessionIsUnauthorized()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            context.User = new ClaimsPrincipal(new ClaimsIdentity(new[]
            {
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier", UserOID),
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid", "token"),
            }, "Jwt"));
            HttpContext.Current = context;
            try
            {
                HttpResponseMessage response = Get("GetCounterInfo?oid=" + UserOID);
                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
                Assert.Contains("act as", response.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
