using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// The attachments of the object an AttachmentContainerView shows: the children of its
    /// attachments container, each wrapped in an Attachment. New attachments are created as
    /// children of the object and written to the server when the object is saved.
    /// </summary>
    internal sealed class AttachmentsCollection : IAttachmentsCollection, IDisposable
    {
        private readonly AttachmentContainerView _View;
        private readonly List<Attachment> _Attachments = new List<Attachment>();
        private FdAttachmentsProxy _FdAttachments;

        /// <summary>
        /// True while the list mirrors the rows of the view's container; cleared when the
        /// container's rows change, so the list is built again on next use.
        /// </summary>
        internal bool _AttachedToContainer;

        internal AttachmentsCollection(AttachmentContainerView view)
        {
            _View = view;
        }

        public IFormManager FormManager { get; set; }

        public IForm ParentForm { get; set; }

        /// <summary>
        /// No attachment can be added or removed while set.
        /// </summary>
        public bool IsReadOnly { get; set; }

        private List<Attachment> _List
        {
            get
            {
                if (!_AttachedToContainer)
                    _Load();
                return _Attachments;
            }
        }

        private void _Load()
        {
            IObjectContainer container = _View.ObjectContainer;
            if (container == null)
                return;

            Dictionary<OID, Attachment> known = new Dictionary<OID, Attachment>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            foreach (Attachment attachment in _Attachments)
                known[attachment.ObjectHolder.Id] = attachment;
            _Attachments.Clear();

            bool autoDispose = container.AutoDisposeQueryObjects;
            container.AutoDisposeQueryObjects = false;
            try
            {
                foreach (IObjectHolder holder in container.QueryObjects(0, true))
                {
                    Attachment attachment;
                    if (known.TryGetValue(holder.Id, out attachment))
                        known.Remove(holder.Id);
                    else
                        attachment = new Attachment(holder, true, FormManager, ParentForm) { ReadOnly = IsReadOnly };
                    _Attachments.Add(attachment);
                }
            }
            finally
            {
                container.AutoDisposeQueryObjects = autoDispose;
            }
            foreach (Attachment gone in known.Values)
                gone.Dispose();
            _AttachedToContainer = true;
        }

        /// <summary>
        /// Forgets the loaded attachments (after the container's rows changed); they are loaded
        /// again on next use.
        /// </summary>
        internal void Invalidate()
        {
            _AttachedToContainer = false;
        }

        /// <summary>
        /// Drops the attachments of the given objects from the list without removing them from
        /// the object (they were removed from the container elsewhere).
        /// </summary>
        internal void Forget(OID[] objectOIDs)
        {
            foreach (OID oid in objectOIDs)
            {
                int index = _Attachments.FindIndex(a => DS.OIDExtensions.IsEquals(a.ObjectHolder.Id, oid));
                if (index < 0)
                    continue;
                Attachment attachment = _Attachments[index];
                _Attachments.RemoveAt(index);
                attachment.Dispose();
            }
        }

        /// <summary>
        /// Empties the list without raising add or remove events.
        /// </summary>
        public void DirectClear()
        {
            foreach (Attachment attachment in _Attachments)
                attachment.Dispose();
            _Attachments.Clear();
            _AttachedToContainer = false;
        }

        #region Adding

        public IAttachment Add(string fileName)
        {
            return Add(fileName, true);
        }

        public IAttachment Add(string fileName, Stream stream)
        {
            return _Create(fileName, stream);
        }

        /// <summary>
        /// With loadBodyFromFile false only the name is stored; the body is written later (for
        /// example by SyncStreamToObjectHolder of an opened file).
        /// </summary>
        public IAttachment Add(string fileName, bool loadBodyFromFile)
        {
            if (!loadBodyFromFile)
                return _Create(fileName, null);
            if (!File.Exists(fileName))
                throw new FileNotFoundException(Resources.FileNotFound, fileName);
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return _Create(fileName, stream);
        }

        /// <summary>
        /// Adds the files of a file drop, or the file of an Outlook drop (FileGroupDescriptor with
        /// FileContents).
        /// </summary>
        public IAttachment[] Add(IDataObject dataObject)
        {
            if (!IsDataObjectSupported(dataObject))
                throw new InvalidOperationException(Resources.CannotPasteThisDataObj);

            List<IAttachment> added = new List<IAttachment>();
            string[] files = dataObject.GetData(DataFormats.FileDrop) as string[];
            if (files != null)
            {
                foreach (string file in files)
                {
                    if (Directory.Exists(file))
                        continue;
                    IAttachment attachment = Add(file);
                    if (attachment != null)
                        added.Add(attachment);
                }
                return added.ToArray();
            }

            string name = _GetDescriptorFileName(dataObject);
            Stream contents = dataObject.GetData("FileContents") as Stream;
            if (name != null && contents != null)
            {
                IAttachment attachment = Add(name, contents);
                if (attachment != null)
                    added.Add(attachment);
            }
            return added.ToArray();
        }

        public bool IsDataObjectSupported(IDataObject dataObject)
        {
            return dataObject != null &&
                (dataObject.GetDataPresent(DataFormats.FileDrop) ||
                 (dataObject.GetDataPresent("FileGroupDescriptor") && dataObject.GetDataPresent("FileContents")));
        }

        /// <summary>
        /// The name of the first file of a FILEGROUPDESCRIPTORA: a count (4 bytes) followed by
        /// FILEDESCRIPTORA records whose 260-byte name starts at offset 72.
        /// </summary>
        private static string _GetDescriptorFileName(IDataObject dataObject)
        {
            MemoryStream descriptor = dataObject.GetData("FileGroupDescriptor") as MemoryStream;
            if (descriptor == null)
                return null;
            byte[] bytes = descriptor.ToArray();
            const int nameOffset = 4 + 72;
            if (bytes.Length < nameOffset + 1)
                return null;
            int end = nameOffset;
            while (end < bytes.Length && end < nameOffset + 260 && bytes[end] != 0)
                end++;
            return System.Text.Encoding.Default.GetString(bytes, nameOffset, end - nameOffset);
        }

        /// <summary>
        /// Adds a reference to another object (a document) under the given name; the attachment
        /// opens that object instead of a file.
        /// </summary>
        internal IAttachment AddReference(OID objectOID, string name)
        {
            return _Create(name, null, objectOID);
        }

        void ICollection<IAttachment>.Add(IAttachment item)
        {
            using (Stream stream = item.GetStream())
                Add(item.LongFileName, stream);
        }

        private IAttachment _Create(string fileName, Stream body)
        {
            return _Create(fileName, body, null);
        }

        private IAttachment _Create(string fileName, Stream body, OID? referencedObjectOID)
        {
            if (IsReadOnly)
                throw new InvalidOperationException(Resources.AccessDenied);

            IObjectContainer container = _View.ObjectContainer;
            IObjectHolder owner = _View.ObjectHolder;
            if (container == null || owner == null)
                throw new InvalidOperationException(Resources.AttributeNotFound);

            IObjectHolder holder = owner.CreateObject(container.ContainerAttribute, container.ContainerAttribute.ContainedCategory);
            Attachment attachment = new Attachment(holder, true, FormManager, ParentForm);

            CancelAttachmentEventArgs before = new CancelAttachmentEventArgs(attachment);
            _View.RaiseOnBeforeAddAttachment(before);
            if (before.Cancel)
            {
                attachment.Dispose();
                return null;
            }

            attachment.SetFileName(fileName);
            attachment.AttachMethod = referencedObjectOID.HasValue ? AttachMethod.EmbeddedMessage : AttachMethod.ByValue;
            if (referencedObjectOID.HasValue)
                holder[ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_OBJ].OID = referencedObjectOID.Value;
            if (body != null)
                attachment.WriteStreamToAttachment(body);
            holder.SaveChanges();

            _List.Add(attachment);
            _View.Reload();
            _View.RaiseOnAfterAddAttachment(new AttachmentEventArgs(attachment));
            return attachment;
        }

        #endregion

        #region Removing

        public bool Remove(IAttachment item)
        {
            if (item == null)
                return false;
            Remove(new[] { item });
            return !_Attachments.Contains(item as Attachment);
        }

        /// <summary>
        /// Removes the attachments from the object; each can be kept by cancelling
        /// BeforeRemoveAttachment.
        /// </summary>
        public void Remove(IAttachment[] attachments)
        {
            if (IsReadOnly)
                throw new InvalidOperationException(Resources.AccessDenied);

            IObjectContainer container = _View.ObjectContainer;
            IObjectHolder owner = _View.ObjectHolder;
            if (container == null || owner == null)
                return;

            foreach (IAttachment attachment in attachments)
            {
                CancelAttachmentEventArgs before = new CancelAttachmentEventArgs(attachment);
                _View.RaiseBeforeRemoveAttachment(before);
                if (before.Cancel)
                    continue;

                owner.RemoveObjects(container.ContainerAttribute, attachment.ObjectHolder.Id);
                _List.Remove(attachment as Attachment);
                _View.RaiseAfterRemoveAttachment(new AttachmentEventArgs(attachment));
                attachment.Dispose();
            }
            _View.Reload();
        }

        public void Clear()
        {
            Remove(_List.ToArray());
        }

        #endregion

        #region Lookup

        public IAttachment this[OID oid]
        {
            get
            {
                IAttachment attachment;
                return TryGetValue(oid, out attachment) ? attachment : null;
            }
        }

        public IAttachment this[int index]
        {
            get { return _List[index]; }
        }

        public bool TryGetValue(OID oid, out IAttachment attachment)
        {
            attachment = _List.Find(a => DS.OIDExtensions.IsEquals(a.ObjectHolder.Id, oid));
            return attachment != null;
        }

        public int Count
        {
            get { return _List.Count; }
        }

        public bool Contains(IAttachment item)
        {
            return _List.Contains(item as Attachment);
        }

        public void CopyTo(IAttachment[] array, int arrayIndex)
        {
            foreach (Attachment attachment in _List)
                array[arrayIndex++] = attachment;
        }

        public IEnumerator<IAttachment> GetEnumerator()
        {
            return _List.ConvertAll(a => (IAttachment)a).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// The attachments as the form scripts see them.
        /// </summary>
        public IFdAttachmentsProxy FdAttachments
        {
            get { return _FdAttachments ?? (_FdAttachments = new FdAttachmentsProxy(this)); }
        }

        public void Dispose()
        {
            DirectClear();
        }
    }
}
