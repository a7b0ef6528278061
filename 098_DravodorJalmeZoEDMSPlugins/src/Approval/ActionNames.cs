namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action RegistrationForm.ActionRegistration
        /// </summary>
        public static readonly string ActionRegistration = "RegistrationForm.ActionRegistration";

        /// <summary>
        /// Const with Name of action ResultOfApprovalForm.ActionOpen
        /// </summary>
        public static readonly string ActionOpenResultOfApproval = "ResultOfApprovalForm.ActionOpen";
    }
}
