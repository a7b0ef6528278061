using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Notifies interested code when a route point form is closed. ParentDefferedSaver links it to
    /// its parent's saver.
    /// </summary>
    public interface IRoutePointDefferedCloser
    {
        /// <summary>
        /// Occurs when route point is saved. This is optional. Subscribe on saved
        /// when you need to perform some subsequent actions on closing our form.
        /// For example - ConsumatorApplication RouteContainer (this InplaceForms
        /// handles example - to perform some actions on savingnof the IRoutePointControl
        /// like - "secretary" will open form with route point for particullary document,
        /// but it will not show the tab for RoutePointForm, because the creation of route
        /// point was not complete. This event is proper place for show re-read and show TableForm
        /// with prepared content. Of course - we need to re-assign ISite for this flow over
        /// the RouteForm, but this is not the problem. Informations about RoutePoints is
        /// held per Document per Route basis, this flow every preparation can handle'll
        /// over the RouteForm.)
        /// </summary>
        event EventHandler Saved;

        /// <summary>
        /// Sets properties from parent point, which ensure that deffered save'll
        /// will be done in correct order.
        /// </summary>
        /// <value>The parent point.</value>
        IRoutePointDefferedSaver ParentDefferedSaver
        {
            // Set it before closing starts, so the parent point is saved before this one and the
            // saves run in the right order.
            get;
            set;
        }
    }
}
