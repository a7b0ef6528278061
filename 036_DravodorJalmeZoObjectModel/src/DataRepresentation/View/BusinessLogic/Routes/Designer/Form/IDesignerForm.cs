/*
 * Declares a form contract that raises OnRouteStarted through the AfterRouteStartedEventHandler
 * delegate, passing AfterRouteStartedEventArgs.
 */
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    public delegate void AfterRouteStartedEventHandler(object sender, AfterRouteStartedEventArgs e);
    public interface IDesignerForm
    {
        event AfterRouteStartedEventHandler OnRouteStarted;
    }
}
