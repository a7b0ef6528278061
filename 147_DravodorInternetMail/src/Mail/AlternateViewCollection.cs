using System;
using System.Collections.ObjectModel;

namespace Dravodor.InternetMail.Mail
{
	/// <summary>
	/// Defines a class that contains a collection of all views contained in a Message.
	/// </summary>
	[Serializable]
	public sealed class AlternateViewCollection : Collection<AlternateView>, IDisposable
	{
		#region Fields
		private bool disposed;
		#endregion Fields



		#region Constructors
		/// <summary>
		/// Initializes a new instance of the AlternateViewCollection class.
		/// </summary>
		internal AlternateViewCollection() { }
		#endregion Constructors



		#region Methods
		/// <summary>
		/// Clears the collection.
		/// </summary>
		protected override void ClearItems()
		{
			if (this.disposed == true)
				throw new ObjectDisposedException(this.GetType().FullName);
			base.ClearItems();
		}

		/// <summary>
		/// Releases the resources used by this AlternateViewCollection.
		/// </summary>
		public void Dispose()
		{
			// A second Dispose call does nothing.
			if (this.disposed == false)
			{
				// Views are disposed before Clear because Clear removes them from the collection;
				// Clear still works here since disposed is set only after it.
				foreach (AlternateView view in this)
				{
					view.Dispose();
				}
				this.Clear();
				// This is set last, because ClearItems would throw once it is true. After this,
				// every change to the collection throws ObjectDisposedException.
				this.disposed = true;
			}
		}

		/// <summary>
		/// Inserts the element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the element should be inserted.</param>
		/// <param name="item">The AlternateView object to insert.</param>
		protected override void InsertItem(int index, AlternateView item)
		{
			if (this.disposed == true)
				throw new ObjectDisposedException(this.GetType().FullName);

			// Null views are rejected on insert and replace, so Dispose can call Dispose on every
			// item without checking for null.
			if (item == null)
				throw new ArgumentNullException("item");

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index)
		{
			if (this.disposed == true)
				throw new ObjectDisposedException(this.GetType().FullName);

			base.RemoveItem(index);
		}

		/// <summary>
		/// Replaces the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace.</param>
		/// <param name="item">The AlternateView object to insert.</param>
		protected override void SetItem(int index, AlternateView item)
		{
			if (this.disposed == true)
				throw new ObjectDisposedException(this.GetType().FullName);

			if (item == null)
				throw new ArgumentNullException("item");

			base.SetItem(index, item);
		}
		#endregion Methods
	}
}
