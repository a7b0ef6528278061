/*
 * Starts the next route step whenever a route point's finish date is modified. _OnRowsModified
 * keeps only Modified events on objects whose category is, or inherits from, the route point
 * category. It then narrows those events to ones whose modified tags include the finish date.
 * _ProcessFirst reads each remaining point's route reference and starts the next step through the
 * main route controller. It does this in a cloned session acting as the event's author agent.
 */
#region Using directives

using System.Collections.Generic;
using System.Linq;
using Ss = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities;
using DS;

#endregion Using directives

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
  //================================================================================================
  
  /// <summary>
  /// Слушает события перехода состояний для запуска следующего шага Маршрута.
  /// </summary>
  class ControllerRoutes : Events.EventControllerBase
  {
    //-----------------------------------------------------------------------------------------------
    private Controller _MainRouteController;
    /// <summary>
    /// Serialises _ProcessFirst so that concurrent event deliveries start route steps one batch at
    /// a time.
    /// </summary>
    private object _LockRoot = new object();
    //-----------------------------------------------------------------------------------------------
    public ControllerRoutes(ApplicationServer.ISession session, Controller mainRouteController)
      : base(session, "ControllerRoutes", BL.TraceSources.Routes.Instance)
    {
      // Supplies route contexts and the step-starting logic that _ProcessFirst delegates to.
      _MainRouteController = mainRouteController;
    }
    //-----------------------------------------------------------------------------------------------
    protected override bool _AutoSubscribeByBusinessLogic
    {
      get { return false; }
    }
    //-----------------------------------------------------------------------------------------------
    protected override void _OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags
      , DS.Events._Event[] events)
    {
      // Without categories nothing can be matched to route points, so the event batch is ignored.
      if (objectCategoryOIDs == null || objectCategoryOIDs.Length == 0)
        return;
      // The route point category OID is repeated once per object, so shouldProcess[i] answers for
      // objectCategoryOIDs[i]; events, objectOIDs and modifiedTags are read with the same index.
      bool[] shouldProcess = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCategoryOIDs
        , DS.OIDExtensions.CreateArray(Ss.RoutePoint.Category.OID, objectCategoryOIDs.Length));
      List<BL.Events.EventHolderModified> holders = null;
      for (int i = 0; i < events.Length; i++)
        if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.Modified && shouldProcess[i])
        {
          // The list is created only when at least one event qualifies, and the null check below
          // covers the case where none did.
          if (holders == null)
            holders = new List<BL.Events.EventHolderModified>();
          BL.Events.EventHolderModified holder = new BL.Events.EventHolderModified(objectOIDs[i], objectCategoryOIDs[i]
            , modifiedTags[i], events[i], events[i].AuthorInfo.AgentId);
          holders.Add(holder);
        }
      if (holders == null || holders.Count == 0)
        return;
      // Edits to other route point attributes are dropped here, so only a changed finish date
      // moves the route forward.
      BL.Events.EventHolderModified[] holdersFiltered = BL.Events.EventHolderModified.GetModifiedByTags(holders.ToArray()
        , new DS.TPropertyTag[] { Ss.RoutePoint.Attributes.FinishDate.Tag });
      if (holdersFiltered == null || holdersFiltered.Length == 0)
        return;
      _ProcessFirst(holdersFiltered);
    }
    //-----------------------------------------------------------------------------------------------
    private void _ProcessFirst(BL.Events.EventHolderModified[] holders)
    {
      lock (_LockRoot)
      {
        // Only the Route attribute is requested, so a non-null row is expected to hold it first;
        // rows that are null or start with another tag are skipped.
        DS.OID[] routePointIDs = BL.Events.EventHolderBase.GetObjectsIDs(holders);
        DS.ObjectProperty[][] routePointPrps = _Session.ObjectDataManager.GetProperties(routePointIDs
          , new DS.TPropertyTag[] { Ss.RoutePoint.Attributes.Route.Tag });
        for (int i = 0; i < holders.Length; i++)
          if (routePointPrps[i] != null && routePointPrps[i][0].PropertyTag.IsEquals(Ss.RoutePoint.Attributes.Route.Tag))
          {
            DS.OID routeID = routePointPrps[i][0].Value.GetoidVal();
            BL.Events.EventHolderModified holder = holders[i];
            DS.OID agentID = holder.AgentId;
            DS.OID routePointID = holder.ObjectID;
            // Each point gets its own cloned session, disposed after its step starts.
            using (ApplicationServer.ISession cloned = _Session.Clone())
            {
              // The step runs under the identity of the agent who caused the change, and the
              // finally block ends that impersonation even if starting the step throws.
              cloned.AccessControlManager.RoleManager.BeginActAs(agentID);
              try
              {
                Utils.SessionHolder sessionHolder = new Utils.SessionHolder(cloned);
                // The context is fetched per route and disposed once the step has been started.
                using (RouteContext context = _MainRouteController.RouteContextsHolder.GetContext(sessionHolder, routeID, RouteQueryContext.Route))
                {
                  // Each call passes exactly one point and its own category.
                  _MainRouteController._StartNextStep(sessionHolder, context, new DS.OID[] { routePointID }
                    , new DS.OID[] { holder.ObjectCategoryID });
                }
              }
              finally
              {
                cloned.AccessControlManager.RoleManager.EndActAs();
              }
            }
          }
      }
    }
    //-----------------------------------------------------------------------------------------------
  }

  //================================================================================================
}
