namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action CitezenRequestForm.ActionFindRecurringCitezenRequests
        /// </summary>
        public static readonly string ActionFindRecurringCitezenRequests = "CitezenRequestForm.ActionFindRecurringCitezenRequests";

        /// <summary>
        /// Const with Name of action CitezenRequestForm.ActionReply
        /// </summary>
        public static readonly string ActionReply = "CitezenRequestForm.ActionReply";
    }
}
