/*
 * Keeps an ordered list of property tags, filled directly or from the Tag of each non-null
 * attribute description holder. The bulk Add and AssignFrom methods clear _CanSendChanged during
 * their loops, so the overridden OnChanged drops per-item notifications, and then call OnChanged
 * once from their finally block. Only Add(params tags) restores the flag's earlier value, so it
 * stays silent inside another batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    internal class AttributeCollection : ListWithChangeEvent<DS.TPropertyTag>, IAttributeCollection
    {
        /// <summary>
        /// While false, OnChanged discards notifications; it starts true so single edits notify
        /// normally.
        /// </summary>
        private bool _CanSendChanged = true;

        public AttributeCollection()
            : base()
        {
        }

        /// <summary>
        /// Fills through Add, so null holders are skipped and a single notification follows.
        /// </summary>
        public AttributeCollection(params IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            this.Add(attributeDescriptionHolder);
        }

        public AttributeCollection(DS.TPropertyTag[] tags)
            : base(tags)
        {
        }

        public AttributeCollection(IEnumerable<DS.TPropertyTag> collection)
            : base(collection)
        {
        }


        #region [==== IAttributeCollection - Methods and Properties ====]

        public void Add(IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            // A null array adds nothing and raises no notification, because it returns before the
            // try block.
            if (attributeDescriptionHolder == null)
            {
                return;
            }

            try
            {
                _CanSendChanged = false;
                for (int i = 0; i < attributeDescriptionHolder.Length; i++)
                {
                    if (attributeDescriptionHolder[i] != null)
                    {
                        base.Add(attributeDescriptionHolder[i].Tag);
                    }
                }
            }
            finally
            {
                // The flag is set to true rather than restored, so this call always ends with a
                // notification even if an outer batch had suppressed them.
                _CanSendChanged = true;
                this.OnChanged(new EventArgs());
            }
        }


        public void Add(params DS.TPropertyTag[] tags)
        {
            // Saving and restoring the flag keeps an outer batch's suppression in place; the
            // OnChanged in finally is then dropped as well.
            bool canSendChanged = _CanSendChanged;
            _CanSendChanged = false;
            try
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    base.Add(tags[i]);
                }
            }
            finally
            {
                _CanSendChanged = canSendChanged;
                this.OnChanged(new EventArgs());
            }
        }

        
        public bool[] AssignFrom(params IAttributeDescriptionHolder[] attributeDescriptionHolder)
        {
            bool[] status = null;

            _CanSendChanged = false;
            try
            {
                // Clearing happens before the null check, so a null argument empties the list,
                // returns null, and still raises one notification.
                this.Clear();
                if (attributeDescriptionHolder == null)
                {
                    return status;
                }
                // A slot is true only when that holder was non-null and its Tag was added: [h0,
                // null, h2] gives [true, false, true] with two tags stored.
                status = new bool[attributeDescriptionHolder.Length];

                for (int i = 0; i < attributeDescriptionHolder.Length; i++)
                {
                    if (attributeDescriptionHolder[i] != null)
                    {
                        status[i] = true;
                        base.Add(attributeDescriptionHolder[i].Tag);
                    }
                }
            }
            finally
            {
                _CanSendChanged = true;
                this.OnChanged(new EventArgs());
            }

            return status;
        }

        
        public void AssignFrom(params DS.TPropertyTag[] tags)
        {
            _CanSendChanged = false;
            try
            {
                this.Clear();
                for (int i = 0; i < tags.Length; i++)
                {
                    base.Add(tags[i]);
                }
            }
            finally
            {
                _CanSendChanged = true;
                this.OnChanged(new EventArgs());
            }
        }

        protected override void OnChanged(EventArgs e)
        {
            if (_CanSendChanged)
            {
                base.OnChanged(e);
            }
        }


        #endregion

        public DS.TPropertyTag[] ToArray()
        {
            // Copies the items into a new array in index order; an empty collection gives a
            // zero-length array.
            DS.TPropertyTag[] tags = new DS.TPropertyTag[base.Count];
            for (int i = 0; i < base.Count; i++)
            {
                tags[i] = base[i];
            }
            return tags;
        }
    }
}
