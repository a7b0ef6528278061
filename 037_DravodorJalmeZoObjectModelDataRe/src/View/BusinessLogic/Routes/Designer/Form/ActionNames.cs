namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    /// <summary>
    /// Unique names of this group's actions; the forms look their actions up by them.
    /// </summary>
    public static class ActionNames
    {
        public const string ActionAddPoint = "ActionAddPoint";
        public const string ActionExportTemplateRoute = "ActionExportTemplateRoute";
        public const string ActionImmediatelyRunRouteTemplate = "ActionImmediatelyRunRouteTemplate";
        public const string ActionMovePointLeft = "ActionMovePointLeft";
        public const string ActionMovePointRight = "ActionMovePointRight";
        public const string ActionORStepInRoutePoint = "ActionORStepInRoutePoint";
        public const string ActionRemovePoint = "ActionRemovePoint";
        public const string ActionRouteStart = "ActionRouteStart";
        public const string ActionSettingUpSecurity = "ActionSettingUpSecurity";
        public const string ActionShowRouteForAllUsers = "ActionShowRouteForAllUsers";
    }
}
