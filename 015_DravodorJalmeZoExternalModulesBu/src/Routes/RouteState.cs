/*
 * Route lifecycle values. 0 is None, the value of an unassigned RouteState field.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public enum RouteState
    {
        None = 0,
        NotStarted = 1,
        Executing = 2,
        Closed = 3
    }
}
