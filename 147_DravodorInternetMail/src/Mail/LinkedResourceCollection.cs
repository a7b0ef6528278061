/*
 * Holds the linked resources of a message and owns them: disposing the collection disposes each
 * item and then locks it, so any later Add, Insert, Remove, indexer set or Clear throws
 * ObjectDisposedException.
 */
using System;
using System.Collections.ObjectModel;

namespace Dravodor.InternetMail.Mail
{
	[Serializable]
	public sealed class LinkedResourceCollection : Collection<LinkedResource>, IDisposable
	{
		/// <summary>
		/// Set only at the end of Dispose; once it is true, all four mutation overrides throw.
		/// </summary>
		private bool _Disposed;

		/// <summary>
		/// Internal, so only code inside this assembly can create the collection.
		/// </summary>
		internal LinkedResourceCollection()
		{
		}

		/// <summary>
		/// <see cref="System.Collections.ObjectModel.Collection&lt;T&gt;.ClearItems()"/>
		/// </summary>
		protected override void ClearItems()
		{
			if (_Disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			base.ClearItems();
		}

		public void Dispose()
		{
			if (!_Disposed)
			{
				foreach (var item in this)
				{
					item.Dispose();
				}
				
				// Clear must run before the flag is set, because ClearItems throws once _Disposed
				// is true; a second Dispose call skips all of this.
				Clear();
				_Disposed = true;
			}
		}

		/// <summary>
		/// <see cref="System.Collections.ObjectModel.Collection&lt;T&gt;.InsertItem(int,T)"/>
		/// </summary>
		protected override void InsertItem(int index, LinkedResource item)
		{
			if (_Disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			// Null items are refused here and in SetItem, so Dispose can call Dispose on each item
			// without a null check.
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			base.InsertItem(index, item);
		}

		/// <summary>
		/// <see cref="System.Collections.ObjectModel.Collection&lt;T&gt;.RemoveItem(int)"/>
		/// </summary>
		protected override void RemoveItem(int index)
		{
			if (_Disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// <see cref="System.Collections.ObjectModel.Collection&lt;T&gt;.SetItem(int,T)"/>
		/// </summary>
		protected override void SetItem(int index, LinkedResource item)
		{
			if (_Disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			base.SetItem(index, item);
		}
	}
}
