/*
 * Finds the children and parents of objects across container property tags, merging stored child
 * links with children gained through virtual-container filters and dropping any object the current
 * user may not read. The public entry points check their arguments, take a read lock on the user
 * connection and, where asked, widen the container tags with _PrepareContainerPropertyTags. They
 * then hand off to _InternalGetChildren, which splits the parents into batches of at most 500 for
 * _DoInternalGetChildren. That method reads the direct children and, for each filter that has
 * sources, gathers the source objects with _FillFilterSources and recurses over them with the
 * filter's restriction ANDed onto the search restriction. Two shared dictionaries are threaded
 * through the recursion: processedParents, holding per container tag the parent OIDs already
 * expanded so that no source is expanded twice for that tag, and an out dictionary that gathers
 * every child found on the way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
	internal partial class ObjectDataManager : DisposableMarshalByRefObject,
		IObjectDataManagerInternal {

		/// <summary>
		/// Returns the parent objects of objectOIDs over the given container tags, filtered down to
		/// those the current user can read; unlike GetChildren, no virtual-container filters are
		/// applied.
		/// </summary>
		public DS.OID[] GetParents(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort, bool includeContainerPropertyTags) {
			// A null array and an empty array are both rejected with the same exception.
			if (objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}

			_ValidateContainerTags(containerTags, "containerTags");

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				containerTags = this._PrepareContainerPropertyTags(objectOIDs, containerTags, includeContainerPropertyTags);

				return this._FilterObjectsByReadAccess(
					((IDataAccess)lockedConnection.Connection).GetParentObjects(
						objectOIDs, containerTags, searchRestriction, sort
					)
				);
			}
		}

		/// <summary>
		/// Adds the sources of one filter to filterSourceOIDs and, for sources flagged
		/// ProcessChildren, also adds all of their descendants. A source already recorded in
		/// processedParents under containerTag is skipped, and each newly seen source is marked
		/// there, so a chain of filters that refer back to each other stops rather than looping.
		/// </summary>
		private void _FillFilterSources(
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.FilterSource[] filterSources,
			Dictionary<DS.OID, object> filterSourceOIDs,
			TransactionLocker lockedConnection,
			DS.TPropertyTag containerTag,
			Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> processedParents) {

			Dictionary<DS.OID, object> processedParentOIDs;
			if (!processedParents.TryGetValue(containerTag, out processedParentOIDs)) {
				processedParents[containerTag] =
					processedParentOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
			}

			// Only sources not seen before end up here, so the descendant query below never
			// repeats a parent already expanded for this tag.
			List<DS.OID> processChildren = new List<DS.OID>();

			for (int i = 0; i < filterSources.Length; i++) {
				if (!processedParentOIDs.ContainsKey(filterSources[i].SourceOID)) {
					if (filterSources[i].ProcessChildren) {
						processChildren.Add(filterSources[i].SourceOID);
					}

					filterSourceOIDs[filterSources[i].SourceOID] = null;
					processedParentOIDs[filterSources[i].SourceOID] = null;
				}
			}

			if (processChildren.Count != 0) {
				// Each source may hold children under its own set of container tags; these are
				// asked for per source and merged into one tag set below, so a single query covers
				// every kind of container they have.
				DS.TPropertyTag[][] containerTags = ((IDataAccess)lockedConnection.Connection).GetObjectContainers(
					processChildren.ToArray(),
					new DS.TPropertyTag[] {
						AccessControl.Schema.PropertyTags.ParentObjectOID
					});

				Dictionary<DS.TPropertyTag, object> tagSet = new Dictionary<DS.TPropertyTag, object>(containerTags.Length, Converters.PropertyTag.EqualityComparer.Instance);
				for (int i = 0; i < containerTags.Length; i++) {
					for (int j = 0; j < containerTags[i].Length; j++) {
						tagSet[containerTags[i][j]] = null;
					}
				}

				// Reads the descendants to any depth (oneLevelOnly is false) with no restriction,
				// sharing processedParents and writing into filterSourceOIDs, which this walk also
				// extends.
				DS.OID[] result =
					this._InternalGetChildren(processChildren.ToArray(), Sets.GetKeyArray(tagSet), null, new DS.TableRestriction(), false, processedParents, filterSourceOIDs);

				if (result != null) {
					for (int i = 0; i < result.Length; i++) {
						// Children that were themselves already expanded as parents under
						// containerTag are not added a second time.
						if (!processedParentOIDs.ContainsKey(result[i])) {
							filterSourceOIDs[result[i]] = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns, for each object, its children grouped by container tag, built from the nested
		/// dictionary that the three-argument _InternalGetChildren returns.
		/// </summary>
		public ParentAndChildren[] GetChildren(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags) {
			if (objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}

			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				return _InternalCollectParentAndChildren(
					objectOIDs,
					this._InternalGetChildren(objectOIDs, containerPropertyTags, inculdeTags)
				);
			}
		}

		/// <summary>
		/// Reads the OID-valued property tag of one object and returns the OID or OIDs it holds;
		/// tags whose type is not an OID type are rejected.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID oid, DS.TPropertyTag tag) {
			// The mask clears the top bit of the 16-bit type code before comparing it with the
			// type values below.
			short tagType = (short)(tag.Type & 0x7fff);
			// After the multi-value flag is removed, the type must be 0x0F00; with the flag kept
			// it is either 0x0F00 (one OID, via GetoidVal) or 0x1F00 (an OID array, via
			// GetMVoidVal), the two cases handled below.
			if (PropertyTag.TypeRemoveMVFlag(tagType) != 0x0F00) {
				throw new ArgumentException();
			}

			DS.ObjectProperty[] props = this.GetProperties(oid, new DS.TPropertyTag[] { tag });
			// A value of another type, such as one reporting an error or a missing property, falls
			// through to the empty array instead of throwing.
			if (props != null && props[0].Value.Discriminator == tagType) {
				switch (tagType) {
					case 0x0F00:
						return new DS.OID[] { props[0].Value.GetoidVal() };
					case 0x1F00:
						return (DS.OID[])props[0].Value.GetMVoidVal();
				}
			}
			return new DS.OID[0];
		}

		/// <summary>
		/// Builds a map from parent OID to container tag to child OID set. It begins from the
		/// stored child links and then, for each tag that carries filters on a parent, adds the
		/// children that the filters bring in.
		/// </summary>
		private Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> _InternalGetChildren(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags) {
			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>>> filterInfos =
					this._VirtualContainersManager.GetFilterInfos(objectOIDs, containerPropertyTags, inculdeTags);

				Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> result =
					((IDataAccess)lockedConnection.Connection).GetChildObjectsSet(objectOIDs, containerPropertyTags, inculdeTags);

				Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> processedParents =
					new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance);

				for (int i = 0; i < objectOIDs.Length; i++) {
					Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>> filterTags;
					if (filterInfos.TryGetValue(objectOIDs[i], out filterTags)) {
						foreach (KeyValuePair<DS.TPropertyTag, List<VirtualContainers.FilterInfo>> filterTagSet in filterTags) {
							// Cleared for each filter tag, so the expansion of one tag is never
							// cut short by parents marked while a different tag was expanded.
							processedParents.Clear();

							Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> resultTags;

							// A parent or tag that has filters but no stored children still needs
							// an entry, because the filter expansion writes straight into
							// childrenOIDs.
							if (!result.TryGetValue(objectOIDs[i], out resultTags)) {
								resultTags =
									new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance);
								result.Add(objectOIDs[i], resultTags);
							}

							Dictionary<DS.OID, object> childrenOIDs;
							if (!resultTags.TryGetValue(filterTagSet.Key, out childrenOIDs)) {
								childrenOIDs =
									new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
								resultTags.Add(filterTagSet.Key, childrenOIDs);
							}

							//We need to repassess children matching filter
							this._InternalGetChildren(
								new DS.OID[] { objectOIDs[i] },
								new DS.TPropertyTag[] { filterTagSet.Key },
								filterInfos,
								new DS.TableRestriction(),
								true,
								processedParents,
								childrenOIDs
							);
						}
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Counts with container tags included by default.
		/// </summary>
		public int GetChildrenCount(DS.OID parentObjectOID, DS.TPropertyTag containerTag, DS.TableRestriction searchRestriction) {
			return this.GetChildrenCount(parentObjectOID, containerTag, searchRestriction, true);
		}

		/// <summary>
		/// Wraps the single parent and tag into one-element arrays and returns the only count
		/// produced.
		/// </summary>
		public int GetChildrenCount(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.TableRestriction searchRestriction, bool includeTags) {
			return this.GetChildrenCount(
				new DS.OID[][] { new DS.OID[] { objectOID } },
				new DS.TPropertyTag[] { containerPropertyTag },
				searchRestriction,
				includeTags
			)[0];
		}

		/// <summary>
		/// Unlike the GetChildren overloads, containerPropertyTags may be null here; it is checked
		/// only when given and is passed on as it is.
		/// </summary>
		public int[] GetChildrenCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags) {
			if (objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}

			if (containerPropertyTags != null) {
				_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");
			}

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				return
					this._InternalGetChildrenCount(objectOIDs, containerPropertyTags, inculdeTags,
						new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>>(Converters.OID.EqualityComparer.Instance));
			}
		}

		/// <summary>
		/// Starts from the stored child counts and recalculates, by a full filtered child lookup,
		/// the count of each object that has virtual-container filters.
		/// </summary>
		private int[] _InternalGetChildrenCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags,
			Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> processedParentOIDs) {

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>>> filterInfos =
					this._VirtualContainersManager.GetFilterInfos(objectOIDs, containerPropertyTags, inculdeTags);

				int[] unfilteredCounts = ((IDataAccess)lockedConnection.Connection).GetChildObjectsCount(objectOIDs, containerPropertyTags, inculdeTags);
				Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> processedParents =
					new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance);
				for (int i = 0; i < objectOIDs.Length; i++) {
					Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>> objectFilterInfos;
					if (filterInfos.TryGetValue(objectOIDs[i], out objectFilterInfos)) {
						processedParents.Clear();
						Dictionary<DS.OID, object> results =
							new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
						Dictionary<DS.TPropertyTag, object> countTags =
							new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
						// The requested tags are counted only when inculdeTags is set and tags
						// were given; the tags that carry filters on this object are counted in
						// every case, so one lookup covers both.
						if (inculdeTags && containerPropertyTags != null) {
							for (int j = 0; j < containerPropertyTags.Length; j++) {
								countTags[containerPropertyTags[j]] = null;
							}
						}
						foreach (DS.TPropertyTag filterTag in objectFilterInfos.Keys) {
							countTags[filterTag] = null;
						}
						DS.OID[] filteredResults = this._InternalGetChildren(
							new DS.OID[] { objectOIDs[i] },
							Sets.GetKeyArray(countTags), filterInfos,
							new DS.TableRestriction(),
							true,
							processedParents,
							results
						);

						if (filteredResults != null) {
							for (int j = 0; j < filteredResults.Length; j++) {
								// Children from the returned array and from the out dictionary are
								// pooled in one set, so a child reached by both paths is counted
								// once; for example, three direct children plus two from a filter,
								// one of them repeated, gives a count of four.
								results[filteredResults[j]] = null;
							}
						}

						// This count covers every requested tag and every tag that has filters on this object, while
						// counts for objects without filters come straight from the stored data.
						unfilteredCounts[i] = results.Count;
					}
				}
				return unfilteredCounts;
			}
		}

		/// <summary>
		/// Single-parent form of the overload that follows the next two; it searches one level
		/// deep.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag, DS.TableRestriction searchRestriction) {
			return this.GetChildren(new DS.OID[] { parentObjectOID }, new DS.TPropertyTag[] { containerPropertyTag }, searchRestriction);
		}

		/// <summary>
		/// Single-parent form that lets the caller choose whether to search one level or all
		/// levels.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag, DS.TableRestriction searchRestriction, bool oneLevelOnly) {
			return this.GetChildren(new DS.OID[] { parentObjectOID }, new DS.TPropertyTag[] { containerPropertyTag }, searchRestriction, oneLevelOnly);
		}

		/// <summary>
		/// Single-parent form of the sorted lookup.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag, DS.TableRestriction searchRestriction, DS.SortOrderSet sort) {
			return this.GetChildren(new DS.OID[] { parentObjectOID }, new DS.TPropertyTag[] { containerPropertyTag }, searchRestriction, sort);
		}

		/// <summary>
		/// Rejects empty tag arrays, expands the tags with _PrepareContainerPropertyTags and looks
		/// up children one level deep, with filters read afresh for these parents.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction) {
			if (containerPropertyTags == null || containerPropertyTags.Length == 0) {
				throw new ArgumentException("containerPropertyTags");
			}
			if (parentObjectOIDs == null || parentObjectOIDs.Length == 0) {
				throw new ArgumentNullException("parentObjectOIDs");
			}

			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				containerPropertyTags =
					this._PrepareContainerPropertyTags(parentObjectOIDs, containerPropertyTags, true);

				Dictionary<DS.OID, object> processChildrenOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

				DS.OID[] result = this._InternalGetChildren(
					parentObjectOIDs,
					containerPropertyTags,
					null,
					searchRestriction,
					true,
					new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance),
					processChildrenOIDs
				);
				// A null result means filters added children beyond the direct ones, and the full
				// set is then in processChildrenOIDs.
				if (result != null) {
					return result;
				}
				return Sets.GetKeyArray(processChildrenOIDs);
			}
		}

		/// <summary>
		/// Same as the overload above, except that the depth comes from oneLevelOnly.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly) {
			if (containerPropertyTags == null || containerPropertyTags.Length == 0) {
				throw new ArgumentException("containerPropertyTags");
			}
			if (parentObjectOIDs == null || parentObjectOIDs.Length == 0) {
				throw new ArgumentNullException("parentObjectOIDs");
			}

			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				containerPropertyTags =
					this._PrepareContainerPropertyTags(parentObjectOIDs, containerPropertyTags, true);

				Dictionary<DS.OID, object> processChildrenOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

				DS.OID[] result = this._InternalGetChildren(
					parentObjectOIDs,
					containerPropertyTags,
					null,
					searchRestriction,
					oneLevelOnly,
					new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance),
					processChildrenOIDs
				);
				// Same fallback as above: null means filters added children, which are collected
				// in processChildrenOIDs.
				if (result != null) {
					return result;
				}
				return Sets.GetKeyArray(processChildrenOIDs);
			}
		}

		/// <summary>
		/// Unlike the two overloads above, the tag array is not required to be non-empty, and
		/// widening it through _PrepareContainerPropertyTags is up to the caller.
		/// </summary>
		public DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags, DS.TableRestriction searchRestriction, bool oneLevelOnly, bool includeContainerPropertyTags) {
			if (parentObjectOIDs == null || parentObjectOIDs.Length == 0) {
				throw new ArgumentNullException("parentObjectOIDs");
			}
			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				containerPropertyTags =
					this._PrepareContainerPropertyTags(parentObjectOIDs, containerPropertyTags, includeContainerPropertyTags);

				Dictionary<DS.OID, object> processChildrenOIDs = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

				DS.OID[] result = this._InternalGetChildren(
					parentObjectOIDs,
					containerPropertyTags,
					null,
					searchRestriction,
					oneLevelOnly,
					new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>(PropertyTag.EqualityComparer.Instance),
					processChildrenOIDs
				);
				if (result != null) {
					return result;
				}
				return Sets.GetKeyArray(processChildrenOIDs);
			}
		}

		/// <summary>
		/// Runs _DoInternalGetChildren on the parents in batches of at most 500 and merges the
		/// outcome. Each batch's out dictionary is copied into outResults, and the returned set
		/// takes the batch's array when it is not null, or else that out dictionary. Empty input
		/// runs no batch.
		/// </summary>
		private DS.OID[] _InternalGetChildren(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags,
			Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>>> filterInfos,
			DS.TableRestriction searchRestriction, bool oneLevelOnly,
			Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> processedParents,
			Dictionary<DS.OID, object> outResults) {
			//SplitResults
			Dictionary<DS.OID, object> filteredResults = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

			// Batch size trace: with 1200 parents the batches are 500, 500 and then 200, where the
			// buffer is reallocated; with 120 parents there is a single batch of 120.
			int maxOIDsLength = System.Math.Min(objectOIDs.Length, 500);
			DS.OID[] currentOIDs = new DS.OID[maxOIDsLength];

			for (int i = 0; i < objectOIDs.Length; ) {
				maxOIDsLength = System.Math.Min(objectOIDs.Length - i, maxOIDsLength);
				if (currentOIDs.Length != maxOIDsLength) {
					currentOIDs = new DS.OID[maxOIDsLength];
				}
				Array.Copy(objectOIDs, i, currentOIDs, 0, maxOIDsLength);

				// A fresh dictionary for each batch keeps a batch's null result tied to only that
				// batch's children when choosing what goes into filteredResults.
				Dictionary<DS.OID, object> insertResults = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

				DS.OID[] restrictedResult =
					this._DoInternalGetChildren(
						currentOIDs, containerPropertyTags, filterInfos, searchRestriction,
						oneLevelOnly, processedParents, insertResults
					);

				Sets.FillDictionary(outResults, insertResults.Keys);

				if (restrictedResult != null) {
					Sets.FillDictionary(filteredResults, restrictedResult);
				} else {
					Sets.FillDictionary(filteredResults, insertResults.Keys);
				}

				i += maxOIDsLength;
			}

			return Sets.GetKeyArray(filteredResults);
		}

		/// <summary>
		/// Reads the direct children of one batch of parents and adds the children of every filter
		/// source; the result is filtered to readable objects. It returns the direct children when
		/// the filters added nothing new, or null when they did, and in that case the full set is
		/// in outResult. When no filters apply at all it returns early and leaves outResult
		/// unchanged.
		/// </summary>
		private DS.OID[] _DoInternalGetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags,
			Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>>> filterInfos,
			DS.TableRestriction searchRestriction, bool oneLevelOnly,
			Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> processedParents,
			Dictionary<DS.OID, object> outResult) {

			using (TransactionLocker lockedConnection = new TransactionLocker(this._UserConnection, LockType.Read)) {
				// Every parent in this batch is marked as processed under every requested tag
				// before any filter is expanded, so sources that lead back to these parents are
				// skipped by _FillFilterSources.
				Dictionary<DS.OID, object> processedParentOIDs =
					new Dictionary<DS.OID, object>(parentObjectOIDs.Length, Converters.OID.EqualityComparer.Instance);

				for (int i = 0; i < parentObjectOIDs.Length; i++) {
					processedParentOIDs[parentObjectOIDs[i]] = null;
				}

				for (int i = 0; i < containerPropertyTags.Length; i++) {
					Dictionary<DS.OID, object> processedParentSubOIDs;

					if (!processedParents.TryGetValue(containerPropertyTags[i], out processedParentSubOIDs)) {
						processedParents[containerPropertyTags[i]] =
							new Dictionary<DS.OID, object>(processedParentOIDs, Converters.OID.EqualityComparer.Instance);
					} else {
						foreach (KeyValuePair<DS.OID, object> processedParent in processedParentOIDs) {
							processedParentSubOIDs[processedParent.Key] = null;
						}
					}
				}

				// Recursive calls pass null, so filters are read afresh for the source objects,
				// with container tags included.
				if (filterInfos == null) {
					filterInfos =
						this._VirtualContainersManager.GetFilterInfos(parentObjectOIDs, containerPropertyTags, true);
				}

				DS.OID[] directResult =
					((IDataAccess)lockedConnection.Connection).GetChildObjects(parentObjectOIDs, containerPropertyTags, searchRestriction, oneLevelOnly);

				// Every level of the recursion filters its own direct children here, so children
				// found through filter sources are checked for read access too.
				directResult = this._FilterObjectsByReadAccess(directResult);

				if (filterInfos.Count == 0) {
					return directResult;
				}

				Dictionary<DS.OID, object> innerResult = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

				for (int i = 0; i < directResult.Length; i++) {
					outResult[directResult[i]] = null;
					innerResult[directResult[i]] = null;
				}

				// One AND restriction is shared by all filters here: slot 0 is the caller's
				// restriction, and slot 1 is overwritten for each filter just before the recursive
				// call that uses it.
				DS.TableRestriction subRestriction = new DS.TableRestriction();

				subRestriction.RestrictionType = DS.resAND.ConstVal;
				subRestriction.Restriction = new object[2];
				((object[])subRestriction.Restriction)[0] = searchRestriction;

				for (int currentParentObjectIndex = 0;
					currentParentObjectIndex < parentObjectOIDs.Length;
					currentParentObjectIndex++
				) {
					Dictionary<DS.TPropertyTag, List<VirtualContainers.FilterInfo>> filterParentInfos;
					if (filterInfos.TryGetValue(parentObjectOIDs[currentParentObjectIndex], out filterParentInfos)) {
						for (int currentContainerTagIndex = 0;
							currentContainerTagIndex < containerPropertyTags.Length;
							currentContainerTagIndex++
						) {
							List<VirtualContainers.FilterInfo> currentFilters;
							if (filterParentInfos.TryGetValue(containerPropertyTags[currentContainerTagIndex], out currentFilters)) {
								for (int filterIndex = 0; filterIndex < currentFilters.Count; filterIndex++) {
									// Filters without sources add no children.
									if (currentFilters[filterIndex].Sources != null) {
										((object[])subRestriction.Restriction)[1] =
											VirtualContainers.Manager.InternalRestrictionFromContent(currentFilters[filterIndex].RestrictionContent, false, this._UserSession);

										Dictionary<DS.OID, object> sourceOIDs =
											new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

										// The source expansion and the recursive call are given
										// the copy made by _CopyProcessedParents rather than
										// processedParents itself.
										Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> newProcessedParents =
											_CopyProcessedParents(processedParents);

										this._FillFilterSources(currentFilters[filterIndex].Sources, sourceOIDs,
											lockedConnection, containerPropertyTags[currentContainerTagIndex], newProcessedParents);

										if (sourceOIDs.Count != 0) {
											DS.OID[] subInnerResult =
												this._InternalGetChildren(
													Sets.GetKeyArray(sourceOIDs), new DS.TPropertyTag[] {
														containerPropertyTags[currentContainerTagIndex] },
														null, subRestriction, oneLevelOnly,
														newProcessedParents, outResult);

											if (subInnerResult != null) {
												for (int i = 0; i < subInnerResult.Length; i++) {
													outResult[subInnerResult[i]] = null;
													innerResult[subInnerResult[i]] = null;
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// innerResult holds the direct children plus any added through filters, so the two
				// sizes match only when the filters brought in nothing new; for example, 4 direct
				// children with 2 new ones from a filter gives 6, and null tells the caller to
				// read outResult.
				return (directResult.Length == innerResult.Count) ? directResult : null;
			}
		}

		/// <summary>
		/// Keeps the OIDs for which the access manager reports read access, in their original
		/// order; the flags array is matched to the input by position.
		/// </summary>
		private DS.OID[] _FilterObjectsByReadAccess(DS.OID[] directResult) {
			bool[] canReadObjects = ((AccessControl.IManager)this._AccessManager).CanIReadObjects(directResult);
			List<DS.OID> tmp = new List<DS.OID>(directResult.Length);
			for (int i = 0; i < canReadObjects.Length; i++) {
				if (canReadObjects[i]) {
					tmp.Add(directResult[i]);
				}
			}
			directResult = tmp.ToArray();
			return directResult;
		}

	}
}
