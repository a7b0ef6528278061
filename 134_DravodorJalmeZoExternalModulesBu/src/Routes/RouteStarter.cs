/*
 * Starts and stops routes inside transactions and raises the route and point events around each
 * property write. `StartRoutes` marks a route's unfinished first points as started and active and
 * stamps the route's start date. It then substitutes real executors and checks point authors
 * before writing. First points that are already finished are handed to `Steps` so the route moves
 * past them. `StopRoutes` sets finish dates and clears active flags on points, then finishes the
 * route. Each route is handled in its own context and transaction.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using TT = Dravodor.TemplateLibrary;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Also serves as the `IRouteStopper` given to `Steps` while starting, so later steps can stop
    /// routes through this object.
    /// </summary>
    class RouteStarter : BaseContextAndSession, IRouteStopper
    {
        private IRoutePointsSpecialReplacerFactory _SpecialReplacerFactory;

        public RouteStarter(ISession userSession, IRoutePointsSpecialReplacerFactory specialReplacerFactory, IRouteContextsHolder contextsHolder, 
            IRouteManagerEventsNotificatable2 eventConcentrator)
            : base(userSession, contextsHolder, eventConcentrator)
        {
            // A null factory is rejected here because every started route needs a replacer from
            // it.
            _SpecialReplacerFactory = specialReplacerFactory
                ?? throw new ArgumentNullException("specialReplacerFactory");
        }

        /// <summary>
        /// Запускает маршруты.
        /// </summary>
        /// <param name="newRoutes">Объекты маршрутов.</param>
        public void StartRoutes(DS.OID[] newRoutes)
        {
            for (int j = 0; j < newRoutes.Length; j++)
            {
                // The context is disposed after each route, and each route commits or fails on its
                // own.
                using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, newRoutes[j], RouteQueryContext.StartRoutes))
                {
                    Route route = context.Route;

                    // Routes with a begin date are taken as already started and are skipped with a
                    // trace, as are routes without points.
                    if (route.BeginDate != DateTime.MinValue || route.Points == null || route.Points.Length == 0)
                    {
                        TraceSources.Routes.Instance.TraceError(Resources.RouteHasBeenAlreadyStartedOrNoPointsFound, 
                            OID.ToString(route.OID));

                        continue;
                    }
                    
                    /////////////////////////////////////////////
                    // Создает группу свойств на обновление 1   //
                    // (собираются все правила по всем точкам) //
                    //-----------------------------------------//

                    Dictionary<DS.OID, ObjectPropertyList> oidToPropsB
                        = new Dictionary<DS.OID, ObjectPropertyList>(Converters.OID.EqualityComparer.Instance);

                    // One timestamp is shared by the route start date and every point start date,
                    // so they all match.
                    DateTime utc = _UserSession.UTCTime;

                    DS.ObjectProperty startDate 
                        = Converter.Create(utc, Schema.Route.Attributes.StartDate.Tag);


                    /////////////////////////////////////////////
                    // Создает группу свойств на обновление 2   //
                    // (собираются все правила по первым точкам //
                    //-----------------------------------------//
                    
                    Dictionary<DS.OID, ObjectPropertyList> firstOidsToProps 
                        = new Dictionary<DS.OID, ObjectPropertyList>(Converters.OID.EqualityComparer.Instance);

                    // A route that yields no first points is traced and skipped before anything is
                    // written.
                    DS.OID[] firstPoints = context.Route.GetFirstPoints();

                    if ((firstPoints == null) || (firstPoints.Length == 0))
                    {
                        TraceSources.Routes.Instance.TraceError(string.Format(Resources.NoPoints,
                            Converters.OID.ToString(newRoutes[j])));

                        continue;
                    }

                    List<DS.OID> i_oids = new List<DS.OID>();
                    List<DS.OID> r_oids = new List<DS.OID>();
                    List<DS.OID> r_firstPoints = new List<DS.OID>();

                    // Point objects for the first-point OIDs. Null entries are ignored below.
                    var routePnts = context.Route.GetRoutePointsFromOIDs(firstPoints);

                    for (var i = 0; i < routePnts.Length; i++)
                    {
                        if (routePnts[i] != null)
                        {
                            // A first point that already has a finish date is not restarted. Its
                            // OID and category go to the lists for `Steps.StartNextStep` instead.
                            if (routePnts[i].FinishDate != DateTime.MinValue)
                            {
                                r_oids.Add(routePnts[i].OID);
                                r_firstPoints.Add(routePnts[i].CategoryOID);

                                continue;
                            }

                            var rpOid = routePnts[i].OID;

                            // Collected so the authors of these points can be checked and
                            // `OnBeforePointsStarted` raised for them.
                            i_oids.Add(rpOid);

                            DS.ObjectProperty start 
                                = Converter.Create(utc, Schema.RoutePoint.Attributes.StartDate.Tag);

                            DS.ObjectProperty active
                                = Converter.Create(true, Schema.RoutePoint.Attributes.Active.Tag);

                            // The start date and active flag are handed to `AddProps.AddPropEx`
                            // with both maps, the combined write map and the first-points map used
                            // later for `PointsUpdater` and `OnAfterPointsStarted`.
                            AddProps.AddPropEx(oidToPropsB, firstOidsToProps, rpOid, 
                                new DS.ObjectProperty[] { start, active });
                        }
                    }

                    // The route is skipped only when there is neither a point to start nor a
                    // finished first point to advance past.
                    if ((i_oids == null) || (i_oids.Count == 0))
                    {
                        if ((r_oids == null) || (r_oids.Count == 0))
                        {
                            TraceSources.Routes.Instance.TraceError(string.Format(Resources.NoPoints,
                                Converters.OID.ToString(newRoutes[j])));

                            continue;
                        }
                    }

                    //-----------------------------------------//
                    // Добавляет обновление даты старта марштру//
                    //-----------------------------------------//

                    AddProps.AddProp(oidToPropsB, route.OID, startDate);

                    if (oidToPropsB.Count == 0)
                        continue;


                    //----------------------------------------//
                    // Применяет правила на обновление        //
                    //----------------------------------------//
                    
                    using (TransactionWithEventsMarker transaction =
                        new TransactionWithEventsMarker(_UserSession.EventsManager,
                        _UserSession.TransactionManager))
                    {
                        /////////////////////////////////
                        // Выполняет подмену точек     //
                        //-----------------------------//

                        IRoutePointsSpecialReplacer replacer = _SpecialReplacerFactory.CreateReplacer(_UserSession.ObjectDataManager);
                        // Executors are substituted before the author check and the events, so
                        // those see the replaced points.
                        replacer.ApplyRealExecutorsToPoints(context);


                        /////////////////////////////////
                        // Вызывает событие до запуска //
                        //-----------------------------//

                        DS.OID[] i_oidsArr = i_oids.ToArray();

                        // The author check runs only for points being started. Finished first
                        // points are not checked.
                        if ((i_oidsArr != null) && (i_oidsArr.Length > 0))
                        {
                            // 1. Проверка авторов точек
                            var rps = context.Route.GetRoutePointsFromOIDs(i_oidsArr);

                            for (var i = 0; i < rps.Length; i++)
                            {
                                // One point without a valid author throws, which leaves the
                                // transaction uncommitted and stops the remaining routes in this
                                // call.
                                if (OID.IsEmptyOrUnspecified(rps[i].AuthorOID))
                                {
                                    throw new JalmeZoException(Resources.RoutePointAuthorIsInvalid);
                                }
                            }

                            // 2. Вызов события
                            _EventConcentrator.OnBeforePointsStarted(context, i_oidsArr);
                        }

                        ///////////////////////////////
                        // Обновление свойств объекта//
                        //---------------------------//
                        SetPropsAndVerify setter = new SetPropsAndVerify(_UserSession.ObjectDataManager);
                        // Writes the point start dates, active flags and route start date
                        // together. Failed objects are only traced by the setter.
                        setter.SetPropsAndVerifyResultEx(oidToPropsB);

                        ///////////////////////////////
                        // Обновляет маршрут         //
                        //---------------------------//

                        context.UpdateRoute(startDate);

                        // The in-memory points are refreshed only when some point got new
                        // properties.
                        if (firstOidsToProps.Count != 0)
                            PointsUpdater.UpdateRoutesPoints(context, firstOidsToProps);

                        /////////////////////////////////
                        // Вызывает событие после запуска //
                        //-----------------------------//

                        _EventConcentrator.OnAfterRouteStarted(context);

                        // Raised only for points whose properties were updated, that is the keys
                        // of the first-points map.
                        if (firstOidsToProps.Count != 0)
                            _EventConcentrator.OnAfterPointsStarted(context,
                                TT::Sets.GetKeyArray(firstOidsToProps));


                        //-----------------------//
                        // Запускает следующий шаг для уже завершённых первых точек

                        if (r_oids.Count != 0)
                        {
                            // Passing `this` as the stopper lets the next step stop routes with
                            // this same starter.
                            Steps steps = new Steps(_UserSession, _RouteContextsHolder, _EventConcentrator, this);

                            // The OID list and category list are index-aligned: entry k of each
                            // describes the same finished first point.
                            steps.StartNextStep(context, r_oids.ToArray(), r_firstPoints.ToArray());
                        }
                        

                        ///////////////////////////////
                        // Фиксация транзакции
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Finishes each route in its own transaction. With `forceStop` a route with a finish date
        /// is processed again. `directCallFromManager` also marks the route as cancelled.
        /// </summary>
        public void StopRoutes(DS.OID[] routeOIDs, bool forceStop, bool directCallFromManager)
        {
            for (int j = 0; j < routeOIDs.Length; j++)
            {
                using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOIDs[j],
                    RouteQueryContext.StopRoutes))
                {
                    Route route = context.Route;

                    // Routes without points are skipped even when `forceStop` is set.
                    if ((!forceStop && route.FinishDate != DateTime.MinValue) ||
                        (route.Points == null) ||
                        (route.Points.Length == 0))
                    {
                        continue;
                    }

                    /////////////////////////////////////////////
                    // Создает группу свойств на обновление    //
                    //-----------------------------------------//

                    Dictionary<DS.OID, ObjectPropertyList> oidToPropsB = new Dictionary<DS.OID, ObjectPropertyList>(Converters.OID.EqualityComparer.Instance);
                    // Tracks only point properties, for the events and for `PointsUpdater`.
                    // `oidToPropsB` is the map actually written.
                    Dictionary<DS.OID, ObjectPropertyList> oidToPropsPoints1 = new Dictionary<DS.OID, ObjectPropertyList>(Converters.OID.EqualityComparer.Instance);

                    DateTime utc = _UserSession.UTCTime;

                    List<DS.ObjectProperty> propsList = new List<DS.ObjectProperty>();
                    propsList.Add(Converter.Create(utc, Schema.Route.Attributes.FinishDate.Tag));

                    // Only a direct call from the manager sets the Cancelled flag. Other stops
                    // just set the finish date.
                    if (directCallFromManager)
                    {
                        propsList.Add(Converter.Create(true, Schema.Route.Attributes.Cancelled.Tag));
                    }

                    DS.ObjectProperty[] finishDate = propsList.ToArray();

                    // Заполняет группу свойств на обновление точек
                    for (int i = 0; i < route.Points.Length; i++)
                    {
                        // Points that already have a finish date keep it. Only unfinished points
                        // get the stop time.
                        if (route.Points[i].FinishDate == DateTime.MinValue)
                        {
                            AddProps.AddPropEx(
                                oidToPropsB,
                                oidToPropsPoints1,
                                route.Points[i].OID,
                                new DS.ObjectProperty[] { Converter.Create(utc, Schema.RoutePoint.Attributes.FinishDate.Tag) }
                            );
                        }


                        // Checked separately, so a point that is both unfinished and active
                        // receives both the finish date and `Active = false`.
                        if (route.Points[i].Active)
                        {
                            AddProps.AddPropEx(
                                oidToPropsB,
                                oidToPropsPoints1,
                                route.Points[i].OID,
                                new DS.ObjectProperty[] { Converter.Create(false, Schema.RoutePoint.Attributes.Active.Tag) }
                            );
                        }
                    }

                    /////////////////////////////////////////////
                    // Установка свойств                       //
                    //-----------------------------------------//

                    SetPropsAndVerify setter = new SetPropsAndVerify(_UserSession.ObjectDataManager);
                    
                    using (TransactionWithEventsMarker transaction =
                        new TransactionWithEventsMarker(_UserSession.EventsManager,
                        _UserSession.TransactionManager))
                    {
                        // With no points to update, the point events and writes are skipped, but
                        // the route still gets its finish date below.
                        if (oidToPropsPoints1 != null && oidToPropsPoints1.Count != 0)
                        {
                            DS.OID[] oids1 = TT::Sets.GetKeyArray(oidToPropsPoints1);

                            if (oids1 != null && oids1.Length != 0)
                            {
                                // Вызывает событие до обновления свойств точек
                                _EventConcentrator.OnBeforePointsFinished(context, oids1);
                            }

                            // The persisted write comes before `PointsUpdater` refreshes the
                            // context's points, and both fall between the before and after events.
                            if (oidToPropsB.Count != 0)
                            {
                                // свойства точек
                                setter.SetPropsAndVerifyResultEx(oidToPropsB);

                                PointsUpdater.UpdateRoutesPoints(context, oidToPropsPoints1);
                            }

                            if (oids1 != null && oids1.Length != 0)
                            {
                                // Вызывает событие после обновления свойств точек
                                _EventConcentrator.OnAfterPointsFinished(context, oids1);
                            }
                        }

                        // Устанавливает маршруту дату финиша
                        setter.SetPropsAndVerifyResult(
                            new DS.OID[] { route.OID },
                            new DS.ObjectProperty[][] { finishDate }
                        );

                        // Keeps the in-memory route in step with the finish properties just
                        // written, before `OnAfterRouteFinished` reads the context.
                        context.UpdateRoute(finishDate);


                        // Вызывает событие после окончании маршрута
                        _EventConcentrator.OnAfterRouteFinished(context);

                        /////////////////////////////////
                        // Фиксация транзакции
                        transaction.Commit();
                    }
                }
            }
        }
    }
}
