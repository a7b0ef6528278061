/*
 * Advances a started route after some of its points close. StartNextStep reads each closed point's
 * OR-step flag, coordination result and do-not-close flag, and checks whether the point's category
 * derives from one of three fixed categories. A disagreeing result on such a point stops the whole
 * route through _RouteStopper. Otherwise it finishes OR-step siblings, gathers completed steps and
 * hands them to _NextStep, which deactivates them and activates the following points in one
 * transaction with events. _CheckRoutesAndStopIfNeed then stops the route once every terminal
 * point is finished. DateTime.MinValue is the unset value for every date read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	internal class Steps : BaseContextAndSession
	{
		/// <summary>
		/// Called either when a disagreeing result forces a stop or when _CheckRoutesAndStopIfNeed
		/// finds all terminal points finished; both calls pass true, false as the flags.
		/// </summary>
		private IRouteStopper _RouteStopper;
		/// <summary>
		/// Category OIDs tested with IsOrInheritedFrom: a closed point counts as approval,
		/// signature or registration when its category is or derives from any of these three.
		/// </summary>
		private DS.OID _ApprovalCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BA56AAD5FCF34FDD95EABA3456D16734");
		private DS.OID _SignatureCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4");
		private DS.OID _RegistrationCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049D98E14A420F47B39A6765A70512AE86");

		public Steps(
			ISession userSession, IRouteContextsHolder contextsHolder,
			IRouteManagerEventsNotificatable2 eventConcentrator, IRouteStopper routeStopper)
			: base(userSession, contextsHolder, eventConcentrator)
		{
			_RouteStopper = routeStopper ?? throw new ArgumentNullException("routeStopper");
		}

		/// <summary>
		/// lastClosedPoints and lastClosedPointsCategories are parallel: entry i of the categories
		/// array must belong to point i. The categories array must be at least as long, because the
		/// category results are indexed by point position.
		/// </summary>
		public void StartNextStep(RouteContext context, DS.OID[] lastClosedPoints, DS.OID[] lastClosedPointsCategories)
		{
			if (lastClosedPoints == null || lastClosedPoints.Length == 0)
				return;

			Route oRoute = context.Route;
			if (oRoute.BeginDate == DateTime.MinValue)//значит маршрут еще не стартовал
				return;

			DS.OID oRouteOID = oRoute.OID;
			bool bStopRoute = false;
			TraceSources.Routes.Instance.TraceInformation("_StartNextStep: time={0:dd.MM.yyyy HH:mm:ss}  routeID={1} closedPoints={2}",
				DateTime.Now, DS.OIDExtensions.ToStringRepresentation(context.OID),
				string.Join(",", Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(lastClosedPoints)));
			// Per-point OR-step flag, first from the closed points and later also from their step
			// points; the step read never overwrites an existing entry.
			Dictionary<DS.OID, bool> lastClosedORStepInRoutePointsHashtable = new Dictionary<DS.OID, bool>(OID.EqualityComparer.Instance);
			Dictionary<DS.OID, DS.OID> lastClosedCoordinationResultPointsHashtable = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
			Dictionary<DS.OID, bool> lastClosedDoNotCloseRouteByResultApprovalPointsHashtable = new Dictionary<DS.OID, bool>(OID.EqualityComparer.Instance);
			// Holds true only for closed points whose category matched; points with no match have
			// no entry, which the stop check treats as not an approval.
			Dictionary<DS.OID, bool> lastClosedApprovalOrSignOrRegPointsHashtable = new Dictionary<DS.OID, bool>(OID.EqualityComparer.Instance);

			IObjectDataManager objectDataManager = _UserSession.ObjectDataManager;
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager categoriesManager = _UserSession.ObjectDataManager.CategoriesManager;

			// Returns one property row per point, in the requested tag order; a null row skips the
			// point entirely, and a slot whose tag differs from the requested one is treated as
			// the property being absent.
			DS.ObjectProperty[][] points = objectDataManager.GetProperties(lastClosedPoints,
				Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag,
				Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag,
				Routes.Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag);

			bool[] approvals = categoriesManager.IsOrInheritedFrom(lastClosedPointsCategories,
				DS.OIDExtensions.CreateArray(_ApprovalCategoryOID, lastClosedPointsCategories.Length));
			bool[] signature = categoriesManager.IsOrInheritedFrom(lastClosedPointsCategories,
				DS.OIDExtensions.CreateArray(_SignatureCategoryOID, lastClosedPointsCategories.Length));
			bool[] registration = categoriesManager.IsOrInheritedFrom(lastClosedPointsCategories,
				DS.OIDExtensions.CreateArray(_RegistrationCategoryOID, lastClosedPointsCategories.Length));

			for (int i = 0; i < lastClosedPoints.Length; i++)
			{
				DS.OID closedPointOID = lastClosedPoints[i];
				if (points[i] != null)
				{
					if (DS.TPropertyTagExtensions.IsEquals(points[i][0].PropertyTag, Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag))
						lastClosedORStepInRoutePointsHashtable[closedPointOID] = points[i][0].Value.GetbVal();
					if (DS.TPropertyTagExtensions.IsEquals(points[i][1].PropertyTag, Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag))
						lastClosedCoordinationResultPointsHashtable[closedPointOID] = points[i][1].Value.GetoidVal();
					// A missing DoNotCloseRouteByResultApproval is stored as false, so the point
					// may still close the route.
					if (DS.TPropertyTagExtensions.IsEquals(points[i][2].PropertyTag, Routes.Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag))
						lastClosedDoNotCloseRouteByResultApprovalPointsHashtable[closedPointOID] = points[i][2].Value.GetbVal();
					else
						lastClosedDoNotCloseRouteByResultApprovalPointsHashtable[closedPointOID] = false;

					if ((approvals[i] || signature[i] || registration[i]))
						lastClosedApprovalOrSignOrRegPointsHashtable[closedPointOID] = true;
				}
			}
			// Finish dates stamped on OR-step points below use local time, while _NextStep writes
			// start dates in UTC.
			DateTime eventTimeLocal = _UserSession.UTCTime.ToLocalTime();
			List<DS.OID> pointsToDeactivate = new List<DS.OID>();
			for (int i = 0; i < lastClosedPoints.Length; i++)
			{
				DS.OID closedPointOID = lastClosedPoints[i];
				DS.OID resultOID;
				// Stop rule: result NotAgreeOID on a point in one of the three categories, unless
				// its DoNotCloseRouteByResultApproval is true. For example, NotAgree on an
				// approval point with the flag false sets bStopRoute; the same with the flag true
				// leaves it false. The !bStopRoute guard keeps the decision once it is made.
				if (!bStopRoute && lastClosedCoordinationResultPointsHashtable.TryGetValue(closedPointOID, out resultOID) 
					&& DS.OIDExtensions.IsEquals(resultOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.NotAgreeOID))
				{
					bool bApprovalInClosedPoint;
					if (lastClosedApprovalOrSignOrRegPointsHashtable.TryGetValue(closedPointOID, out bApprovalInClosedPoint))
					{
						if (bApprovalInClosedPoint)
						{
							bStopRoute = true;

							bool bDoNotCloseRouteByResultApproval;
							if (lastClosedDoNotCloseRouteByResultApprovalPointsHashtable.TryGetValue(closedPointOID,
								out bDoNotCloseRouteByResultApproval))
							{
								if (bDoNotCloseRouteByResultApproval)
									bStopRoute = false;
							}
						}
					}
				}
				// Points in the same step as this closed point, resolved to RoutePoint objects;
				// null entries are skipped below.
				DS.OID[] nextPointsOIDsInStep = context.Route.GetStepPoints(lastClosedPoints[i]);
				RoutePoint[] nextPointsInStep = context.Route.GetRoutePointsFromOIDs(nextPointsOIDsInStep);

				bool bAllowStart = true;
				bool bAllowStartForOne = false;

				// Reads OR-step flags for the step points and fills only points not already in the
				// map, so a value read for a closed point wins.
				DS.ObjectProperty[][] nprops = objectDataManager.GetProperties(nextPointsOIDsInStep, 
					Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag);
				for (int iq = 0; iq < nextPointsOIDsInStep.Length; iq++)
				{
					bool useORStepInRoutePoints;
					if (DS.TPropertyTagExtensions.IsEquals(nprops[iq][0].PropertyTag, Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag)
						&& !lastClosedORStepInRoutePointsHashtable.TryGetValue(nextPointsOIDsInStep[iq], 
						out useORStepInRoutePoints))
					{
						lastClosedORStepInRoutePointsHashtable[nextPointsOIDsInStep[iq]] = nprops[iq][0].Value.GetbVal();
					}
				}

				// bAllowStartForOne latches true at the first visited point whose OR flag is true;
				// from then on each unfinished point is finished now and reported. An unfinished
				// point met before the latch makes the step incomplete. Order matters: for [A
				// finished OR=false, B unfinished OR=true, C unfinished], B and C get finished;
				// for [C unfinished OR=false, B], the loop breaks at C.
				for (int j = 0; j < nextPointsInStep.Length; j++)
				{
					RoutePoint iPoint = nextPointsInStep[j];
					if (iPoint != null)
					{
						DS.OID iPointOID = iPoint.OID;
						if (!bAllowStartForOne)
							lastClosedORStepInRoutePointsHashtable.TryGetValue(iPointOID, out bAllowStartForOne);

						if (iPoint.FinishDate == DateTime.MinValue)
						{
							//считаем что удовлетворяет условиям выдачи разрешения на старт
							if (bAllowStartForOne)
							{
								//обновить свойства точки маршрута
								iPoint.FinishDate = eventTimeLocal;
								// The in-memory FinishDate was set just above; this persists it,
								// then raises the finished event for that single point.
								context.Session.ObjectDataManager.SetProperties(iPointOID,
									ObjectPropertyBuilder.Create(eventTimeLocal, Routes.Schema.RoutePoint.Attributes.FinishDate.Tag));
								((IRouteManagerEventsNotificatable)_EventConcentrator).OnAfterPointsFinished(context, new DS.OID[] { iPointOID });
							}
							else
							{
								bAllowStart = false;
								break;
							}
						}
					}
				}
				// The whole step is queued, including points finished earlier, and only when no
				// unfinished point blocked it.
				if (bAllowStart)
					pointsToDeactivate.AddRange(nextPointsOIDsInStep);
			}

			// Stopping and advancing are exclusive: when the route is stopped, no points are
			// deactivated or started.
			if (bStopRoute)
			{
				TraceSources.Routes.Instance.TraceInformation("StartNextStep (before StopRoutes): routeID={0}", DS.OIDExtensions.ToStringRepresentation(oRouteOID));
				_RouteStopper.StopRoutes(new DS.OID[] { oRouteOID }, true, false);
			}
			else
			{

				if (pointsToDeactivate.Count != 0)
				{
					// Several closed points in one step each queue the same step points, so
					// duplicates are removed before _NextStep.
					DS.OID[] deactivatePointOIDs = Dravodor.TemplateLibrary.Arrays.Uniquize(
						pointsToDeactivate.ToArray(), OID.EqualityComparer.Instance);
					TraceSources.Routes.Instance.TraceInformation(
						"StartNextStep (before _NextStep): pointsToDeactivate.Count != 0, routeID={0} pointsToDeactivate={1}", 
						DS.OIDExtensions.ToStringRepresentation(oRouteOID), string.Join(",", OID.ToStrings(deactivatePointOIDs)));
					_NextStep(oRouteOID, deactivatePointOIDs);
				}
			}
		}

		/// <summary>
		/// Opens a route context by route OID in SetPointFinished mode and returns without changes
		/// when the route already has a FinishDate; the passed points are deactivated and their
		/// next points started.
		/// </summary>
		private void _NextStep(DS.OID routeOID, DS.OID[] lastClosedPointsOIDs)
		{
			//OID[] lastClosedPointsOIDs - точки, которые нужно закрыть
			using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOID, RouteQueryContext.SetPointFinished))
			{

				Dictionary<DS.OID, ObjectPropertyList> props = new Dictionary<DS.OID, ObjectPropertyList>(OID.EqualityComparer.Instance);
				if (context.Route.FinishDate != DateTime.MinValue)
					return;

				List<DS.OID> newStepPointsOIDs = new List<DS.OID>();
				// Becomes true when one of the passed points has no next points, or later when no
				// new points are found; either way the route is checked for stopping before
				// commit.
				bool allPrevPointsFinished = false;

				for (int i = 0; i < lastClosedPointsOIDs.Length; i++)
				{
					if (!allPrevPointsFinished)
					{
						RoutePoint closedPoint = context.Route.GetRoutePointsFromOIDs(new DS.OID[] { lastClosedPointsOIDs[i] })[0];
						if (closedPoint != null)
							allPrevPointsFinished = closedPoint.NextPointsOIDs == null || closedPoint.NextPointsOIDs.Length == 0;
					}
					// The first delegate returns true for a point with no predecessors or with
					// every predecessor finished, and false once any predecessor has no
					// FinishDate; the second returns true for points that are finished and
					// inactive.
					DS.OID[] nextPoints = context.Route.GetNextPoints(lastClosedPointsOIDs[i], true,
						delegate(RoutePoint p)
						{
							//определит есть ли у данной точки предыдущие и все они не завершены
							bool yes = true;
							if (p.PreviousPointsOIDs != null && p.PreviousPointsOIDs.Length != 0)
							{
								for (int qq = 0; qq < p.PreviousPointsOIDs.Length; qq++)
								{
									RoutePoint prevPoint = p.Route.GetRoutePointsFromOIDs(new DS.OID[] { p.PreviousPointsOIDs[qq] })[0];
									if (prevPoint.FinishDate == DateTime.MinValue)
										yes = false;
								}
							}
							return yes;
						},
						delegate(RoutePoint p)
						{
							return p.FinishDate != DateTime.MinValue && !p.Active;
						});
					if (nextPoints != null && nextPoints.Length != 0)
						newStepPointsOIDs.AddRange(nextPoints);
				}
				// Example: if every successor still has an unfinished predecessor, nothing is
				// started, and the route stop check still runs.
				allPrevPointsFinished |= newStepPointsOIDs.Count == 0;
				DS.OID[] stepPointsOIDs = Dravodor.TemplateLibrary.Arrays.Uniquize(newStepPointsOIDs.ToArray(), OID.EqualityComparer.Instance);
				DateTime eventTimeUTC = _UserSession.UTCTime;
				// Every passed point gets Active=false, and each new point gets StartDate in UTC
				// and Active=true; all of these go into props for a single write.
				for (int i = 0; i < lastClosedPointsOIDs.Length; i++)
				{
					AddProps.AddProp(props, lastClosedPointsOIDs[i],
						ObjectPropertyBuilder.Create(false, Routes.Schema.RoutePoint.Attributes.Active.Tag));
				}
				for (int i = 0; i < stepPointsOIDs.Length; i++)
				{
					AddProps.AddProp(props, stepPointsOIDs[i],
						ObjectPropertyBuilder.Create(eventTimeUTC, Routes.Schema.RoutePoint.Attributes.StartDate.Tag),
						ObjectPropertyBuilder.Create(true, Routes.Schema.RoutePoint.Attributes.Active.Tag));
				}

				// Order inside the transaction: before-started event, property write and
				// verification, context point update, after-started event, optional stop check,
				// then Commit. An exception before Commit skips the commit.
				using (TransactionWithEventsMarker transWith = new TransactionWithEventsMarker(_UserSession.EventsManager, _UserSession.TransactionManager))
				{
					if (stepPointsOIDs.Length != 0)
						((IRouteManagerEventsNotificatable)_EventConcentrator).OnBeforePointsStarted(context, stepPointsOIDs);
					if (props.Count != 0)
					{
						SetPropsAndVerify setPropAndVerify = new SetPropsAndVerify(_UserSession.ObjectDataManager);
						setPropAndVerify.SetPropsAndVerifyResultEx(props);
						PointsUpdater.UpdateRoutesPoints(context, props);
					}
					if (stepPointsOIDs.Length != 0)
						((IRouteManagerEventsNotificatable)_EventConcentrator).OnAfterPointsStarted(context, stepPointsOIDs);

					if (allPrevPointsFinished)
						_CheckRoutesAndStopIfNeed(new DS.OID[] { routeOID });
					transWith.Commit();
				}
			}
		}

		/// <summary>
		/// A route qualifies for stopping when every terminal point, one without next points, has a
		/// FinishDate. Example: terminal X finished and terminal Y unfinished keeps it running;
		/// with Y also finished it is stopped. stopRoute starts true, so a route without terminal
		/// points is stopped as well.
		/// </summary>
		private void _CheckRoutesAndStopIfNeed(params DS.OID[] routeOIDs)
		{
			if (routeOIDs == null || routeOIDs.Length == 0)
				return;
			List<DS.OID> OIDsToStop = new List<DS.OID>();
			for (int i = 0; i < routeOIDs.Length; i++)
			{
				using (RouteContext context = _RouteContextsHolder.GetContext(_UserSession, routeOIDs[i], RouteQueryContext.SetPointFinished))
				{
					RoutePoint[] points = context.Route.Points;
					bool stopRoute = true;
					for (int j = 0; j < points.Length; j++)
					{
						if (points[j].NextPointsOIDs == null || points[j].NextPointsOIDs.Length == 0)
						{
							if (points[j].FinishDate == DateTime.MinValue)
							{
								stopRoute = false;
								break;
							}
						}
					}
					if (stopRoute)
						OIDsToStop.Add(routeOIDs[i]);
				}
			}
			// All qualifying routes are stopped in one call.
			if (OIDsToStop.Count != 0)
				_RouteStopper.StopRoutes(OIDsToStop.ToArray(), true, false);
		}
	}
}
