namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm
{
    /// <summary>
    /// The site a route designer form is hosted in.
    /// </summary>
    public interface IRouteDesignerFormSite
    {
    }
}
