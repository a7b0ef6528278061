namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionCreateCopyRoute = "ActionCreateCopyRoute";
        public const string ActionCreateTemplate = "ActionCreateTemplate";
        public const string ActionPreviewManageButton = "ActionPreviewManageButton";
        public const string ActionRemoveRoute = "ActionRemoveRoute";
        public const string ActionShowColumnCheck = "ActionShowColumnCheck";
        public const string ActionShowPreviewBottom = "ActionShowPreviewBottom";
        public const string ActionShowPreviewRight = "ActionShowPreviewRight";
        public const string ActionShowRoutes = "ActionShowRoutes";
    }
}
