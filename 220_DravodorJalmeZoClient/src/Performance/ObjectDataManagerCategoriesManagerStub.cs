/*
 * Adds usage statistics to a category and attribute manager by wrapping another IManager and
 * forwarding every call to it. Each member first reports a fixed label to the IFunctionStats sink,
 * then passes its arguments unchanged to the inner manager and returns whatever that manager
 * returns, adding no caching, retries or changes to results. Overloads that share a name get
 * separate labels through a " v2", " v3" or " v4" suffix. GetCategoryDescriptions and both
 * IsOrInheritedFrom overloads instead use the DoStat overload that takes an argument list and a
 * callback, so the inner call runs inside that callback.
 */
using System.Collections.Generic;
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Logging;

namespace Dravodor.JalmeZo.Client.Performance {
	/// <summary>
	/// Stands in wherever an IManager is expected, so callers can switch to the instrumented
	/// manager without changing their code.
	/// </summary>
	public class ObjectDataManagerCategoriesManagerStub : IManager {

		/// <summary>
		/// Inner manager that does the real work; every member of this class forwards to it.
		/// </summary>
		private IManager _Manager;

		/// <summary>
		/// Statistics sink that receives one label per call to this wrapper.
		/// </summary>
		private IFunctionStats _Stats;

		/// <summary>
		/// Only stats is checked for null here, so a null stats throws ArgumentNullException at
		/// once; manager is stored exactly as given.
		/// </summary>
		public ObjectDataManagerCategoriesManagerStub
		(
			IManager manager,
			IFunctionStats stats
		) {
            _Manager = manager;
            _Stats = stats ?? throw new System.ArgumentNullException("stats");
		}

		/// <summary>
		/// Even property reads are reported, so each access to Deployer, Categories or Attributes
		/// counts as one call.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IDeployer Deployer {
			get {
				_Stats.DoStat("Obj.CatMngr.Deployer");
				return this._Manager.Deployer;
            }
		}

		/// <summary>
		/// The array comes straight from the inner manager and is not copied here.
		/// </summary>
		public OID[] Categories {
			get {
				_Stats.DoStat("Obj.CatMngr.Categories");
				return this._Manager.Categories;
			}
		}

		public OID[] Attributes {
			get {
				_Stats.DoStat("Obj.CatMngr.Attributes");
				return this._Manager.Attributes;
			}
		}

		/// <summary>
		/// The label is reported before the call is forwarded, so it is recorded even when the
		/// inner manager throws.
		/// </summary>
		public OID CreateCategory(CategoryDescription categoryDescription, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask) {
			_Stats.DoStat("Obj.CatMngr.CreateCategory");
            return _Manager.CreateCategory(categoryDescription, fieldsMask, attributeFieldsMask);
        }

		public void RemoveCategory(OID categoryOID) {
			_Stats.DoStat("Obj.CatMngr.RemoveCategory");
			this._Manager.RemoveCategory(categoryOID);
        }

		/// <summary>
		/// Unlike most members, this one passes selected arguments along with the label and runs
		/// the inner call through the callback form of DoStat.
		/// </summary>
		public CategoryDescription[] GetCategoryDescriptions(OID[] categoryOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories) {

            // Only categoryOIDs and includeParentCategories go into this list; the two field masks
            // are not passed to the stats sink.
            List<string> arguments = new List<string>();
            ArgumentLogger.Log(categoryOIDs, "categoryOIDs", arguments);
            ArgumentLogger.Log(includeParentCategories, "includeParentCategories", arguments);

            // Starts as null so that, if DoStat does not run the callback, the method returns null
            // instead of a description array.
            CategoryDescription[] result = null;
            // The inner call sits inside the lambda, which writes the captured local result;
            // DoStat therefore runs around the real call instead of before it.
            _Stats.DoStat(
                "Obj.CatMngr.GetCategoryDescriptions",
                arguments,
                () =>
                {
                    result = this._Manager.GetCategoryDescriptions(categoryOIDs, fieldsMask, attributeFieldsMask, includeParentCategories);
                }
            );
            // Read only after DoStat returns, so the value is whatever the callback assigned, or
            // null if the callback never ran.
            return result;
        }

