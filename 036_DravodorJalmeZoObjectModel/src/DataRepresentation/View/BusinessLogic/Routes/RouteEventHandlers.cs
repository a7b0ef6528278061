namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Handles notification after a route is created.
    /// </summary>
    public delegate void AfterRouteCreatedEventHandler(object sender, AfterRouteCreatedEventArgs e);

    /// <summary>
    /// Handles notification after a route is started.
    /// </summary>
    public delegate void AfterRouteStartEventHandler(object sender, AfterRouteStartEventArgs e);

    /// <summary>
    /// Handles notification before a route is started.
    /// </summary>
    public delegate void BeforeRouteStartEventHandler(object sender, BeforeRouteStartEventArgs e);
}
