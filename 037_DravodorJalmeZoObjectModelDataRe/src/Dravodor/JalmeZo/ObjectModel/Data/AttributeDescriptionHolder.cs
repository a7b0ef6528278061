#region Using
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
#endregion

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	/// <summary>
	/// Implements attribute description holder.
	/// </summary>
	class AttributeDescriptionHolder : Holder, IAttributeDescriptionHolder, ISessionHolder
	{
		#region Private fields

		/// <summary>
		/// Contains parent category of the attribute description.
		/// </summary>
		private CategoryDescriptionHolder _ParentCategory;
		/// <summary>
		/// Contains index of the attribute description.
		/// </summary>
		private Int32 _AttributeDescriptionIndex;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes new instance of holder class.
		/// </summary>
		/// <param name="sessionHolder"> Reference to the document database session. </param>
		/// <param name="parentCategory"> Parent category of the attribute description. </param>
		/// <param name="attributeDescriptionIndex"> Index of the attribute description. </param>
		public AttributeDescriptionHolder(JalmeZoSession sessionHolder, CategoryDescriptionHolder parentCategory,
			Int32 attributeDescriptionIndex) : base(sessionHolder)
		{
			// The holder keeps only the parent and a position, not the description itself, so
			// every read goes back to the parent's current Attributes array and sees any reload of
			// the category.
			_ParentCategory = parentCategory;
			_AttributeDescriptionIndex = attributeDescriptionIndex;
		}

		#endregion

		#region IAttributeDescriptionHolder Members

		/// <summary>
		/// Gets attribute description.
		/// </summary>
		public AttributeDescription AttributeDescription 
		{
			get
			{
				CheckNotDisposed(); 

				// The index must stay in range of the parent's Attributes array; ChangeIndex has
				// to be called whenever attributes are reordered, or this reads a different
				// attribute.
				return _ParentCategory.Category.Attributes[_AttributeDescriptionIndex];
			}
		}

		/// <summary>
		/// Gets the property tag associated with the attribute description.
		/// </summary>
		public DS.TPropertyTag Tag
		{
			get { return AttributeDescription.Tag; }
		}

		/// <summary>
		/// Gets the format of the attribute value.
		/// </summary>
		public AttributeFormat Format
		{
			// The stored format is cast straight to AttributeFormat with no range check, so an
			// unknown server value passes through as an unnamed enum value.
			get { return (AttributeFormat)AttributeDescription.Format; }
		}

		/// <summary>
		/// Gets display name for the attribute.
		/// </summary>
		public String DisplayName
		{
			get { return AttributeDescription.DisplayName; }
		}

		/// <summary>
		/// Gets name of the attribute.
		/// </summary>
		public String Name
		{
			get { return AttributeDescription.Name; }
		}

		/// <summary>
		/// Gets parent category of the attribute description.
		/// </summary>
		public ICategoryDescriptionHolder ParentCategory
		{
			get
			{
				CheckNotDisposed(); return _ParentCategory;
			}
		}

		/// <summary>
		/// Repository original parent category.
		/// </summary>
		public ICategoryDescriptionHolder OriginalParentCategory
		{
			get
			{
				CheckNotDisposed();

				// GetCategories takes an array, so the single OID is wrapped in a one-element
				// array and the first result is taken; an empty result throws here rather than
				// returning null.
				DS.OID[] oids = new DS.OID[1];
				oids[0] = AttributeDescription.ParentCategoryOID;

				return _ParentCategory.Session.CategoriesManager.GetCategories(oids)[0];
			}
		}

		/// <summary>
		/// Gets category for contained object if the attribute of the
		/// <see cref="AttributeFormat.Container"/> type or null.
		/// </summary>
		public ICategoryDescriptionHolder ContainedCategory
		{
			get
			{
				CheckNotDisposed();

				// The local starts as null on every read, so _LoadCategory always queries the
				// repository; nothing is cached between reads.
				ICategoryDescriptionHolder containedCategory = null;

				_LoadCategory(_ParentCategory.Category.Attributes[_AttributeDescriptionIndex].ContainedCategoryOID,
					ref containedCategory);

				return containedCategory;
			}
		}

		/// <summary>
		/// Gets category for an object view.
		/// </summary>
		public ICategoryDescriptionHolder ViewCategory
		{
			get
			{
				CheckNotDisposed();

				ICategoryDescriptionHolder viewCategory = null;
				
				_LoadCategory(_ParentCategory.Category.Attributes[_AttributeDescriptionIndex].ViewCategoryOID,
					ref viewCategory);

				return viewCategory;
			}
		}

		/// <summary>
		/// Gets the category of an attribute value.
		/// </summary>
		public ICategoryDescriptionHolder AttributeCategory
		{
			get
			{
				CheckNotDisposed();

				ICategoryDescriptionHolder attributeCategory = null;

				_LoadCategory(_ParentCategory.Category.Attributes[_AttributeDescriptionIndex].AttributeCategoryOID,
					ref attributeCategory);

				return attributeCategory;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Loads category from repository with given OID and assignes it to given reference if
		/// last is null.
		/// </summary>
		/// <param name="categoryOID">oid of the category for loading.</param>
		/// <param name="category">reference for loaded category.</param>
		private void _LoadCategory(DS.OID categoryOID, ref ICategoryDescriptionHolder category)
		{
			// A category that is already set is kept as is and no repository call is made.
			if(category != null) return;

			// Load the category.
			ICategoryDescriptionHolder[] categories = Session.CategoriesManager.GetCategories(
				new DS.OID[]{categoryOID});

			// When the repository returns null or an empty array, the reference is left unchanged,
			// so the getters return null.
			if(categories != null && categories.Length > 0)
			{
				category = categories[0];
			}
		}

		#endregion

		#region object members

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; 
		/// otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			IAttributeDescriptionHolder holder = obj as IAttributeDescriptionHolder;

			if(holder == null)
			{
				return false;
			}

			// The parent is compared only when this holder has one; after Dispose clears the
			// parent, ParentCategory throws from CheckNotDisposed before this check is reached.
			if(ParentCategory != null && !ParentCategory.Equals(holder.ParentCategory))
			{
				return false;
			}

			// Two holders are equal when they share a parent category and the same attribute OID,
			// whatever their index.
			return OIDConverter.Equals(AttributeDescription.AttributeOID, holder.AttributeDescription.AttributeOID);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current Object.</returns>
		public override int GetHashCode()
		{
			// The hash combines the same parts Equals compares, so equal holders hash alike; a
			// missing parent adds 0.
			return (ParentCategory != null? ParentCategory.GetHashCode(): 0) ^ OIDConverter.GetHashCode(
				AttributeDescription.AttributeOID);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false
		/// to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				// Clearing the parent breaks the reference to the category on dispose; later reads
				// are stopped by CheckNotDisposed.
				_ParentCategory = null;
			}

			base.Dispose(disposing);
		}                            

		#endregion

		#region Public methods

		/// <summary>
		/// Returns the display name of the category attribute.
		/// </summary>
		/// <returns>Display name of the category attribute.</returns>
		public override string ToString()
		{
			return this.DisplayName;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Reloads attribute description from the current category description.
		/// </summary>
		/// <param name="attributeDescription">New attribute description.</param>
		internal void ReloadDescription(ref AttributeDescription attributeDescription)
		{
			_ParentCategory.ReloadAttributeDescription(ref attributeDescription, _AttributeDescriptionIndex);
		}

		/// <summary>
		/// Changes the index of the attribute description in the 
		/// <see cref="CategoryDescription.Attributes"/> array.
		/// </summary>
		/// <param name="newIndex">New index for the attribute description.</param>
		internal void ChangeIndex(Int32 newIndex)
		{
			// Only the position changes; the parent category stays the same.
			_AttributeDescriptionIndex = newIndex;
		}

		#endregion

		#region Object opening methods

		/// <summary>
		/// Opens an object associated with the current attribute description.
		/// </summary>
		/// <returns>An object associated with the current attribute description.</returns>
		public IObjectHolder OpenObject()
		{
			if(Session == null)
			{
				throw new InvalidOperationException("Session is null.");
			}
			// The attribute OID itself is opened as an object, with an empty attribute list
			// passed.
			return Session.OpenObject(AttributeDescription.AttributeOID, new IAttributeDescriptionHolder[0]);
		}

		#endregion
	}
}
