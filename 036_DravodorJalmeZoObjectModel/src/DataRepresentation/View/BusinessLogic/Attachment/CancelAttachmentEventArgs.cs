using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Raised before an attachment is added, removed, opened or saved; setting Cancel skips it.
    /// </summary>
    public class CancelAttachmentEventArgs : CancelEventArgs
    {
        public CancelAttachmentEventArgs(IAttachment attachment)
        {
            Attachment = attachment;
        }

        public IAttachment Attachment { get; private set; }
    }
}
