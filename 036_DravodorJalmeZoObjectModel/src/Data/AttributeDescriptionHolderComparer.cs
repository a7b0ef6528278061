/*
 * Sorts attribute description holders by their DisplayName through its CompareTo, so x, y and
 * x.DisplayName must not be null.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
	public class AttributeDescriptionHolderComparer : IComparer<IAttributeDescriptionHolder>
	{
		public AttributeDescriptionHolderComparer() {;}
		public Int32 Compare( IAttributeDescriptionHolder x, IAttributeDescriptionHolder y )
		{
			return x.DisplayName.CompareTo( y.DisplayName );
		}
	}
}
