using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Provides support for dialog, which handles route point creation.
    /// </summary>
    public interface IRoutePointCreationHelper : IDisposable
    {
        /// <summary>
        /// Gets or sets the session.
        /// </summary>
        /// <value>The session.</value>
        IJalmeZoSession Session { get; set; }

        /// <summary>
        /// Gets or sets the form manager.
        /// </summary>
        /// <value>The form manager.</value>
        IFormManager FormManager { get; set; }

        /// <summary>
        /// Gets or sets the main route category description.
        /// </summary>
        /// <value>The category description.</value>
        ICategoryDescriptionHolder RoutePointsCategory { get; set; }

        /// <summary>
        /// Gets the route object.
        /// </summary>
        /// <value>The route object.</value>
        IObjectHolder RouteObject { get; }

        /// <summary>
        /// Gets or sets the object category.
        /// </summary>
        /// <value>The object category.</value>
        ICategoryDescriptionHolder RouteObjectCategory { get; set; }

        /// <summary>
        /// Gets or sets the route point object.
        /// </summary>
        /// <value>The route point object.</value>
        IObjectHolder RoutePointObject { get; set; }

        /// <summary>
        /// Gets a value indicating whether [route started].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [route started]; otherwise, <c>false</c>.
        /// </value>
        bool RouteStarted { get; }

        /// <summary>
        /// Gets or sets the container object.
        /// </summary>
        /// <value>The container object.</value>
        IObjectHolder DocumentObject { get; set; }

        /// <summary>
        /// Gets the route point form.
        /// </summary>
        /// <value>The route point form.</value>
        IWindowForm RoutePointForm { get; }

        /// <summary>
        /// Gets or sets the site notified about created routes and route points.
        /// </summary>
        IRoutePointCreationHelperSite Site { get; set; }

        /// <summary>
        /// Shows the route wizard.
        /// </summary>
        void ShowRouteWizard(string caption);

        /// <summary>
        /// Gets or sets the restrict user group. UseGroup to limit 
        /// address book for some user group.
        /// </summary>
        /// <value>The user group OID.</value>
        OID RestrictUserGroup { get; set; }

        /// <summary>
        /// Gets or sets the show address books for executor.
        /// </summary>
        bool ShowAddressBooks { get; set; }

        /// <summary>
        /// Gets or sets the show Routing address books for executor.
        /// </summary>
        bool ShowRoutingAddressBooks { get; set; }

        /// <summary>
        /// If isn't null, the route point will be created for specified user OID
        /// (which executor is not belong to created routepoint) without showing wizard.
        /// </summary>
        OID? ExecutorOIDForSendToRevision { get; set; }
    }

    /// <summary>
    /// Callback target for IRoutePointCreationHelper.Site. The helper reports each route object it
    /// creates and then each route point created in that route, so an implementer can attach the
    /// objects to its own view or container. OnRouteObjectPointCreated receives both the route and
    /// the point, so a handler does not need OnRouteObjectCreated to have run first to know which
    /// route the point belongs to. OnRouteRevisionPageLoad is called only for the revision and
    /// subroute operations named in its summary, and receives the form being loaded so the site can
    /// adjust it before the user sees it. Implementations should not block, because they run inside
    /// the creation flow.
    /// </summary>
    public interface IRoutePointCreationHelperSite
    {
        /// <summary>
        /// Occurs when route object is created.
        /// </summary>
        void OnRouteObjectCreated(IObjectHolder routeObject);
        /// <summary>
        /// Occurs when route object point is created.
        /// </summary>
        void OnRouteObjectPointCreated(IObjectHolder routeObject, IObjectHolder routeObjectPoint);
        /// <summary>
        /// Called when a RoutePoint is created during ReviseDirect, ReviseIndirect, Subroute or ForceSubroute operations
        /// </summary>
        void OnRouteRevisionPageLoad(IForm form);
    }
}
