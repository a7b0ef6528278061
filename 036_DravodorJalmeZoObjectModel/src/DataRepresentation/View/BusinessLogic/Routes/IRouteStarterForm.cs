/*
 * Declares a form contract whose only member is the AfterRouteStart event.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public interface IRouteStarterForm
    {
        event AfterRouteStartEventHandler AfterRouteStart;
    }
}