		public CategoryDescription GetCategoryDescription(OID categoryID, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetCategoryDescription");
			return this._Manager.GetCategoryDescription(categoryID, fieldsMask, attributeFieldsMask, includeParentCategories);
		}

		public CategoryDescriptionForObjects[] GetCategoryDescriptionForObjects(OID[] objectOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetCategoryDescriptionForObjects");
			return this._Manager.GetCategoryDescriptionForObjects(objectOIDs, fieldsMask, attributeFieldsMask, includeParentCategories);
		}

		public void ChangeCategory(CategoryDescription categoryDescription, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask) {
			_Stats.DoStat("Obj.CatMngr.ChangeCategory");
			this._Manager.ChangeCategory(categoryDescription, fieldsMask, attributeFieldsMask);
        }

		public StreamEx UpdateCategoryIconStream(OID categoryOID, BinaryStreamAccessMode binaryStreamAccessMode) {
			_Stats.DoStat("Obj.CatMngr.UpdateCategoryIconStream");
			return this._Manager.UpdateCategoryIconStream(categoryOID, binaryStreamAccessMode);
		}

		/// <summary>
		/// The params array reaches the inner manager unchanged, so calling with no parent OIDs
		/// forwards an empty array.
		/// </summary>
		public bool[] AppendParentCategories(OID categoryOID, params OID[] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.AppendParentCategories");
			return this._Manager.AppendParentCategories(categoryOID, parentCategoryOIDs);
		}

