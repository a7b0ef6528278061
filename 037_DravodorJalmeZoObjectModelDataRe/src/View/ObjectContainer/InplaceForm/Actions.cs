namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm
{
    /// <summary>
    /// Unique names of the container form's actions; ObjectContainerInplaceForm and its selection
    /// forms look their actions up and dispatch them by these names.
    /// </summary>
    public static class Actions
    {
        public const string OpenObjects = "OpenObjects";
        public const string DeleteObjectsReferences = "DeleteObjectsReferences";
        public const string AppendReferences = "AppendReferences";
        public const string CreateObject = "CreateObject";
        public const string ChooseSelectedObjects = "ChooseSelectedObjects";
        public const string CopyObjects = "CopyObjects";
        public const string MoveToFolder = "MoveToFolder";
        public const string Search = "Search";
        public const string ManageVirtuality = "ManageVirtuality";
        public const string AutoLinks = "AutoLinks";
        public const string SetReadFlag = "SetReadFlag";
        public const string SetUnreadFlag = "SetUnreadFlag";
        public const string PreviewManageButton = "PreviewManageButton";
        public const string HidePreview = "HidePreview";
        public const string ShowPreviewRight = "ShowPreviewRight";
        public const string ShowPreviewBottom = "ShowPreviewBottom";
        public const string ActionAdjustViewName = "ActionAdjustView";
        public const string ActionSetupCurrentViewName = "ActionSetupCurrentView";
        public const string ActionCreateNewViewName = "ActionCreateNewView";
        public const string ActionCreateNewGeneralViewName = "ActionCreateNewGeneralView";
        public const string ActionDeleteActiveViewName = "ActionDeleteActiveView";
        public const string ActionDeleteUserViews = "ActionDeleteUserViews";
        public const string Separator = "Separator";
    }
}
