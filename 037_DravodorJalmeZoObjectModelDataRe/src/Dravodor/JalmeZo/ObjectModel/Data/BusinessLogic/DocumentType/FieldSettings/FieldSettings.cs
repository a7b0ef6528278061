/*
 * Keeps, for one category, a list of per-attribute field settings (display name, order,
 * visibility) and reads and writes them as XML through RootElement and InnerElement. Load
 * deserializes the stream, indexes the stored elements by property tag, then walks the category's
 * attributes and builds settings only for those whose format is accepted and that have a stored
 * element. Save writes each setting back in list order. The collection and its nested
 * FieldSettings share one dirty flag: list edits set it quietly, setter changes set it and raise
 * CollectionChanged, and Load and Save both end by clearing it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml.Serialization;
using System.Drawing;
using DS;
using DSC = DS.Common;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Error;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Objects;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
	internal class DocumentFieldSettingsCollection: IFieldSettingsCollection
	{
		/// <summary>
		/// The category whose Attributes list Load walks; it is fixed by the constructor and has no
		/// setter.
		/// </summary>
		private ICategoryDescriptionHolder						_CategoryDescriptionHolder = null;
		public ICategoryDescriptionHolder Category
		{
			get { return _CategoryDescriptionHolder; }
		}

		/// <summary>
		/// List order is the enumeration and save order; it is kept apart from each item's
		/// DisplayIndex.
		/// </summary>
		private List<IFieldSettings>	_InnerList = new List<IFieldSettings>();

		public DocumentFieldSettingsCollection(ICategoryDescriptionHolder categoryDescriptionHolder)
		{
			_CategoryDescriptionHolder = categoryDescriptionHolder;
		}

		/// <summary>
		/// The new setting keeps its defaults (index 0, visible, name taken from the attribute);
		/// the list is marked dirty without raising CollectionChanged.
		/// </summary>
		public IFieldSettings Add(IAttributeDescriptionHolder attribute)
		{
			FieldSettings settings = new FieldSettings(this, attribute);

			_InnerList.Add(settings);
			ChangeDirty(true, false);

			return settings;
		}

		#region ICollection<IFieldSettings> Members

		/// <summary>
		/// Does nothing, so adding through the ICollection&lt;IFieldSettings&gt; interface leaves
		/// the list unchanged; callers must use the public Add overloads to store an item.
		/// </summary>
		void ICollection<IFieldSettings>.Add(IFieldSettings baseFieldSettings)
		{
			return;
		}

		#endregion

		#region IList<IFieldSettings> Members

		public IFieldSettings this[int index]
		{
			get
			{
				return _InnerList[index];
			}
			// Replaces the item with no null check and without touching the dirty flag.
			set
			{
				_InnerList[index] = value;
			}
		}

		public void AssignFrom(IFieldSettingsCollection fieldSettingsCollection)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Backing delegate for CollectionChanged; Synchronized accessors lock on this instance,
		/// which is also what SyncRoot returns.
		/// </summary>
		private EventHandler hv;
		public event EventHandler CollectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hv += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hv -= value; }
		}

		public void Clear()
		{
			_InnerList.Clear();
			ChangeDirty(true, false);
		}

		/// <summary>
		/// List.Contains uses FieldSettings.Equals, so a different instance with the same attribute
		/// tag counts as contained.
		/// </summary>
		public bool Contains(IFieldSettings value)
		{
			bool contains = false;

			if (value == null)
			{
				throw new ArgumentException();
			}
			else
			{
				contains = _InnerList.Contains(value);
			}

			return contains;
		}

		public int IndexOf(IFieldSettings value)
		{
			if (value == null)
			{
				throw new ArgumentException();
			}

			return _InnerList.IndexOf(value);
		}

		public void Insert(int index, IFieldSettings value)
		{
			if (value == null)
			{
				throw new ArgumentException();
			}

			_InnerList.Insert(index, value);
			ChangeDirty(true, false);
		}

		/// <summary>
		/// Returns false and leaves the dirty flag alone when no item matches; matching is by tag
		/// as in Contains.
		/// </summary>
		public bool Remove(IFieldSettings value)
		{
			if (value == null)
			{
				throw new ArgumentException();
			}

			if (!_InnerList.Remove(value))
			{
				return false;
			}
			ChangeDirty(true, false);

			return true;
		}

		public void RemoveAt(int index)
		{
			_InnerList.RemoveAt(index);
			ChangeDirty(true, false);
		}

		#endregion

		#region ICollection<IFieldSettings> Members


		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void CopyTo(IFieldSettings[] array, int index)
		{
			if (array == null)
			{
				throw new ArgumentNullException();
			}

			if (index < 0)
			{
				throw new ArgumentOutOfRangeException();
			}

			// The whole collection must fit from index onward: with Count 3 and array length 5,
			// index 2 passes (2 + 3 = 5) but index 3 throws. With an empty collection, index equal
			// to the array length still throws.
			if (array.Rank != 1 || index >= array.Length || index + Count > array.Length)
			{
				throw new ArgumentException();
			}

			foreach (IFieldSettings item in this)
			{
				array[index] = item;
				++index;
			}
		}

		public int Count
		{
			get { return _InnerList.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return (this); }
		}

		#endregion

		#region IEnumerable<IFieldSettings> Members

		public IEnumerator<IFieldSettings> GetEnumerator()
		{
			return _InnerList.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _InnerList.GetEnumerator();
		}

		#endregion

		#region IPersistStream Members

		private bool _DirtyFlag = false;
		public bool Dirty
		{
			get
			{
				return _DirtyFlag;
			}
		}

		/// <summary>
		/// reads the content out of stream and fills itself
		/// </summary>
		/// <param name="stream">the stream, which keeps the xml</param>
		public void Load(Stream stream)
		{
			XmlSerializer serial = new XmlSerializer(typeof(RootElement));
			RootElement rootElement = (RootElement)serial.Deserialize(stream);

			// Keyed with the PropertyTag comparer so lookups match equal tags, not references; if
			// two elements share an Id, the later one wins.
			Dictionary<TPropertyTag, InnerElement> itemDict = new Dictionary<TPropertyTag, InnerElement>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);

			foreach (InnerElement element in rootElement.itemArray)
			{
				TPropertyTag tag = PropertyTag.FromString(element.Id);
				itemDict[tag] = element;
			}

			// The category's attribute order decides list order, and stored elements whose tag
			// matches no attribute here are dropped.
			IAttributeDescriptionHolder[] attributes = _CategoryDescriptionHolder.Attributes;

			foreach (IAttributeDescriptionHolder holder in attributes)
			{
				if (FieldSettings.IsAttributeFullfilToFiledSettings(holder))
				{
					InnerElement element;
					if (itemDict.TryGetValue(holder.Tag, out element))
					{
						FieldSettings settings = new FieldSettings(this, holder);
						// These setters compare against the defaults (0, null and true). When the value
						// differs they call ChangeDirty with userChange set, so CollectionChanged
						// fires during load.
						settings.DisplayIndex = element.Order;
						settings.Visible = element.Selected;
						// The name is only set when it differs from the attribute's, so an
						// unchanged name stays unset on this instance.
						if (element.Name != holder.DisplayName)
						{
							settings.DisplayName = element.Name;
						}

						// Resolves to Add(IFieldSettings), which copies this object into a fresh
						// FieldSettings. The copy stores the resolved DisplayName, and its setters
						// may raise CollectionChanged again.
						Add(settings);
					}
				}
			}

			// Every Add above set the flag to true; this clears it after loading and raises no
			// event.
			ChangeDirty(false, false);
		}


		public void Save(Stream stream)
		{
			XmlSerializer serial = new XmlSerializer(typeof(RootElement));
			RootElement rootElement = new RootElement();

			int count = _InnerList.Count;
			rootElement.itemArray = new InnerElement[count];

			// Writes one element per item in list order; Order holds DisplayIndex, and the list
			// position is not stored.
			for (int i = 0; i < count; i++)
			{
				InnerElement element = new InnerElement();
				element.Name = _InnerList[i].DisplayName;
				IAttributeDescriptionHolder attributeDescriptionHolder = _InnerList[i].Attribute;
				// A setting without an attribute gets no Id assigned.
				if (attributeDescriptionHolder != null)
				{
					// The tag is written in hex form, which Load reads back through
					// PropertyTag.FromString.
					element.Id = PropertyTag.ToString(_InnerList[i].Attribute.Tag, System.Globalization.NumberStyles.HexNumber);
				}
				element.Order = _InnerList[i].DisplayIndex;
				element.Selected = _InnerList[i].Visible;

				rootElement.itemArray[i] = element;
			}

			serial.Serialize(stream, rootElement);
			// Reached only after Serialize returns, so a failed write leaves the flag as it was.
			ChangeDirty(false, false);
		}


		/// <summary>
		/// this can be used for change of the self holding Dirty state, suppish internal use only
		/// </summary>
		/// <param name="newValue">the new Dirty value</param>
		/// <param name="userChange">has the user changed something in the file</param>
		public void ChangeDirty(bool newValue, bool userChange)
		{
			_DirtyFlag = newValue;

			if (hv != null)
			{
				if (userChange == true)
				{
					hv(this, EventArgs.Empty);
				}
			}
		}
		#endregion

		/// <summary>
		/// Copies only DisplayIndex, DisplayName and Visible into a new instance owned by this
		/// collection. Width, SortOrder, colors and the other values are not carried over. The
		/// copy's setters may raise CollectionChanged before the quiet dirty mark that follows.
		/// </summary>
		public IFieldSettings Add(IFieldSettings baseFieldSettings)
		{
			FieldSettings settings = new FieldSettings(this, baseFieldSettings.Attribute);
			settings.DisplayIndex = baseFieldSettings.DisplayIndex;
			settings.DisplayName = baseFieldSettings.DisplayName;
			settings.Visible = baseFieldSettings.Visible;

			_InnerList.Add(settings);
			ChangeDirty(true, false);

			return settings;
		}

		/// <summary>
		/// One column's settings. Changes to Visible, DisplayName and DisplayIndex are reported to
		/// the owner; the other values are only held in memory and are never saved.
		/// </summary>
		internal class FieldSettings : IFieldSettings, IComparable
		{
			private IAttributeDescriptionHolder	_Attribute = null;
			private DocumentFieldSettingsCollection _Owner = null;

			private string _DisplayName = null;
			private int _DisplayIndex = 0;
			private bool _Visible = true;

			private Color? _BackColor = null;
			private System.Windows.Forms.VisualStyles.ContentAlignment _Alignment;

			/// <summary>
			/// Any format not listed returns false, and Load then skips that attribute even if a
			/// stored element exists.
			/// </summary>
			public static bool IsAttributeFullfilToFiledSettings(IAttributeDescriptionHolder holder)
			{
				switch (holder.AttributeDescription.Format)
				{
					case AttributeFormat.Text:
					case AttributeFormat.Description:
					case AttributeFormat.URI:
					case AttributeFormat.Number:
					case AttributeFormat.Decimal:
					case AttributeFormat.MultipleEnumeration:
					case AttributeFormat.MultipleObjectReference:
					case AttributeFormat.CurrentUser:
					case AttributeFormat.DocumentTitle:
					case AttributeFormat.SingleEnumeration:
					case AttributeFormat.SingleObjectReference:
					case AttributeFormat.MultipleLine:
					case AttributeFormat.Date:
					case AttributeFormat.DocNumber:
					case AttributeFormat.Currency:
					case AttributeFormat.User:
					case AttributeFormat.CurrentDate:
					case AttributeFormat.ObjectName:
						return true;
				}

				return false;
			}

			#region constructors

			/// <summary>
			/// Leaves Attribute null, so Equals falls back to reference identity and GetHashCode
			/// returns 0.
			/// </summary>
			public FieldSettings(DocumentFieldSettingsCollection owner)
			{
				_Owner = owner;
			}

			public FieldSettings(DocumentFieldSettingsCollection owner, IAttributeDescriptionHolder attribute)
			{
				_Owner = owner;
				_Attribute = attribute;
			}

			/// <summary>
			/// Two settings are equal when both have attributes with equal tags; if either has no
			/// attribute, equality falls back to reference identity.
			/// </summary>
			public override bool Equals(object obj)
			{
				FieldSettings other = obj as FieldSettings;
				if (other == null || Attribute == null || other.Attribute == null)
				{
					return ReferenceEquals(this, obj);
				}

				return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(Attribute.Tag, other.Attribute.Tag);
			}


			#endregion

			#region IFieldSettings Members

			public IAttributeDescriptionHolder Attribute
			{
				get
				{
					return _Attribute;
				}
				set
				{
					_Attribute = value;
				}
			}

			public bool Visible
			{
				get
				{
					return _Visible;
				}
				// Marks dirty and raises CollectionChanged only on a real change; assigning the
				// same value does nothing.
				set
				{
					bool old = _Visible;

					_Visible = value;

					if (old != value)
					{
						_Owner.ChangeDirty(true, true);
					}
				}
			}


			public string DisplayName
			{
				get
				{
					// An empty or null override falls back to the attribute name. For example,
					// _DisplayName "" with attribute name "Amount" returns "Amount"; with no
					// attribute, the stored value is returned as is.
					if (!string.IsNullOrEmpty(_DisplayName))
					{
						return _DisplayName;
					}
					else if (_Attribute != null)
					{
						return _Attribute.DisplayName;
					}
					else
					{
						return _DisplayName;
					}
				}
				set
				{
					string old = _DisplayName;

					_DisplayName = value;

					// String != compares contents, so setting an equal string is not a change;
					// null versus "" does count as one.
					if (old != value)
					{
						_Owner.ChangeDirty(true, true);
					}
				}
			}
			public int DisplayIndex
			{
				get
				{
					return _DisplayIndex;
				}
				set
				{
					int old = _DisplayIndex;

					_DisplayIndex = value;

					if (old != value)
					{
						_Owner.ChangeDirty(true, true);
					}
				}
			}

			public SortOrder SortOrder { get; set; }
			public bool Resizable { get; set; }

			#endregion

			#region IFieldSettings Members

			/// <summary>
			/// Always reports -1, and assignments are discarded.
			/// </summary>
			public int SortIndex
			{
				get
				{
					return -1;
				}
				set
				{
				}
			}

			public int Width
			{
				get;
				set;
			}

			public int MinimumWidth
			{
				get;
				set;
			}

			public DataGridViewCellStyle Style
			{
				// Returns a new style on every get, so changes made to it are not kept.
				get { return new DataGridViewCellStyle(); }
			}

			#endregion

			#region IComparable Members

			public int CompareTo(object obj)
			{
				// Orders settings by DisplayIndex; for example, 2 against 5 gives a negative
				// result. A non-FieldSettings argument throws InvalidCastException, and null
				// throws NullReferenceException.
				return (DisplayIndex.CompareTo(((FieldSettings)obj).DisplayIndex));
			}

			#endregion

			public override int GetHashCode()
			{
				// Uses the same comparer as Load's dictionary, so settings that are equal by tag
				// hash alike and stay consistent with Equals.
				return Attribute == null ? 0 : Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance.GetHashCode(Attribute.Tag);
			}


			public Image DisplayImage
			{
				get;
				set;
			}

			public DisplayFlags DisplayFlags
			{
				get;
				set;
			}

			public Color? BackColor
			{
				get
				{
					return _BackColor;
				}
				set
				{
					_BackColor = value;
				}
			}

			public System.Windows.Forms.VisualStyles.ContentAlignment Alignment
			{
				get
				{
					return _Alignment;
				}
				set
				{
					_Alignment = value;
				}
			}


			public string ValueFormat
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Supplies a tag and display name fixed at construction, with Format always reporting
		/// Currency.
		/// </summary>
		internal class AttributeDescriptionHolder : IAttributeDescriptionHolder, ISessionHolder
		{
			#region constructors

			public AttributeDescriptionHolder(TPropertyTag tag, string displayName)
			{
				_Tag = tag;
				_DisplayName = displayName;
			}

			#endregion

			#region IAttributeDescriptionHolder Members

			String _DisplayName = String.Empty;
			public string DisplayName
			{
				get
				{
					return _DisplayName;
				}
			}

			TPropertyTag _Tag = new TPropertyTag();
			public TPropertyTag Tag
			{
				get
				{
					return _Tag;
				}
			}

			#endregion

			#region IAttributeDescriptionHolder Members


			public ICategoryDescriptionHolder AttributeCategory
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public AttributeDescription AttributeDescription
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public ICategoryDescriptionHolder ContainedCategory
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public string Name
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public ICategoryDescriptionHolder ParentCategory
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public ICategoryDescriptionHolder OriginalParentCategory
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public ICategoryDescriptionHolder ViewCategory
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public IJalmeZoSession Session
			{
				get { throw new Exception("The method or operation is not implemented."); }
			}
			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				throw new Exception("The method or operation is not implemented.");
			}

			#endregion

			#region IAttributeDescriptionHolder Members


			public AttributeFormat Format
			{
				get { return AttributeFormat.Currency; }
			}

			#endregion

			#region IAttributeDescriptionHolder Members


			public IObjectHolder OpenObject()
			{
				throw new Exception("The method or operation is not implemented.");
			}

			#endregion
		}
	}
}
