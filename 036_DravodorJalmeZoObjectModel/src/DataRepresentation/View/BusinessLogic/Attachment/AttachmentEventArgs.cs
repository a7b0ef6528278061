using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Names the attachment an attachment container event is about (opened, added, removed, saved).
    /// </summary>
    public class AttachmentEventArgs : EventArgs
    {
        public AttachmentEventArgs(IAttachment attachment)
        {
            Attachment = attachment;
        }

        public IAttachment Attachment { get; private set; }
    }
}
