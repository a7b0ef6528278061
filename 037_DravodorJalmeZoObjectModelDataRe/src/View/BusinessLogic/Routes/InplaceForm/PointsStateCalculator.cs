/*
 * Works out a display state for each route point from its start and finish dates, its active flag,
 * and its examine, report and plan dates and coordination result. The list overload collects the
 * points' OIDs and wraps the points in a DefaultStateValueProvider. The main overload then settles
 * each point in a first pass and sets aside active points for a second pass that reads the
 * remaining dates. The provider answers start, finish and active from the in-memory points. It
 * fetches the other four properties for all points in one batched session call, made only the
 * first time one of them is asked for.
 */
using System.Collections.Generic;
using System.Drawing;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using ExternalRouteSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using OID = DS.OID;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
    internal static class PointsStateCalculator
    {
        /// <summary>
        /// Holds eleven colours, and PointsStatesStrings below holds eleven labels. Both start with
        /// an entry for the plain state, a WindowText colour and an empty label, so anything read
        /// from one by position should stay aligned with the other.
        /// </summary>
        internal static Color[] PointsStatesColors =
        {
            SystemColors.WindowText,
            Color.Magenta,
            Color.Blue,
            Color.Red,
            SystemColors.WindowText,
            Color.Green,
            Color.DarkGreen,
            Color.Red,
            Color.Green,
            Color.Red,
            Color.Gray
        };

        internal static string[] PointsStatesStrings =
        {
            string.Empty,
            Resource.RouteStateNotDelivered,
            Resource.RouteStateNotExemained,
            Resource.RouteStateTimeOut,
            Resource.RouteStateExecuting,
            Resource.RouteStateExecuted,
            Resource.RouteStateClosed,
            Resource.RouteStateNotExemainedAndTimeOut,
            Resource.RouteStateAgree,
            Resource.RouteStateNotAgree,
            Resource.RouteStateTakeOff
        };

        /// <summary>
        /// These three tags are read only through the state value provider.
        /// DefaultStateValueProvider matches them by equality to choose the slot of its cached
        /// property array.
        /// </summary>
        internal static readonly TPropertyTag TagExamineDate = PropertyTag.FromUInt32(1352925248u);
        internal static readonly TPropertyTag TagReportDate = PropertyTag.FromUInt32(1352990784u);
        internal static readonly TPropertyTag TagPlanDate = PropertyTag.FromUInt32(1352794176u);

        /// <summary>
        /// Copies the OIDs in list order, so the returned states line up index by index with
        /// points.
        /// </summary>
        internal static PointState[] GetPointsState(IJalmeZoSession session, IList<RoutePoint> points)
        {
            OID[] oids = new OID[points.Count];
            for (int i = 0; i < oids.Length; i++)
                oids[i] = points[i].OID;

            return GetPointsState(session, oids, new DefaultStateValueProvider(session, points));
        }

        /// <summary>
        /// Returns one state per OID, in the same order, and an empty array for null or empty
        /// input. A point that has a start date but no finish date, and whose active flag is
        /// missing or false, keeps the array's default value.
        /// </summary>
        internal static PointState[] GetPointsState(IJalmeZoSession session, IList<OID> oids, IStateValueProvider stateValueProvider)
        {
            if (oids == null || oids.Count == 0)
                return new PointState[0];

            PointState[] states = new PointState[oids.Count];

            // These two lists are filled together and stay parallel: entry i of the OID list
            // belongs at position entry i of the index list in states.
            List<OID> activePointsPendingExecutions = new List<OID>();
            List<int> activePointsPendingExecutionsIndexes = new List<int>();

            for (int i = 0; i < oids.Count; i++)
            {
                PropertyValue? beginDate = stateValueProvider.GetPropertyValue(oids[i], ExternalRouteSchema.Attributes.StartDate.Tag);
                PropertyValue? finishDate = stateValueProvider.GetPropertyValue(oids[i], ExternalRouteSchema.Attributes.FinishDate.Tag);
                PropertyValue? active = stateValueProvider.GetPropertyValue(oids[i], ExternalRouteSchema.Attributes.Active.Tag);

                // A point with neither date has not been delivered yet. This check comes first, so
                // the finish and active checks only see points that have at least one date.
                if (!beginDate.HasValue && !finishDate.HasValue)
                {
                    states[i] = PointState.NotDelivered;
                    continue;
                }

                // A finished point is Closed unless a recognised coordination result overrides it.
                // For example, an Agree result turns Closed into Agree.
                if (finishDate.HasValue)
                {
                    states[i] = PointState.Closed;
                    PointState coordinationResult = _DetermineCoordinationResult(oids[i], stateValueProvider);
                    if (coordinationResult != PointState.None)
                        states[i] = coordinationResult;

                    continue;
                }

                // Only points whose active flag is true are deferred. Reading their extra dates is
                // left to the second pass, so points settled in the first pass do not trigger that
                // lookup.
                if (active.HasValue)
                {
                    if (active.Value.GetbVal())
                    {
                        activePointsPendingExecutionsIndexes.Add(i);
                        activePointsPendingExecutions.Add(oids[i]);
                    }
                    continue;
                }

            }

            if (activePointsPendingExecutions.Count > 0)
            {
                for (int i = 0; i < activePointsPendingExecutions.Count; i++)
                {
                    PropertyValue? examineDate = stateValueProvider.GetPropertyValue(activePointsPendingExecutions[i], TagExamineDate);
                    PropertyValue? reportDate = stateValueProvider.GetPropertyValue(activePointsPendingExecutions[i], TagReportDate);

                    // With no examine date, the point is NotExamined, or NotExaminedAndTimedOut
                    // when a plan date exists and is already past.
                    if (!examineDate.HasValue)
                    {
                        PropertyValue? planDate = stateValueProvider.GetPropertyValue(activePointsPendingExecutions[i], TagPlanDate);
                        if (!examineDate.HasValue && planDate.HasValue)
                        {
                            // FromFileTime yields local time, so the session's UTC clock is also
                            // converted to local time before comparing. For example, a plan date
                            // of yesterday against a session time of today gives
                            // NotExaminedAndTimedOut.
                            System.DateTime pd = System.DateTime.FromFileTime(planDate.Value.GettVal());
                            if (pd < session.Session.UTCTime.ToLocalTime())
                            {
                                states[activePointsPendingExecutionsIndexes[i]] = PointState.NotExaminedAndTimedOut;
                                continue;
                            }
                        }
                        states[activePointsPendingExecutionsIndexes[i]] = PointState.NotExamined;
                        continue;
                    }

                    // An examined point with a report date is Executed, unless a coordination
                    // result overrides it as in the finished case.
                    if (reportDate.HasValue)
                    {
                        states[activePointsPendingExecutionsIndexes[i]] = PointState.Executed;
                        PointState coordinationResult = _DetermineCoordinationResult(activePointsPendingExecutions[i], stateValueProvider);
                        if (coordinationResult != PointState.None)
                            states[activePointsPendingExecutionsIndexes[i]] = coordinationResult;
                        continue;
                    }

                    // An examined point without a report date is TimedOut once its plan date has
                    // passed. Otherwise it falls through to Executing.
                    PropertyValue? deliveryDate = stateValueProvider.GetPropertyValue(activePointsPendingExecutions[i], TagPlanDate);
                    if (deliveryDate.HasValue)
                    {
                        System.DateTime dd = System.DateTime.FromFileTime(deliveryDate.Value.GettVal());
                        if (dd < session.Session.UTCTime.ToLocalTime())
                        {
                            states[activePointsPendingExecutionsIndexes[i]] = PointState.TimedOut;
                            continue;
                        }
                    }

                    states[activePointsPendingExecutionsIndexes[i]] = PointState.Executing;
                }
            }

            return states;
        }

        /// <summary>
        /// Maps the point's coordination result OID to Agree, NotAgree or TakeOff. It returns None
        /// when the property is missing or holds any other OID, and callers then keep their Closed
        /// or Executed state.
        /// </summary>
        private static PointState _DetermineCoordinationResult(OID oid, IStateValueProvider stateValueProvider)
        {
            PropertyValue? coordinationResultMaybe = stateValueProvider.GetPropertyValue(oid, ExternalRouteSchema.Attributes.CoordinationResult.Tag);
            if (coordinationResultMaybe.HasValue)
            {
                OID coordinationResultOID = coordinationResultMaybe.Value.GetoidVal();
                if (coordinationResultOID.IsEquals(Result.AgreeOID))
                    return PointState.Agree;
                if (coordinationResultOID.IsEquals(Result.NotAgreeOID))
                    return PointState.NotAgree;
                if (coordinationResultOID.IsEquals(Result.TakenOffFromConcordanceOID))
                    return PointState.TakeOff;
            }

            return PointState.None;
        }

        /// <summary>
        /// Serves property values for a fixed set of route points. Start, finish and active come
        /// straight from each RoutePoint, and the other four tags come from a lazily filled cache.
        /// An OID outside the set gets null for every tag.
        /// </summary>
        private class DefaultStateValueProvider: IStateValueProvider
        {
            private IJalmeZoSession _Session;
            private OIDSet<RoutePoint> _Points;
            /// <summary>
            /// Stays null until InitializeProps runs. After that it maps each OID to four values,
            /// ordered examine, report, plan, coordination result.
            /// </summary>
            private OIDSet<PropertyValue?[]> _Props;

            internal DefaultStateValueProvider(IJalmeZoSession session, IList<RoutePoint> points)
            {                
                _Session = session;
                _Points = new OIDSet<RoutePoint>();
                for (int i = 0; i < points.Count; i++)
                    _Points[points[i].OID] = points[i];
            }

            public PropertyValue? GetPropertyValue(OID oid, TPropertyTag tag)
            {
                RoutePoint pt = null;
                if (!_Points.TryGetValue(oid, out pt)) return null;
                if (tag.IsEquals(ExternalRouteSchema.Attributes.StartDate.Tag))
                {
                    // DateTime.MinValue stands for an unset date and is reported as absent. This
                    // is what lets a point with no dates reach NotDelivered.
                    if (pt.BeginDate == System.DateTime.MinValue) return null;
                    PropertyValue v = new PropertyValue();
                    v.SettVal(pt.BeginDate.ToFileTime());
                    return v;
                }
                if (tag.IsEquals(ExternalRouteSchema.Attributes.FinishDate.Tag))
                {
                    if (pt.FinishDate == System.DateTime.MinValue) return null;
                    PropertyValue v = new PropertyValue();
                    v.SettVal(pt.FinishDate.ToFileTime());
                    return v;
                }
                if (tag.IsEquals(ExternalRouteSchema.Attributes.Active.Tag))
                {
                    // The active flag always has a value for a known point, so the calculator's
                    // "active missing" branch is reached only for unknown OIDs.
                    PropertyValue v = new PropertyValue();
                    v.SetbVal(pt.Active);
                    return v;
                }

                // инициализируем
                InitializeProps();
                PropertyValue?[] pv = null;
                if (!_Props.TryGetValue(oid, out pv)) return null;
                // The slot numbers here must follow the tag order used in the request in
                // InitializeProps.
                if (tag.IsEquals(PointsStateCalculator.TagExamineDate)) return pv[0];
                if (tag.IsEquals(PointsStateCalculator.TagReportDate)) return pv[1];
                if (tag.IsEquals(PointsStateCalculator.TagPlanDate)) return pv[2];
                if (tag.IsEquals(ExternalRouteSchema.Attributes.CoordinationResult.Tag)) return pv[3];
                return null;
            }

            private void InitializeProps()
            {
                // Runs the batch fetch at most once per provider.
                if (_Props != null) return;
                _Props = new OIDSet<PropertyValue?[]>();
                OID[] ks = _Points.GetKeyArray();
                // Requests all four tags for every known OID in one call. The result rows are read
                // by position against ks, and each row's columns against the tag array.
                var pss = _Session.GetObjectsProperties(ks, new TPropertyTag[] { PointsStateCalculator.TagExamineDate, PointsStateCalculator.TagReportDate, PointsStateCalculator.TagPlanDate, ExternalRouteSchema.Attributes.CoordinationResult.Tag });
                for (int i = 0; i < pss.Length; i++)
                {
                    // A null row leaves its OID out of the cache, so all four tags read as null
                    // for that point.
                    if (pss[i] != null)
                    {
                        PropertyValue?[] a = new PropertyValue?[]
                        {
                            pss[i][0].Exists ? (PropertyValue?)pss[i][0].Property : null,
                            pss[i][1].Exists ? (PropertyValue?)pss[i][1].Property : null,
                            pss[i][2].Exists ? (PropertyValue?)pss[i][2].Property : null,
                            pss[i][3].Exists ? (PropertyValue?)pss[i][3].Property : null
                        };
                        _Props[ks[i]] = a;
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers supply state inputs from a source other than RoutePoint objects. Null means
        /// the property is absent.
        /// </summary>
        internal interface IStateValueProvider
        {
            PropertyValue? GetPropertyValue(OID oid, TPropertyTag tag);
        }
    }
}
