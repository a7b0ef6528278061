namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionSign = "ActionSign";
    }
}
