/*
 * Wraps the session's server-side route module to delete and copy routes attached to documents and
 * to check whether the current user may stop or remove them. ServerRouteManager fetches the server
 * route manager from the session's external module manager on first use and wraps it in a
 * RouteManagerReactivator under a lock. Dispose clears that wrapper together with the cached
 * group-access setting, so the next use fetches both again. Permission checks accept a route or a
 * route point; a point is resolved to its route, which is opened and disposed within the call.
 * Copying goes through template creation in the route storage, then stamps the author and linked
 * document and attaches the copy to the document.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes
{
    public sealed class RouteManager : IDisposable
    {
        #region Data

        /// <summary>
        /// Session used for every object read and write; ServerRouteManager throws
        /// InvalidOperationException when it is null at creation time.
        /// </summary>
        IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Lazily created reactivator wrapper; null until ServerRouteManager is first read and
        /// again after Dispose.
        /// </summary>
        IRouteManager _RouteManager;

        /// <summary>
        /// Cached RoutesRoot setting read by ConsiderGroupAccessDeleteRoutes; null means it has not
        /// been read yet.
        /// </summary>
        bool? _ConsiderGroupAccessDeleteRoutes;
        /// <summary>
        /// Guards creation and disposal of _RouteManager so concurrent readers share one wrapper.
        /// </summary>
        object _LockRoot = new object();
        #endregion



        #region Constructor

        public RouteManager(IJalmeZoSession jalmeZoSession)
        {
            this._JalmeZoSession = jalmeZoSession;
        }
        #endregion

        #region Property

        /// <summary>
        /// Returns the cached wrapper, creating it on first access by requesting the IRouteManager
        /// interface of the "Business logic" module and wrapping it, together with the session, in
        /// a RouteManagerReactivator.
        /// </summary>
        public IRouteManager ServerRouteManager
        {
            get
            {
                lock (_LockRoot)
                {
                    if (_RouteManager == null)
                    {
                        if (_JalmeZoSession == null)
                            throw new InvalidOperationException();
                        
                        IRouteManager serverRouteManager = (IRouteManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
                        _RouteManager = new RouteManagerReactivator(_JalmeZoSession, serverRouteManager);
                    }
                    return _RouteManager;
                }
            }
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Picks the delete confirmation text. Only StartDate and FinishDate are fetched, in one
        /// call. An empty or unspecified OID skips the lookup and gets the generic message.
        /// </summary>
        public string GetRouteDeleteMessageQuestion(DS.OID routeOID)
        {
            string message = Resources.DeleteRoute;

            if (!DS.OIDExtensions.IsEmptyOrUnspecified(routeOID))
            {
                IPropertyValueHolder[][] properties = this._JalmeZoSession.GetObjectsProperties(new DS.OID[] { routeOID }, new DS.TPropertyTag[] 
                { 
                    Schema.Route.Attributes.StartDate.Tag, 
                    Schema.Route.Attributes.FinishDate.Tag
                });

                // Indices follow the request: [0] is the single route, [0][0] is StartDate and
                // [0][1] is FinishDate. Example: a route that is started but not finished gets the
                // active-route message; one that is started and finished gets the generic message.
                if (properties[0][0].Exists && !properties[0][1].Exists)
                    message = Resources.DeleteActiveRoute;
            }
            return message;
        }

        /// <summary>
        /// No permission check happens here; CanRemoveRoute is a separate call.
        /// </summary>
        public void DeleteRoute(DS.OID documentID, DS.OID routeID)
        {
            ServerRouteManager.RemoveRouteFormDocument(documentID, routeID);
        }

        /// <summary>
        /// Releases the wrapper under the same lock used for creation and forgets the cached
        /// group-access setting. When no wrapper was ever created, the cached setting is left as it
        /// is.
        /// </summary>
        public void Dispose()
        {
            lock (_LockRoot)
            {
                if (_RouteManager != null)
                {
                    Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _RouteManager);
                    _ConsiderGroupAccessDeleteRoutes = null;
                }
            }
        }

        /// <summary>
        /// Copies a route onto a document. It creates a template from the route inside the route
        /// storage object, under its Routes container and with the source route's display name. It
        /// then sets the current act-as user as author and the document as linked document on the
        /// copy and its points, and finally adds the copy to the document's Routes.
        /// </summary>
        public void CreateCopyRoute(DS.OID documentOID, DS.OID routeOID)
        {
            DS.OID routesStorageOID = ApplicationServer.Converters.OID.Unspecified;
            // The storage comes from a separate IRouteStorageManager interface of the same module,
            // not from ServerRouteManager.
            routesStorageOID = ((IRouteStorageManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName)).GetRouteStorage();
            
            // Display names are requested for the source route alone, so index 0 is its name.
            DS.OID routeTemplateID = CreateTemplateFromExistingRoute(routesStorageOID, routeOID, Schema.RoutesStorage.Attributes.Routes.Tag, _JalmeZoSession.GetObjectsDisplayNames(new DS.OID[] { routeOID })[0]);
            
            _JalmeZoSession.ObjectDataManager.SetProperties(routeTemplateID, new DS.ObjectProperty[] 
            { 
                ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_JalmeZoSession.ActAsUserOID, Schema.Route.Attributes.Author.Tag),
                ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(documentOID, Schema.Route.Attributes.LinkedDocument.Tag)                
            });

            DS.OID[] routePointsOID = _JalmeZoSession.ObjectDataManager.GetChildren(routeTemplateID, Schema.Route.Attributes.RoutePoints.Tag);
            // With no route points there is nothing to stamp, and the copy is still attached to
            // the document below.
            if (routePointsOID != null && routePointsOID.Length > 0)
            _JalmeZoSession.ObjectDataManager.SetProperties(routePointsOID, new DS.ObjectProperty[]
            {
                ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_JalmeZoSession.ActAsUserOID, Schema.RoutePoint.Attributes.Author.Tag),
                ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(documentOID, Schema.RoutePoint.Attributes.LinkedDocument.Tag)                
            });

            // Attaching to the document comes last, after the author and link have been written.
            _JalmeZoSession.ObjectDataManager.AddChild(documentOID, Schema.Document.Attributes.Routes.Tag, routeTemplateID);
        }

        /// <summary>
        /// Creates a template from routeOID under parentObjectOID's containerTag and sets its
        /// display name to routeName. Both writes run inside a transaction that is begun only if
        /// none exists, and Commit runs only when a transaction object was returned. Returns
        /// Unspecified when the server manager does not implement IRouteManager3.
        /// </summary>
        public DS.OID CreateTemplateFromExistingRoute(DS.OID parentObjectOID, DS.OID routeOID, DS.TPropertyTag containerTag, string routeName)
        {
            DS.OID routeObject = ApplicationServer.Converters.OID.Unspecified;
            IRouteManager3 routeManager3 = ServerRouteManager as IRouteManager3;
            if (routeManager3 != null)
            {
                using (ApplicationServer.ITransaction transaction = _JalmeZoSession.TransactionManager.BeginTransactionIfNotExist())
                {
                    routeObject = routeManager3.CreateTemplateFromExistingRoute(parentObjectOID, containerTag, routeOID);
                    _JalmeZoSession.ObjectDataManager.SetProperties(routeObject, new DS.ObjectProperty[] 
                    { 
                    ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(routeName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)
                    });
                    if (transaction != null)
                        transaction.Commit();
                }
            }
            return routeObject;
        }

        /// <summary>
        /// Decides whether the current user may stop a route. The route must be started, unfinished
        /// and have an author. The author, members of Administrators and members of the
        /// workflow-cancellation group may then stop it. Members of the delete-routes group may
        /// stop it too when ConsiderGroupAccessDeleteRoutes is on. A route point is answered for
        /// its route, and any other category gives false.
        /// </summary>
        public bool CanStopRoute(IObjectHolder route)
        {
            if (route == null)
                return false;
            #region Route
            if (route.Category.IsOrInheritedFrom(Schema.Route.Category.OID))
            {
                if (!IsRouteStarted(route))
                    return false;

                if (route[Schema.Route.Attributes.FinishDate.Tag].Exists)
                    return false;

                IObjectPropertyHolder authorProperty = route[Schema.Route.Attributes.Author.Tag];
                if (authorProperty == null || !authorProperty.Exists)
                    return false;

                if (ApplicationServer.Converters.OID.Equals(authorProperty.OID, _JalmeZoSession.ActAsUserOID))
                    return true;

                // Results come back in request order: [0] is Administrators, [1] is the
                // delete-routes group and [2] is workflow cancellation.
                bool[] groups = _JalmeZoSession.IsUserInGroups(new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Schema.Groups.Objects.GroupDeleteRoutesInDocuments, Schema.Groups.Objects.GroupWorkflowCancellation });

                if (groups[0] || groups[2])
                    return true;

                // Example: a non-author who is only in the delete-routes group gets true only when
                // the RoutesRoot setting is true.
                if (ConsiderGroupAccessDeleteRoutes && groups[1])
                    return true;

            }
            #endregion
            #region RoutePoint
            else if (route.Category.IsOrInheritedFrom(Schema.RoutePoint.Category.OID))
            {
                IObjectPropertyHolder routeHolder = route[Schema.RoutePoint.Attributes.Route.Tag];
                if (routeHolder != null && routeHolder.Exists)
                    using (IObjectHolder routeObject = _JalmeZoSession.OpenObject(routeHolder.OID))
                        return CanStopRoute(routeObject);
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Opens the route with only Author and StartDate loaded, the two properties the holder
        /// overload reads for a route, and disposes it after the check. Empty or unspecified ids
        /// give false.
        /// </summary>
        public bool CanRemoveRoute(DS.OID routeID)
        {
            if (DS.OIDExtensions.IsEmptyOrUnspecified(routeID))
                return false;

            using (IObjectHolder routeObject = this._JalmeZoSession.OpenObject(routeID, new DS.TPropertyTag[] { Schema.Route.Attributes.Author.Tag, Schema.Route.Attributes.StartDate.Tag}))
                return CanRemoveRoute(routeObject);
        }

        /// <summary>
        /// Decides whether the current user may remove a route. The route needs an author, and
        /// Administrators members always may remove it. With ConsiderGroupAccessDeleteRoutes on,
        /// anyone may remove an unstarted route, and delete-routes group members may also remove a
        /// started one. With it off, only the author may. A route point defers to its route.
        /// </summary>
        public bool CanRemoveRoute(IObjectHolder route)
        {
            if (route == null)
                return false;

            #region Route
            if (route.Category.IsOrInheritedFrom(Schema.Route.Category.OID))
            {
                IObjectPropertyHolder authorProperty = route[Schema.Route.Attributes.Author.Tag];
                if (authorProperty == null || !authorProperty.Exists)
                    return false;

                bool[] groups = _JalmeZoSession.IsUserInGroups(new DS.OID[] { ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Schema.Groups.Objects.GroupDeleteRoutesInDocuments});
                    
                if (groups[0])
                    return true;

                // Example: with the setting on, a started route and a user outside the group, the
                // result is false even when the user is the author.
                if (ConsiderGroupAccessDeleteRoutes)
                    return !IsRouteStarted(route) || groups[1];

                return ApplicationServer.Converters.OID.Equals(authorProperty.OID, _JalmeZoSession.ActAsUserOID);
            }
            #endregion
            #region RoutePoint
            else if (route.Category.IsOrInheritedFrom(Schema.RoutePoint.Category.OID))
            {
                IObjectPropertyHolder routeHolder = route[Schema.RoutePoint.Attributes.Route.Tag];
                if (routeHolder != null && routeHolder.Exists)
                    using (IObjectHolder routeObject = _JalmeZoSession.OpenObject(routeHolder.OID))
                        return CanRemoveRoute(routeObject);
            }
            #endregion
            return false;
        }

        /// <summary>
        /// A route counts as started once its StartDate property exists; the date itself is not
        /// read.
        /// </summary>
        public bool IsRouteStarted(IObjectHolder route)
        {
            return route[Schema.Route.Attributes.StartDate.Tag].Exists;
        }


        /// <summary>
        /// Read once from the RightDeleteRoutesInDocuments flag of RoutesRoot and cached until
        /// Dispose. A missing property or any result shape other than one row with one value counts
        /// as false. Unlike ServerRouteManager, this is not read under the lock.
        /// </summary>
        public bool ConsiderGroupAccessDeleteRoutes
        {
            get
            {
                if (!_ConsiderGroupAccessDeleteRoutes.HasValue)
                {
                    IPropertyValueHolder[][] parameter = this._JalmeZoSession.GetObjectsProperties(new DS.OID[] { Schema.RoutesRoot.OID }, new DS.TPropertyTag[] { Schema.RoutesRoot.Attributes.RightDeleteRoutesInDocuments.Tag });
                    if (parameter != null && parameter.Length == 1 && parameter[0] != null && parameter[0].Length == 1 && parameter[0][0].Exists)
                        _ConsiderGroupAccessDeleteRoutes = parameter[0][0].Property.GetbVal();
                    else
                        _ConsiderGroupAccessDeleteRoutes = false;
                }
                return _ConsiderGroupAccessDeleteRoutes.Value;
            }
        }
        #endregion
    }
}
