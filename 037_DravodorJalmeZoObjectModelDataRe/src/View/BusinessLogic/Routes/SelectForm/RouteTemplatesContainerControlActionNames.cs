namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
    /// <summary>
    /// Unique names of the actions of RouteTemplatesContainerControl (its ActionManager finds them by these).
    /// </summary>
    public static class RouteTemplatesContainerControlActionNames
    {
        public const string DeleteAction = "RouteTemplatesContainerControl.DeleteAction";
        public const string EditAction = "RouteTemplatesContainerControl.EditAction";
    }
}
