/*
 * Reacts to object container notifications for routes. On deletions, StopRouteOnRemove picks out
 * the affected OIDs and their authors, and the routes are stopped while acting as each author. On
 * modifications, route points whose FinishDate changed are found, their route OIDs are read, and
 * for routes with a StartDate each point is marked finished through the finish processor, again
 * acting as the event's author. _ProcessObjects runs each action in a cloned session under the
 * author's identity. Every handler traces its exceptions instead of passing them back to the
 * notifier.
 */
using System;
using System.Collections.Generic;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.TemplateLibrary;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    internal class Controller : IObjectContainerNotifierEx, IDisposable
    {
        private ISession _Session;
        private EventsFilter _EventsFilter;
        private IRouteContextsHolder _RouteContextsHolder;
        private EventSubscribersConcentrator _EventSubscribersConcentrator;
        private StopRouteOnRemove _StopRouteOnRemove;

        private ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        private IRoutePointsSpecialReplacerFactory _SpecialReplacerFactory;
        private IRoutePointsFinishProcessor _RoutePointsFinishProcessor;

        public Controller(ApplicationServer.ISession serverSession, 
            IRouteContextsHolder contextsHolder, 
            IRoutePointsSpecialReplacerFactory specialReplacerFactory,
            EventSubscribersConcentrator eventConcentrator,
            IRoutePointsFinishProcessor routePointsFinishProcessor)
        {
            _Session = serverSession ?? throw new ArgumentNullException("serverSession");
            _RouteContextsHolder = contextsHolder ?? throw new ArgumentNullException("contextsHolder");
            _SpecialReplacerFactory = specialReplacerFactory ?? throw new ArgumentNullException("specialReplacerFactory");
            _EventSubscribersConcentrator = eventConcentrator ?? throw new ArgumentNullException("eventConcentrator");
            _CategoriesManager = _Session.ObjectDataManager.CategoriesManager;
            // The filter is given this controller, and Dispose disposes and clears it.
            _EventsFilter = new EventsFilter(this);
            _StopRouteOnRemove = new StopRouteOnRemove(_Session, contextsHolder, eventConcentrator);
            _RoutePointsFinishProcessor = routePointsFinishProcessor ?? throw new ArgumentNullException("routePointsFinishProcessor");

            TraceSources.Routes.Instance.TraceInformation("Routes.Controller started");
        }

        public EventsFilter EventsFilter
        {
            get { lock (this) { return _EventsFilter; } }
        }

        /// <summary>
        /// Creates a new RouteStarter for each call, bound to the acting session passed in, so
        /// routes are stopped under that user's identity.
        /// </summary>
        private void _StopRoutesOnEvent(ISession session, OID[] objectsOIDs)
        {
            RouteStarter routeStarter = new RouteStarter(session, _SpecialReplacerFactory, _RouteContextsHolder, _EventSubscribersConcentrator);
            routeStarter.StopRoutes(objectsOIDs, true, false);
        }

        /// <summary>
        /// Runs the action in a cloned session that acts as the user at the same index, which means
        /// usersOIDs must be at least as long as objectsOIDs. Each object is added to actOids just
        /// before the continue check, so that check never skips, and each object is handled in its
        /// own call with a single OID. A failing action is traced and the loop moves on to the next
        /// object.
        /// </summary>
        private void _ProcessObjects(OID[] objectsOIDs, OID[] usersOIDs, ActionDelegate action)
        {
            Dictionary<OID, object> actOids = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            OID lastUser = Objects.UnspecifiedObjectOID;

            for (int i = 0; i < objectsOIDs.Length; ++i)
            {
                if (ApplicationServer.Converters.OID.Equals(lastUser, Objects.UnspecifiedObjectOID))
                {
                    lastUser = usersOIDs[i];
                }
                if (ApplicationServer.Converters.OID.Equals(usersOIDs[i], lastUser))
                {
                    actOids.Add(objectsOIDs[i], null);
                }

                if (ApplicationServer.Converters.OID.Equals(usersOIDs[i], lastUser) && i != objectsOIDs.Length - 1 && !actOids.ContainsKey(objectsOIDs[i]))
                {
                    continue;
                }

                using (ApplicationServer.ISession session = _Session.Clone())
                {
                    // Acting as the user starts before the try, and the finally ends it and
                    // empties actOids whether the action succeeds or fails.
                    session.AccessControlManager.RoleManager.BeginActAs(lastUser);
                    
                    try
                    {
                        action(session, Sets.GetKeyArray<OID, object>(actOids));
                        
                        lastUser = Objects.UnspecifiedObjectOID;

                        continue;
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Routes.Instance.TraceError(string.Format(Resources.ErrorHandlingEvent, ex.ToString()));

                        lastUser = Objects.UnspecifiedObjectOID;

                        continue;
                    }
                    finally
                    {
                        actOids.Clear();
                        session.AccessControlManager.RoleManager.EndActAs();
                    }
                }

                actOids.Add(objectsOIDs[i], null);
            }
        }

        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs,
            OID[] objectCategoryOIDs, _Event[] events)
        {
            try
            {
                OID[] authors;

                // authors is parallel to the returned OIDs and supplies the user to act as for
                // each one.
                OID[] routePointsOIDs = _StopRouteOnRemove.FilterRoutesFromObjects(parentOIDs, parentCategoryOIDs, objectOIDs, objectCategoryOIDs, containerTags, events, out authors);

                if (routePointsOIDs == null || routePointsOIDs.Length == 0)
                {
                    return;
                }

                _ProcessObjects(routePointsOIDs, authors, _StopRoutesOnEvent);
            }
            catch (Exception ex)
            {
                // The exception is traced and not rethrown, so one bad batch does not reach the
                // caller of the notification.
                TraceSources.Main.Instance.TraceError("Routes.Controller.OnRowsDeleted: " + ex.ToString());
            }
        }

        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            try
            {
                List<OID> pointOIDs = null;
                List<OID> usersOIDs = null;

                // One batched category check covers all objects; the second array repeats the
                // route point category once per object.
                bool[] pointsCategories = _CategoriesManager.IsOrInheritedFrom(objectCategoryOIDs, OIDExtensions.CreateArray(Schema.RoutePoint.Category.OID, objectCategoryOIDs.Length));

                for (int i = 0; i < objectCategoryOIDs.Length; i++)
                {
                    if (events[i].Info.Discriminator == EventTypeEnum.eObjectModified)
                    {
                        if (pointsCategories[i])
                        {
                            for (int j = 0; j < modifiedTags[i].Length; j++)
                            {
                                // A point whose modified tags list FinishDate more than once is
                                // added more than once. pointOIDs and usersOIDs are always added
                                // together, so they stay parallel.
                                if (modifiedTags[i][j].IsEquals(Schema.RoutePoint.Attributes.FinishDate.Tag))
                                {
                                    _AddToList(ref pointOIDs, objectOIDs[i]);
                                    _AddToList(ref usersOIDs, events[i].AuthorInfo.AgentId);
                                }
                            }
                        }
                    }
                }

                if (pointOIDs != null)
                {
                    // A single property read covers all collected points, and props[i] lines up
                    // with pointOIDs[i].
                    ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(pointOIDs.ToArray(), new TPropertyTag[] { Schema.RoutePoint.Attributes.Route.Tag });

                    Dictionary<OID, object> routsOIDsDic = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

                    for (int i = 0; i < props.Length; i++)
                    {
                        if (props[i] == null)
                        {
                            // A point without properties is skipped.
                            continue;
                        }
                        if (props[i][0].PropertyTag.Type == Schema.RoutePoint.Attributes.Route.Tag.Type)
                        {
                            // The dictionary removes duplicate route OIDs, so each route's
                            // StartDate is requested only once.
                            routsOIDsDic[props[i][0].Value.GetoidVal()] = null;
                        }
                    }

                    using (ObjectPropertiesHolder holder = new ObjectPropertiesHolder(_Session))
                    {
                        OID[] mainOIDs = Sets.GetKeyArray<OID, object>(routsOIDsDic);

                        if (mainOIDs != null && mainOIDs.Length > 0)
                        {
                            holder.GetProperties(mainOIDs, new TPropertyTag[] { Schema.Route.Attributes.StartDate.Tag });
                        }

                        for (int i = 0; i < pointOIDs.Count; i++)
                        {
                            if (props[i] != null)
                            {
                                // An entry whose property type is 10 is traced as a lonely point
                                // and skipped; any other entry is read as the route OID.
                                if (props[i][0].PropertyTag.Type == 10)
                                {
                                    TraceSources.Routes.Instance.TraceError(Resources.LonelyPointFound, ApplicationServer.Converters.OID.ToString(pointOIDs[i]));
                                }
                                else
                                {
                                    OID routeOID = props[i][0].Value.GetoidVal();

                                    ObjectProperty prop;

                                    // Finish processing runs only when the holder returns a
                                    // StartDate property for the point's route.
                                    if (holder.TryGetObjectProperty(routeOID, Schema.Route.Attributes.StartDate.Tag, out prop))
                                    {
                                        // The lambda captures this iteration's routeOID. It runs
                                        // synchronously inside _ProcessObjects and marks only the
                                        // single point it receives.
                                        _ProcessObjects(new OID[] { pointOIDs[i] }, new OID[] { usersOIDs[i] },
                                            (session, pointsOIDs) => { _RoutePointsFinishProcessor.SetPointFinished(session, _RouteContextsHolder, routeOID, new OID[] { pointsOIDs[0] }); });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError("Routes.Controller.OnRowsModified: " + ex.ToString());
            }
        }

        /// <summary>
        /// Creates the list on first use, so a null list means nothing was found, which the null
        /// check after the loop relies on.
        /// </summary>
        private void _AddToList(ref List<OID> list, OID idToAdd)
        {
            if (list == null)
            {
                list = new List<OID>();
            }
            list.Add(idToAdd);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the events filter and drops the session reference. The context holder,
        /// concentrator and finish processor are not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposable.TryDisposeAndClear<EventsFilter>(ref _EventsFilter);

                _Session = null;
            }
        }
        #endregion

        /// <summary>
        /// Signature of the actions that _ProcessObjects runs with the acting session and the OIDs
        /// gathered for that user.
        /// </summary>
        private delegate void ActionDelegate(ISession session, OID[] objectsOIDs);
    }
}
