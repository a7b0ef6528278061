/*
 * Defines equality for attribute description holders as an ordinal match of display names plus
 * equal tags. A shared static instance serves hashed collections and lookups, and its hash
 * combines the same two values that Equals compares.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using D = Dravodor.JalmeZo.ObjectModel.Data;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.Data.Views
{
	public class AttributeDescriptionHolderEqualityComparer : IEqualityComparer<D.IAttributeDescriptionHolder>
	{
		public static readonly AttributeDescriptionHolderEqualityComparer Instance = new AttributeDescriptionHolderEqualityComparer();

		public bool Equals(D.IAttributeDescriptionHolder x, D.IAttributeDescriptionHolder y)
		{
			// Two nulls count as equal and a null against a non-null is unequal, so Tag is only
			// read when both holders are present.
			if (x == null)
				return (y == null);
			if (y == null)
				return false;

			if (String.CompareOrdinal(x.DisplayName, y.DisplayName) != 0)
				return false;

			return x.Tag.IsEquals(y.Tag);
		}

		//Caution. Must be the same as in Equals()
		public int GetHashCode(D.IAttributeDescriptionHolder obj)
		{
			return PropertyTag.GetHashCode(obj.Tag) ^ (obj.DisplayName == null ? 0 : obj.DisplayName.GetHashCode());
		}
	} ;
}
