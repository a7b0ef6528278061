namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Actions of <see cref="ReservedNumberStorageInplaceForm"/>: those of an object container list.
    /// </summary>
    public static class ReservedNumberStorageFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get { return ObjectContainerInplaceFormActions.ActionInfos; }
        }
    }
}
