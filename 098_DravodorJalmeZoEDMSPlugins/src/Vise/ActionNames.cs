namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action ViseBaseForm.ActionAgree
        /// </summary>
        public static readonly string ActionAgree = "ViseBaseForm.ActionAgree";

        /// <summary>
        /// Const with Name of action ViseBaseForm.ActionNoAgree
        /// </summary>
        public static readonly string ActionNoAgree = "ViseBaseForm.ActionNoAgree";

        /// <summary>
        /// Const with Name of action ViseBaseForm.StartRouteOnSave
        /// </summary>
        public static readonly string ActionStartRouteOnSave = "ViseBaseForm.StartRouteOnSave";
    }
}
