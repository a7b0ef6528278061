namespace Dravodor.InternetMail.Mail
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// A collection of <see cref="Attachment"/> objects.
    /// </summary>
    [Serializable]
    public sealed class AttachmentCollection : Collection<Attachment>, IDisposable
    {
        /// <summary>
        /// Internal so only the library builds the collection; callers get it from a message rather
        /// than creating their own.
        /// </summary>
        internal AttachmentCollection()
        {
        }

        #region ICollection<Attachment> Members

        /// <summary>
        /// Removes all attachments.
        /// </summary>
        protected override void ClearItems()
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            base.ClearItems();
        }

        #endregion

        #region IDisposable Members

        private bool _Disposed;
        
        /// <summary>
        /// Disposes all attachments and releases all resources used by the <see cref="AttachmentCollection"/>.
        /// </summary>
        public void Dispose()
        {
            // Repeat calls do nothing, so each attachment is disposed at most once.
            if (_Disposed == false)
            {
                foreach (Attachment attachment in this)
                {
                    attachment.Dispose();
                }
                // Clear runs before the flag is set, because ClearItems throws once the collection
                // is marked disposed.
                Clear();
                // From here on every insert, remove, replace or clear throws
                // ObjectDisposedException.
                _Disposed = true;
            }
        }

        #endregion

        #region IList<Attachment> Members

        /// <summary>
        /// Inserts an attachment object into the collection at the specified index.
        /// </summary>
        /// <param name="index">Zero based index of the attachments. </param>
        /// <param name="item">The <see cref="Attachment"/> that should be inserted.</param>
        protected override void InsertItem(int index, Attachment item)
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            // Null entries are refused so Dispose can call each attachment without a null check.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Removes the attachment at the specified index.
        /// </summary>
        /// <param name="index">Zero based index of the attachment that should be removed.</param>
        protected override void RemoveItem(int index)
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            base.RemoveItem(index);
        }

        /// <summary>
        /// Replaces the attachment at specified index.
        /// </summary>
        /// <param name="index">Zero based index of the attachment that should be replaced.</param>
        /// <param name="item">The new <see cref="Attachment"/> that is to replace the old one at <paramref name="index"/>.</param>
        protected override void SetItem(int index, Attachment item)
        {
            if (_Disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            // Same rule as insert: a slot can never hold null.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.SetItem(index, item);
        }
        #endregion
    }
}
