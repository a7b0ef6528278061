/*
 * Wraps a list of RichEditItem objects and reports changes through events. The public Insert, Add,
 * RemoveAt, Remove and Clear change the list and then raise ItemInserted, ItemDeleted or Cleared.
 * The Internal variants make the same change without any event. Null items are rejected on
 * insertion, and assignment through the indexer is not supported. TransformUnderlinedToRealIndex
 * maps a position counted among underlined items only to a position in the full list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    public class RichEditItemCollection : IRichEditItemCollection
    {
        public event RichEditItemCollectionEventHandler ItemInserted;
        public event RichEditItemCollectionEventHandler ItemDeleted;
        public event EventHandler Cleared;
        protected virtual void OnCleared(EventArgs e)
        {
            if (Cleared != null)
            {
                Cleared(this, e);
            }
        }
        protected virtual void OnItemInserted(RichEditItemCollectionEventArgs e)
        {
            if ((ItemInserted != null))
            {
                ItemInserted(this, e);
            }
        }
        protected virtual void OnItemDeleted(RichEditItemCollectionEventArgs e)
        {
            if ((ItemDeleted != null))
            {
                ItemDeleted(this, e);
            }
        }

        private readonly List<RichEditItem> _Items = new List<RichEditItem>();
        public int IndexOf(RichEditItem item)
        {
            return _Items.IndexOf(item);
        }

        /// <summary>
        /// Validation runs before insertion, so a null item leaves the list unchanged.
        /// </summary>
        internal void InternalInsert(int index, RichEditItem item)
        {
            _ValidateItem(item);
            _Items.Insert(index, item);
        }
        
        private void _ValidateItem(RichEditItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item == null");
        }
        
        public void Insert(int index, RichEditItem item)
        {
            InternalInsert(index, item);
            OnItemInserted(new RichEditItemCollectionEventArgs(index, item));
        }
        public void RemoveAt(int index)
        {
            // The item is read first so the event can report it; an out-of-range index throws here
            // and raises no event.
            var item = _Items[index];
            _Items.RemoveAt(index);
            OnItemDeleted(new RichEditItemCollectionEventArgs(index, item));
        }
        public RichEditItem this[int index]
        {
            get
            {
                return _Items[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        internal void InternalAdd(RichEditItem item)
        {
            _ValidateItem(item);
            _Items.Add(item);
        }

        public void Add(RichEditItem item)
        {
            InternalAdd(item);
            // The reported index is the new last position, Count - 1 after the add.
            OnItemInserted(new RichEditItemCollectionEventArgs(_Items.Count - 1, item));
        }

        internal void InternalClear()
        {
            _Items.Clear();
        }

        public void Clear()
        {
            InternalClear();
            OnCleared(EventArgs.Empty);
        }
        public bool Contains(RichEditItem item)
        {
            return _Items.Contains(item);
        }
        public void CopyTo(RichEditItem[] array, int arrayIndex)
        {
            _Items.CopyTo(array, arrayIndex);
        }
        public int Count
        {
            get
            {
                return _Items.Count;
            }
        }
        public bool Remove(RichEditItem item)
        {
            // The index is taken before removal because it can no longer be found afterwards;
            // ItemDeleted is raised only when something was removed.
            int index = _Items.IndexOf(item);
            var result = _Items.Remove(item);
            if (result)
                OnItemDeleted(new RichEditItemCollectionEventArgs(index, item));
            return result;
        }
        public IEnumerator<RichEditItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Counts down once for each underlined item and returns the real index when the count
        /// passes zero. For items underlined, plain, underlined, underlined and an input of 1,
        /// index 0 brings it to 0 and index 2 brings it to -1, so 2 is returned. A negative input
        /// or one past the last underlined item throws.
        /// </summary>
        internal int TransformUnderlinedToRealIndex(int underlinedIndex)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IsUnderlined)
                {
                    underlinedIndex--;
                    if (underlinedIndex == -1)
                        return i;
                }
            }
            throw new ArgumentOutOfRangeException("underlinedIndex");
        }
    } 
}
