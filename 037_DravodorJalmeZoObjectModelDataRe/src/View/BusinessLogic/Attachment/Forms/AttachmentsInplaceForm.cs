namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.Forms
{
    /// <summary>
    /// Name of the attachments form in the form registry (plug-ins look the form up by it).
    /// </summary>
    public static class AttachmentsInplaceForm
    {
        public static readonly string UniqueName =
            typeof(global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment.AttachmentsInplaceForm).FullName;
    }
}
