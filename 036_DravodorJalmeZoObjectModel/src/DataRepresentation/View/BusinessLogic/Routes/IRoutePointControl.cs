using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Provides supporting of objects, which support routes.
    /// </summary>
    public interface IRoutePointControl
    {
        /// <summary>
        /// Gets the warning message.
        /// </summary>
        /// <value>The warning message.</value>
        string WarningMessage { get; }
        /// <summary>
        /// Gets a value indicating whether [is user executor].
        /// </summary>
        /// <value><c>true</c> if [is user executor]; otherwise, <c>false</c>.</value>
        bool IsCurrentUserExcutor { get; }
        /// <summary>
        /// Gets a value indicating whether [is user autor].
        /// </summary>
        /// <value><c>true</c> if [is user autor]; otherwise, <c>false</c>.</value>
        bool IsCurrentUserAuthor { get; }

        /// <summary>
        /// Gets the author of the route point.
        /// </summary>
        /// <value>The author.</value>
        OID? Author { get; set; }

        /// <summary>
        /// Gets the executor of the route point.
        /// </summary>
        /// <value>The executor.</value>
        OID? Executor { get; set;}

        /// <summary>
        /// Gets a value indicating whether [is user route author].
        /// </summary>
        /// <value><c>true</c> if [is user route author]; otherwise, <c>false</c>.</value>
        bool IsCurrentUserRouteAuthor { get; }
        /// <summary>
        /// Gets a value indicating whether [is route active].
        /// </summary>
        /// <value><c>true</c> if [is route active]; otherwise, <c>false</c>.</value>
        bool IsRouteActive { get; }

        /// <summary>
        /// Gets a value indicating whether [is point active].
        /// </summary>
        /// <value><c>true</c> if [is point active]; otherwise, <c>false</c>.</value>
        bool IsPointActive { get; }
       
        /// <summary>
        /// Gets/sets finish deadline date.
        /// </summary>
        DateTime? FinishDeadLine { get; set; }
        /// <summary>
        /// Occurs when FinishDeadline is changed.
        /// </summary>
        event EventHandler OnFinishDeadLineChanged;

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        string Content { get; set; }
        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        string Subject { get; set; }
        /// <summary>
        /// Gets the date finish.
        /// </summary>
        /// <value>The date finish.</value>
        DateTime? DateFinish { get; }
        /// <summary>
        /// Gets the next points.
        /// </summary>
        /// <value>The next points.</value>
        OID[] NextPoints { get; set; }
        /// <summary>
        /// Gets the prev points.
        /// </summary>
        /// <value>The prev points.</value>
        OID[] PreviousPoints { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ObjectModel.DataRepresentation.Routes.IRoutePointControl"/> is closed.
        /// </summary>
        /// <value><c>true</c> if closed; otherwise, <c>false</c>.</value>
        bool IsPointClosed { get; set; }
        /// <summary>
        /// Read-only unlike IsPointClosed: a point can be closed from this control, but the route's
        /// closed state is only reported. Together with IsRouteActive and IsPointActive it tells
        /// the form what the current user may still change. Check it before enabling actions that
        /// would alter a route that is already closed.
        /// </summary>
        bool IsRouteClosed { get;}
		/// <summary>
		/// Gets or sets the estimate date.
		/// </summary>
		/// <value>The estimate date.</value>
        DateTime? EstimatedDate { get; set; }
        /// <summary>
        /// Creates a form to edit a new route point.
        /// The optional createdObject being returned may
        /// contain an identifier for an existing object,
        /// which can be just updated by the form now.
        /// </summary>
        IWindowForm CreateRoutePoint(ICategoryDescriptionHolder routePointCategory, out IObjectHolder createdObject);
        /// <summary>
        /// Gets or sets the parent route form.
        /// </summary>
        /// <value>
        /// The parent route form.
        /// </value>
        IRoutePointControl ParentPointForm { get; set; }
        /// <summary>
        /// Gets the route point deffered save.
        /// </summary>
        /// <value>The deffered saver.</value>
        IRoutePointDefferedSaver DefferedSaver { get; }
        /// <summary>
        /// Gets the route point deffered closer object.
        /// </summary>
        IRoutePointDefferedCloser DefferedCloser { get; }
        /// <summary>
        /// Gets the route object.
        /// </summary>
        /// <value>The route object.</value>
        IObjectHolder RouteObject { get; set; }
        /// <summary>
        /// Gets the linked document in the form.
        /// </summary>
        /// <value>The linked document.</value>
        OID? LinkedDocument { get; set; }
        /// <summary>
        /// Specifies when the user confirms that he has different attachments copy than the main document
        /// has.
        /// </summary>
        bool IsExecutorExamined { get;}

        /// <summary>
        /// Reference to the external route manager that performs route operations for this point.
        /// Get-only, so the control owns how this reference is obtained and kept. The same manager
        /// type is passed to CreateRoutePointHelper and to
        /// IRoutePointExecutorArrangerControl.ApplyRouteArrange, so callers working on one point
        /// should use this instance rather than a second one. Deferred saving and closing go
        /// through DefferedSaver and DefferedCloser, not through this property.
        /// </summary>
        Data.ExternalModules.ObjRefControl<JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager> RouteManager { get; }
    }
}
