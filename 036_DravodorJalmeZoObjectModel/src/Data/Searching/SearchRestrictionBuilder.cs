using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using ExpressionTranslator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching
{
	/// <summary>
	/// Searchrestiction builder
	/// </summary>
	public static class SearchRestrictionBuilder
	{
		/// <summary>
		/// Builds a table restriction by comparing categoryattribute string array 
		/// values to a another attribute values.
		/// </summary>
		/// <param name="values">CategoryAttribute ObjectValue</param>
		/// <param name="stringPropertyTag">MAPI TableAttribute</param>
		/// <param name="subContainerPropertyTag">If set it will create a restriction that is used to do comparison on a subcontainer PropertyTag</param>
		/// <returns>TableRestriction</returns>
		public static DS.TableRestriction BuildStringRestriction(
			string[] values,
			DS.TPropertyTag stringPropertyTag, DS.TPropertyTag? subContainerPropertyTag)
		{
			DS.TableRestriction result = new DS.TableRestriction();

			result.RestrictionType = 0;
			// Holds one slot per input value, and every slot is filled in the loop.
			result.Restriction = new object[values.Length];

			for (int i = 0; i < values.Length; i++)
			{
				DS.TableRestriction valueRestriction = new DS.TableRestriction();

				#region Build value restriction
				// A property tag with id 0 selects a content match on the value; any other tag
				// gives a property comparison on that tag.
				if (stringPropertyTag.Id == 0)
				{
					DS.ContentRestriction cr = new DS.ContentRestriction();
					cr.PropertyTag.Type = 258;
					cr.PropertyValue.PropertyTag.Type = 30;
					cr.PropertyValue.Value.SetstrVal(values[i]);
					cr.FuzzyLevel = 65537;

					valueRestriction.RestrictionType = 3;
					valueRestriction.Restriction = new object[] { cr };
				}
				else
				{
					valueRestriction.RestrictionType = 4;

					DS.PropertyRestriction vpr = new DS.PropertyRestriction();
					vpr.PropertyTag = stringPropertyTag;
					vpr.relop = 6;
					vpr.PropertyValue.PropertyTag = stringPropertyTag;
					vpr.PropertyValue.Value.SetstrVal(values[i]);

					valueRestriction.Restriction = new object[] { vpr };
				}
				#endregion

				#region Build filter for retrieving from subject.
				// Without a subcontainer tag, the value restriction goes straight into the result
				// slot.
				System.Nullable<DS.SubRestriction> subRestriction = null;
				if (subContainerPropertyTag != null)
				{
					subRestriction = new DS.SubRestriction() { PropertyTagSubObject = subContainerPropertyTag.Value, Restriction = valueRestriction };
				}
				#endregion

				#region Build restriction filter
				if (subRestriction == null)
				{
					((object[])result.Restriction)[i] = valueRestriction;
				}
				else // Alternative restriction
				{
					// With a subcontainer tag, each value is tested either directly or through the
					// subcontainer's sub-restriction, and both alternatives are combined.
					DS.TableRestriction partialFromRestriction = new DS.TableRestriction();
					partialFromRestriction.RestrictionType = 9;
					partialFromRestriction.Restriction = new object[] { subRestriction.Value };

					DS.TableRestriction or2 = new DS.TableRestriction();
					or2.RestrictionType = 1;
					or2.Restriction = new object[] { valueRestriction, partialFromRestriction };

					((object[])result.Restriction)[i] = or2;
				}
				#endregion
			}

			return result;
		}

		/// <summary>
		/// Returns the property tag of the attribute used to display the attribute's value.
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		public static DS.TPropertyTag GetDispayPropertyTag(IAttributeDescriptionHolder attribute)
		{
			// Falls back to the display-name tag when neither the contained nor the view category
			// gives a usable display attribute.
			DS.TPropertyTag subCategoryPropertyTag = Schema.PropertyTags.DisplayName;
			var subCategory = attribute.ContainedCategory;
			if (subCategory != null)
				_FindDisplayAttribute(subCategory, ref subCategoryPropertyTag);
			else
			{
				// The view category is used only when there is no contained category.
				subCategory = attribute.ViewCategory;
				if (subCategory != null)
					_FindDisplayAttribute(subCategory, ref subCategoryPropertyTag);

			}
			return subCategoryPropertyTag;
		}

		/// <summary>
		/// Find the attribute used as display attribute.
		/// </summary>
		private static void _FindDisplayAttribute(ICategoryDescriptionHolder category, ref DS.TPropertyTag displayAttributeTag)
		{
			var displayAttributeDefinition = category.DisplayAttribute;
			if (displayAttributeDefinition != null)
			{
				// Only display attributes of type 30 or 31 replace the fallback tag; any other
				// type leaves it unchanged.
				if (displayAttributeDefinition.Tag.Type == 30 ||
					displayAttributeDefinition.Tag.Type == 31)
					displayAttributeTag = displayAttributeDefinition.Tag;
			}
		}

		/// <summary>
		/// Delegated method.
		/// </summary>
		/// <param name="restriction"></param>
		/// <returns></returns>
		public static int GetTableRestrictionType(Object restriction)
		{
			return ExpressionTranslator.GetTableRestrictionType(restriction);
		}

		/// <summary>
		/// Builds a restriction by comparing categoryattribute string array 
		/// values to a another attribute values.
		/// </summary>
		/// <param name="attribute">CategoryAttribute whos value are used</param>
		/// <param name="formattedValue"></param>
		/// <returns></returns>
		public static DS.TableRestriction BuildSubObjectRestriction(IAttributeDescriptionHolder attribute, string formattedValue)
		{
			// The display tag is matched inside the sub-object, and the attribute's own tag is
			// used as the subcontainer.
			DS.TPropertyTag subCategoryProertyTag = GetDispayPropertyTag(attribute);
			return SearchRestrictionBuilder.BuildStringRestriction(
				new string[] { formattedValue },
				subCategoryProertyTag,
				attribute.Tag);
		}

		/// <summary>
		/// Create concreate attribute instance from a FieldReferenceExpression.
		/// </summary>
		/// <param name="session">Session used to create holder, to access server.</param>
		/// <param name="fieldReferenceExpression">Instance wich contain reference to a JalmeZo object holder attribute.</param>
		/// <returns>Returns the concrete attribute if it exists else null.</returns>
		public static IAttributeDescriptionHolder ResolveAttributeFromFieldReferenceExpression(IJalmeZoSession session, FieldReferenceExpression fieldReferenceExpression)
		{
			if (fieldReferenceExpression == null)
				return null;

			// Only the first lookup result is used, and it may be null when the category name is
			// not found.
			ICategoryDescriptionHolder tag = session.CategoriesManager.FindCategories(new string[] { fieldReferenceExpression.FieldCategoryNameName })[0];
			if (tag == null)
				return null;
			foreach (IAttributeDescriptionHolder item in tag.Attributes)
			{
				// Attribute names are matched case-insensitively, and the first match wins.
				if (String.Compare(item.Name, fieldReferenceExpression.FieldUniqueName, true) == 0)
					return item;
			}

			return null;
		}
	}
}
