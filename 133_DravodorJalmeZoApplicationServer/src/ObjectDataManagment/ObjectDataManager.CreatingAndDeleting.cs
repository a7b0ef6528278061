/*
 * Removes children from containers, and creates, deletes and copies objects, passing each request
 * through the access manager inside a write transaction on the user connection. Most methods take
 * parallel arrays matched by index, validate them before locking, call the access manager's
 * validation and then its operation, and commit. RemoveChildren regroups removals aimed at virtual
 * containers onto one source object, runs a second removal pass and maps those results back to the
 * caller's positions. Creation checks the server license, rejects virtual containers and, when
 * events are enabled, queues ChildCreated events before commit. Deletion runs in portions with
 * retries, and copying runs one source object at a time inside a single transaction.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Linq;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
	using Dravodor.JalmeZo.ApplicationServer.Events;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
	using Dravodor.JalmeZo.ApplicationServer.Licensing;
	using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.TemplateLibrary;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
	using Dravodor.JalmeZo.ApplicationServer.IO;
	using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Manager;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;

	

	internal partial class ObjectDataManager : DisposableMarshalByRefObject, IObjectDataManagerInternal {
		#region IObjectDataManager Members

		#region Removal
		/// <summary>
		/// The three arrays are parallel: objectOIDs[i] is a parent, containerPropertyTags[i][u]
		/// one of its containers and objectOIDsToRemove[i][u][f] a child to remove from it. The
		/// returned array has one entry per parent, and each PropertyResultsArray[u][f] answers the
		/// matching child slot.
		/// </summary>
		public ObjectModificationResult2[] RemoveChildren(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToRemove) {
			// An empty array is rejected with the same ArgumentNullException as null.
			if(objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}
			if(containerPropertyTags == null || containerPropertyTags.Length == 0) {
				throw new ArgumentNullException("containerPropertyTags");
			}
			if(objectOIDsToRemove == null || objectOIDsToRemove.Length == 0) {
				throw new ArgumentNullException("objectOIDsToRemove");
			}
			if(objectOIDs.Length != containerPropertyTags.Length) {
				throw new ArgumentException("objectOIDs.Length != containerPropertyTags.Length");
			}
			if(objectOIDs.Length != objectOIDsToRemove.Length) {
				throw new ArgumentException("objectOIDs.Length != objectOIDsToRemove.Length");
			}
			// Tags are validated before the write lock is taken, so malformed input fails without
			// locking.
			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");
			Validator.CheckIsValidTagAndThrow(containerPropertyTags);
			#region Locking
			using(var tl = new TransactionLocker(_UserConnection, LockType.Write)) {
				// Only parents that are virtual containers get an entry, mapping container tags to
				// their filter infos; a missing entry is read below as an ordinary parent.
				var vcParents = _VirtualContainersManager.GetFilterInfos(objectOIDs, containerPropertyTags, true);
				// Results are pre-sized to the input's shape so the merge at the end can write
				// into any slot by its original indices.
				var erResult = new ObjectModificationResult2[objectOIDsToRemove.Length];
				for(int y = 0; y < objectOIDsToRemove.Length; ++y) {
					erResult[y].PropertyResultsArray = new PropertyResult[objectOIDsToRemove[y].Length][];
					for(int u = 0; u < objectOIDsToRemove[y].Length; ++u) {
						erResult[y].PropertyResultsArray[u] = new PropertyResult[objectOIDsToRemove[y][u].Length];
					}
				}
				// Groups removals by target parent OID, then container tag, then child OID. Each
				// list holds the original (ParentIndex, ContainerIndex, ObjectIndex) positions,
				// which the merge reads back to place results.
				var vcs2 = new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>>>(OID.EqualityComparer.Instance);
				// Set when any container resolves to another source object or cannot be resolved;
				// it turns on the first removal pass and the result merge.
				bool areThereVC = false;
				#region Handling inner removal for virtual containers.
				for(int i = 0; i < objectOIDs.Length; ++i) {
					ObjectToRemoveIndices index = new ObjectToRemoveIndices {
						ParentIndex = i
					};
					Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>> n;
					Dictionary<DS.TPropertyTag, List<FilterInfo>> vcs;
					// An ordinary parent keeps its removals grouped under its own OID.
					if(!vcParents.TryGetValue(objectOIDs[i], out vcs)) {//Parent is not vc
						if(!vcs2.TryGetValue(objectOIDs[i], out n)) {
							vcs2[objectOIDs[i]] = n = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
						}
						for(int u = 0; u < containerPropertyTags[i].Length; ++u) {
							_AddContainerIndices(n, containerPropertyTags[i][u], (objectOIDsToRemove[i][u]), u, ref index);
						}
					} else {
						for(int u = 0; u < containerPropertyTags[i].Length; ++u) {
							List<FilterInfo> fis;
							// A tag with no filter info on a virtual-container parent is handled
							// like an ordinary container.
							if(!vcs.TryGetValue(containerPropertyTags[i][u], out fis)) {
								if(!vcs2.TryGetValue(objectOIDs[i], out n)) {
									vcs2[objectOIDs[i]] = n = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
								}
								_AddContainerIndices(n, containerPropertyTags[i][u], (objectOIDsToRemove[i][u]), u, ref index);
							} else {
								bool isNeedThrowContainerException = false;
								DS.OID fromOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
								// All sources across the filter infos must name one SourceOID;
								// infos with no sources are skipped. For example, sources [A] and
								// [A] give fromOID = A, while [A] and [B], or any single info with
								// two sources, set the flag.
								for(int k = 0; k < fis.Count; ++k) {
									if(fis[k].Sources.Length > 0) {
										if(fis[k].Sources.Length > 1) {//More than one VC refering VC. 
											isNeedThrowContainerException = true;
											break;
										}
										if(OID.Equals(fromOID, Schema.Objects.UnspecifiedObjectOID)) {
											fromOID = fis[k].Sources[0].SourceOID;
										} else {
											if(!OID.Equals(fromOID, fis[k].Sources[0].SourceOID)) {//More than one VC refering VC. 
												isNeedThrowContainerException = true;
												break;
											}
										}
									}
								}
								// An unresolvable container marks every child slot as
								// IsVirtualContainer, and its removals are not added to vcs2.
								if(isNeedThrowContainerException) {
									for(int f = 0; f < erResult[i].PropertyResultsArray[u].Length; ++f) {
										erResult[i].PropertyResultsArray[u][f] = PropertyResult.IsVirtualContainer;
									}
									areThereVC = true;
								} else {
									// With no source found the removal stays on the parent itself;
									// otherwise it is redirected to the source object and the
									// merge is needed.
									if(OID.Equals(fromOID, Schema.Objects.UnspecifiedObjectOID)) {
										fromOID = objectOIDs[i];
									} else {
										areThereVC = true;
									}
									if(!vcs2.TryGetValue(fromOID, out n)) {
										vcs2[fromOID] = n = new Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
									}
									_AddContainerIndices(n, containerPropertyTags[i][u], (objectOIDsToRemove[i][u]), u, ref index);
								}
							}
						}
					}
				}
				ObjectModificationResult2[] erVC1Count = null;
				Dictionary<ObjectToRemoveIndices, List<ObjectToRemoveIndices>> orders = null;
				if(areThereVC) {
					// The first pass validates and removes on the caller's original, ungrouped
					// request, and its results are kept for the merge.
					_AccessManager.ValidateRemoveFromObjects(objectOIDs, containerPropertyTags, objectOIDsToRemove);
					//I need this extra step as access manager provides not only error for bad properties but for containers as well.
					erVC1Count = _AccessManager.RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove, false);
					// When nothing was grouped, the first-pass results are returned as they are.
					if(vcs2.Count == 0) {
						tl.CommitTransaction();
						return erVC1Count;
					}
					// The three input arrays are rebuilt from vcs2 so the second pass targets the
					// resolved parents. For example, a child C under tag T redirected to source S
					// becomes objectOIDs[z] = S, containerPropertyTags[z][q] = T,
					// objectOIDsToRemove[z][q][f] = C, with orders[(z, q, f)] listing C's original
					// positions.
					objectOIDs = new DS.OID[vcs2.Count];
					containerPropertyTags = new DS.TPropertyTag[vcs2.Count][];
					objectOIDsToRemove = new DS.OID[vcs2.Count][][];
					orders = new Dictionary<ObjectToRemoveIndices, List<ObjectToRemoveIndices>>();
					int z = 0;
					foreach(var vc in vcs2) {
						var index = new ObjectToRemoveIndices {
							ParentIndex = z
						};
						objectOIDs[z] = vc.Key;
						containerPropertyTags[z] = new DS.TPropertyTag[vc.Value.Count];
						objectOIDsToRemove[z] = new DS.OID[vc.Value.Count][];
						int q = 0;
						foreach(var vcp in vc.Value) {
							index.ContainerIndex = q;
							containerPropertyTags[z][q] = vcp.Key;
							objectOIDsToRemove[z][q] = new DS.OID[vcp.Value.Count];
							int f = 0;
							foreach(var vcpv in vcp.Value) {
								index.ObjectIndex = f;
								objectOIDsToRemove[z][q][f] = vcpv.Key;
								orders[index] = vcpv.Value;
								++f;
							}
							++q;
						}
						++z;
					}
				}
				#endregion
				ObjectModificationResult2[] ret = null;
				// In the non-virtual path these are still the caller's arrays, which were checked
				// non-empty on entry; the commit covers both passes.
				if(objectOIDs.Length != 0) {
					_AccessManager.ValidateRemoveFromObjects(objectOIDs, containerPropertyTags, objectOIDsToRemove);
					//I need this extra step as access manager provides not only error for bad properties but for containers as well.
					ret = _AccessManager.RemoveObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToRemove, false);
					tl.CommitTransaction();
				}
			
				// For each original position, a non-negative first-pass result is kept; otherwise
				// the second-pass result at the regrouped position is used for both the object
				// result and the child slot.
				if(areThereVC) {
					foreach(var order in orders) {
						for(int i = 0; i < order.Value.Count; ++i) {
							if( ((int)(erVC1Count[order.Value[i].ParentIndex].ObjectResult)) >= 0) {
								erResult[order.Value[i].ParentIndex].ObjectResult = erVC1Count[order.Value[i].ParentIndex].ObjectResult;
							} else {
								erResult[order.Value[i].ParentIndex].ObjectResult = ret[order.Key.ParentIndex].ObjectResult;
							}
							if(((int)(erVC1Count[order.Value[i].ParentIndex].PropertyResultsArray[order.Value[i].ContainerIndex][order.Value[i].ObjectIndex])) >= 0) {
								erResult[order.Value[i].ParentIndex].PropertyResultsArray[order.Value[i].ContainerIndex][order.Value[i].ObjectIndex] = erVC1Count[order.Value[i].ParentIndex].PropertyResultsArray[order.Value[i].ContainerIndex][order.Value[i].ObjectIndex];
							} else {
								erResult[order.Value[i].ParentIndex].PropertyResultsArray[order.Value[i].ContainerIndex][order.Value[i].ObjectIndex] = ret[order.Key.ParentIndex].PropertyResultsArray[order.Key.ContainerIndex][order.Key.ObjectIndex];
							}
						}
					}
				} else {
					// Without virtual containers, the single pass's result is returned directly.
					erResult = ret;
				}
				return erResult;
			}
			#endregion	
		}
		#endregion
		/// <summary>
		/// The check runs only when a server license is set; with none, creation is not limited
		/// here.
		/// </summary>
		private void _EnsureObjectCreationAllowed() {
			if(_ServerLicense != null) {
				_ServerLicense.EnsureObjectCreationAllowed();
			}
		}


		#region Creating, Deleting, Copying

		#region Creating
		/// <summary>
		/// The new OID is built from the parent's _base. The success flag from CreateObjectsWithOID
		/// is discarded, so the OID is returned even if the creation reported false.
		/// </summary>
		public DS.OID CreateObject(DS.OID parentOID, DS.TPropertyTag containerPropertyTag, params DS.ObjectProperty[] properties) {
			_ValidateContainerTag(containerPropertyTag, "containerPropertyTag");
			
			DS.OID objectOID = OID.NewOID(parentOID._base);
			CreateObjectsWithOID(
				new DS.OID[] { parentOID, },
				new DS.TPropertyTag[] { containerPropertyTag, },
				new DS.OID[] { objectOID, },
				new DS.ObjectProperty[][] { properties, }
			);
			return objectOID;
		}

		public void CreateObjectWithOID(DS.OID parentOID, DS.TPropertyTag containerPropertyTag, DS.OID newObjectOID, params DS.ObjectProperty[] properties) {
			_ValidateContainerTag(containerPropertyTag, "containerPropertyTag");
			CreateObjectsWithOID(
				new DS.OID[] { parentOID, },
				new DS.TPropertyTag[] { containerPropertyTag, },
				new DS.OID[] { newObjectOID, },
				new DS.ObjectProperty[][] { properties, }
			);
		}

		/// <summary>
		/// One new OID is generated per parent from its _base; checking the other arrays is left to
		/// CreateObjectsWithOID.
		/// </summary>
		public bool[] CreateObjects(DS.OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, DS.ObjectProperty[][] properties) {
			if(parentOIDs == null || parentOIDs.Length == 0) {
				throw new ArgumentNullException("parentOIDs");
			}
			var newObjectOIDs = new DS.OID[parentOIDs.Length];
			for(int i = 0; i < newObjectOIDs.Length; ++i) {
				newObjectOIDs[i] = OID.NewOID(parentOIDs[i]._base);
			}
			return this.CreateObjectsWithOID(parentOIDs, containerPropertyTags, newObjectOIDs, properties);
		}

		/// <summary>
		/// Returns one flag per index, as reported by the access manager, telling whether that
		/// object was created.
		/// </summary>
		public bool[] CreateObjectsWithOID(DS.OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[] objectOIDs, DS.ObjectProperty[][] properties) {
			if(parentOIDs == null || parentOIDs.Length == 0) {
				throw new ArgumentNullException("parentOIDs");
			}
			if(containerPropertyTags == null || containerPropertyTags.Length == 0) {
				throw new ArgumentNullException("containerPropertyTags");
			}
			if(objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}
			if(properties == null || properties.Length == 0) {
				throw new ArgumentNullException("properties");
			}
			if(parentOIDs.Length != containerPropertyTags.Length) {
				throw new ArgumentException("parentOIDs.Length != containerPropertyTags.Length");
			}
			if(parentOIDs.Length != objectOIDs.Length) {
				throw new ArgumentException("parentOIDs.Length != objectOIDs.Length");
			}
			if(parentOIDs.Length != properties.Length) {
				throw new ArgumentException("parentOIDs.Length != properties.Length");
			}
			// Validation and the license check happen before the write lock is taken.
			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");
			Validator.ValidateObjectProperties(properties);
			_EnsureObjectCreationAllowed();

			#region Locking
			using(var tl = new TransactionLocker(_UserConnection, LockType.Write)) {
				#region Checking if we are dealing with VirtualContainers as they are not supported.
				// The tags are passed as a single row, matching this call's one container per
				// parent.
				_ValidateNotVirtualContainers(parentOIDs, new DS.TPropertyTag[][] { containerPropertyTags, });
				#endregion
				// Each parent is checked for create rights on its one target container.
				var propertiesToCheck = new DS.TPropertyTag[parentOIDs.Length][];
				for(int i = 0; i < parentOIDs.Length; ++i) {
					propertiesToCheck[i] = new DS.TPropertyTag[]{ containerPropertyTags[i], };
				}
				_AccessManager.ValidateCreateInObjects(ContextActionEnum.CreateNewObject, parentOIDs, propertiesToCheck);


				// Properties are converted with the current user's OID; the converted lists also
				// supply the object category for events.
				var userProperties = new List<List<UserProperty>>();
				for(int i = 0; i < properties.Length; ++i) {
					userProperties.Add(new List<UserProperty>(Converters.Properties.ObjectProperiesToUserProperties(properties[i], _UserConnection.UserOID)));
				}
				var ret = _AccessManager.CreateObjects(parentOIDs, containerPropertyTags, objectOIDs, userProperties);

				#region Generating Create Events

				// Events are built only when both the events manager and the queue manager ask for
				// them.
				if(_EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents) {
					var createdIndices = new List<DS.OID>(objectOIDs.Length);
					var createdPositions = new List<int>(objectOIDs.Length);
					// createdIndices collects the parent OIDs of successful creations and
					// createdPositions their original indices, kept in step with each other.
					for(int i = 0; i < ret.Length; ++i) {
						if(ret[i]) {
							createdPositions.Add(i);
							createdIndices.Add(parentOIDs[i]);
						}
					}
					if(createdIndices.Count != 0) {
						var events = new List<DS.Events._Event>(createdIndices.Count);
						// parentCategories is aligned with createdIndices, so it is read with the
						// loop counter, not the original index.
						var parentCategories = CategoriesManager.GetObjectsCategory(createdIndices.ToArray());
						// An object's category is taken from its ObjectCategoryOID property if
						// present; otherwise the default category object OID is used. This is
						// filled for every index, including failed ones.
						var objectCategories = new DS.OID[objectOIDs.Length];
						for(int i = 0; i < objectCategories.Length; ++i) {
							bool isCategorySpecified = false;
							for(int k = 0; k < userProperties[i].Count; ++k) {
								if(DS.TPropertyTagExtensions.IsEquals(userProperties[i][k].UserTag.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID)) {
									isCategorySpecified = true;
									objectCategories[i] = userProperties[i][k].Value.GetoidVal();
									break;
								}
							}
							if(!isCategorySpecified) {
								objectCategories[i] = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID;
							}
						}
						// Author, acting author and session come from the role manager's act-as
						// user, the acting user and _USID.
						var _event = new DS.Events._Event();
						_event.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
						_event.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
						_event.AuthorSessionID = _USID;
						var cc = new DS.Events.ChildCreated();
						for(int i = 0; i < createdIndices.Count; ++i) {
							int index = createdPositions[i];
							cc.ContainerPropertyTag = containerPropertyTags[index];
							cc.ObjectId = objectOIDs[index];
							cc.ObjectCategory.SetValueCategory(objectCategories[index]);
							cc.ObjectPropertyTags = Converters.Properties.ObjectProperiesToPropertyTags(properties[index]);
							cc.ObjectProperties = properties[index];
							OID.SetNullableCategoryOID(ref cc.ParentObjectCategory, parentCategories[i]);
							cc.ParentObjectId = parentOIDs[index];
							_event.Info.SetaChildCreated(cc);
							events.Add(_event);
						}
						// Events are sent before the transaction commits.
						_EventsQueueManager.Send(events);
					}
				}

				#endregion
				tl.CommitTransaction();
				return ret;
			}
			#endregion
		}
		#endregion

		#region Deleting
		/// <summary>
		/// Works in portions of 90, each in its own transaction; for example, 200 OIDs become
		/// portions of 90, 90 and 20. A null array throws NullReferenceException at Length. The
		/// result has one flag per input OID, and duplicates each get the same answer.
		/// </summary>
		public bool[] DeleteObjects(params DS.OID[] objectOIDs) {
			const int PortionSize = 90;
			int curSize;
			var deletedOids = new HashSet<DS.OID>(OID.EqualityComparer.Instance);
			for(int i = 0; i < objectOIDs.Length; i += PortionSize) {
				curSize = Math.Min(PortionSize, objectOIDs.Length - i);
				var oidsToDelete = new DS.OID[curSize];
				for(int j = 0; j < curSize; ++j) {
					oidsToDelete[j] = objectOIDs[j + i];
				}				
				int attemptsCount = 0;
				// Existence is checked once per portion, before any retry; a portion with no
				// existing objects is skipped.
				oidsToDelete = _GetOnlyExistObjects(oidsToDelete);
				if(oidsToDelete.Length == 0) continue;
				// A failing portion is retried, and the fifth consecutive failure rethrows.
				// Portions that were already committed stay deleted.
				while(true) {
					try {
						var portion = _InternalDeleteObjects(oidsToDelete);
						attemptsCount = 0;
						for(int j = 0; j < oidsToDelete.Length; ++j) {
							if(portion[j]) {
								deletedOids.Add(oidsToDelete[j]);
							}
						}
						break;
					} catch {
						++attemptsCount;
						if(attemptsCount >= 5) {
							throw;
						}
					}
				}
			}
			var res = new List<bool>();
			// Flags come from set membership, so any object filtered out as missing, or not
			// reported deleted, yields false.
			foreach(var objectOID in objectOIDs) {
				res.Add(deletedOids.Contains(objectOID));
			}
			return res.ToArray();
		}

		/// <summary>
		/// GetExistance's result is read as index-aligned with the input.
		/// </summary>
		private DS.OID[] _GetOnlyExistObjects(DS.OID[] objectsOIDs) {
			if(objectsOIDs.Length == 0) return new DS.OID[0];
			var doExist = GetExistance(objectsOIDs);
			var list = new List<DS.OID>();
			for(int i = 0; i < doExist.Length; ++i) {
				if(doExist[i]) {
					list.Add(objectsOIDs[i]);
				}
			}
			return list.ToArray();
		}

		private bool[] _InternalDeleteObjects(params DS.OID[] objectOIDs) {
			if(objectOIDs == null || objectOIDs.Length == 0) {
				throw new ArgumentNullException("objectOIDs");
			}
			#region Locking
			// Validation and deletion share one transaction, so a validation failure deletes
			// nothing from this portion.
			using(var tl = new TransactionLocker(_UserConnection, LockType.Write)) {
				_AccessManager.ValidateDeleteObjects(objectOIDs);
				var res = _AccessManager.DeleteObjects(objectOIDs);
				tl.CommitTransaction();
				return res;
			}
			#endregion
		}
		#endregion

		#region Copying
		/// <summary>
		/// Wraps the sources as one group with one destination and returns that group's copies.
		/// </summary>
		public DS.OID[] CopyObjects(DS.OID[] sourceObjectsOIDs, DS.OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag, params DS.TPropertyTag[] propertiesTagsToExclude) {

			return CopyObjects(
				new DS.OID[][] { sourceObjectsOIDs, },
				new DS.OID[] { destinationParentObjectOID, },
				new DS.TPropertyTag[] { destinationContainerTag, },
				propertiesTagsToExclude
				)[0];
		}

		/// <summary>
		/// Returns the OID of the single copy.
		/// </summary>
		public DS.OID CopyObject(DS.OID sourceObjectOID, DS.OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag, params DS.TPropertyTag[] propertiesTagsToExclude) {
			return this.CopyObjects(
				new DS.OID[] { sourceObjectOID, },
				destinationParentObjectOID,
				destinationContainerTag,
				propertiesTagsToExclude
				)[0];
		}

		/// <summary>
		/// Each source object is copied by its own _CopyObjectsInternal call, all inside one outer
		/// transaction. ret[i][j] is the copy of sourceObjectsOIDs[i][j]. allSourceOIDs[i] and
		/// allDestOIDs[i] append the OID lists each of those copies reports for group i.
		/// destinationParentObjectsOIDs and destinationContainerTags are indexed by group, so each
		/// needs at least as many entries as there are groups.
		/// </summary>
		public DS.OID[][] CopyObjects(DS.OID[][] sourceObjectsOIDs, DS.OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags, out DS.OID[][] allSourceOIDs, out DS.OID[][] allDestOIDs, params DS.TPropertyTag[] propertiesTagsToExclude) {
			using (var tl = new TransactionLocker(_UserConnection, LockType.Write)) {
				var ret = new DS.OID[sourceObjectsOIDs.Length][];
				allSourceOIDs = new DS.OID[sourceObjectsOIDs.Length][];
				allDestOIDs = new DS.OID[sourceObjectsOIDs.Length][];
				for (int i = 0; i < sourceObjectsOIDs.Length; ++i) {
					ret[i] = new DS.OID[sourceObjectsOIDs[i].Length];
					// Starting from empty arrays lets Arrays.AddRange append each copy's lists.
					allSourceOIDs[i] = new DS.OID[0];
					allDestOIDs[i] = new DS.OID[0];
					for (int j = 0; j < sourceObjectsOIDs[i].Length; ++j) {
						DS.OID[] cpSrcOIDs, cpDestOIDs;
						ret[i][j] = _CopyObjectsInternal(
							new DS.OID[][] { new DS.OID[] { sourceObjectsOIDs[i][j] } },
							new DS.OID[] { destinationParentObjectsOIDs[i] },
							new DS.TPropertyTag[] { destinationContainerTags[i] },
							out cpSrcOIDs,
							out cpDestOIDs,
							propertiesTagsToExclude
						)[0][0];
						Arrays.AddRange(ref allSourceOIDs[i], cpSrcOIDs);
						Arrays.AddRange(ref allDestOIDs[i], cpDestOIDs);
					}
				}
				tl.CommitTransaction();
				return ret;
			}
		}

		/// <summary>
		/// The accumulated source and destination lists are discarded, and only the copies' OIDs
		/// are returned.
		/// </summary>
		public DS.OID[][] CopyObjects(DS.OID[][] sourceObjectsOIDs, DS.OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags, params DS.TPropertyTag[] propertiesTagsToExclude) {
			DS.OID[][] allSourceOIDs, allDestOIDs;
			return CopyObjects(sourceObjectsOIDs, destinationParentObjectsOIDs, destinationContainerTags, out allSourceOIDs, out allDestOIDs, propertiesTagsToExclude);
		}

		#endregion

		#endregion

		#endregion
	}
}
