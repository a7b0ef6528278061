/*
 * Computes a display state for each route point from its date, activity and coordination
 * attributes. The list overload validates the points, collects their OIDs and delegates with a
 * DefaultStateValueProvider. The OID overload classifies points in two passes. The first pass
 * settles points that are not delivered, closed or started-but-inactive, and sets aside active
 * ones. The second pass examines only the active points, using their examine, report and plan
 * dates against currentTime. Coordination results, when present, override the Executed or Closed
 * state.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers
{
    using System;
    using System.Collections.Generic;
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RoutePoint;
    using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

    /// <summary>
    /// Предоставляет способы для вычисления значения состояния пункта маршрута.
    /// </summary>
    public static class PointsStateCalculator
    {
        /// <summary>
        /// Получает информацию о состояниях пунктов маршрутов.
        /// </summary>
        /// <param name="session">Сессия к базе данных объектной модели.</param>
        /// <param name="points">Список пунктов маршрута.</param>
        /// <param name="currentTime">Текущая дата.</param>
        /// <returns>Список информации о состояниях пунктов маршрутов. Размер массива равняется размеру массиву
        /// <paramref name="points"/> и порядок следования элементов соответствует порядку следования пунктов
        /// маршрутов с самими пунктами.
        /// </returns>
        public static PointStateInfo[] GetPointsState(IJalmeZoSession session, IList<RoutePoint> points, DateTime currentTime)
        {
            // Unlike the OID overload, this one rejects a null or empty list and a null element
            // with an exception instead of returning an empty array.
            if (points == null || points.Count == 0)
                throw new ArgumentException("points");

            OID[] oids = new OID[points.Count];
            for (int i = 0; i < oids.Length; i++)
            {
                if (points[i] == null)
                    throw new ArgumentNullException(string.Format("point[{0}] == null", i), "points");

                oids[i] = points[i].OID;
            }

            // The provider is built from the same points, which lets it supply attribute values
            // for every OID in this array.
            return GetPointsState(session, oids, new DefaultStateValueProvider(session, points), currentTime);
        }

        /// <summary>
        /// Получает информацию о состояниях пунктов маршрутов.
        /// </summary>
        /// <param name="session">Сессия к базе данных объектной модели.</param>
        /// <param name="oids">Список идентификаторов пунктов маршрутов.</param>
        /// <param name="stateValueProvider">Интерфейс поставщика значений свойств, требуемых для
        /// вычисления состояния пункта маршрута. Этот интерфейс позволяет загружать атрибуты пакетно.</param>
        /// <param name="currentTime">Текущее время.</param>
        /// <returns>Список информации о состояниях пунктов маршрутов. Размер массива равняется размеру массиву
        /// <paramref name="oids"/> и порядок следования элементов соответствует порядку следования OID'ов
        /// пунктов маршрутов с самими OID'ами.
        /// </returns>
        public static PointStateInfo[] GetPointsState(IJalmeZoSession session, IList<OID> oids,
            IStateValueProvider stateValueProvider, DateTime currentTime)
        {
            // A null or empty list gives an empty array, so the result length always equals the
            // input count.
            if (oids == null || oids.Count == 0)
                return new PointStateInfo[0];

            // Each result slot matches the OID at the same index. The deferred lists keep the
            // original index so that the second pass writes to the right slot.
            PointStateInfo[] resultStates = new PointStateInfo[oids.Count];

            List<OID> unclosedOids = new List<OID>();
            List<int> unclosedIndeces = new List<int>();

            for (int i = 0; i < oids.Count; i++)
            {
                // Every slot starts as None. The branches below assign a state whenever a start or
                // finish date exists.
                resultStates[i] = PointStateInfo.FromState(PointState.None);

                var startProperty = stateValueProvider.GetPropertyValue(oids[i], Schema.RoutePoint.Attributes.
                    StartDate.Tag);

                var finishProperty = stateValueProvider.GetPropertyValue(oids[i], Schema.RoutePoint.Attributes.FinishDate.Tag);

                var activeProperty = stateValueProvider.GetPropertyValue(
                    oids[i], Schema.RoutePoint.Attributes.Active.Tag);

                var reportProperty = stateValueProvider.GetPropertyValue(
                    oids[i], SchemaEDMS.TagReportDate);


                // Branch order decides the state. A point with neither date is NotDelivered. Any
                // finish date means the point is closed, whatever its activity. Only an
                // unfinished, started point is checked for the active flag.
                if (!startProperty.HasValue && !finishProperty.HasValue)
                {
                    resultStates[i] = PointStateInfo.FromState(PointState.NotDelivered);
                }
                else if (finishProperty.HasValue)
                {
                    // A closed point with a coordination result becomes Agree, NotAgree or
                    // TakeOff. Without a coordination result and without a report date it becomes
                    // Cancelled. Otherwise it stays Closed.
                    resultStates[i] = PointStateInfo.FromState(PointState.Closed);

                    var coordinationState = _DetermineCoordinationResult(oids[i], stateValueProvider);
                    if (coordinationState != PointState.None)
                    {
                        resultStates[i] = PointStateInfo.FromState(coordinationState);
                    }
                    else if(!reportProperty.HasValue)
                    {
                        resultStates[i] = PointStateInfo.FromState(PointState.Cancelled);
                    }
                }
                else if (activeProperty.HasValue && activeProperty.Value.GetbVal())
                {
                    // Active unfinished points are deferred because their state depends on further
                    // dates, which are read only for them.
                    unclosedOids.Add(oids[i]);
                    unclosedIndeces.Add(i);
                }
                else if (startProperty.HasValue)
                {
                    // A point that has started, is not finished and is not active is shown as
                    // Executing.
                    resultStates[i] = PointStateInfo.FromState(PointState.Executing);
                }
            }

            if (unclosedOids.Count != 0)
            {
                for (int i = 0; i < unclosedOids.Count; i++)
                {
                    var examineDateProperty = stateValueProvider.GetPropertyValue(
                        unclosedOids[i], SchemaEDMS.TagExamineDate);

                    var reportDateProperty = stateValueProvider.GetPropertyValue(
                        unclosedOids[i], SchemaEDMS.TagReportDate);

                    var planDateProperty = stateValueProvider.GetPropertyValue(
                        unclosedOids[i], SchemaEDMS.TagPlanDate);

                    // An unexamined point whose plan date has passed gets the combined state. For
                    // example, with the plan date yesterday and no examine date the result is
                    // NotExaminedAndTimedOut, and continue skips the checks below.
                    if (!examineDateProperty.HasValue && planDateProperty.HasValue)
                    {
                        // Plan dates are file-time values converted to local time before being
                        // compared with currentTime. Equality does not count as overdue.
                        if (DateTime.FromFileTime(planDateProperty.Value.GettVal()) < currentTime)
                        {
                            resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(
                                PointState.NotExaminedAndTimedOut);
                            continue;
                        }
                    }

                    // Examination comes before reporting. A point that has not been examined is
                    // NotExamined even if it has a report date.
                    if (!examineDateProperty.HasValue)
                    {
                        resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(
                            PointState.NotExamined);
                    }
                    else if (reportDateProperty.HasValue)
                    {
                        // Examined and reported points are Executed unless a coordination result
                        // replaces that state.
                        resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(PointState.Executed);
                        var coordinationState = _DetermineCoordinationResult(unclosedOids[i], stateValueProvider);
                        if (coordinationState != PointState.None)
                        {
                            resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(coordinationState);
                        }
                    }
                    else
                    {
                        // Examined but unreported points are TimedOut once the plan date has
                        // passed. Otherwise, including when there is no plan date, they are
                        // Executing.
                        if (planDateProperty.HasValue)
                        {
                            if (DateTime.FromFileTime(planDateProperty.Value.GettVal()) < currentTime)
                            {
                                resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(
                                    PointState.TimedOut);
                                continue;
                            }
                        }

                        resultStates[unclosedIndeces[i]] = PointStateInfo.FromState(PointState.Executing);
                    }
                }
            }

            return resultStates;
        }

        /// <summary>
        /// Maps the point's coordination-result OID to Agree, NotAgree or TakeOff. A missing
        /// attribute or any other OID gives None, which callers read as "keep the current state".
        /// </summary>
        private static PointState _DetermineCoordinationResult(OID oid, IStateValueProvider stateValueProvider)
        {
            var resultProperty = stateValueProvider.GetPropertyValue(
                    oid, Schema.RoutePoint.Attributes.CoordinationResult.Tag);

            if (resultProperty.HasValue)
            {
                var result = resultProperty.Value.GetoidVal();
                // OIDs are compared with IsEquals, so a match depends on the value rather than on
                // the instance.
                if (result.IsEquals(Result.AgreeOID))
                {
                    return PointState.Agree;
                }
                else if (result.IsEquals(Result.NotAgreeOID))
                {
                    return PointState.NotAgree;
                }
                else if (result.IsEquals(Result.TakenOffFromConcordanceOID))
                {
                    return PointState.TakeOff;
                }
            }

            return PointState.None;
        }
    }
}
