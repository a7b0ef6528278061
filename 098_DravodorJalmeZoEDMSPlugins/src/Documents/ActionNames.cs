namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action DocumentsForm.ActionSendWithTask
        /// </summary>
        public static readonly string ActionSendWithTask = "DocumentsForm.ActionSendWithTask";

        /// <summary>
        /// Const with Name of action DocumentsForm.ActionCreateProject
        /// </summary>
        public static readonly string ActionCreateProject = "DocumentsForm.ActionCreateProject";

        /// <summary>
        /// Const with Name of action DocumentsForm.ActionSendDocumentOnApproval
        /// </summary>
        public static readonly string ActionSendDocumentOnApproval = "DocumentsForm.ActionSendDocumentOnApproval";

        /// <summary>
        /// Const with Name of action DocumentsForm.ActionSendDocumentOnSign
        /// </summary>
        public static readonly string ActionSendDocumentOnSign = "DocumentsForm.ActionSendDocumentOnSign";

        /// <summary>
        /// Const with Name of action DocumentsForm.ActionSendDocumentOnRegistration
        /// </summary>
        public static readonly string ActionSendDocumentOnRegistration = "DocumentsForm.ActionSendDocumentOnRegistration";

        /// <summary>
        /// Const with Name of action DocumentsForm.ActionCreateNewVersion
        /// </summary>
        public static readonly string ActionCreateNewVersion = "DocumentsForm.ActionCreateNewVersion";
    }
}
