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
        public static readonly string ActionAgree = "RoutePointManagmentInplaceForm.ActionAgree";

        /// <summary>
        /// Const with Name of action RoutePointManagmentInplaceForm.ActionNoAgree
        /// Action of decline
        /// </summary>
        public static readonly string ActionNoAgree = "RoutePointManagmentInplaceForm.ActionNoAgree";

        /// <summary>
        /// Const with Name of action RoutePointManagmentInplaceForm.StartRouteOnSave
        /// Action stars route after save object
        /// </summary>
        public static readonly string ActionStartRouteOnSave = "RoutePointManagmentInplaceForm.StartRouteOnSave";

        /// <summary>
        /// Const with Name of action ActionNotifyPointClosed
        /// Action notify - point is closed
        /// </summary>
        public static readonly string ActionNotifyPointClosed = "ActionNotifyPointClosed";

        /// <summary>
        /// Const with Name of action ActionNotifyStepClosed
        /// Action notify - step is closed
        /// </summary>
        public static readonly string ActionNotifyStepClosed = "ActionNotifyStepClosed";

        /// <summary>
        /// Const with Name of action ActionToExecution
        /// Action send notification to execution
        /// </summary>
        public static readonly string ActionToExecution = "ActionToExecution";

        /// <summary>
        /// Const with Name of action "RouteClosedNotification"
        /// Action notify - route is closed
        /// </summary>
        public static readonly string RouteClosedNotification = "RouteClosedNotification";

        /// <summary>
        /// Const with Name of action ActionSettingUpSecurity
        /// </summary>
        public static readonly string ActionSettingUpSecurity = "ActionSettingUpSecurity";

        /// <summary>
        /// Const with Name of action ActionCopyAttachmentsInRoutePoint
        /// </summary>
        public static readonly string ActionCopyAttachmentsInRoutePoint = "ActionCopyAttachmentsInRoutePoint";

        /// <summary>
        /// Const with Name of action RouteShowAllParentsActionName
        /// </summary>
        public static readonly string ActionShowAllParentsName = "RouteShowAllParentsActionName";
    }
}
