/*
 * Keeps a two-way map between an integer index and an ItemDescriptor, so a lookup can go from
 * position to item or from item to position. The public lookups and removals first raise
 * NeedCacheRebuild while Valid is false, which gives a subscriber the chance to refill the maps
 * through AddToCache before the read happens. The Internal variants skip that step and read the
 * maps as they stand. Both dictionaries are updated together on every add and remove.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox
{
    internal class ItemPositionCache
    {
        /// <summary>
        /// Keys are indexes; values are the descriptors stored at them.
        /// </summary>
        private readonly Dictionary<int, ItemDescriptor> _IndexToItems = new Dictionary<int, ItemDescriptor>();
        /// <summary>
        /// Reverse map. Lookups here match by the descriptor's start and end indexes, not by
        /// reference.
        /// </summary>
        private readonly Dictionary<ItemDescriptor, int> _ItemsToIndex = new Dictionary<ItemDescriptor, int>();

        /// <summary>
        /// Returns -1 if not in store.
        /// </summary>
        public int GetIndex(ItemDescriptor itemDescriptor)
        {
            OnNeedCacheRebuild(EventArgs.Empty);
            int index;
            if (!_ItemsToIndex.TryGetValue(itemDescriptor, out index))
            {
                return -1;
            }
            return index;
        }
        /// <summary>
        /// Reads the map without raising NeedCacheRebuild, so a rebuild handler can call it without
        /// triggering itself again.
        /// </summary>
        public ItemDescriptor InternalGetItem(int index)
        {
            ItemDescriptor itemDescriptor;
            if (!_IndexToItems.TryGetValue(index, out itemDescriptor))
            {
                return null;
            }
            return itemDescriptor;
        }
        public ItemDescriptor GetItem(int index)
        {
            OnNeedCacheRebuild(EventArgs.Empty);
            ItemDescriptor itemDescriptor;
            if (!_IndexToItems.TryGetValue(index, out itemDescriptor))
            {
                return null;
            }
            return itemDescriptor;
        }

        public void AddToCache(int index, ItemDescriptor itemDescriptor)
        {
            // Both entries are overwritten if the keys already exist, so adding an index twice
            // keeps the latest descriptor for it.
            _IndexToItems[index] = itemDescriptor;
            _ItemsToIndex[itemDescriptor] = index;
        }
        
        /// <summary>
        /// Removes without the rebuild check, for use while the maps are being rebuilt.
        /// </summary>
        internal void InternalRemove(int index)
        {
            var itemD = InternalGetItem(index);
            if (itemD != null)
            {
                _Remove(index, itemD);
            }
        }

        public void Remove(int index)
        {
            var itemD = GetItem(index);
            if (itemD != null)
            {
                _Remove(index, itemD);
            }
        }

        private void _Remove(int index, ItemDescriptor itemDescriptor)
        {
            _ItemsToIndex.Remove(itemDescriptor);
            _IndexToItems.Remove(index);
        }
        
        public void Remove(ItemDescriptor itemDescriptor)
        {
            var index = GetIndex(itemDescriptor);
            if (index != -1)
            {
                // The descriptor passed in is removed rather than the stored one; the two count as
                // the same key when their indexes match.
                _Remove(index, itemDescriptor);
            }
        }
        public void Clear()
        {
            _ItemsToIndex.Clear();
            _IndexToItems.Clear();
        }

        // Determens if cache is out of date.
        public bool Valid { get; set; }

        protected virtual void OnNeedCacheRebuild(EventArgs e)
        {
            if (Valid) return;
            if (NeedCacheRebuild != null)
            {
                NeedCacheRebuild.Invoke(this, e);
            }
        }
        public event EventHandler NeedCacheRebuild;
    }
}
