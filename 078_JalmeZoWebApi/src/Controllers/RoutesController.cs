/*
 * Serves routing actions on documents: available routes, sending tasks and resolutions, starting a
 * route from a template, listing a document's routes and searching users. Most actions only parse
 * OIDs and delegate to a RoutesManager built on the caller's session. CreateRoute instead builds
 * the route itself. It turns posted points into RoutePoint objects, groups them into steps in
 * ascending step order, creates the route through the routing Route type and starts it unless
 * NotStartRoute is set. Its OID-format and creation errors are thrown as HttpResponseException
 * with a 500 status and a plain-text message. All actions require JwtAuthentication.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

using DS;

using JalmeZo.Web.Filters;
using JalmeZo.Web.Sessions;
using JalmeZo.WebApi.Data.Routes;
using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.ExceptionFilters;
using JalmeZo.WebApi.Interfaces.Routes;
using JalmeZo.WebApi.Interfaces.Documents;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;

namespace JalmeZo.WebApi.Controllers
{
    /// <summary>
    /// Controller for task actions
    /// </summary>
    public class RoutesController : ApiController
    {
        /// <summary>
        /// Injected session source; each action asks it for the caller's session and does not keep
        /// that session between requests.
        /// </summary>
        private ISessionManager _SessionsManager;

        /// <summary>
        /// RoutesController constructor
        /// </summary>
        /// <param name="sessionsManager"></param>
        public RoutesController(ISessionManager sessionsManager)
        {
            _SessionsManager = sessionsManager;
        }

        /// <summary>
        /// Get available routes for document
        /// </summary>
        /// <param name="oid">document oid</param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetAvailableRoutes")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult GetUserSettings(string oid = null)
        {
            OID documentOID = OIDHelper.ToOID(oid);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            return Ok(routesManager.GetAvailableRoutes(documentOID));
        }

        /// <summary>
        /// Apply new action on document
        /// </summary>
        /// <param name="newTask"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("SendTask")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult SendTask([FromBody]NewTask newTask)
        {
            // Executors may hold several values and go through ToOIDs, while DocumentOID is a
            // single value and goes through ToOID.
            OID[] executorsOIDs = OIDHelper.ToOIDs(newTask.Executors);
            OID documentOID = OIDHelper.ToOID(newTask.DocumentOID);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            // The arguments are passed by position, so their order must match
            // RoutesManager.SendTask: route type, executors, content, deadline days, document.
            routesManager.SendTask(newTask.RouteType, executorsOIDs, newTask.Content, newTask.DeadLineDays, documentOID);
            return Ok(true);
        }

        /// <summary>
        /// Apply new action on document
        /// </summary>
        /// <param name="documentOID"></param>
        /// <param name="templateOID"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("SendTaskByRouteTemplate")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult SendTaskByRouteTemplate(string documentOID = null, string templateOID = null)
        {
            OID docOID = OIDHelper.ToOID(documentOID);
            // Both OIDs come from query-string values, and both default to null when omitted.
            OID tempOID = OIDHelper.ToOID(templateOID);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            routesManager.SendTaskByRouteTemplate(docOID, tempOID);
            return Ok(true);
        }

        /// <summary>
        /// Send resolution
        /// </summary>
        /// <param name="newResolution"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("SendResolution")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult SendResolution([FromBody]NewResolution newResolution)
        {
            OID authorOID = OIDHelper.ToOID(newResolution.Author);
            OID[] executorsOIDs = OIDHelper.ToOIDs(newResolution.Executors);
            OID documentOID = OIDHelper.ToOID(newResolution.DocumentOID);
            // ResponsibleExecutors is parsed as one OID with ToOID, unlike Executors, which goes
            // through ToOIDs.
            OID responsibleExecutorsOID = OIDHelper.ToOID(newResolution.ResponsibleExecutors);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            routesManager.SendResolution(authorOID, executorsOIDs, responsibleExecutorsOID, newResolution.Content, newResolution.DeadLineDays, newResolution.RouteTypes, documentOID);
            return Ok(true);
        }

        /// <summary>
        /// Get document routes
        /// </summary>
        /// <param name="documentOID"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetDocumentRoutes")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult GetDocumentRoutes(string documentOID = null)
        {
            OID docOID = OIDHelper.ToOID(documentOID);
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            return Ok(routesManager.GetDocumentRoutes(docOID)); 
        }

        /// <summary>
        /// Get available users.
        /// </summary>
        /// <param name="taskType"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        [HttpGet]
        [ActionName("GetAvailableUsers")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult GetAvailableUsers(Interfaces.Routes.TaskTypes taskType, string searchText = null)
        {
            var user = new Web.User.UserClaim(HttpContext.Current);
            var routesManager = new RoutesManager(this._SessionsManager.GetSession(user).Session);
            // taskType has no default and must be bound from the request; searchText is optional
            // and is passed on unchanged.
            return Ok(routesManager.GetAvailableUsers(taskType, searchText));
        }

        /// <summary>
        /// Create new route
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [HttpPost]
        [ActionName("CreateRoute")]
        [JwtAuthentication]
        [ExceptionsHandler]
        public IHttpActionResult CreateRoute([FromBody] CreateRouteInfo info)
        {
            // Starts as Unspecified and is replaced by the created route's ID. Any failure before
            // that assignment throws, so a response is only built after the ID is set.
            OID route = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            var user = new Web.User.UserClaim(HttpContext.Current);
            // The whole UserSession is kept, not just its Session, because session.ID goes to the
            // Route constructor and to each point's AuthorForCreation.
            var session = this._SessionsManager.GetSession(user);

            // Create route
            OID docOID;
            try
            {
                // Any exception from the conversion is replaced by a 500 with a fixed message and
                // the original is dropped. A null info also ends up here, because reading
                // info.DocumentOID throws inside this try.
                docOID = info.DocumentOID.ToOID();
            }
            catch
            {
                // This message names nameof(info), so it reads "info", while the other messages
                // name the property itself.
                throw new HttpResponseException(
            new HttpResponseMessage(HttpStatusCode.InternalServerError)
            {
                Content = new StringContent(string.Format(
                        "DocumentOID is not DS.OID. Parameter name: {0}",
                        nameof(info)))
            });
            }
            OID categoryOID;
            try
            {
                categoryOID = info.RouteCategoryOID.ToOID();
            }
            catch
            {
                throw new HttpResponseException(
            new HttpResponseMessage(HttpStatusCode.InternalServerError)
            {
                Content = new StringContent(string.Format(
                        "RouteCategoryOID is not DS.OID. Parameter name: {0}",
                        nameof(info.RouteCategoryOID)))
            });
            }
            GenericObject newRoute;
            try
            {
                // The route type is derived from the category OID before the Route object exists,
                // because the constructor needs it.
                var rt = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route.GetRouteTypeFromCategory(categoryOID);
                // The Route is built with default(OID) as its ID; the real ID is read from
                // route_obj.ID only after CreateRoute.
                var route_obj = new Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route(
                    session.Session.ObjectDataManager,
                    session.Session.TransactionManager,
                    session.ID,
                    default(OID),
                    rt,
                    docOID);
                // A null Points array throws a plain Exception, which the catch below turns into a
                // 500 with this text. An empty array passes and creates a route with no steps.
                if (info.Points == null)
                    throw new Exception($"The value cannot be null. Parameter name: {nameof(info.Points)}");
                // Keys are step numbers, and SortedDictionary keeps them in ascending order
                // whatever order the points were posted in. For example, points posted with steps
                // 3, 1, 3 become step 1 holding p2, then step 3 holding p1 and p3.
                var steps = new SortedDictionary<int, RoutePoint[]>();
                for (int i = 0; i < info.Points.Length; i++)
                {
                    // A step of zero or less is rewritten to 1 on the posted object, so such
                    // points join the points posted with step 1.
                    if (info.Points[i].PointStep <= 0)
                        info.Points[i].PointStep = 1;
                    // For a step that already exists, its array is copied into a list, the new
                    // point is appended and a new array is stored, which keeps points in posted
                    // order within a step.
                    if (steps.TryGetValue(info.Points[i].PointStep, out var val))
                    {
                        var list = new List<RoutePoint>();
                        for (int j = 0; j < val.Length; j++)
                            list.Add(val[j]);
                        // _CreateRoutePointByInfo throws HttpResponseException on bad OIDs, and
                        // the first catch below passes that on unchanged.
                        list.Add(_CreateRoutePointByInfo(session, info.Points[i], docOID));
                        steps[info.Points[i].PointStep] = list.ToArray();
                    }
                    else
                        steps[info.Points[i].PointStep] = new RoutePoint[] { _CreateRoutePointByInfo(session, info.Points[i], docOID) };
                }
                // Only the key order reaches the route, not the key values, so steps numbered 1
                // and 5 become two consecutive AddStep calls.
                foreach (var step in steps)
                    route_obj.AddStep(step.Value);
                // Steps must all be added before this call, and route_obj.ID is read only after
                // it.
                route_obj.CreateRoute(session.Session.ExternalModulesManager);
                route = route_obj.ID;
                // The route starts by default and is left unstarted only when NotStartRoute is
                // true. StartRoute runs after CreateRoute has returned, so its failure still comes
                // back as a 500.
                if (!info.NotStartRoute)
                    Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RouteStarter.StartRoute(session.Session, route_obj);
            }
            catch (HttpResponseException)
            {
                // Rethrows point-parsing failures as they are, so their status and message are not
                // replaced by the generic wrapper below.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure in creation is rewrapped here as a 500 with only the
                // message text.
                throw new HttpResponseException(
            new HttpResponseMessage(HttpStatusCode.InternalServerError)
            {
                Content = new StringContent(ex.Message)
            });
            }

            // The response carries only the new route's OID as a string.
            newRoute = new GenericObject()
            {
                OID = route.ToStringRepresentation()
            };
            return Ok(newRoute);
        }

        /// <summary>
        /// Builds one RoutePoint for the document from a posted point. The task type comes from the
        /// point category, the executor and content come from info, and the author is the session
        /// ID. Both OID fields are parsed the same way as in CreateRoute, each failing with its own
        /// 500 message.
        /// </summary>
        private Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint _CreateRoutePointByInfo(UserSession session, CreatePointInfo info, OID documentOID)
        {
            Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint routePoint = null;
            OID OIDCategory;
            try
            {
                OIDCategory = info.PointCategoryOID.ToOID();
            }
            catch
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = new StringContent(string.Format(
                            "PointCategoryOID is not DS.OID. Parameter name: {0}",
                            nameof(info.PointCategoryOID)))
                    });
            }
            // The task type is taken from the point's category OID, not posted directly.
            var taskType = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint.GetTaskTypeFromCategory(OIDCategory);
            OID OIDExecutor;
            try
            {
                OIDExecutor = info.ExecutorOID.ToOID();
            }
            catch
            {
                throw new HttpResponseException(
                    new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = new StringContent(string.Format(
                            "ExecutorOID is not DS.OID. Parameter name: {0}",
                            nameof(info.ExecutorOID)))
                    });
            }
            routePoint = new Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint(
                session.Session.ObjectDataManager,
                default(OID),
                documentOID,
                taskType,
                OIDExecutor, 
                info.Content);
            // OR_Step is only ever set to true here; otherwise the RoutePoint keeps whatever value
            // it was constructed with.
            if (info.OR_Step)
                routePoint.OR_Step = true;
            if (info.TermDate != null)
            {
                try
                {
                    // The cast runs inside an empty catch, so a failing cast leaves TermDate unset
                    // and the request goes on; DateTime.MinValue counts as no date.
                    var term = (DateTime)info.TermDate;
                    if (term != DateTime.MinValue)
                        routePoint.TermDate = term;
                }
                catch { }
            }
            // Days apply only when positive and TermDate is still DateTime.MinValue. With TermDate
            // null and TermInDays 5, TermInDays becomes 5; with a real TermDate posted, the 5 is
            // ignored.
            if (info.TermInDays > 0 && routePoint.TermDate == DateTime.MinValue)
                routePoint.TermInDays = info.TermInDays;
            // Every point gets the current session's ID as its AuthorForCreation.
            routePoint.AuthorForCreation = session.ID;

            return routePoint;
        }
    }
}
