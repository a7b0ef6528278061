/*
 * Builds search table restrictions for single-field search lines. String restrictions are passed
 * to the shared search builder. General values and booleans are built through the restriction
 * helper classes. Date ranges are put together directly as an And of two property comparisons.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	static class SearchLineRestrictionBuilder
	{
		public static TableRestriction BuildStringRestrict(string[] values, TPropertyTag stringPropertyTag, Nullable<TPropertyTag> subContainerPropertyTag)
		{
			return SearchRestrictionBuilder.BuildStringRestriction(values, stringPropertyTag, subContainerPropertyTag);
		}
		public static TableRestriction BuildGeneralRestrict(ObjectProperty value, TPropertyTag tag)
		{

			// Matches objects whose property equals the given value exactly.
			TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper(TableRestrictionType.RelationalRestriction);
			tableRestrictionHelper.Add(new PropertyRestrictionHelper(tag, value, RelationalOperator.Equal));
			return tableRestrictionHelper.GetTableRestriction();
		}

		public static TableRestriction BuildBoolRestrict(bool value, DS.TPropertyTag tag)
		{
			TableRestrictionHelper tableRestrictionHelper = null;
			if (value == true)
			{
				// A search for true matches only objects whose property is stored as true.
				tableRestrictionHelper = new TableRestrictionHelper(TableRestrictionType.Or);
				tableRestrictionHelper.Add(new PropertyRestrictionHelper(tag, value, RelationalOperator.Equal));
			}
			else
			{
				// A search for false also matches objects on which the property does not exist, so
				// an unset flag counts as false.
				tableRestrictionHelper = new TableRestrictionHelper(TableRestrictionType.Or);
				tableRestrictionHelper.Add(new TableRestrictionHelper(TableRestrictionType.Not,
					new TableRestrictionHelper(TableRestrictionType.Exist,
					new ExistRestrictionHelper(tag))),
					new PropertyRestrictionHelper(tag, value, RelationalOperator.Equal)
					);
			}
			return tableRestrictionHelper.GetTableRestriction();
		
		}

		public static TableRestriction BuildSimpleDateRestrict(DateTime valueBegin, DateTime valueEnd, DS.TPropertyTag tag)
		{
			// Both bounds are inclusive, so a range whose begin equals its end matches only that
			// exact instant.
			TableRestriction tableRestriction = new TableRestriction();
			tableRestriction.RestrictionType = TableRestrictionType.And;

			PropertyValue propValueBegin = new PropertyValue();
			// Bounds are stored as Windows file times. ToFileTime treats a local or unspecified
			// kind as local time and throws for values before the file-time epoch.
			propValueBegin.SettVal(valueBegin.ToFileTime());

			PropertyValue propValueEnd = new PropertyValue();
			propValueEnd.SettVal(valueEnd.ToFileTime());


			PropertyRestriction propertyRestrictionBegin = new PropertyRestriction();
			propertyRestrictionBegin.PropertyTag = tag;
			propertyRestrictionBegin.PropertyValue.PropertyTag = tag;
			propertyRestrictionBegin.PropertyValue.Value = propValueBegin;
			propertyRestrictionBegin.relop = DS.RelationalOperator.GreaterThanEqual;

			PropertyRestriction propertyRestrictionEnd = new PropertyRestriction();
			propertyRestrictionEnd.PropertyTag = tag;
			propertyRestrictionEnd.PropertyValue.PropertyTag = tag;
			propertyRestrictionEnd.PropertyValue.Value = propValueEnd;
			propertyRestrictionEnd.relop = DS.RelationalOperator.LessThanEqual;

			tableRestriction.Restriction = new object[] { propertyRestrictionBegin, propertyRestrictionEnd };

			return tableRestriction;
		}
	}
}
