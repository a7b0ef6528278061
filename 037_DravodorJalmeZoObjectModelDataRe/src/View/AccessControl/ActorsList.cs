/*
 * Implements a Windows Forms control that shows users and groups in one inner ListView, plus the
 * item type that backs each row. Each ActorsListItem creates its own ListViewItem and stores
 * itself in that item's Tag. The two nested collections use this link in both directions: they
 * hand the wrapper's ListViewItem to the list view and read Tag to get the wrapper back. Neither
 * collection stores anything, so counts, indexes and contents always come live from the list view.
 * The list view's selection, double-click and key-down events are re-raised with this control as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
	public class ActorsList : UserControl
	{
		/// <summary>
		/// One instance for the control's lifetime; it keeps only a back reference and reads the
		/// list view on every call.
		/// </summary>
		ActorsListItemCollection _ActorsListItemCollection;
		private System.ComponentModel.IContainer components;
		private ListView _ActorsListView;
		private ImageList _ActorsSmallImageList;

		public ActorsList()
		{
			InitializeComponent();
			_ActorsListItemCollection = new ActorsListItemCollection(this);
		}

		/// <summary>
		/// Hands out the inner ListView itself, so callers can change items or settings without
		/// going through the wrappers.
		/// </summary>
		public ListView ListView
		{
			get
			{
				return _ActorsListView;
			}
		}

		[Browsable(true), DefaultValue(SortOrder.None)]
		public SortOrder Sorting
		{
			get
			{
				return _ActorsListView.Sorting;
			}
			set
			{
				_ActorsListView.Sorting = value;
			}
		}

		[Browsable(true), Description("Event raisied when selection is changed")]
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Each Raise method does nothing when the event has no subscribers.
		/// </summary>
		void RaiseSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}

		[Browsable(true), Description("Event raisied when selection is double clicked")]
		public event EventHandler DoubleClick;

		void RaiseDoubleClick(EventArgs e)
		{
			if (DoubleClick != null)
			{
				DoubleClick(this, e);
			}
		}

		[Browsable(true), Description("Event raisied when key down")]
		public event KeyEventHandler KeyDown;

		void RaiseKeyDown(KeyEventArgs e)
		{
			if (KeyDown != null)
			{
				KeyDown(this, e);
			}
		}

		[DefaultValue(false)]
		public bool MultiSelect
		{
			get
			{
				return _ActorsListView.MultiSelect;
			}
			set
			{
				_ActorsListView.MultiSelect = value;
			}
		}

		public ActorsListItemCollection Items
		{
			get
			{
				return _ActorsListItemCollection;
			}
		}

		/// <summary>
		/// A new view object on every read; it takes no snapshot, so its Count and indexer follow
		/// the current selection.
		/// </summary>
		public SelectedActorsListItemCollection SelectedItems
		{
			get
			{
				return new SelectedActorsListItemCollection(this);
			}
		}

		/// <summary>
		/// Read-only view over the list view's SelectedItems; every IList member that would change
		/// the list throws NotSupportedException.
		/// </summary>
		public class SelectedActorsListItemCollection : System.Collections.IList
		{
			ActorsList _ActorsList;
			public SelectedActorsListItemCollection(ActorsList actorsList)
			{
				_ActorsList = actorsList;
			}

			#region IList Members

			int System.Collections.IList.Add(object value)
			{
				throw new NotSupportedException();
			}

			bool System.Collections.IList.IsFixedSize
			{
				get { throw new NotSupportedException(); }
			}

			#endregion

			#region ICollection Members

			object System.Collections.ICollection.SyncRoot
			{
				get { throw new NotSupportedException(); }
			}

			bool System.Collections.ICollection.IsSynchronized
			{
				get { throw new NotSupportedException(); }
			}

			#endregion

			void System.Collections.IList.Remove(object value)
			{
				throw new NotSupportedException();
			}

			void System.Collections.IList.RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			void System.Collections.IList.Insert(int index, object value)
			{
				throw new NotSupportedException();
			}

			void System.Collections.IList.Clear()
			{
				throw new NotSupportedException();
			}

			public bool Contains(object value)
			{
				// A non-ActorsListItem argument fails the cast with InvalidCastException, and null
				// fails with NullReferenceException when ListViewItem is read.
				return _ActorsList._ActorsListView.SelectedItems.Contains(((ActorsListItem)value).ListViewItem);
			}

			public int IndexOf(object value)
			{
				return _ActorsList._ActorsListView.SelectedItems.IndexOf(((ActorsListItem)value).ListViewItem);
			}

			public bool IsReadOnly
			{
				get
				{
					return _ActorsList._ActorsListView.SelectedItems.IsReadOnly;
				}
			}

			public ActorsListItem this[int index]
			{
				get
				{
					// Maps a selected ListViewItem back to its wrapper through Tag, which every
					// ActorsListItem constructor sets.
					return (ActorsListItem)_ActorsList._ActorsListView.SelectedItems[index].Tag;
				}
			}

			object System.Collections.IList.this[int index]
			{
				get
				{
					return (ActorsListItem)this[index];
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			public void CopyTo(Array array, int index)
			{
				_ActorsList._ActorsListView.SelectedItems.CopyTo(array, index);
			}

			public int Count
			{
				get
				{
					return _ActorsList._ActorsListView.SelectedItems.Count;
				}
			}

			#region IEnumerable Members

			public System.Collections.IEnumerator GetEnumerator()
			{
				return _ActorsList._ActorsListView.SelectedItems.GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// Live view over the list view's Items; Add and Insert place the wrapper's own
		/// ListViewItem into the list view.
		/// </summary>
		public class ActorsListItemCollection : IList
		{
			ActorsList _ActorsList;
			public ActorsListItemCollection(ActorsList actorsList)
			{
				_ActorsList = actorsList;
			}

			public ActorsListItem Add(string name, ActorsListItemType type)
			{
				return Add(name, type, null);
			}

			public ActorsListItem Add(string name, ActorsListItemType type, object tag)
			{
				return Add(new ActorsListItem(name, type, tag));
			}

			/// <summary>
			/// A ListViewItem can belong to only one list view, so adding the same wrapper twice
			/// makes the list view throw; add a Clone instead.
			/// </summary>
			public ActorsListItem Add(ActorsListItem value)
			{
				// The list view returns the ListViewItem it added, and that item's Tag is this
				// wrapper, so the method returns value.
				return (ActorsListItem)_ActorsList._ActorsListView.Items.Add(value.ListViewItem).Tag;
			}

			public void Insert(int index, string name, ActorsListItemType type)
			{
				Insert(index, name, type, null);
			}

			public void Insert(int index, string name, ActorsListItemType type, object tag)
			{
				Insert(index, new ActorsListItem(name, type, tag));
			}

			public void Insert(int index, ActorsListItem value)
			{
				_ActorsList._ActorsListView.Items.Insert(index, value.ListViewItem);
			}

			public void Remove(ActorsListItem value)
			{
				_ActorsList._ActorsListView.Items.Remove(value.ListViewItem);
			}

			#region IList Members

			public int Add(object value)
			{
				// Returns the item's position after the add. For example, with three items already
				// present and sorting off, it returns 3.
				return Add((ActorsListItem)value).Index;
			}

			public void Clear()
			{
				_ActorsList._ActorsListView.Items.Clear();
			}

			public bool Contains(object value)
			{
				return _ActorsList._ActorsListView.Items.Contains(((ActorsListItem)value).ListViewItem);
			}

			public int IndexOf(object value)
			{
				return _ActorsList._ActorsListView.Items.IndexOf(((ActorsListItem)value).ListViewItem);
			}

			public void Insert(int index, object value)
			{
				Insert(index, (ActorsListItem)value);
			}

			bool IList.IsFixedSize
			{
				get { throw new NotSupportedException(); }
			}

			public bool IsReadOnly
			{
				get { return _ActorsList._ActorsListView.Items.IsReadOnly; }
			}

			public void Remove(object value)
			{
				Remove((ActorsListItem)value);
			}

			public void RemoveAt(int index)
			{
				_ActorsList._ActorsListView.Items.RemoveAt(index);
			}

			object IList.this[int index]
			{
				get
				{
					return (ActorsListItem)this[index];
				}
				set
				{
					this[index] = (ActorsListItem)value;
				}
			}

			public ActorsListItem this[int index]
			{
				get
				{
					return (ActorsListItem)_ActorsList._ActorsListView.Items[index].Tag;
				}
				set
				{
					// Replaces the row at index with the wrapper's own ListViewItem.
					ActorsListItem item = (ActorsListItem)value;
					_ActorsList._ActorsListView.Items[index] = item.ListViewItem;
				}
			}

			public void CopyTo(Array array, int index)
			{
				_ActorsList._ActorsListView.Items.CopyTo(array, index);
			}

			public int Count
			{
				get { return _ActorsList._ActorsListView.Items.Count; }
			}

			object ICollection.SyncRoot
			{
				get { throw new NotSupportedException(); }
			}

			bool ICollection.IsSynchronized
			{
				get { throw new NotSupportedException(); }
			}

			#endregion

			#region IEnumerable Members

			public System.Collections.IEnumerator GetEnumerator()
			{
				return _ActorsList._ActorsListView.Items.GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// The list view raises this event once for each item whose selection changes, so moving
		/// the selection from one row to another fires SelectionChanged twice.
		/// </summary>
		void _ActorsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			RaiseSelectionChanged(EventArgs.Empty);
		}

		void _ActorsListView_DoubleClick(object sender, EventArgs e)
		{
			RaiseDoubleClick(EventArgs.Empty);
		}

		void _ActorsListView_KeyDown(object sender, KeyEventArgs e)
		{
			RaiseKeyDown(e);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the image list, so disposing it releases the icons.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The image keys set here put the user icon at index 0 and the group icon at index 1,
		/// which is the mapping ActorsListItem.Type depends on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActorsList));
			this._ActorsListView = new System.Windows.Forms.ListView();
			this._ActorsSmallImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// _ActorsListView
			// 
			resources.ApplyResources(this._ActorsListView, "_ActorsListView");
			this._ActorsListView.HideSelection = false;
			this._ActorsListView.MultiSelect = false;
			this._ActorsListView.Name = "_ActorsListView";
			this._ActorsListView.SmallImageList = this._ActorsSmallImageList;
			this._ActorsListView.UseCompatibleStateImageBehavior = false;
			this._ActorsListView.View = System.Windows.Forms.View.List;
			this._ActorsListView.DoubleClick += new System.EventHandler(this._ActorsListView_DoubleClick);
			this._ActorsListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this._ActorsListView_ItemSelectionChanged);
			this._ActorsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ActorsListView_KeyDown);
			// 
			// _ActorsSmallImageList
			// 
			this._ActorsSmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ActorsSmallImageList.ImageStream")));
			this._ActorsSmallImageList.TransparentColor = System.Drawing.Color.Magenta;
			this._ActorsSmallImageList.Images.SetKeyName(0, "user.ico");
			this._ActorsSmallImageList.Images.SetKeyName(1, "users.ico");
			// 
			// ActorsList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ActorsListView);
			this.Name = "ActorsList";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Wraps one ListViewItem: the name is its Text, the type is its ImageIndex, and the tag is
	/// held separately because the item's own Tag points back to this wrapper.
	/// </summary>
	[Serializable]
	public class ActorsListItem : ICloneable, System.Runtime.Serialization.ISerializable
	{
		object _Tag;
		ListViewItem _Item;
		/// <summary>
		/// Builds a fresh ListViewItem with the same name and type; the tag object is shared with
		/// the original, not copied.
		/// </summary>
		public ActorsListItem(ActorsListItem other)
			: this(other.Name, other.Type, other.Tag)
		{
		}

		/// <summary>
		/// The new item has empty text and the ListViewItem default image index of -1, so Type
		/// reads as Group.
		/// </summary>
		public ActorsListItem()
		{
			_Item = new ListViewItem();
			_Item.Tag = this;
		}

		/// <summary>
		/// Name and type always go through the main constructor. Tag is searched for because
		/// GetObjectData writes it only when it is non-null.
		/// </summary>
		protected ActorsListItem(SerializationInfo info, StreamingContext context)
			: this(info.GetString("Name"), (ActorsListItemType)info.GetValue("ActorsListItemType", typeof(ActorsListItemType)))
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "Tag")
					_Tag = entry.Value;
			}
		}

		public ActorsListItem(string name, ActorsListItemType type)
			: this(name, type, null)
		{
		}

		public ActorsListItem(string name, ActorsListItemType type, object tag)
		{
			_Tag = tag;
			// Any type other than User gets image 1.
			_Item = new ListViewItem(name, (type == ActorsListItemType.User) ? 0 : 1);
			_Item.Tag = this;
		}

		internal ListViewItem ListViewItem
		{
			get
			{
				return _Item;
			}
		}

		public bool Selected
		{
			get
			{
				return _Item.Selected;
			}
			set
			{
				_Item.Selected = value;
			}
		}

		public int Index
		{
			get
			{
				return _Item.Index;
			}
		}

		public string Name
		{
			get
			{
				return _Item.Text;
			}
			set
			{
				_Item.Text = value;
			}
		}

		public ActorsListItemType Type
		{
			get
			{
				// Any index other than 0 reads as Group, including -1 from the parameterless
				// constructor.
				return (_Item.ImageIndex == 0) ? ActorsListItemType.User : ActorsListItemType.Group;
			}
			set
			{
				_Item.ImageIndex = ((value == ActorsListItemType.User) ? 0 : 1);
			}
		}

		public object Tag
		{
			get
			{
				return _Tag;
			}
			set
			{
				_Tag = value;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Equality is reference identity, so Contains and IndexOf match only the same instance,
		/// not another item with an equal name and type.
		/// </summary>
		public override bool Equals(object obj)
		{
			return base.Equals(obj);
		}

		#region ICloneable Members

		public object Clone()
		{
			return new ActorsListItem(this);
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// A non-null tag is stored under its runtime type, so that type must itself be
		/// serializable or serialization fails.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", this.Name);
			info.AddValue("ActorsListItemType", this.Type, typeof(ActorsListItemType));
			if (this.Tag != null)
				info.AddValue("Tag", this.Tag, this.Tag.GetType());
		}

		#endregion
	}
}
