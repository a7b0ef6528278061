using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Raised after a route has been started.
    /// </summary>
    public class AfterRouteStartEventArgs : EventArgs
    {
    }
}
