using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// A list that raises Changed after every add, insert, replace, remove or clear.
    /// </summary>
    public class ListWithChangeEvent<T> : Collection<T>
    {
        public event EventHandler Changed;

        public ListWithChangeEvent()
        {
        }

        public ListWithChangeEvent(IEnumerable<T> collection)
            : base(new List<T>(collection))
        {
        }

        protected virtual void OnChanged(EventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, e);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnChanged(EventArgs.Empty);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnChanged(EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged(EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged(EventArgs.Empty);
        }
    }
}
