using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Carries the state needed to save a route point later: neighbouring point OIDs, the route,
    /// and flags for starting or validating the route and closing the point. Set the flags and
    /// points before the save runs, because the save reads them then. RouteObject is write-only,
    /// and RouteOID is the value to read afterwards. Saved is the place for follow-up work, because
    /// forms are removed from the form manager after the save.
    /// </summary>
    public interface IRoutePointDefferedSaver
    {
        /// <summary>
        /// Occurs when route is started.
        /// </summary>
        event EventHandler RouteStarted;

        /// <summary>
        /// Occurs when route point is saved. This is optional. Subscribe on saved 
        /// when you need to perform some subsequent actions on saving our form.
        /// Forms in the form manager are removed after call save, thus if you need
        /// to show some content, you shouldn't write it in the OnAfterSave method.
        /// Save event is correct place to this.
        /// 
        /// For example file attachment's IFile form on saving adds itself to the
        /// container. So you can process added attachments in the Save method
        /// handler.
        /// </summary>
        event EventHandler Saved;

        /// <summary>
        /// Occurs when route point is disposed.
        /// </summary>
        event EventHandler Disposed;
        
        /// <summary>
        /// Gets or sets the prev points.
        /// </summary>
        /// <value>The prev points.</value>
        OID[] PrevPoints { get; set; }
        /// <summary>
        /// Gets or sets the next points.
        /// </summary>
        /// <value>The next points.</value>
        OID[] NextPoints { get; set; }
        /// <summary>
        /// Sets the RouteObject.
        /// </summary>
        /// <value>The route object.</value>
        IObjectHolder RouteObject { set; }
        /// <summary>
        /// Gets the route OID.
        /// </summary>
        OID RouteOID { get; }
        /// <summary>
        /// Gets a value indicating whether [start route].
        /// </summary>
        /// <value><c>true</c> if [start route]; otherwise, <c>false</c>.</value>
        bool StartRoute { get; set; }

        /// <summary>
        /// Gets a value indicating whether [validate route].
        /// </summary>
        /// <value><c>true</c> if [validate route]; otherwise, <c>false</c>.</value>
        bool ValidateRoute { get; set; }

        /// <summary>
        /// Gets a value indicating whether [close point].
        /// </summary>
        /// <value><c>true</c> if [close point]; otherwise, <c>false</c>.</value>
        bool ClosePoint { get; set; }
    }
}
