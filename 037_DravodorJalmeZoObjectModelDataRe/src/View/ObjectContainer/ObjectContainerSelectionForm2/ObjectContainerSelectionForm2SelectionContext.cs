/*
 * Holds a selection of at most one object. Count is 1 when SelectedObject is set and 0 otherwise.
 * The indexer wraps that object whatever the index. Assigning SelectedObject raises
 * SelectedObjectChanged, even when the same value is assigned again.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
	public class ObjectContainerSelectionForm2SelectionContext : ISelectionContext
	{
		#region Private members

		private IObjectHolder _SelectedObject;

		#endregion

		#region ISelectionContext Members

		/// <summary>
		/// The context reports itself as active unconditionally.
		/// </summary>
		public bool IsContextActive
		{
			get { return true; }
		}

		public int Count
		{
			get
			{
				if (SelectedObject == null)
				{
					return 0;
				}

				return 1;
			}
		}

		public IObjectHolder SelectedObject
		{
			get { return _SelectedObject; }
			set
			{
				_SelectedObject = value;
				if (SelectedObjectChanged != null)
				{
					SelectedObjectChanged(this, EventArgs.Empty);
				}				
			}
		}

		/// <summary>
		/// The index is ignored. When nothing is selected, the item wraps null.
		/// </summary>
		public ISelectedItem this[int index]
		{
			get { return new SelectedItem(SelectedObject, null); }
		}

		public void SelectItems(params ISelectedItem[] items)
		{
			// Multi-item selection is not supported, so any call throws.
			throw new NotSupportedException();
		}

		public void OnAfterSelect()
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, EventArgs.Empty);
			}
		}

		public void OnBeforeSelect(CancelEventArgs cancelEventArgs)
		{
			if (BeforeSelect != null)
			{
				BeforeSelect(this, cancelEventArgs);
			}
		}

		public event EventHandler AfterSelect;

		public event CancelEventHandler BeforeSelect;

		public event ContextEventHandler ContextChanged
		{
			add
			{
				// Subscribing to ContextChanged throws. Unsubscribing does nothing, since no
				// handlers are ever stored.
				throw new NotSupportedException();				
			}
			remove
			{
			}
		}

		public void SelectAll()
		{
			
		}

		public void Reload()
		{
			
		}

		public event EventHandler SelectedObjectChanged;		

		#endregion		
	}
}
