using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
	/// <summary>
	/// Contains the unique names of the Categories
	/// and the Attribute names belonging to them.
	/// </summary>
	public class CategoriesNamesCollection : MarshalByRefObject
	{
		/// <summary>
		/// Each category name owns one attribute-name set, created on the first Add for that name.
		/// </summary>
		private Dictionary<string, AttributeNamesCollection> _CategoriesNames = new Dictionary<string, AttributeNamesCollection>();

		/// <summary>
		/// Adds the category unique name to the collection and returns
		/// the associated AttributesNamesCollection of the existing or newly
		/// added category name.
		/// </summary>
		/// <param name="categoryUniqueName">Unique name of the category.</param>
		/// <returns>
		/// Returns AttributesNamesCollection which contains the attributes belonging to the specified
		/// category.
		/// </returns>
		public AttributeNamesCollection Add(string categoryUniqueName)
		{
			// Looks up an existing set first, so repeated Add calls for one category return the
			// same instance and never replace it.
			AttributeNamesCollection attributeNames = this[categoryUniqueName];
			if (attributeNames == null)
			{
				attributeNames = new AttributeNamesCollection();
				_CategoriesNames[categoryUniqueName] = attributeNames;
			}
			return attributeNames;
		}

		/// <summary>
		/// Removes the category unique name from the collection.
		/// </summary>
		/// <param name="categoryUniqueName">Unique name of the category.</param>
		public bool Remove(string categoryUniqueName)
		{
			return _CategoriesNames.Remove(categoryUniqueName);
		}

		/// <summary>
		/// Determines whether the category unique name is contained by the collection.
		/// </summary>
		/// <param name="categoryUniqueName">Unique name of the category.</param>
		/// <returns></returns>
		public bool Contains(string categoryUniqueName)
		{
			return _CategoriesNames.ContainsKey(categoryUniqueName);
		}

		/// <summary>
		/// Gets the AttributeNamesCollection related to the specified category unique name.
		/// </summary>
		public AttributeNamesCollection this[string categoryUniqueName]
		{
			get
			{
				AttributeNamesCollection attributeNamesCollection;
				// TryGetValue leaves the result null when the key is missing, so an unknown
				// category gives null instead of throwing.
				_CategoriesNames.TryGetValue(categoryUniqueName, out attributeNamesCollection);
				return attributeNamesCollection;
			}
		}

		/// <summary>
		/// Determines wether the attributeDescriptionHolder is contained by the collection.
		/// </summary>
		/// <param name="attributeDescriptionHolder">IAttributeDescriptionHolder from to check.</param>
		/// <param name="categoryNotFound">Out parameter wich indicates whether the IAttributeDescriptionHolders
		/// ParentCategory is contained by the collection( false) or not contained (true).</param>
		/// <returns>Bool wich indicates if the IAttributeDescriptionHolder is contained by the collection.</returns>
		public bool ContainsAttribute(IAttributeDescriptionHolder attributeDescriptionHolder, out bool categoryNotFound)
		{
			if (attributeDescriptionHolder == null)
				throw new ArgumentNullException("attributeDescriptionHolder");

			// Set before the lookup so the out value is assigned on the early return; true here
			// means the parent category is absent.
			categoryNotFound = true;
			AttributeNamesCollection attributeNamesCollection = this[attributeDescriptionHolder.ParentCategory.Name];
			if (attributeNamesCollection == null)
				return false;

			// From here the category is known to exist, so a false result means only the attribute
			// name is missing.
			categoryNotFound = false;
			return attributeNamesCollection.Contains(attributeDescriptionHolder.Name);
		}
	}
}
