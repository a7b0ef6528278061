namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Unique names of the attachment form's actions; AttachmentsInplaceForm looks its actions up
    /// and dispatches them by these names.
    /// </summary>
    public static class Actions
    {
        public const string AppendAttach = "AppendAttach";
        public const string DeleteAttach = "DeleteAttach";
        public const string OpenObjects = "OpenObjects";
        public const string PrintFile = "PrintFile";
        public const string SaveAs = "SaveAs";
        public const string Rename = "Rename";
        public const string Copy = "Copy";
        public const string Paste = "Paste";
        public const string CreateNew = "CreateNew";
        public const string ShowHiddenAttachments = "ShowHiddenAttachments";
    }
}
