using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
	/// <summary>
	/// Contains the unique names of the Attributes.
	/// </summary>
	public class AttributeNamesCollection : MarshalByRefObject
	{
		/// <summary>
		/// Used as a set of names: only the keys matter and the values are always null.
		/// </summary>
		private Dictionary<string, object> _AttributeNames = new Dictionary<string, object>();

		/// <summary>
		/// Adds the attribute unique name to the collection.
		/// </summary>
		/// <param name="attributeUniqueName">Unique name of the attribute.</param>
		public void Add(string attributeUniqueName)
		{
			// Assigning through the indexer instead of calling Add makes adding an existing name a
			// no-op rather than an exception; a null name still throws.
			_AttributeNames[attributeUniqueName] = null;
		}

		/// <summary>
		/// Removes the attribute unique name from the collection.
		/// </summary>
		/// <param name="attributeUniqueName">Unique name of the attribute.</param>
		public bool Remove(string attributeUniqueName)
		{
			return _AttributeNames.Remove(attributeUniqueName);
		}

		/// <summary>
		/// Determines wether the attribute unique name is contained by the collection.
		/// </summary>
		/// <param name="attributeUniqueName">Unique name of the attribute.</param>
		/// <returns></returns>
		public bool Contains(string attributeUniqueName)
		{
			return _AttributeNames.ContainsKey(attributeUniqueName);
		}
	}
}
