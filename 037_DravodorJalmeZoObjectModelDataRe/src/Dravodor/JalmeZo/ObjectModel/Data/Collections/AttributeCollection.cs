/*
 * Keeps an ordered list of property tags that raises change events, filled either from tags or
 * from attribute description holders, and raises one Changed notification per bulk operation. A
 * private flag controls the overridden OnChanged. The bulk methods clear the flag, add items
 * through the base list, then set the flag again and raise Changed once in a finally block, so the
 * event fires even when adding throws. Add(tags) saves and restores the flag instead of forcing it
 * on, so the other methods can call it without raising an event of its own.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    internal class AttributeCollection
        : ListWithChangeEvent<DS.TPropertyTag>, IAttributeCollection
    {
        public AttributeCollection() { }

        public AttributeCollection(params IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            Add(attributeDescriptionHolder);
        }

        public AttributeCollection(DS.TPropertyTag[] tags) : base(tags) { }
        public AttributeCollection(IEnumerable<DS.TPropertyTag> collection) : base(collection) { }

        /// <summary>
        /// While false, OnChanged drops every notification, including any the base list raises
        /// during Add or Clear.
        /// </summary>
        private bool _CanSendChanged = true;

        public void Add(Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            if (attributeDescriptionHolder == null)
                return;

            try
            {
                _CanSendChanged = false;
                for (int i = 0; i < attributeDescriptionHolder.Length; i++)
                {
                    // Null holders are skipped, so fewer tags than holders may be added.
                    if (attributeDescriptionHolder[i] != null)
                        Add(new DS.TPropertyTag[] { attributeDescriptionHolder[i].Tag });
                }
            }
            finally
            {
                _CanSendChanged = true;
                OnChanged(EventArgs.Empty);
            }
        }

        
        public void Add(params DS.TPropertyTag[] tags)
        {
            bool canSendChanged = _CanSendChanged;
            _CanSendChanged = false;
            try
            {
                for (int i = 0; i < tags.Length; i++)
                    base.Add(tags[i]);
            }
            finally
            {
                _CanSendChanged = canSendChanged;
                OnChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the contents and returns one flag per input position, true where the holder was
        /// non-null and its tag was added. For holders [a, null, b] the result is [true, false,
        /// true] and the list holds a.Tag then b.Tag. A null argument clears the list, returns null
        /// and still raises Changed.
        /// </summary>
        public bool[] AssignFrom(params IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            bool[] array = null;
            _CanSendChanged = false;
            try
            {
                base.Clear();
                if (attributeDescriptionHolder == null)
                    return array;

                array = new bool[attributeDescriptionHolder.Length];
                for (int i = 0; i < attributeDescriptionHolder.Length; i++)
                {
                    if (attributeDescriptionHolder[i] != null)
                    {
                        array[i] = true;
                        Add(new DS.TPropertyTag[] { attributeDescriptionHolder[i].Tag });
                    }
                }
            }
            finally
            {
                _CanSendChanged = true;
                OnChanged(EventArgs.Empty);
            }

            return array;
        }

        public void AssignFrom(params DS.TPropertyTag[] tags)
        {
            _CanSendChanged = false;
            try
            {
                // Clear and the following Add run with notifications off, so listeners get one
                // Changed for the whole replacement and no event for the emptied list.
                base.Clear();
                Add(tags);
            }
            finally
            {
                _CanSendChanged = true;
                OnChanged(EventArgs.Empty);
            }
        }

        protected override void OnChanged(EventArgs e)
        {
            if (_CanSendChanged)
                base.OnChanged(e);
        }

        /// <summary>
        /// Copies the items in index order into a new array, so later changes to the collection do
        /// not alter the returned array.
        /// </summary>
        public DS.TPropertyTag[] ToArray()
        {
            DS.TPropertyTag[] r = new DS.TPropertyTag[this.Count];
            for (int i = 0; i < Count; i++)
                r[i] = this[i];

            return r;
        }
    }
}
