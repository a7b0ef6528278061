namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// const with name of action InternalForm.ActionSendInternal
        /// </summary>
        public static readonly string ActionSendInternal = "InternalForm.ActionSendInternal";
    }
}
