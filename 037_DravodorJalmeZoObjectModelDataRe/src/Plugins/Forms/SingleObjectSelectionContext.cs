using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// A selection context that holds at most one object, the one that an embedded FormsSupport
    /// shows (for example the object of a previewed attachment).
    /// </summary>
    internal class SingleObjectSelectionContext : ISelectionContext
    {
        private ISelectedItem _Item;

        public event EventHandler AfterSelect;

        public event CancelEventHandler BeforeSelect;

        public event ContextEventHandler ContextChanged;

        public bool IsContextActive
        {
            get { return true; }
        }

        /// <summary>
        /// Selects the object, or clears the selection for null. Returns false, leaving the
        /// selection as it was, when a BeforeSelect handler cancels (the form of the current
        /// object refuses to close).
        /// </summary>
        public bool SelectObject(IObjectHolder objectHolder)
        {
            return _Select(objectHolder == null ? null : new SelectedItem(objectHolder));
        }

        public void SelectItems(params ISelectedItem[] items)
        {
            _Select(items == null || items.Length == 0 ? null : items[0]);
        }

        public void SelectAll()
        {
        }

        public int Count
        {
            get { return _Item == null ? 0 : 1; }
        }

        public ISelectedItem this[int index]
        {
            get
            {
                if (index != 0 || _Item == null)
                    throw new ArgumentOutOfRangeException("index");
                return _Item;
            }
        }

        /// <summary>
        /// Announces the current selection again, so that its forms are shown anew.
        /// </summary>
        public void Reload()
        {
            if (AfterSelect != null)
                AfterSelect(this, EventArgs.Empty);
        }

        private bool _Select(ISelectedItem item)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (BeforeSelect != null)
                BeforeSelect(this, e);
            if (e.Cancel)
                return false;

            _Item = item;
            if (AfterSelect != null)
                AfterSelect(this, EventArgs.Empty);
            return true;
        }
    }
}
