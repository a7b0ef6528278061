namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action "ActionActionAssistComplete"
        /// Action of automatic closing of point
        /// </summary>
        public const string ActionActionAssistComplete = "ActionActionAssistComplete";

        /// <summary>
        /// Const with Name of action "RoutePointManagmentInplaceForm.ActionAgree"
        /// Action of Agree
        /// </summary>
        public const string ActionAgree = "RoutePointManagmentInplaceForm.ActionAgree";

        /// <summary>
        /// Const with Name of action RoutePointManagmentInplaceForm.ActionNoAgree
        /// Action of decline
        /// </summary>
        public const string ActionNoAgree = "RoutePointManagmentInplaceForm.ActionNoAgree";

        /// <summary>
        /// Const with Name of action RoutePointManagmentInplaceForm.StartRouteOnSave
        /// Action stars route after save object
        /// </summary>
        public const string ActionStartRouteOnSave = "RoutePointManagmentInplaceForm.StartRouteOnSave";

        /// <summary>
        /// Const with Name of action ActionNotifyPointClosed
        /// Action notify - point is closed
        /// </summary>
        public const string ActionNotifyPointClosed = "ActionNotifyPointClosed";

        /// <summary>
        /// Const with Name of action ActionNotifyStepClosed
        /// Action notify - step is closed
        /// </summary>
        public const string ActionNotifyStepClosed = "ActionNotifyStepClosed";

        /// <summary>
        /// Const with Name of action ActionToExecution
        /// Action send notification to execution
        /// </summary>
        public const string ActionToExecution = "ActionToExecution";

        /// <summary>
        /// Const with Name of action "RouteClosedNotification"
        /// Action notify - route is closed
        /// </summary>
        public const string RouteClosedNotification = "RouteClosedNotification";

        /// <summary>
        /// Const with Name of action ActionSettingUpSecurity
        /// </summary>
        public const string ActionSettingUpSecurity = "ActionSettingUpSecurity";

        /// <summary>
        /// Const with Name of action ActionCopyAttachmentsInRoutePoint
        /// </summary>
        public const string ActionCopyAttachmentsInRoutePoint = "ActionCopyAttachmentsInRoutePoint";

        /// <summary>
        /// Const with Name of action RouteShowAllParentsActionName
        /// </summary>
        public const string ActionShowAllParentsName = "RouteShowAllParentsActionName";
    }
}
