namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionAdd = "ActionAdd";
        public const string ActionDelete = "ActionDelete";
        public const string ActionEdit = "ActionEdit";
    }
}
