/*
 * Narrows a list of route IDs to those the session's acting user may see. Members of the
 * view-all-routes group or the administrators group get the input back unchanged. Otherwise a
 * single batch read fetches each route's author, shared flag and route points. A route is kept if
 * the acting user wrote it or it is flagged shared. It is also kept if that user is the author,
 * the executor or one of the executors of any of its route points. Kept routes keep their input
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    internal class RoutesFilter
    {
        /// <summary>
        /// Used for group checks, the acting user ID and property reads; the constructor rejects
        /// null, so it is never null.
        /// </summary>
        private IJalmeZoSession _Session;

        public RoutesFilter(IJalmeZoSession session)
        {
            if(session == null)
            {
                throw new ArgumentNullException("session");
            }

            _Session = session;
        }

        /// <summary>
        /// Null or empty input is returned as given. Example: for routes A, B and C, where A's
        /// author is the acting user, B has no points and C has a point whose Executors hold the
        /// user, the result is [A, C].
        /// </summary>
        public OID[] FilterVisibleToMeRoutes(OID[] routesIDs)
        {
            if (routesIDs == null || routesIDs.Length == 0)
            {
                return routesIDs;
            }

            //Если есть доступ сразу возвращаем
            bool hasAccess = false;
            bool haveIsAdministrator = false;
            // One flag is returned per group in the order passed: index 0 is the view-all-routes
            // group, index 1 the administrators group.
            bool[] isInSpecialGroup =
                _Session.IsUserInGroups(new OID[]
                                            {
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID,
                                                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
                                            });
            hasAccess = isInSpecialGroup[0];
            haveIsAdministrator = isInSpecialGroup[1];

            if (hasAccess || haveIsAdministrator)
            {
                return routesIDs;
            }

            // Every ownership check below compares against this acting-user ID.
            OID actedAsUser = _Session.ActAsUserOID;

            //# проверяем
            //- Если мой (это мое - совпадает Автор и Acted As User)
            //- Это общий маршрут
            //- Я - исполнитель на одной из точек маршрута.                 
            IPropertyValueHolder[][] propertyValueHolderses = _Session.GetObjectsProperties(
                                        routesIDs,
                                        new TPropertyTag[]
                                            {
                                                Route.Attributes.Author.Tag,
                                                Route.Attributes.ShowRouteForAllUsers.Tag,
                                                Route.Attributes.RoutePoints.Tag
                                            });

            // Collects the kept IDs in input order.
            List<OID> filteredRouteIDs = new List<OID>();

            for (int i = 0; i < routesIDs.Length; i++)
            {
                // Results line up with routesIDs by index, and each inner array follows the tag
                // order: 0 is author, 1 is the shared flag, 2 is route points.
                IPropertyValueHolder[] propertyValueHoldersForRoute = propertyValueHolderses[i];

                // A null entry means no properties came back for that route, and the route is
                // dropped.
                if (propertyValueHoldersForRoute == null)
                {
                    continue;
                }

                // An author match keeps the route at once and skips the remaining checks.
                if (propertyValueHoldersForRoute[0].Exists) //If (Author.Exists)
                {
                    //Автор маршрута совпадает с текущим Acted As User
                    if (propertyValueHoldersForRoute[0].Property.GetoidVal().IsEquals(actedAsUser))
                    {
                        filteredRouteIDs.Add(routesIDs[i]);
                        continue;
                    }
                }

                // A missing or false shared flag falls through to the route point check.
                if (propertyValueHoldersForRoute[1].Exists) //If (ShowRouteForAllUsers.Exists)
                {
                    //Маршрут признан Общим
                    if (propertyValueHoldersForRoute[1].Property.GetbVal())
                    {
                        filteredRouteIDs.Add(routesIDs[i]);
                        continue;
                    }
                }

                OID[] routePointIDs = null;

                if (propertyValueHoldersForRoute[2].Exists) //If (RoutePoints.Exists)
                {
                    routePointIDs = propertyValueHoldersForRoute[2].Property.GetMVoidVal();
                }

                // A route with no points and no earlier match is dropped.
                if (routePointIDs == null || routePointIDs.Length == 0)
                {
                    continue;
                }

                //Users
                bool isUserOfRoutePoint = false;

                // One further batch read per remaining route, with tags in order: 0 is author, 1
                // is executor, 2 is executors.
                IPropertyValueHolder[][] routePointPropertyValueHolders =
                    _Session.GetObjectsProperties(
                                routePointIDs,
                                new TPropertyTag[]
                                    {
                                        RoutePoint.Attributes.Author.Tag,
                                        RoutePoint.Attributes.Executor.Tag,
                                        RoutePoint.Attributes.Executors.Tag
                                    });

                // The first route point that matches the user ends the scan for this route.
                for (int j = 0; j < routePointIDs.Length; j++)
                {
                    IPropertyValueHolder[] routePointPropertyValueHoldersForRoutePoint = routePointPropertyValueHolders[j];

                    if (routePointPropertyValueHoldersForRoutePoint == null)
                    {
                        continue;
                    }

                    if (routePointPropertyValueHoldersForRoutePoint[0].Exists) //If(RoutePoint.Author.Exists)
                    {
                        //Текущий Acted As User совпадает с автором пункта маршрута
                        if (routePointPropertyValueHoldersForRoutePoint[0].Property.GetoidVal().IsEquals(actedAsUser))
                        {
                            isUserOfRoutePoint = true;
                            break;
                        }
                    }

                    if (routePointPropertyValueHoldersForRoutePoint[1].Exists) //If(RoutePoint.Executor.Exists)
                    {
                        //Текущий Acted As User совпадает с исполнителем в пункте маршрута
                        if (routePointPropertyValueHoldersForRoutePoint[1].Property.GetoidVal().IsEquals(actedAsUser))
                        {
                            isUserOfRoutePoint = true;
                            break;
                        }
                    }

                    // Executors holds many values, so membership uses the OID equality comparer,
                    // matching the IsEquals checks used for the single-valued properties.
                    if (routePointPropertyValueHoldersForRoutePoint[2].Exists) //If(RoutePoint.Executors.Exists)
                    {
                        //Текущий Acted As User содержится в исполнителях для пункта маршрута
                        if (routePointPropertyValueHoldersForRoutePoint[2].Property.GetMVoidVal()
                                .Contains(actedAsUser, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance))
                        {
                            isUserOfRoutePoint = true;
                            break;
                        }
                    }
                }

                if (isUserOfRoutePoint)
                {
                    filteredRouteIDs.Add(routesIDs[i]);
                }
            }

            return filteredRouteIDs.ToArray();

        }
    }
}
