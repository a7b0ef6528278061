/*
 * Builds on IRoutePointControl with a form that exposes its action manager, in-place form and
 * object container view. Callers can swap the column value provider, the route filter and
 * ReadOnly, and get events before objects are created, edited or deleted and before the container
 * loads.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public interface IRoutePointManagmentInplaceForm : IRoutePointControl
    {
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionManager ActionManager { get; }

        /// <summary>
        /// Handlers of these CancelEventHandler events can set Cancel on the CancelEventArgs to
        /// veto the step. BeforeLoadContainer is a plain EventHandler and offers no veto.
        /// </summary>
        event System.ComponentModel.CancelEventHandler BeforeCreateObject;
        event System.ComponentModel.CancelEventHandler BeforeEditObject;
        event System.ComponentModel.CancelEventHandler BeforeDeleteObject;
        event EventHandler BeforeLoadContainer;
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceForm InplaceForm { get; }
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IColumnValueProvider DefaultColumnValueProvider { get; }
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IColumnValueProvider ColumnValueProvider { get; set; }
        RouteFilter RouteFilter { get; set; }
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerView ObjectContainerView { get;}
        bool ReadOnly { get; set; }
    }
}
