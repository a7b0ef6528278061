/*
 * Wraps one route-point object and exposes its own state and its route's state for the current
 * act-as user. The owning route is resolved lazily from the point's Route reference, or from its
 * parent when that reference is absent. On first use, a route manager is created and wrapped in a
 * reference-counted ObjRefControl, and Dispose releases the route and the manager where this
 * holder owns them. Next and previous points of a saved point are fetched from the route manager
 * and cached until ReloadData; for a new point (IsNew) they are only what was assigned. ClosePoint
 * finishes the point on the server and resets its cached properties.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes
{
    public sealed class RoutePointHolder : IDisposable
    {
        #region Data

        /// <summary>
        /// The wrapped point; Dispose never disposes it.
        /// </summary>
        readonly IObjectHolder _RoutePointObjectHolder;
        /// <summary>
        /// True only when RouteObject opened _RouteObject itself, so Dispose closes only routes
        /// this holder opened; a route passed in through the setter stays with the caller.
        /// </summary>
        bool _NeedToDisposeRouteObject;
        IObjectHolder _RouteObject;
        /// <summary>
        /// Takes one AddRef on creation, matched by the single Release in Dispose.
        /// </summary>
        ObjRefControl<IRouteManager> _RouteManager;
        /// <summary>
        /// Cached IsDesignMode result; nothing resets it, Dispose included.
        /// </summary>
        bool? _IsDesignMode;
        /// <summary>
        /// Cached neighbour ids; null means not fetched yet or cleared by ReloadData.
        /// </summary>
        DS.OID[] _NextPoints;
        DS.OID[] _PreviousPoints;
        /// <summary>
        /// Set by ClosePoint so IsPointClosed reports true before a reloaded FinishDate is seen;
        /// cleared by Dispose.
        /// </summary>
        bool _PointClosed;
        #endregion



        #region Property

        public IObjectHolder RoutePoint
        {
            get
            {
                return _RoutePointObjectHolder;
            }
        }

        public RoutePointHolder(IObjectHolder routePointObjectHolder)
        {
            this._RoutePointObjectHolder = routePointObjectHolder;
        }


        /// <summary>
        /// With a Route reference on the point, the route is opened through the session, cached and
        /// marked for disposal. Without one, the point's parent is returned when its category is or
        /// inherits Route, and null is returned otherwise. That parent is not cached, so each read
        /// asks for Parent again. Throws when there is no point.
        /// </summary>
        public IObjectHolder RouteObject
        {
            get
            {
                if (this.RoutePoint == null)
                    throw new InvalidOperationException();

                if (_RouteObject == null)
                {
                    IObjectPropertyHolder routeHolder = RoutePoint[Schema.RoutePoint.Attributes.Route.Tag];
                    if (routeHolder == null || !routeHolder.Exists)
                    {
                        IObjectHolder parentObjectHolder = this.RoutePoint.Parent;
                        if (parentObjectHolder == null)
                            return null;
                        if (parentObjectHolder.Category.IsOrInheritedFrom(Schema.Route.Category.OID))
                            return parentObjectHolder;
                        return null;
                    }

                    _RouteObject = RoutePoint.Session.OpenObject(routeHolder.OID);
                    _NeedToDisposeRouteObject = true;
                }
                return _RouteObject;
            }
            set
            {
                // Clears the ownership flag, so an assigned route is never disposed by this
                // holder.
                _NeedToDisposeRouteObject = false;
                _RouteObject = value;
            }
        }

        /// <summary>
        /// On first read, takes the session's "Business logic" IRouteManager interface, wraps it in
        /// a RouteManagerReactivator and then in an ObjRefControl that holds one reference; callers
        /// use .Obj. Reading it after Dispose creates a new one.
        /// </summary>
        public ObjRefControl<IRouteManager> RouteManager
        {
            get
            {
                if (_RouteManager == null)
                {
                    IJalmeZoSession session = RoutePoint.Session;
                    IRouteManager serverRouteManager = (IRouteManager)session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
                    IRouteManager reactivatableRouteManage = new RouteManagerReactivator(session, serverRouteManager);

                    _RouteManager = new ObjRefControl<IRouteManager>(reactivatableRouteManage);
                    _RouteManager.AddRef();
                }
                return _RouteManager;
            }
        }

        /// <summary>
        /// True when the route's Author equals the session's ActAsUserOID. False when there is no
        /// route, the Author attribute is unknown or it has no value.
        /// </summary>
        public bool IsCurrentUserRouteAuthor
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectHolder routeObject = RouteObject;
                if (routeObject == null)
                    return false;

                IObjectPropertyHolder authorProperty = routeObject[Schema.Route.Attributes.Author.Tag];
                if (authorProperty.Attribute == null || !authorProperty.Exists)
                    return false;

                return DS.OIDExtensions.IsEquals(authorProperty.OID, RoutePoint.Session.ActAsUserOID);
            }
        }

        /// <summary>
        /// Computed once. With a route, design mode means the route has no LinkedDocument, so a
        /// route attached to a document is not in design mode. With no route, it is whether the
        /// user belongs to Administrators.
        /// </summary>
        public bool IsDesignMode
        {
            get
            {
                if (!_IsDesignMode.HasValue)
                {
                    if (RouteObject != null)
                    {
                        IObjectPropertyHolder property = RouteObject[Schema.Route.Attributes.LinkedDocument.Tag];
                        _IsDesignMode = !property.Exists;
                    }
                    else
                        _IsDesignMode = RoutePoint.Session.IsUserInGroups(new DS.OID[] { Objects.AdministratorsGroupOID })[0];
                }
                return _IsDesignMode.Value;
            }
        }

        /// <summary>
        /// True once the ExecutorExaminationDate property exists; its value is not read.
        /// </summary>
        public bool IsExecutorExamined
        {
            get
            {
                IObjectPropertyHolder examinationDateProperty = RoutePoint[Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag];
                return examinationDateProperty != null && examinationDateProperty.Exists;
            }
        }

        /// <summary>
        /// False when the Active attribute is unknown or unset; otherwise the stored bool.
        /// </summary>
        public bool IsPointActive
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder activeProperty = RoutePoint[Schema.RoutePoint.Attributes.Active.Tag];
                if (activeProperty.Attribute == null || !activeProperty.Exists)
                    return false;

                return activeProperty.BoolValue;
            }
        }

        /// <summary>
        /// FinishDate converted to local time, or null when the attribute is unknown or unset.
        /// </summary>
        public DateTime? DateFinish
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder finishDateProperty = RoutePoint[Schema.RoutePoint.Attributes.FinishDate.Tag];
                if (finishDateProperty.Attribute == null || !finishDateProperty.Exists)
                    return null;

                return finishDateProperty.DateValue.ToLocalTime();
            }
        }

        public bool IsPointClosed
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                // Closed when FinishDate exists or when ClosePoint was called on this holder since
                // its last Dispose.
                return DateFinish != null || _PointClosed;
            }
        }

        /// <summary>
        /// True when the route has a FinishDate; false with no route or when the attribute is
        /// unknown.
        /// </summary>
        public bool IsRouteClosed
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectHolder routeObject = RouteObject;
                if (routeObject == null)
                    return false;

                IObjectPropertyHolder finishDateProperty = routeObject[Schema.Route.Attributes.FinishDate.Tag];
                if (finishDateProperty.Attribute == null)
                    return false;

                return finishDateProperty.Exists;
            }
        }

        /// <summary>
        /// Active means started and not finished: IsRouteClosed is checked first, then StartDate
        /// must exist. Example: a route with both dates set gives false.
        /// </summary>
        public bool IsRouteActive
        {
            get
            {
                if (IsRouteClosed)
                    return false;

                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectHolder routeObject = RouteObject;
                if (routeObject == null)
                    return false;

                IObjectPropertyHolder startDateProperty = routeObject[Schema.Route.Attributes.StartDate.Tag];
                if (startDateProperty.Attribute == null)
                    return false;

                return startDateProperty.Exists;
            }
        }

        public DS.OID? Executor
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder executorProperty = RoutePoint[Schema.RoutePoint.Attributes.Executor.Tag];
                if (executorProperty.Attribute == null || !executorProperty.Exists)
                    return null;

                return executorProperty.OID;
            }
        }
        
        /// <summary>
        /// Compares the Executor with the session's ActAsUserOID; a point without an executor gives
        /// false.
        /// </summary>
        public bool IsCurrentUserExecutor
        {
            get
            {
                DS.OID? executorOID = Executor;
                if (executorOID == null)
                    return false;

                return OID.Equals(executorOID.Value, RoutePoint.Session.ActAsUserOID);
            }
        }

        /// <summary>
        /// A new point always counts as authored by the current user; otherwise the point's Author
        /// must equal ActAsUserOID.
        /// </summary>
        public bool IsCurrentUserAuthor
        {
            get
            {
                if (IsNew)
                    return true;

                DS.OID? authorOID = Author;
                if (authorOID == null)
                    return IsNew;

                return OID.Equals(authorOID.Value, RoutePoint.Session.ActAsUserOID);
            }
        }


        public DS.OID? Author
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder authorProperty = RoutePoint[Schema.RoutePoint.Attributes.Author.Tag];
                if (authorProperty == null || authorProperty.Attribute == null || !authorProperty.Exists)
                    return null;

                return authorProperty.OID;
            }
        }

        public DS.OID? LinkedDocument
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder linkedDocumentProperty = RoutePoint[Schema.RoutePoint.Attributes.LinkedDocument.Tag];
                if (linkedDocumentProperty.Attribute == null || !linkedDocumentProperty.Exists)
                    return null;

                return linkedDocumentProperty.OID;
            }
        }

       
        /// <summary>
        /// Reads EstimatedFinishDate, the same tag EstimatedDate reads, converted to local time.
        /// </summary>
        public DateTime? FinishDeadLine
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder finishDeadlnieProperty = RoutePoint[Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag];
                if (finishDeadlnieProperty.Attribute == null || !finishDeadlnieProperty.Exists)
                    return null;
                return finishDeadlnieProperty.DateValue.ToLocalTime();
            }
        }


        public DateTime? EstimatedDate
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder estimatedDateProperty = RoutePoint[Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag];
                if (estimatedDateProperty.Attribute == null || !estimatedDateProperty.Exists)
                    return null;

                return estimatedDateProperty.DateValue.ToLocalTime();
            }
        }

       
        /// <summary>
        /// Returns an empty string rather than null when the attribute is unknown or unset; Subject
        /// follows the same rule.
        /// </summary>
        public string Content
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder contentProperty = RoutePoint[Schema.RoutePoint.Attributes.Content.Tag];
                if (contentProperty.Attribute == null || !contentProperty.Exists)
                    return string.Empty;

                return contentProperty.StringValue;
            }
        }

        public string Subject
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                IObjectPropertyHolder subjectProperty = RoutePoint[Schema.RoutePoint.Attributes.Subject.Tag];
                if (subjectProperty.Attribute == null || !subjectProperty.Exists)
                    return string.Empty;

                return subjectProperty.StringValue;
            }
        }

        /// <summary>
        /// With no route, returns a new empty array. For a saved point, the ids are fetched once
        /// from the route manager with RouteFilter.None and cached. For a new point, the getter
        /// returns whatever was assigned, which may be null.
        /// </summary>
        public DS.OID[] NextPoints
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                if (RouteObject == null)
                    return new DS.OID[0];

                if (!IsNew && _NextPoints == null)
                    _NextPoints = RouteManager.Obj.GetNextRoutePoints(RouteObject.Id, RoutePoint.Id, RouteFilter.None);

                return _NextPoints;
            }
            set
            {
                // Neighbours of saved points come from the server, so only new points may have
                // them set locally.
                if (!IsNew)
                    throw new InvalidOperationException();

                _NextPoints = value;
            }
        }


        public DS.OID[] PreviousPoints
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                if (RouteObject == null)
                    return new DS.OID[0];

                // Same rule as NextPoints: fetched once for saved points, returned as assigned for
                // new ones.
                if (!IsNew && _PreviousPoints == null)
                    _PreviousPoints = RouteManager.Obj.GetPreviousRoutePoints(RouteObject.Id, RoutePoint.Id, RouteFilter.None);

                return _PreviousPoints;
            }
            set
            {
                if (!IsNew)
                    throw new InvalidOperationException();

                _PreviousPoints = value;
            }
        }

        /// <summary>
        /// Reads the Route schema's StartDate tag from the point itself; false with no route or an
        /// unknown attribute.
        /// </summary>
        public bool IsPointWasStarted
        {
            get
            {
                if (RoutePoint == null)
                    throw new InvalidOperationException();

                if (RouteObject == null)
                    return false;

                IObjectPropertyHolder startDateProperty = RoutePoint[Schema.Route.Attributes.StartDate.Tag];
                if (startDateProperty.Attribute == null)
                    return false;

                return startDateProperty.Exists;
            }
        }

        /// <summary>
        /// Finishes the point on the server through its route, so a resolvable RouteObject is
        /// required. It then resets the session cache for the point's properties so later reads
        /// fetch fresh values. The flag reports the point as closed in the meantime.
        /// </summary>
        public void ClosePoint()
        {
            RouteManager.Obj.SetPointFinished(RouteObject.Id, new DS.OID[] {RoutePoint.Id});
            RoutePoint.Session.CacheManager.ResetProperties(RoutePoint.Id, new DS.TPropertyTag[0]);
            _PointClosed = true;
        }

        public bool IsNew { get; set; }

        /// <summary>
        /// Closes a route only if this holder opened it, releases the manager reference and clears
        /// the closed flag. The cached neighbours and IsDesignMode are kept.
        /// </summary>
        public void Dispose()
        {
            if (_NeedToDisposeRouteObject)
                Disposable.TryDisposeAndClear(ref _RouteObject);
            if (_RouteManager != null)
            {
                _RouteManager.Release();
                _RouteManager = null;
            }
            _PointClosed = false;
        }

        /// <summary>
        /// Clears only the neighbour caches, so the next read of a saved point asks the route
        /// manager again.
        /// </summary>
        public void ReloadData()
        {
            _NextPoints = null;
            _PreviousPoints = null;
        }
        #endregion

        /// <summary>
        /// True when the point is active, has both Executor and Executors set, and lists the act-as
        /// user among the Executors, provided that user is neither the hard-coded OID below nor the
        /// Executor itself. Example: with Executors {A, B} and Executor B, user A gets true and
        /// user B gets false.
        /// </summary>
        public bool IsExecutionToDepartment
        {
            get
            {
                if (RoutePoint == null)
                    return false;
                if (!IsPointActive)
                    return false;

                if (!RoutePoint[Schema.RoutePoint.Attributes.Executor.Tag].Exists || !RoutePoint[Schema.RoutePoint.Attributes.Executors.Tag].Exists)
                    return false;
                
                DS.OID[] userList = RoutePoint[Schema.RoutePoint.Attributes.Executors.Tag].OIDs;   

                bool isContains = false;
                // The scan keeps going after a match; only whether any entry matched matters.
                for (int i = 0; i < userList.Length; i++)
                {
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(userList[i], RoutePoint.Session.ActAsUserOID))
                    {
                        isContains = true;
                    }
                }

                if (!isContains)
                    return false;
                
                DS.OID executionOID = RoutePoint[Schema.RoutePoint.Attributes.Executor.Tag].OID;

                DS.OID departmentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000CF64ADF47C9741DDA26DAC68EAF0F7D5");
                if (DS.OIDExtensions.IsEquals(RoutePoint.Session.ActAsUserOID, departmentOID))
                    return false;

                if (DS.OIDExtensions.IsEquals(RoutePoint.Session.ActAsUserOID, executionOID))
                    return false;
                
                return true;
            }
        }

        /// <summary>
        /// True for members of the view-all-routes group or Administrators; the indices follow the
        /// request order.
        /// </summary>
        public bool CanViewAllRoutes
        {
            get
            {
                bool[] list = this.RoutePoint.Session.IsUserInGroups(new DS.OID[] 
                { 
                    Schema.Groups.Objects.GroupRouteViewAllRoutesOID,
                    Objects.AdministratorsGroupOID
                });

                return list[0] || list[1];
            }
        }
    }
}
