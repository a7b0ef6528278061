namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2;

    /// <summary>
    /// Selection context of the grouped views container form: the single object shown in the
    /// form area (the source of the selected report), with the before/after select events.
    /// The same single-object context as the selection form's.
    /// </summary>
    public class GroupedViewsContainerFormSelectionContext : ObjectContainerSelectionForm2SelectionContext
    {
    }
}
