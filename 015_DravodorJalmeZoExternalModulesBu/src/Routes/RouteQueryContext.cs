namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Sequential values, not flags; each one names the single manager operation that raised an
    /// event.
    /// </summary>
    public enum RouteQueryContext
    {
        None = 0,
        CreateRoutes = 1,
        StartRoutes = 2,
        SetPointFinished = 3,
        StopRoutes = 4,
        AddRoutesPointsToExistingRoutes = 5,
        DeletePoints = 6,
        CreatePointsCopiesToExecutors = 7,
        ValidateRoute = 8,
        ValidatePoints = 9,
        // Read by the routing module (040 StepCloseProcessor): the linked document is being destroyed.
        DeletingLinkedDocument = 10
    }
}
