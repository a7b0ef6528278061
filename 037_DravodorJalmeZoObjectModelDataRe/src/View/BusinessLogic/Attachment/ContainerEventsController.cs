using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Keeps an attachments collection in step with the rows of its container: rows deleted
    /// elsewhere leave the collection, and any other change makes it load again on next use.
    /// </summary>
    internal sealed class ContainerEventsController : MarshalByRefObject, DS.IContainerTableEvents, IDisposable
    {
        private IObjectContainer _Container;
        private readonly AttachmentsCollection _Attachments;

        public ContainerEventsController(IObjectContainer container, AttachmentsCollection attachments)
        {
            _Container = container;
            _Attachments = attachments;
            _Container.Advise(this);
        }

        public void OnTableReload()
        {
            _Attachments.Invalidate();
        }

        public void OnRowsAdded(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
        {
            _Attachments.Invalidate();
        }

        public void OnRowsDeleted(DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags)
        {
            _Attachments.Forget(rowOIDs);
        }

        public void OnRowsModified(DS.OID[] rowOIDs, DS.TPropertyTag[][] modifiedTags)
        {
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Dispose()
        {
            if (_Container == null)
                return;
            try
            {
                _Container.Unadvise(this);
            }
            catch (ObjectDisposedException)
            {
            }
            _Container = null;
        }
    }
}
