using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.Restricts
{
	/// <summary>
	/// A helper class that extracts ObjectCategory conditions into an
	/// external enumeration, which could then be used by corresponding
	/// database methods to optimize query execution
	/// </summary>
	public class RestrictCategoryExtractor
	{
		public RestrictCategoryExtractor()
		{
		}

		/// <summary>
		/// Tries to extract relevant conditions from the restriction
		/// </summary>
		/// <param name="sourceRestriction">source restrinction</param>
		/// <param name="categoryOIDs">enumeration of extracted categories</param>
		/// <param name="reconstructedRestriction">reconstructed restriction (resulted after the extraction)</param>
		public bool ExtractCategoryFromRestriction(
			DS.TableRestriction sourceRestriction,
			out DS.OID[] categoryOIDs,
			out DS.TableRestriction reconstructedRestriction )
		{
			// Both outputs are reset first, so every false return leaves categoryOIDs null and
			// reconstructedRestriction at its default value.
			categoryOIDs = null;
			reconstructedRestriction = default(DS.TableRestriction);

			// A null or empty restriction list never yields a category, whatever the restriction
			// type.
			if(sourceRestriction.Restriction == null ||
				sourceRestriction.Restriction.Length == 0)
			{
				return false;
			}

			switch(sourceRestriction.RestrictionType)
			{
			case DS.resProperty.ConstVal:
				{
					if(sourceRestriction.Restriction != null &&
						sourceRestriction.Restriction.Length > 0)										
					{
						// Only the first item is examined; on success the reconstructed
						// restriction stays default, because nothing remains once the single
						// category condition is taken out.
						object firstItem = sourceRestriction.Restriction[0];

						if(firstItem is DS.PropertyRestriction)
						{
							DS.PropertyRestriction pr = (DS.PropertyRestriction)firstItem;
							DS.OID[] newCats;

							if(_TryExtractCategoryOIDs(pr, out newCats))
							{
								categoryOIDs = newCats;
								return true;
							}
						}				
					}
				}
				break;
			case DS.resAND.ConstVal:
				{
					// Collects every item that is not a category condition, keeping their original
					// order, so the rest of the AND can be rebuilt.
					List<object> lstRestricts = new List<object>(sourceRestriction.Restriction.Length);
					bool categoryExtracted = false;
					foreach(object item in sourceRestriction.Restriction)
					{
						bool extracted = false;

						if(item is DS.PropertyRestriction)
						{
							DS.PropertyRestriction pr = (DS.PropertyRestriction)item;
							DS.OID[] newCats;

							if(_TryExtractCategoryOIDs(pr, out newCats) == true)
							{
								// A second category condition in the same AND is rejected rather
								// than merged, since intersecting two category lists is not
								// attempted here.
								if(categoryExtracted)
								{
									throw new System.ArgumentException("Improper use of 'AND' restriction: category can't be specified multiple times");
								}

								categoryOIDs = newCats; //override category list
								extracted = true;
								categoryExtracted = true;
							}
						}

						if(!extracted)
						{
							lstRestricts.Add(item);
						}
					}

					// Without a category condition the caller keeps the source restriction
					// unchanged, so nothing rebuilt is returned.
					if(!categoryExtracted)
					{
						return false;
					}

					// If the AND held only the category condition, the reconstructed restriction
					// stays default to signal that no further filtering remains.
					if(lstRestricts.Count >  0)
					{
						reconstructedRestriction = new DS.TableRestriction(
							sourceRestriction.RestrictionType,
							lstRestricts.ToArray()
							);
					}

					return true;
				}
			case DS.resOR.ConstVal:
				{
					// Every OR branch must be an equality on ObjectCategoryOID; any other branch
					// makes the whole OR unusable for narrowing, so extraction stops with false.
					List<DS.OID> lstCategories = new List<DS.OID>();
					foreach(object item in sourceRestriction.Restriction)
					{
						if(item is DS.PropertyRestriction)
						{
							DS.PropertyRestriction pr = (DS.PropertyRestriction)item;

							//only EQ condition by ObjectCategory is allowed
							if(DS.TPropertyTagExtensions.IsEquals(pr.PropertyTag, PropertyTags.ObjectCategoryOID) &&
								pr.relop == DS.relopEQ.ConstVal)
							{
								DS.PropertyValue uval = pr.PropertyValue.Value;

								// Here the value's own discriminator decides single or
								// multi-valued, unlike the helper below, which checks the property
								// tag type.
								short disc = uval.Discriminator;
								if(disc == DS.ptmvOID.ConstVal)
								{
									lstCategories.AddRange(uval.GetMVoidVal());
								}
								else if(disc == DS.ptOID.ConstVal)
								{
									DS.OID oid = uval.GetoidVal();
									lstCategories.Add(oid);
								}
								else
								{
									throw new ArgumentException(
										string.Format("Unexpected discriminator: {0}", disc));
								}
							}
							else
							{
								//go out
								return false;
							}
						}
						else
						{
							//go out
							return false;
						}
					}

					// An OR whose branches all carried empty multi-valued lists yields no
					// categories and is treated as not extracted.
					if(lstCategories.Count == 0)
					{
						return false;
					}

					// The reconstructed restriction stays default: the OR consists solely of
					// category conditions, so none remain after extraction.
					categoryOIDs = lstCategories.ToArray();
					return true;
				}				
			}		
			return false;
		}

		/// <summary>
		/// Performs analysis of the property restriction object and tries
		/// to extract OIDs of conditioning categories from it.
		/// </summary>
		/// <param name="propRestr">the property restriction object for analysis</param>
		/// <param name="categoryOIDs">extracted objectCategories</param>
		/// <returns>true on success; otherwise - false</returns>
		private bool _TryExtractCategoryOIDs(DS.PropertyRestriction propRestr, out DS.OID[] categoryOIDs)
		{
			categoryOIDs = null;
			// Only an equality test on ObjectCategoryOID qualifies; other operators such as
			// not-equal cannot be turned into a category list.
			if (DS.TPropertyTagExtensions.IsEquals(propRestr.PropertyTag, PropertyTags.ObjectCategoryOID) &&
								propRestr.relop == DS.relopEQ.ConstVal)
			{
				DS.ObjectProperty op = propRestr.PropertyValue;
				// A single OID is wrapped in a one-element array so callers always receive an
				// array.
				if (op.PropertyTag.Type == DS.ptOID.ConstVal)
				{
					DS.OID oid = op.Value.GetoidVal();
					categoryOIDs = new DS.OID[]{oid};
				}
				else if (op.PropertyTag.Type == DS.ptmvOID.ConstVal)
				{
					categoryOIDs = op.Value.GetMVoidVal();
				}
				else
				{
					return false;
				}

				return true;
			}
			return false;
		}
	}
}
