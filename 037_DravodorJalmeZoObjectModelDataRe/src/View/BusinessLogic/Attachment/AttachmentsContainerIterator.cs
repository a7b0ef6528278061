using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Walks the attachments selected in an AttachmentContainerView and hands them out as files
    /// (for copying and dragging).
    /// </summary>
    internal sealed class AttachmentsContainerIterator : IDisposable
    {
        private AttachmentContainerView _View;

        public AttachmentsContainerIterator(AttachmentContainerView view)
        {
            _View = view;
        }

        /// <summary>
        /// The selected attachments in the order of the grid.
        /// </summary>
        public IList<IAttachment> SelectedAttachments
        {
            get
            {
                List<IAttachment> result = new List<IAttachment>();
                if (_View == null)
                    return result;
                ISelectionProvider selection = _View.ObjectContainerView.Selection;
                for (int index = selection.GetFirstSelectedIndex(); index >= 0; index = selection.GetNextSelectedIndex(index))
                {
                    IAttachment attachment;
                    if (_View.Attachments.TryGetValue(selection.GetObjectOID(index), out attachment))
                        result.Add(attachment);
                }
                return result;
            }
        }

        /// <summary>
        /// Calls the action for each selected attachment.
        /// </summary>
        public void Iterate(Action<IAttachment> action)
        {
            foreach (IAttachment attachment in SelectedAttachments)
                action(attachment);
        }

        /// <summary>
        /// A file drop of copies of the selected attachments. For a drag the copies are kept when
        /// the attachments are disposed, since the target reads them after the drag has ended.
        /// </summary>
        public IDataObject MakeDataObject(bool forDragDrop)
        {
            List<string> files = new List<string>();
            Iterate(delegate(IAttachment attachment)
            {
                files.Add(attachment.CreateFileInTempDirectory());
                Attachment known = attachment as Attachment;
                if (forDragDrop && known != null)
                    known.DeleteFileOnDispose = false;
            });
            DataObject dataObject = new DataObject();
            dataObject.SetData(DataFormats.FileDrop, files.ToArray());
            return dataObject;
        }

        public void Dispose()
        {
            _View = null;
        }
    }
}