		/// <summary>
		/// The " v2" suffix keeps this overload's count apart from the single-category overload
		/// above.
		/// </summary>
		public bool[][] AppendParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.AppendParentCategories v2");
			return this._Manager.AppendParentCategories(categoryOIDs, parentCategoryOIDs);
		}

		/// <summary>
		/// The " v3" label marks the form that takes one parent array per category, as opposed to
		/// one shared parent array.
		/// </summary>
		public bool[][] AppendParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.AppendParentCategories v3");
			return this._Manager.AppendParentCategories(categoryOIDs, parentCategoryOIDs);
		}

		/// <summary>
		/// RemoveParentCategories uses the same labelling pattern as AppendParentCategories: a
		/// plain label for one category, then " v2" and " v3" for the array forms.
		/// </summary>
		public bool[] RemoveParentCategories(OID categoryOID, params OID[] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.RemoveParentCategories");
			return this._Manager.RemoveParentCategories(categoryOID, parentCategoryOIDs);
		}

		/// <summary>
		/// Both array forms return one bool array per category, as the inner manager builds them.
		/// </summary>
		public bool[][] RemoveParentCategories(OID[] categoryOIDs, params OID[] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.RemoveParentCategories v2");
			return this._Manager.RemoveParentCategories(categoryOIDs, parentCategoryOIDs);
		}

		public bool[][] RemoveParentCategories(OID[] categoryOIDs, OID[][] parentCategoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.RemoveParentCategories v3");
			return this._Manager.RemoveParentCategories(categoryOIDs, parentCategoryOIDs);
		}

		public OID[] GetParentCategories(OID categoryOID, bool onlyCloseCategories) {
			_Stats.DoStat("Obj.CatMngr.GetParentCategories");
			return this._Manager.GetParentCategories(categoryOID, onlyCloseCategories);
		}

		/// <summary>
		/// Any number of OIDs may be passed; the params array is forwarded as is.
		/// </summary>
		public OID[][] GetCloseParentCategories(params OID[] categoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.GetCloseParentCategories");
			return this._Manager.GetCloseParentCategories(categoryOIDs);
		}

		public OID[] GetChildCategories(OID categoryOID, bool onlyCloseCategories) {
			_Stats.DoStat("Obj.CatMngr.GetChildCategories");
			return this._Manager.GetChildCategories(categoryOID, onlyCloseCategories);
		}

		public OID CreateAttribute(OID categoryOID, AttributeDescription attributeDescription, AttributeDescription.Fields attributeFieldsMask) {
			_Stats.DoStat("Obj.CatMngr.CreateAttribute");
			return this._Manager.CreateAttribute(categoryOID, attributeDescription, attributeFieldsMask);
		}

		/// <summary>
		/// The paired arrays are passed as a unit, so matching up categories with their attribute
		/// lists is left entirely to the inner manager.
		/// </summary>
		public OID[][] CreateAttributes(OID[] categoryOIDs, AttributeDescription[][] attributeInfos) {
			_Stats.DoStat("Obj.CatMngr.CreateAttributes");
            return this._Manager.CreateAttributes(categoryOIDs, attributeInfos);
        }

		public bool[] RemoveAttributes(OID categoryOID, params OID[] attributeOIDs) {
			_Stats.DoStat("Obj.CatMngr.RemoveAttributes");
			return this._Manager.RemoveAttributes(categoryOID, attributeOIDs);
		}

		public OID[] GetAttributes(OID categoryOID, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetAttributes");
			return this._Manager.GetAttributes(categoryOID, includeParentCategories);
		}

		public OID[] GetSimpleAttributes(OID categoryOID, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetSimpleAttributes");
			return this._Manager.GetSimpleAttributes(categoryOID, includeParentCategories);
		}

		public OID[] GetObjectiveAttributes(OID categoryOID, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetObjectiveAttributes");
			return this._Manager.GetObjectiveAttributes(categoryOID, includeParentCategories);
		}

		public AttributeDescription[] GetAttributeDescriptions(OID[] attributeOIDs, AttributeDescription.Fields fields) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeDescriptions");
			return this._Manager.GetAttributeDescriptions(attributeOIDs, fields);
		}

		public AttributeDescription[] GetCategoriesAttributeDescriptions(OID[] categoryOIDs, AttributeDescription.Fields fields) {
			_Stats.DoStat("Obj.CatMngr.GetCategoriesAttributeDescriptions");
			return this._Manager.GetCategoriesAttributeDescriptions(categoryOIDs, fields);
		}

		public void ChangeAttribute(AttributeDescription attributeDescription, AttributeDescription.Fields fields) {
			_Stats.DoStat("Obj.CatMngr.ChangeAttribute");
			this._Manager.ChangeAttribute(attributeDescription, fields);
        }

		/// <summary>
		/// Names are forwarded without checks, so an empty or null array reaches the inner manager
		/// unchanged.
		/// </summary>
		public OID[] FindCategories(params string[] names) {
			_Stats.DoStat("Obj.CatMngr.FindCategories");
			return this._Manager.FindCategories(names);
		}

		/// <summary>
		/// Property tag ids are forwarded as short values without any range checks here.
		/// </summary>
		public AttributeOIDByTagId[] FindAttributes(params short[] propertyTagIds) {
			_Stats.DoStat("Obj.CatMngr.FindAttributes");
			return this._Manager.FindAttributes(propertyTagIds);
		}

		public OID[][] GetAttributeOIDs(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeOIDs");
			return this._Manager.GetAttributeOIDs(categoryOIDs, attributeNames, includeParentCategories);
		}

		/// <summary>
		/// This single-category overload is recorded under the " v2" label.
		/// </summary>
		public OID[] GetAttributeOIDs(OID categoryOID, string[] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeOIDs v2");
			return this._Manager.GetAttributeOIDs(categoryOID, attributeNames, includeParentCategories);
		}

		/// <summary>
		/// The GetPropertyTags overloads are numbered by signature: jagged names per category here,
		/// one shared name list in v2, a single category in v3 and category names in v4.
		/// </summary>
		public TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs, string[][] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetPropertyTags");
			return this._Manager.GetPropertyTags(categoryOIDs, attributeNames, includeParentCategories);
		}

		public TPropertyTag[][] GetPropertyTags(OID[] categoryOIDs, string[] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetPropertyTags v2");
			return this._Manager.GetPropertyTags(categoryOIDs, attributeNames, includeParentCategories);
		}

		public TPropertyTag[] GetPropertyTags(OID categoryOID, string[] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetPropertyTags v3");
			return this._Manager.GetPropertyTags(categoryOID, attributeNames, includeParentCategories);
		}

		public OID[][] GetAttributeOIDs(string[] categoryNames, string[][] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeOIDs");
			return this._Manager.GetAttributeOIDs(categoryNames, attributeNames, includeParentCategories);
		}

		/// <summary>
		/// This form identifies categories by name rather than OID; any lookup by name happens in
		/// the inner manager.
		/// </summary>
		public TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetPropertyTags v4");
			return this._Manager.GetPropertyTags(categoryNames, attributeNames, includeParentCategories);
		}

		/// <summary>
		/// The plural and singular forms have separate labels, so batch calls and single calls are
		/// counted apart.
		/// </summary>
		public OID[] GetObjectsCategory(params OID[] objectOIDs) {
			_Stats.DoStat("Obj.CatMngr.GetObjectsCategory");
			return this._Manager.GetObjectsCategory(objectOIDs);
		}

		public OID GetObjectCategory(OID objectOID) {
			_Stats.DoStat("Obj.CatMngr.GetObjectCategory");
			return this._Manager.GetObjectCategory(objectOID);
		}

		public bool[] SetObjectCategories(OID[] objectOIDs, OID[] categoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.SetObjectCategories");
			return this._Manager.SetObjectCategories(objectOIDs, categoryOIDs);
		}

		/// <summary>
		/// The includeParentCategory flag is forwarded unchanged; the wrapper does not use it
		/// itself.
		/// </summary>
		public bool IsObjectBelongsToCategory(OID objectOID, OID categoryOID, bool includeParentCategory) {
			_Stats.DoStat("Obj.CatMngr.IsObjectBelongsToCategory");
			return this._Manager.IsObjectBelongsToCategory(objectOID, categoryOID, includeParentCategory);
		}

		public bool[] AreObjectsBelongToCategories(OID[] objectOIDs, OID[] categoryOIDs, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.AreObjectsBelongToCategories");
			return this._Manager.AreObjectsBelongToCategories(objectOIDs, categoryOIDs, includeParentCategories);
		}

		public ObjectCorrespondence[] AreCategories(params OID[] categoryOIDs) {
			_Stats.DoStat("Obj.CatMngr.AreCategories");
			return this._Manager.AreCategories(categoryOIDs);
		}

		public ObjectCorrespondence IsCategory(OID categoryOID) {
			_Stats.DoStat("Obj.CatMngr.IsCategory");
			return this._Manager.IsCategory(categoryOID);
		}

		public ObjectCorrespondence[] AreAttributes(params OID[] attributeOIDs) {
			_Stats.DoStat("Obj.CatMngr.AreAttributes");
			return this._Manager.AreAttributes(attributeOIDs);
		}

		public ObjectCorrespondence IsAttribute(OID attributeOID) {
			_Stats.DoStat("Obj.CatMngr.IsAttribute");
			return this._Manager.IsAttribute(attributeOID);
		}

		public CategoryDescription[] GetObjectsCategoryDescription(OID[] objectOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.GetObjectsCategoryDescription");
			return this._Manager.GetObjectsCategoryDescription(objectOIDs, fieldsMask, attributeFieldsMask, includeParentCategories);
		}

		public bool[] AreObjectsBelongToCategory(OID[] objectOIDs, OID categoryOID, bool includeParentCategories) {
			_Stats.DoStat("Obj.CatMngr.AreObjectsBelongToCategory");
			return this._Manager.AreObjectsBelongToCategory(objectOIDs, categoryOID, includeParentCategories);
		}

		/// <summary>
		/// Category names and the jagged id arrays pass through as they are; the result type comes
		/// entirely from the inner manager.
		/// </summary>
		public CategoryNameOnAttributeNames[] GetAttributeNameFromPropertyIds(string[] categoriesNames, short[][] attributeIds) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeNameFromPropertyIds");
			return this._Manager.GetAttributeNameFromPropertyIds(categoriesNames, attributeIds);
		}

		public string[][] GetAttributeDisplayNameFromPropertyIds(OID[] categories, short[][] attributeIds) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeDisplayNameFromPropertyIds");
			return this._Manager.GetAttributeDisplayNameFromPropertyIds(categories, attributeIds);
		}

		public AttributeDescription[][] GetAttributeDescriptionFromPropertyIds(OID[] categoryOIDs, short[][] attributeIds, AttributeDescription.Fields fields) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeDescriptionFromPropertyIds");
			return this._Manager.GetAttributeDescriptionFromPropertyIds(categoryOIDs, attributeIds, fields);
		}

		/// <summary>
		/// Same pattern as GetCategoryDescriptions: both OIDs go into the argument list and the
		/// inner call runs inside the callback.
		/// </summary>
		public bool IsOrInheritedFrom(OID what, OID fromWhat) {
            List<string> arguments = new List<string>();
            ArgumentLogger.Log(what, "what", arguments);
            ArgumentLogger.Log(fromWhat, "fromWhat", arguments);

            // Defaults to false, which is what the method returns if the callback is never
            // invoked.
            bool result = false;
            _Stats.DoStat(
                "Obj.CatMngr.IsOrInheritedFrom",
                arguments,
                () =>
                {
                    result = _Manager.IsOrInheritedFrom(what, fromWhat);
                }
            );
            return result;
        }

		/// <summary>
		/// This array form is labelled " v2" and logs both whole arrays as arguments.
		/// </summary>
		public bool[] IsOrInheritedFrom(OID[] what, OID[] fromWhat) {
            List<string> arguments = new List<string>();
            ArgumentLogger.Log(what, "what", arguments);
            ArgumentLogger.Log(fromWhat, "fromWhat", arguments);

            // Stays null unless the callback runs, so callers get null rather than an empty array
            // in that case.
            bool[] result = null;
            _Stats.DoStat(
                "Obj.CatMngr.IsOrInheritedFrom v2",
                arguments,
                () =>
                {
                    result = _Manager.IsOrInheritedFrom(what, fromWhat);
                }
            );
            return result;
        }

		public string[] GetAttributeDisplayNamesFromUniqueNames(OID categoryOID, params string[] attributeUniqueNames) {
			_Stats.DoStat("Obj.CatMngr.GetAttributeDisplayNamesFromUniqueNames");
			return this._Manager.GetAttributeDisplayNamesFromUniqueNames(categoryOID, attributeUniqueNames);
		}

		public bool[] ValidateEqualOrInheritedObjectCategories(OID[] objects, OID[] categories) {
			_Stats.DoStat("Obj.CatMngr.ValidateEqualOrInheritedObjectCategories");
			return this._Manager.ValidateEqualOrInheritedObjectCategories(objects, categories);
		}

		/// <summary>
		/// The requested count is forwarded as is; the wrapper adds nothing between reserving and
		/// confirming ids.
		/// </summary>
		public short[] ReserveAttributePropertyIDs(int count) {
			_Stats.DoStat("Obj.CatMngr.ReserveAttributePropertyIDs");
			return this._Manager.ReserveAttributePropertyIDs(count);
		}

		/// <summary>
		/// Confirmation is counted separately from reservation, so the two can be compared in the
		/// statistics.
		/// </summary>
		public void ConfirmReservedAttributePropertyIDs(short[] ids) {
			_Stats.DoStat("Obj.CatMngr.ConfirmReservedAttributePropertyIDs");
			this._Manager.ConfirmReservedAttributePropertyIDs(ids);
        }

		/// <summary>
		/// Hashes are forwarded next to the OIDs; any comparison with them takes place in the inner
		/// manager.
		/// </summary>
		public CategoryDescriptionWithHash[] GetCategoryDescriptionsWithHash(OID[] categoryOIDs, string[] hashes) {
			_Stats.DoStat("Obj.CatMngr.GetCategoryDescriptionsWithHash");
			return this._Manager.GetCategoryDescriptionsWithHash(categoryOIDs, hashes);
		}
    }
}
