/*
 * Copies objects and their properties between parent containers, copies properties between paired
 * objects, and wraps single-item child removal and move calls into their array-based overloads.
 * Object copying checks the arguments, checks create rights on the destination parents, and
 * records which sources exist. It then lets CopyObjectsHelper fill the source-to-destination maps
 * and copies the simple properties of every recorded pair through _CopyProperties. Each public
 * copy runs under a write TransactionLocker and commits only after all of its work and event
 * sending have succeeded. When event generation is on, it also queues ChildCopied or
 * ObjectModified events.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
using TransactionLocker = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue.TransactionLocker;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	partial class ObjectDataManager
	{
		/// <summary>
		/// Copies each group sourceObjectsOIDs[i] into the container destinationContainerTags[i] of
		/// destinationParentObjectsOIDs[i], so the three arrays must have equal length. The result
		/// has the same jagged shape as the input, with the new OID per source or
		/// Schema.Objects.UnspecifiedObjectOID where no copy was recorded. The result is built by
		/// looking up each source OID, so a source listed twice gets the same destination in every
		/// slot. The out arrays are null when nothing was copied; otherwise they are the key arrays
		/// of the two maps. Empty or null outer arrays throw ArgumentNullException, while empty
		/// inner groups are accepted.
		/// </summary>
		private DS.OID[][] _CopyObjectsInternal(DS.OID[][] sourceObjectsOIDs, DS.OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags, out DS.OID[] allSourceOIDs, out DS.OID[] allDestOIDs, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			// The out parameters are assigned first so they hold null whenever the method throws
			// or nothing is copied.
			allSourceOIDs = null;
			allDestOIDs = null;
			if (sourceObjectsOIDs == null || sourceObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentNullException("sourceObjectsOIDs  == null");
			}
			if (destinationParentObjectsOIDs == null || destinationParentObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentNullException("destinationObjectsOIDs  == null");
			}
			if (destinationContainerTags == null)
			{
				throw new System.ArgumentNullException("destinationContainerTags == null");
			}
			if (sourceObjectsOIDs.Length != destinationParentObjectsOIDs.Length)
			{
				throw new System.ArgumentException("sourceObjectsOIDs != destinationParentObjectsOIDs.Length");
			}
			if (destinationParentObjectsOIDs.Length != destinationContainerTags.Length)
			{
				throw new System.ArgumentException("destinationParentObjectsOIDs.Length != destinationContainerTags.Length");
			}
			// Container tags are validated before the transaction is opened, so invalid tags fail
			// without taking the write lock.
			_ValidateContainerTags(destinationContainerTags, "destinationContainerTags");
			using (TransactionLocker locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Write))
			{
				// ValidateCreateInObjects expects a tag list per parent, so each single
				// destination tag is wrapped in a one-element array at the same index.
				DS.TPropertyTag[][] desiredDestinationContainerTags = new DS.TPropertyTag[destinationParentObjectsOIDs.Length][];
				for (int i = 0; i < destinationContainerTags.Length; i++)
				{
					desiredDestinationContainerTags[i] = new DS.TPropertyTag[] { destinationContainerTags[i] };
				}
				_AccessManager.ValidateCreateInObjects(ContextActionEnum.CopyObjects, destinationParentObjectsOIDs, desiredDestinationContainerTags);
				// Collects the distinct source OIDs across all groups using the OID equality
				// comparer. Duplicate OIDs collapse to one key with the placeholder value false
				// until existence is known.
				var allSourcesMap = new System.Collections.Generic.Dictionary<DS.OID, bool>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				for (int i = 0; i < sourceObjectsOIDs.Length; i++)
				{
					if (sourceObjectsOIDs[i] == null)
					{
						// A null inner group throws only after the access check above has already
						// passed.
						throw new System.ArgumentNullException(string.Format("sourceObjectsOIDs[{0}]", i));
					}
					for (int j = 0; j < sourceObjectsOIDs[i].Length; j++)
					{
						allSourcesMap[sourceObjectsOIDs[i][j]] = false;
					}
				}
				var allSources = Dravodor.TemplateLibrary.Sets.GetKeyArray(allSourcesMap);
				// The loop below reads the existence results by position in allSources, so they
				// must line up with that key array.
				var existance = GetExistance(allSources);
				for (int i = 0; i < existance.Length; i++)
				{
					// Each source now maps to its existence flag, and this map is handed to the
					// helper for every group.
					allSourcesMap[((DS.OID)allSources.GetValue(i))] = existance[i];
				}

				var helper = new CopyObjectsHelper(locker.Connection, _AccessManager, _AccessManager, propertiesTagsToExclude);

				var sourcesToDestinations = new System.Collections.Generic.Dictionary<DS.OID, DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
				var destinationsToSources = new System.Collections.Generic.Dictionary<DS.OID, DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

				for (int i = 0; i < destinationParentObjectsOIDs.Length; i++)
				{
					// The same two maps are passed for every group, so they collect the
					// source/destination pairs from all groups.
					helper.CopyObjectContainers(sourceObjectsOIDs[i], destinationParentObjectsOIDs[i], destinationContainerTags[i], sourcesToDestinations, destinationsToSources, allSourcesMap);
				}

				if (sourcesToDestinations.Count != 0)
				{
					allSourceOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(sourcesToDestinations);
					allDestOIDs = Dravodor.TemplateLibrary.Sets.GetKeyArray(destinationsToSources);
					// Copies the simple properties from each recorded source to its copy, without
					// events, through a second TransactionLocker opened inside this one. The
					// exclusion list is normalised here, and _CopyProperties normalises it again.
					_CopyProperties(allSourceOIDs, allDestOIDs, Dravodor.JalmeZo.ApplicationServer.Validator.GetSimpleTagsExcludeToCopy(propertiesTagsToExclude), false);
				}


				var result = new DS.OID[sourceObjectsOIDs.Length][];
				for (int i = 0; i < sourceObjectsOIDs.Length; i++)
				{
					result[i] = new DS.OID[sourceObjectsOIDs[i].Length];
					for (int j = 0; j < sourceObjectsOIDs[i].Length; j++)
					{
						DS.OID destinationObjectOID;
						if (!sourcesToDestinations.TryGetValue(sourceObjectsOIDs[i][j], out destinationObjectOID))
						{
							// Sources the helper did not map are reported with the unspecified OID
							// instead of being left null.
							destinationObjectOID = Schema.Objects.UnspecifiedObjectOID;
						}
						result[i][j] = destinationObjectOID;
					}
				}
				// Events are built only when both the events manager and the queue manager require
				// them. Otherwise the copy is committed silently.
				if (_EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents)
				{
					// Maps each source OID to every (group, position) where it occurs. For
					// [[A,B],[A]], A maps to (0,0) and (1,0), and B maps to (0,1), so A yields two
					// events.
					var sourcesToIndexe = new Dictionary<DS.OID, List<TwoDimensionIndex>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
					for (int i = 0; i < sourceObjectsOIDs.Length; i++)
					{
						for (int j = 0; j < sourceObjectsOIDs[i].Length; j++)
						{
							List<TwoDimensionIndex> indexes;
							if (!sourcesToIndexe.TryGetValue(sourceObjectsOIDs[i][j], out indexes))
							{
								sourcesToIndexe[sourceObjectsOIDs[i][j]] = indexes = new List<TwoDimensionIndex>();
							}
							indexes.Add(new TwoDimensionIndex(i, j));
						}
					}
					var destinations = new List<DS.OID>();
					var oldParentContainerTags = new List<DS.TPropertyTag>();
					var sources = new List<DS.OID>();
					var destinationsList = new List<DS.OID>();
					var objectsForCategories = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
					var parentsToTags = new Dictionary<DS.OID, DS.TPropertyTag>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
					// Walks the distinct sources in allSources order and keeps only occurrences
					// whose result is a real OID. Each kept occurrence appends one entry to the
					// four parallel lists destinations, sources, destinationsList and
					// oldParentContainerTags.
					for (int i = 0; i < allSources.Length; i++)
					{
						var indexes = sourcesToIndexe[allSources[i]];
						for (int j = 0; j < indexes.Count; j++)
						{
							var index = indexes[j];
							var destination = result[index.X][index.Y];
							if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(destination))
							{
								var parentDestination = destinationParentObjectsOIDs[index.X];
								destinations.Add(parentDestination);
								// objectsForCategories gathers every parent, source and copy OID
								// as keys, so their categories can be resolved in one call.
								objectsForCategories[parentDestination] = null;
								var source = sourceObjectsOIDs[index.X][index.Y];
								sources.Add(source);
								objectsForCategories[source] = null;
								// The empty tag is a placeholder that is overwritten below with
								// the container tag read from the database.
								parentsToTags[source] = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty;
								destinationsList.Add(destination);
								objectsForCategories[destination] = null;
								// This list is named oldParentContainerTags, but it holds the
								// destination container tag of the group and feeds
								// NewParentContainerPropertyTag.
								oldParentContainerTags.Add(destinationContainerTags[index.X]);
							}
						}
					}
					if (objectsForCategories.Count != 0)
					{
						var objectIDToCategoryOIDDictionary = _AccessManager.MakeObjectIDToCategoryOIDDictionary(objectsForCategories);
						var parents = Dravodor.TemplateLibrary.Sets.GetKeyArray(parentsToTags);
						// Reads each source's ParentObjectOID container and takes the first tag as
						// the container it currently sits in. It is read in the same transaction
						// that created the copies.
						var tags = locker.Connection.GetObjectContainers(parents, new DS.TPropertyTag[] { AccessControlSchema.PropertyTags.ParentObjectOID });
						for (int i = 0; i < parents.Length; i++)
						{
							parentsToTags[parents[i]] = tags[i][0];
						}
						var tasks = new List<DS.Events._Event>(sources.Count);
						// One _Event and one ChildCopied instance are filled in on each pass and
						// added to tasks. Entry i of each parallel list describes the same copied
						// occurrence.
						var event_ = new DS.Events._Event();
						event_.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
						event_.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
						event_.AuthorSessionID = _USID;
						var event_ChildCopied = new DS.Events.ChildCopied();
						for (int i = 0; i < sources.Count; i++)
						{
							event_ChildCopied.SourceObjectId = sources[i];
							OID.SetNullableCategoryOID(ref event_ChildCopied.SourceObjectCategory, objectIDToCategoryOIDDictionary[event_ChildCopied.SourceObjectId]);
							event_ChildCopied.NewObjectId = destinationsList[i];
							event_ChildCopied.DestinationParentObjectId = destinations[i];
							Dravodor.JalmeZo.ApplicationServer.Converters.OID.SetNullableCategoryOID(ref event_ChildCopied.DestinationParentObjectCategory, objectIDToCategoryOIDDictionary[event_ChildCopied.DestinationParentObjectId]);
							event_ChildCopied.OldParentContainerPropertyTag = parentsToTags[event_ChildCopied.SourceObjectId];
							event_ChildCopied.NewParentContainerPropertyTag = oldParentContainerTags[i];
							event_.Info.SetaChildCopied(event_ChildCopied);
							tasks.Add(event_);
						}
						_EventsQueueManager.Send(tasks);
					}
				}
				// Reached only when validation, copying and event queuing have all finished
				// without throwing.
				locker.CommitTransaction();
				return result;
			}
		}

		/// <summary>
		/// Copies the simple properties of sourceObjectsOIDs[i] onto destinationObjectsOIDs[i] and
		/// returns the per-pair success flags from CopyObjectProperties. Write access to every
		/// destination is validated first. When sendEvents is requested and enabled, destination
		/// values are read before and after the copy. An ObjectModified event is queued for each
		/// successful destination whose values changed, listing only the changed tags with their
		/// previous values.
		/// </summary>
		private bool[] _CopyProperties(DS.OID[] sourceObjectsOIDs, DS.OID[] destinationObjectsOIDs, DS.TPropertyTag[] propertiesTagsToExclude, bool sendEvents)
		{
			if (sourceObjectsOIDs == null)
			{
				throw new System.ArgumentNullException("sourceObjectsOIDs");
			}
			if (sourceObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentException("sourceObjectsOIDs", "sourceObjectsOIDs");
			}
			if (destinationObjectsOIDs == null)
			{
				throw new System.ArgumentNullException("destinationObjectsOIDs");
			}
			if (destinationObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentException("destinationObjectsOIDs", "destinationObjectsOIDs");
			}
			if (sourceObjectsOIDs.Length != destinationObjectsOIDs.Length)
			{
				throw new System.ArgumentException(string.Format("sourceObjectsOIDs.Length ({0}) != destinationObjectsOIDs.Length ({1})", sourceObjectsOIDs.Length, destinationObjectsOIDs.Length));
			}
			using (var locker = new TransactionLocker(_UserConnection, Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions.LockType.Write))
			{
				// An empty tag array is passed, so the modification check covers the destination
				// objects themselves and no particular properties.
				_AccessManager.ValidateModification(ContextActionEnum.CopyObjects, destinationObjectsOIDs, new DS.TPropertyTag[0][]);
				propertiesTagsToExclude = Dravodor.JalmeZo.ApplicationServer.Validator.GetSimpleTagsExcludeToCopy(propertiesTagsToExclude);
				// The exclusions are converted to user-scoped tags for the current user. The same
				// array both filters the event tag lists and drives CopyObjectProperties.
				var destenationPropertiesTagsToExclude = PropertyTag.ToUserPropertyTag(propertiesTagsToExclude, _UserConnection.UserOID);
				UserPropertyTag[][] allDestenationPropertyTags = null;
				DS.ObjectProperty[][] oldValuesProperties = null;
				// The caller's request is combined with both event switches, so a true argument
				// still yields no events when generation is off.
				sendEvents = sendEvents && _EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents;
				DS.OID[] filteredDestinationObjectsOIDs = null;
				DS.OID[] filteredSourceObjectsOIDs = null;
				// successfulCopyIndexes maps a position in the filtered arrays back to its index
				// in the original arrays. It is used to read copyResults for the same pair.
				var successfulCopyIndexes = new List<int>();
				if (sendEvents)
				{
					var filteredSourceObjectsOIDsList = new List<DS.OID>(destinationObjectsOIDs.Length);
					var filteredDestinationObjectsOIDsList = new List<DS.OID>(destinationObjectsOIDs.Length);
					for (int i = 0; i < sourceObjectsOIDs.Length; i++)
					{
						filteredSourceObjectsOIDsList.Add(sourceObjectsOIDs[i]);
						filteredDestinationObjectsOIDsList.Add(destinationObjectsOIDs[i]);
						successfulCopyIndexes.Add(i);
					}
					if (filteredDestinationObjectsOIDsList.Count == destinationObjectsOIDs.Length)
					{
						filteredSourceObjectsOIDs = sourceObjectsOIDs;
						filteredDestinationObjectsOIDs = destinationObjectsOIDs;
					}
					else
					{
						if (filteredDestinationObjectsOIDsList.Count == 0)
						{
							sendEvents = false;
						}
						else
						{
							filteredSourceObjectsOIDs = filteredSourceObjectsOIDsList.ToArray();
							filteredDestinationObjectsOIDs = filteredDestinationObjectsOIDsList.ToArray();

						}
					}
				}
				if (sendEvents)
				{
					// Excluded tags go into a dictionary used as a set, so each tag reported for a
					// source can be checked in constant time.
					Dictionary<UserPropertyTag, object> propertyTagsToIgnore;
					if (destenationPropertiesTagsToExclude == null)
					{
						propertyTagsToIgnore = new Dictionary<UserPropertyTag, object>(0);
					}
					else
					{
						propertyTagsToIgnore = new Dictionary<UserPropertyTag, object>(destenationPropertiesTagsToExclude.Length);
						for (int i = 0; i < destenationPropertiesTagsToExclude.Length; i++)
						{
							propertyTagsToIgnore[destenationPropertiesTagsToExclude[i]] = null;
						}
					}
					// The tag lists are read from the sources, because those are the properties
					// the copy will write. A list is rebuilt only when at least one of its tags
					// was excluded.
					allDestenationPropertyTags = locker.Connection.GetObjectSimplePropertyTags(filteredSourceObjectsOIDs);
					for (int i = 0; i < allDestenationPropertyTags.Length; i++)
					{
						if (allDestenationPropertyTags[i] != null)
						{
							var list = new List<UserPropertyTag>(allDestenationPropertyTags[i].Length);
							for (int j = 0; j < allDestenationPropertyTags[i].Length; j++)
							{
								if (!propertyTagsToIgnore.ContainsKey(allDestenationPropertyTags[i][j]))
								{
									list.Add(allDestenationPropertyTags[i][j]);
								}
							}
							if (list.Count != allDestenationPropertyTags[i].Length)
							{
								allDestenationPropertyTags[i] = list.ToArray();
							}
						}
					}
					// Captures the destination values before the copy, under the same write lock,
					// as the baseline for change detection.
					oldValuesProperties = locker.Connection.GetObjectProperties(filteredDestinationObjectsOIDs, allDestenationPropertyTags);
				}
				var copyResults = locker.Connection.CopyObjectProperties(sourceObjectsOIDs, destinationObjectsOIDs, destenationPropertiesTagsToExclude);
				if (sendEvents)
				{
					// Reads the same tags again after the copy. Each value is compared with the
					// earlier snapshot at the same [i][j] position, so both reads must use the
					// same tag arrays.
					DS.ObjectProperty[][] oldProperties = locker.Connection.GetObjectProperties(filteredDestinationObjectsOIDs, allDestenationPropertyTags);
					var objectsForCategories = new Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
					var relevantFilteredDestinationObjectsOIDs = new List<DS.OID>(filteredDestinationObjectsOIDs.Length);
					var allDiffrenceProperties = new List<DS.ObjectProperty[]>(filteredDestinationObjectsOIDs.Length);
					var relevantFilteredDestinationOIDsPropertyTags = new List<DS.TPropertyTag[]>(filteredDestinationObjectsOIDs.Length);
					var relevantDiffrenceProperties = new List<DS.ObjectProperty>();
					var relevantDestinationOIDsPropertyTags = new List<DS.TPropertyTag>();
					for (int i = 0; i < oldProperties.Length; i++)
					{
						// Pairs whose copy failed, or with no tags, are skipped, so only
						// successfully copied destinations can produce events.
						if (oldProperties[i] != null && copyResults[successfulCopyIndexes[i]])
						{
							relevantDiffrenceProperties.Clear();
							relevantDestinationOIDsPropertyTags.Clear();
							for (int j = 0; j < oldProperties[i].Length; j++)
							{
								if (oldValuesProperties[i] == null)
								{
									// When no previous values were returned for a destination,
									// placeholder entries are built once with its tag ids and a
									// fixed type and error value. Any real value after the copy
									// then compares as different.
									oldValuesProperties[i] = new DS.ObjectProperty[oldProperties[i].Length];
									for (int k = 0; k < oldValuesProperties[i].Length; k++)
									{
										oldValuesProperties[i][k].PropertyTag.Id = oldProperties[i][k].PropertyTag.Id;
										oldValuesProperties[i][k].PropertyTag.Type = 10;
										oldValuesProperties[i][k].Value.SetlErr(-2147221233);
									}
								}
								if (!Dravodor.JalmeZo.ApplicationServer.Converters.Properties.Equals(oldValuesProperties[i][j].Value, oldProperties[i][j].Value))
								{
									relevantDiffrenceProperties.Add(oldValuesProperties[i][j]);
									relevantDestinationOIDsPropertyTags.Add(oldProperties[i][j].PropertyTag);
								}
							}
							// Destinations whose values did not change are dropped, so an event is
							// queued only when at least one property differs.
							if (relevantDestinationOIDsPropertyTags.Count != 0)
							{
								relevantFilteredDestinationObjectsOIDs.Add(filteredDestinationObjectsOIDs[i]);
								allDiffrenceProperties.Add(relevantDiffrenceProperties.ToArray());
								relevantFilteredDestinationOIDsPropertyTags.Add(relevantDestinationOIDsPropertyTags.ToArray());
								objectsForCategories[filteredDestinationObjectsOIDs[i]] = null;
							}
						}
					}
					if (relevantFilteredDestinationObjectsOIDs.Count != 0)
					{
						var objectIDToCategoryOIDDictionary = _AccessManager.MakeObjectIDToCategoryOIDDictionary(objectsForCategories);
						var tasks = new List<DS.Events._Event>(relevantFilteredDestinationObjectsOIDs.Count);
						var basicEventsOids = new List<DS.OID>(tasks.Capacity);
						var basicEvent = new DS.Events._Event();
						basicEvent.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
						basicEvent.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
						basicEvent.AuthorSessionID = _USID;
						var info = new DS.Events.ObjectModified();
						// Every event is reported as a properties-set modification. It carries the
						// changed tags and their values from before the copy.
						info.ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesSet;
						for (int i = 0; i < relevantFilteredDestinationObjectsOIDs.Count; i++)
						{
							info.ObjectPropertyTags = relevantFilteredDestinationOIDsPropertyTags[i];
							info.OldAffectedPropertyValues = allDiffrenceProperties[i];
							info.ObjectId = relevantFilteredDestinationObjectsOIDs[i];
							OID.SetNullableCategoryOID(ref info.ObjectCategory, objectIDToCategoryOIDDictionary[info.ObjectId]);
							basicEvent.Info.SetaObjectModified(info);
							tasks.Add(basicEvent);
							basicEventsOids.Add(info.ObjectId);
						}
						// Modification times are stamped for the queued events inside the
						// transaction before they are sent.
						_LastModificationTimeManager.StampObjects(locker.Connection, tasks, tasks);
						_EventsQueueManager.Send(tasks);
					}
				}
				locker.CommitTransaction();
				return copyResults;
			}
		}



		/// <summary>
		/// Public entry point that checks both arrays are non-empty and of equal length. It then
		/// copies properties with event generation requested.
		/// </summary>
		public bool[] CopyProperties(DS.OID[] sourceObjectsOIDs, DS.OID[] destinationObjectsOIDs, params DS.TPropertyTag[] propertiesTagsToExclude)
		{
			if (sourceObjectsOIDs == null || sourceObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentNullException("sourceObjectsOIDs  == null");
			}
			if (destinationObjectsOIDs == null || destinationObjectsOIDs.Length == 0)
			{
				throw new System.ArgumentNullException("destinationObjectsOIDs  == null");
			}
			if (sourceObjectsOIDs.Length != destinationObjectsOIDs.Length)
			{
				throw new System.ArgumentException("sourceObjectsOIDs != destinationObjectsOIDs.Length");
			}
			return _CopyProperties(sourceObjectsOIDs, destinationObjectsOIDs, propertiesTagsToExclude, true);
		}

		public void RemoveChild(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.OID objectOIDToRemove)
		{
			// Wraps the single parent, tag and child into the nested array shapes of
			// RemoveChildren. ValidateSuccess turns an unsuccessful result into the method's
			// failure.
			ObjectModificationResult2.ValidateSuccess(RemoveChildren(new DS.OID[] { objectOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { containerPropertyTag } }, new DS.OID[][][] { new DS.OID[][] { new DS.OID[] { objectOIDToRemove } } }));
		}

		public void MoveChild(DS.OID sourceParentObject, DS.TPropertyTag sourceContainerTag, DS.OID destinationParentObject, DS.TPropertyTag destinationContainerTag, DS.OID objectToMove)
		{
			// Delegates to MoveChildren with a one-element array, so the null and empty checks
			// there also apply here.
			MoveChildren(sourceParentObject, sourceContainerTag, destinationParentObject, destinationContainerTag, new DS.OID[] { objectToMove });
		}

		public void MoveChildren(DS.OID sourceParentObject, DS.TPropertyTag sourceContainerTag, DS.OID destinationParentObject, DS.TPropertyTag destinationContainerTag, DS.OID[] objectsToMove)
		{
			if (objectsToMove == null)
			{
				throw new System.ArgumentNullException("objectsToMove");
			}
			if (objectsToMove.Length == 0)
			{
				throw new System.ArgumentException("objectsToMove.Length == 0", "objectsToMove");
			}
			// Rejects null or empty input before wrapping each argument into a one-element array
			// for the multi-parent overload. ValidateSuccess then checks that overload's result.
			ObjectModificationResult.ValidateSuccess(MoveChildren(new DS.OID[] { sourceParentObject }, new DS.TPropertyTag[] { sourceContainerTag }, new DS.OID[] { destinationParentObject }, new DS.TPropertyTag[] { destinationContainerTag }, new DS.OID[][] { objectsToMove }));
		}

	}
}
