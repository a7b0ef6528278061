using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Raised before a route is started.
    /// </summary>
    public class BeforeRouteStartEventArgs : EventArgs
    {
    }
}
