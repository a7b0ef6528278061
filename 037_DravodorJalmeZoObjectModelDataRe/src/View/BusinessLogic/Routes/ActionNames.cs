namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionAdd = "ActionAdd";
        public const string ActionDelete = "ActionDelete";
        public const string ActionEdit = "ActionEdit";
        public const string ActionRoutePointClose = "ActionRoutePointClose";
        public const string ActionRoutePointRevision = "ActionRoutePointRevision";
        public const string ActionRouteStart = "ActionRouteStart";
        public const string ActionSendDocumentOnRoute = "ActionSendDocumentOnRoute";
    }
}
