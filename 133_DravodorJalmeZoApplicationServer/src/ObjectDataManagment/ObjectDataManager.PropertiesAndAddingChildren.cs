/*
 * Reads, writes and deletes object properties and adds or removes child references, working on
 * batches of objects with parallel arrays indexed by object. Each batch runs inside a
 * TransactionLocker, which takes a read or write lock on the user's connection; write paths commit
 * only after all checks and writes succeed. Single-object overloads wrap their arguments into
 * one-element arrays, forward to the batch methods and then validate the single result. Reads hide
 * objects the user cannot read and mask or prune OID-valued properties that point at unreadable
 * objects. Deleting user properties and adding children also build event records and send them
 * through the events queue.
 */
using System;
using DS;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
internal partial class ObjectDataManager:
	Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IObjectDataManagerInternal
	{
		#region IObjectDataManager Members

		/// <summary>
		/// Returns one property array per requested OID, in input order; an entry is null when the
		/// object is missing, unreadable or lost access during filtering.
		/// </summary>
		public DS.ObjectProperty[][] GetProperties(DS.OID[] objectOIDs,
			params DS.TPropertyTag[] propertyTags)
		{
			this._EnsureNotDisposed();

			if (objectOIDs == null)
				throw new System.ArgumentNullException("objectOIDs");

			if (propertyTags == null)
				throw new System.ArgumentNullException("propertyTags");


			//null pointer means that no such tag exist or no such document or no access right to document.
			HashSet<int> objectsToProtectedAccess = new HashSet<int>();

			// Filled under the read lock and returned after the lock is released.
			DS.ObjectProperty[][] results;
			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Read))
			{
				//droping non access
				results = locker.Connection.GetObjectProperties(objectOIDs,
				Converters.PropertyTag.ToUserPropertyTag(propertyTags, _UserConnection.UserOID));
				// One boolean per requested object, parallel to objectOIDs and to results.
				var canReadObjects = _AccessManager.CanIReadObjects(objectOIDs);

				// Nulls unreadable objects and masks or prunes OID references to unreadable
				// objects inside the readable ones.
				_FilterObjectsByReadAccess(canReadObjects, results);

				// Records which entries are null now, so they are reset to null at the end
				// whatever the normalizer does to those slots.
				for (int i = 0; i < results.Length; i++)
				{
					if (results[i] == null)
						objectsToProtectedAccess.Add(i);
				}

				//Dealing with size
				List<ObjectSizeInformation> objectSizeInformationList = new List<ObjectSizeInformation>();
				// Besides normalizing, collects each object-size request as an (ObjectIndex,
				// SizePropertyIndex) pair into objectSizeInformationList.
				ObjectPropsNormalizer.NormalizeObjectProperties(objectOIDs, propertyTags,
					null, results, objectSizeInformationList, _NonAdministrativeSession);

				if (objectSizeInformationList.Count != 0)
				{
					// The OIDs are gathered in list order so objectsSize[i] lines up with
					// objectSizeInformationList[i].
					DS.OID[] objectsForObjectsSize = new DS.OID[objectSizeInformationList.Count];
					for (int i = 0; i < objectsForObjectsSize.Length; i++)
						objectsForObjectsSize[i] = objectOIDs[objectSizeInformationList[i].ObjectIndex];

					// Example: a list entry {ObjectIndex 2, SizePropertyIndex 1} makes
					// objectsForObjectsSize[0] = objectOIDs[2], and its size is written to
					// results[2][1] with the ObjectSize tag.
					var objectsSize = locker.Connection.GetObjectSizes(objectsForObjectsSize);
					for (int i = 0; i < objectsForObjectsSize.Length; i++)
					{
						results[objectSizeInformationList[i].ObjectIndex][objectSizeInformationList[i].SizePropertyIndex].
							PropertyTag = Schema.PropertyTags.ObjectSize;
						results[objectSizeInformationList[i].ObjectIndex][objectSizeInformationList[i].SizePropertyIndex].
							Value.SetliVal(objectsSize[i]);
					}
				}
			}

			// Done after the lock is released; restores null for every object that was
			// inaccessible before normalization.
			foreach (int ind in objectsToProtectedAccess)
				results[ind] = null;

			return results;
		}

		/// <summary>
		/// Works in two passes so that all referenced OIDs are checked with a single
		/// CanIReadObjects call. canRead must be parallel to objectProperty.
		/// </summary>
		private void _FilterObjectsByReadAccess(bool[] canRead, DS.ObjectProperty[][] objectProperty)
		{
			Utilities.TemplateLibrary.OIDSet oidsToCheck = null;
			List<KeyValuePair<int, int>> referenceIndices = null;

			for (int i = 0; i < objectProperty.Length; i++)
				if (objectProperty[i] != null)
					if (!canRead[i])
						objectProperty[i] = null;
					else
						for (int j = 0; j < objectProperty[i].Length; j++)
						{
							// Single-OID and multi-OID values are both collected, with their
							// (object, property) position, for the batched access check.
							if (objectProperty[i][j].Value.Discriminator == DS.ptOID.ConstVal)
							{
								if (oidsToCheck == null)
								{
									oidsToCheck = new Utilities.TemplateLibrary.OIDSet();
									referenceIndices = new List<KeyValuePair<int, int>>();
								}

								oidsToCheck.Add(objectProperty[i][j].Value.GetoidVal());
								referenceIndices.Add(new KeyValuePair<int, int>(i, j));
							}
							if (objectProperty[i][j].Value.Discriminator == DS.ptmvOID.ConstVal)
							{
								if (oidsToCheck == null)
								{
									oidsToCheck = new Utilities.TemplateLibrary.OIDSet();
									referenceIndices = new List<KeyValuePair<int, int>>();
								}

								oidsToCheck.Add(objectProperty[i][j].Value.GetMVoidVal());
								referenceIndices.Add(new KeyValuePair<int, int>(i, j));
							}
						}

			// Nothing to check when no readable object holds an OID-valued property.
			if (oidsToCheck == null || oidsToCheck.Count == 0)
				return;

			var oidsToRequestAccesses = oidsToCheck.ToArray();
			var objectsReadAccesses = _AccessManager.CanIReadObjects(oidsToRequestAccesses);

			// Maps each checked OID to its read right, comparing OIDs by value.
			var oidsReadAccess = TemplateLibrary.Sets.CreateDictionary<DS.OID, bool>(
				oidsToRequestAccesses, objectsReadAccesses, Converters.OID.EqualityComparer.Instance);

			if (referenceIndices == null)
				return;

			for (int i = 0; i < referenceIndices.Count; i++)
			{
				// The modified property is written back into the array below, not only changed on
				// this local.
				var prop = objectProperty[referenceIndices[i].Key][referenceIndices[i].Value];
				switch (prop.Value.Discriminator)
				{
					case DS.ptOID.ConstVal:
						var propoid = prop.Value.GetoidVal();

						// An OID absent from the map leaves hasAccess false, so it is treated as
						// unreadable.
						bool hasAccess = false;
						oidsReadAccess.TryGetValue(propoid, out hasAccess);

						if (!hasAccess)
						{
							// The reference becomes an error value with peNoAccess instead of
							// exposing the OID.
							prop.PropertyTag.Type = DS.ptError.ConstVal;
							prop.Value.SetlErr(DS.peNoAccess.ConstVal);

							objectProperty[referenceIndices[i].Key][referenceIndices[i].Value] = prop;
						}
						break;
					case DS.ptmvOID.ConstVal:
						// Keeps only readable OIDs in their original order; for example {A, B, C}
						// with B unreadable becomes {A, C}.
						var oids = prop.Value.GetMVoidVal();
						List<DS.OID> resOids = new List<DS.OID>();
						for (int j= 0; j < oids.Length; j++)
						{
							bool hasAccess2 = false;
							oidsReadAccess.TryGetValue(oids[j], out hasAccess2);

							if (hasAccess2)
								resOids.Add(oids[j]);
						}
						prop.Value.SetMVoidVal(resOids.ToArray());
						objectProperty[referenceIndices[i].Key][referenceIndices[i].Value] = prop;
						break;
				}
			}
		}

		/// <summary>
		/// Throws through ObjectModificationResult.ValidateSuccess when any result reports failure.
		/// </summary>
		public void ValidateObjectModificationResultSuccess(params ObjectModificationResult[] results)
		{
			ObjectModificationResult.ValidateSuccess(results);
		}

		/// <summary>
		/// Single-object form; any failure becomes an exception rather than a returned result.
		/// </summary>
		public void SetProperties(DS.OID objectOID,
			params DS.ObjectProperty[] properties)
		{
			ValidateObjectModificationResultSuccess(SetProperties(new DS.OID[] { objectOID },
				new DS.ObjectProperty[][] { properties }));
		}

		/// <summary>
		/// Same as above but also passes the parent OID.
		/// </summary>
		public void SetProperties(DS.OID parentOID, DS.OID objectOID,
			params DS.ObjectProperty[] properties)
		{
			ValidateObjectModificationResultSuccess(SetProperties(new DS.OID[] { parentOID }, new DS.OID[] { objectOID },
				new DS.ObjectProperty[][] { properties }));
		}

		/// <summary>
		/// Batch form without parents; parentOIDs is null further down.
		/// </summary>
		public ObjectModificationResult[] SetProperties(DS.OID[] objectOIDs,
			DS.ObjectProperty[][] properties)
		{
			return SetProperties(null, objectOIDs, properties);
		}

		public void SetProperties(DS.OID objectOID,
			params UserProperty[] properties)
		{
			ValidateObjectModificationResultSuccess(SetProperties(new DS.OID[] { objectOID },
				new UserProperty[][] { properties }));
		}

		/// <summary>
		/// Every object receives the same properties array instance, not a copy.
		/// </summary>
		public ObjectModificationResult[] SetProperties(DS.OID[] objectOIDs,
			params DS.ObjectProperty[] properties)
		{
			int length = objectOIDs.Length;
			DS.ObjectProperty[][] newProperties = new DS.ObjectProperty[length][];
			for (int i = 0; i < length; i++)
				newProperties[i] = properties;

			return SetProperties(objectOIDs, newProperties);
		}

		/// <summary>
		/// As above, for UserProperty values shared by every object.
		/// </summary>
		public ObjectModificationResult[] SetProperties(DS.OID[] objectOIDs,
			params UserProperty[] properties)
		{
			int length = objectOIDs.Length;
			UserProperty[][] newProperties = new UserProperty[length][];
			for (int i = 0; i < length; i++)
				newProperties[i] = properties;

			return SetProperties(objectOIDs, newProperties);
		}

		/// <summary>
		/// UserProperty values may target any user OID, so this path is limited to the
		/// administrator user.
		/// </summary>
		public ObjectModificationResult[] SetProperties(DS.OID[] objectOIDs,
			UserProperty[][] properties)
		{
			Validator.ValidateUserProperties(properties);
			// Only admin can do this.
			if (!Converters.OID.Equals(_UserConnection.UserOID, ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				throw new InvalidOperationException("TODO only admins can this");
			return _SetProperties(null, objectOIDs, properties);
		}

		/// <summary>
		/// Converts each property into a user property bound to the current user OID before
		/// writing.
		/// </summary>
		public ObjectModificationResult[] SetProperties(DS.OID[] parentOIDs, DS.OID[] objectOIDs,
			DS.ObjectProperty[][] properties)
		{
			Validator.ValidateObjectProperties(properties);
			return _SetProperties(parentOIDs, objectOIDs, Converters.Properties.ObjectProperiesToUserProperties(properties, _UserConnection.UserOID));
		}

		/// <summary>
		/// Shared write path: arguments are checked and read-only attachments rejected before the
		/// write lock is taken, then access is validated and properties written and committed.
		/// </summary>
		private ObjectModificationResult[] _SetProperties(DS.OID[] parentOIDs, DS.OID[] objectOIDs,
			UserProperty[][] properties)
		{
			_EnsureNotDisposed();

			if (objectOIDs == null)
				throw new System.ArgumentNullException("objectOIDs");

			if (properties == null)
				throw new System.ArgumentNullException("properties");

			if (objectOIDs.Length != properties.Length)
				throw new System.ArgumentException("objectOIDs.Length != properties.Length");

			if (parentOIDs != null && parentOIDs.Length != objectOIDs.Length)
				throw new System.ArgumentException("parentOIDs.Length != objectOIDs.Length");

			// Each property is checked before any write, so one read-only attachment fails the
			// whole batch.
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				for (int j = 0; j < properties[i].Length; j++)
				{
					// CreateAndReadWrite is never Read, so the read-only check always runs here.
					_ValidateReadonlyProperty(objectOIDs[i], properties[i][j].UserTag.Tag,
						BinaryStreamAccessMode.CreateAndReadWrite);
				}
			}

			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				try
				{
					// An empty tag array is passed; if this check throws, the catch lets the write
					// proceed only when no property targets UserPropertyTag.DefaultUserOID.
					_AccessManager.ValidateModification(AccessControl.Extensions.ContextActionEnum.SetProperties,
						objectOIDs, new DS.TPropertyTag[0][]);
				}
				catch
				{
					//пользовательские данные можно изменить в нетривиальных случаях
					for (int i = 0; i < objectOIDs.Length; i++)
						for (int j = 0; j < properties[i].Length; j++)
							if (Converters.OID.Equals(properties[i][j].UserTag.UserOID, UserPropertyTag.DefaultUserOID))
								throw;
				}

				// If anything throws before CommitTransaction, the locker is disposed without
				// committing.
				var results = _AccessManager.WriteObjectProperties(objectOIDs, properties, false);
				locker.CommitTransaction();

				return results;
			}
		}

		/// <summary>
		/// Throws JalmeZoException when binary attachment data is written to an attachment whose
		/// PR_ATTACH_READONLY flag is true.
		/// </summary>
		private void _ValidateReadonlyProperty(DS.OID objectOID, DS.TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode)
		{
			if (binaryStreamAccessMode == BinaryStreamAccessMode.Read)
				return;

			if (propertyTag.IsEquals(Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN))
			{
				// Reads the flag through GetProperties, which applies the usual read access
				// filtering.
				var resultProps = GetProperties(objectOID, Messaging.Schema.Attachment.PR_ATTACH_READONLY);

				if (resultProps != null && resultProps.Length != 0)
				{
					var prop = resultProps[0];
					// The tag comparison keeps an error or substituted value from being read as a
					// boolean.
					if (prop.PropertyTag.IsEquals(Messaging.Schema.Attachment.PR_ATTACH_READONLY))
					{
						if (prop.Value.GetbVal())
							throw new JalmeZoException(string.Format(Resource.DeniedObjectReadonlyWriteMessage,
								Converters.OID.ToString(objectOID)));
					}
				}
			}
		}

		/// <summary>
		/// Deletes the given tags via the connection, stamps modification times and sends one
		/// ePropertiesDelete event per successfully modified object.
		/// </summary>
		public ObjectModificationResult[] DeleteAllUserProperties(DS.OID[] objectOIDs,
			DS.TPropertyTag[][] propertyTags)
		{
			// Null or empty arrays, and even a length mismatch, are all reported as
			// ArgumentNullException.
			if (objectOIDs == null || objectOIDs.Length == 0)
				throw new System.ArgumentNullException("objectOIDs");

			if (propertyTags == null || propertyTags.Length == 0)
				throw new System.ArgumentNullException("propertyTags");

			if (objectOIDs.Length != propertyTags.Length)
				throw new System.ArgumentNullException("objectOIDs.Length != propertyTags.Length");

			Validator.CheckIsValidTagAndThrow(propertyTags);

			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				_AccessManager.ValidateModification(AccessControl.Extensions.ContextActionEnum.DeleteProperties, objectOIDs, propertyTags);

				var connection = locker.Connection;

				var results = connection.DeleteObjectUserProperties(objectOIDs, 
					Converters.PropertyTag.ToUserPropertyTag(propertyTags, _UserConnection.UserOID));

				// One category per object, indexed like objectOIDs and results.
				DS.OID[] categoriesResult = _CategoriesManager.GetObjectsCategory(objectOIDs);

				List<DS.Events._Event> events = new List<DS.Events._Event>();

				// Objects whose result is not NoError produce no event.
				for (int i = 0; i < objectOIDs.Length; i++)
					if (results[i].ObjectResult == ObjectResult.NoError)
					{
						var eevent = new DS.Events._Event();
						eevent.AuthorInfo.AgentId = _AccessManager.RoleManager.ActAsUserOID;
						eevent.ActingAuthorInfo.AgentId = _AccessManager.RoleManager.ActingUserOID;
						eevent.AuthorSessionID = _USID;

						DS.Events.ObjectModified info = new DS.Events.ObjectModified()
						{
							ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesDelete
						};

						info.ModificationInfo = DS.Events.ObjectModificationInfo.ePropertiesDelete;
						info.ObjectId = objectOIDs[i];
						info.ObjectCategory.SetValueCategory(categoriesResult[i]);
						info.ObjectPropertyTags = propertyTags[i];

						eevent.Info.SetaObjectModified(info);

						events.Add(eevent);
					}

				// Modification times are stamped inside the transaction; events are sent only
				// after commit, so a failed commit sends none.
				_LastModificationTimeManager.StampObjects(connection, events, events);
				locker.CommitTransaction();

				_EventsQueueManager.Send(events);

				return results;
			}
		}

		/// <summary>
		/// Same checks as DeleteAllUserProperties, but the delete goes through the access manager
		/// and no events are produced here.
		/// </summary>
		public ObjectModificationResult[] DeleteProperties(DS.OID[] objectOIDs,
			DS.TPropertyTag[][] propertyTags)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
				throw new System.ArgumentNullException("objectOIDs");

			if (propertyTags == null || propertyTags.Length == 0)
				throw new System.ArgumentNullException("propertyTags");

			if (objectOIDs.Length != propertyTags.Length)
				throw new System.ArgumentNullException("objectOIDs.Length != propertyTags.Length");

			Validator.CheckIsValidTagAndThrow(propertyTags);

			using (TransactionLocker locker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				_AccessManager.ValidateModification(AccessControl.Extensions.ContextActionEnum.DeleteProperties, objectOIDs, propertyTags);

				var results = _AccessManager.DeleteObjectProperties(objectOIDs,
					Converters.PropertyTag.ToUserPropertyTag(propertyTags, _UserConnection.UserOID));

				locker.CommitTransaction();

				return results;
			}
		}

		/// <summary>
		/// Wraps the single OID in an array, so the params overload is chosen.
		/// </summary>
		public void AddChild(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.OID objectOIDToAdd)
		{
			AddChildren(objectOID, containerPropertyTag, new DS.OID[] { objectOIDToAdd });
		}

		/// <summary>
		/// Forwards to AddChild, which reaches the params overload instead of calling this one
		/// again.
		/// </summary>
		public void AddChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag,
			DS.OID objectOIDToAdd)
		{
			AddChild(objectOID, containerPropertyTag, objectOIDToAdd);
		}

		/// <summary>
		/// Only single-valued container tags have their result validated; for multivalue containers
		/// a failure stays silent.
		/// </summary>
		public void AddChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag,
			params DS.OID[] objectOIDsToAdd)
		{
			var result = AddChildren(new DS.OID[] { objectOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { containerPropertyTag } },
				new DS.OID[][][] { new DS.OID[][] { objectOIDsToAdd } })[0];

			if (!Converters.PropertyTag.IsMultivalue(containerPropertyTag.Type))
				ObjectModificationResult2.ValidateSuccess(new ObjectModificationResult2[] { result });
		}

		/// <summary>
		/// objectOIDsToAdd[i][j] holds the OIDs to add to container tag j of object i; results use
		/// the same [object][container][oid] shape.
		/// </summary>
		public ObjectModificationResult2[] AddChildren(DS.OID[] objectOIDs,
			DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToAdd)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
				throw new System.ArgumentNullException("objectOIDs");

			if (containerPropertyTags == null || containerPropertyTags.Length == 0)
				throw new System.ArgumentNullException("containerPropertyTags");

			if (objectOIDsToAdd == null || objectOIDsToAdd.Length == 0)
				throw new System.ArgumentNullException("objectOIDsToAdd");

			if (objectOIDs.Length != containerPropertyTags.Length)
				throw new System.ArgumentException("objectOIDs.Length != containerPropertyTags.Length");

			if (objectOIDs.Length != objectOIDsToAdd.Length)
				throw new System.ArgumentException("objectOIDs.Length != objectOIDsToAdd.Length");

			// Tags are validated before the write lock is taken; virtual containers and access
			// rights are checked under it.
			_ValidateContainerTags(containerPropertyTags, "containerPropertyTags");

			Validator.CheckIsValidTagAndThrow(containerPropertyTags);

			using (var locker = new TransactionLocker(_UserConnection, LockType.Write))
			{
				_ValidateNotVirtualContainers(objectOIDs, containerPropertyTags);
				_AccessManager.ValidateCreateInObjects(AccessControl.Extensions.ContextActionEnum.AddReferences, objectOIDs, containerPropertyTags);
				var results = locker.Connection.AddObjectReferences(objectOIDs, containerPropertyTags, objectOIDsToAdd);

				// Events are built only when both the events manager and the queue ask for them.
				if (_EventsManager.GenerateEvents && _EventsQueueManager.NeedGenerateEvents)
				{
					List<DS.OID> addToobjectsIds = new List<DS.OID>();
					List<DS.TPropertyTag> containerPropertyTag = new List<DS.TPropertyTag>();
					List<DS.OID> referencedOIDs = new List<DS.OID>();
					Dictionary<DS.OID, Object> allObjects = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
					for (int i = 0; i < results.Length; i++)
						if (results[i].ObjectResult == ObjectResult.NoError)
							for (int j = 0; j < results[i].PropertyResultsArray.Length; j++)
							{
								for (int k = 0; k < results[i].PropertyResultsArray[j].Length; k++)
								{
									// A non-negative value marks that reference as added; each one
									// becomes an entry in the three parallel lists below.
									if (results[i].PropertyResultsArray[j][k] >= 0)
									{
										addToobjectsIds.Add(objectOIDs[i]);
										containerPropertyTag.Add(containerPropertyTags[i][j]);
										referencedOIDs.Add(objectOIDsToAdd[i][j][k]);
										// Used only as an OID set, so categories for parents and
										// children are fetched in one call.
										allObjects[objectOIDs[i]] = null;
										allObjects[objectOIDsToAdd[i][j][k]] = null;
									}
								}
							}

					if (addToobjectsIds.Count != 0)
					{
						var objectsSecsCategories = _AccessManager.MakeObjectIDToCategoryOIDDictionary(allObjects);

						var events = new List<DS.Events._Event>(addToobjectsIds.Count);

						var actAsUser = _AccessManager.RoleManager.ActAsUserOID;
						var actingUser = _AccessManager.RoleManager.ActingUserOID;

						for (int i = 0; i < addToobjectsIds.Count; i++)
						{
							var eevent = new DS.Events._Event();
							eevent.AuthorInfo.AgentId = actAsUser;
							eevent.ActingAuthorInfo.AgentId = actingUser;
							eevent.AuthorSessionID = _USID;

							DS.Events.ChildRefCopied info = new DS.Events.ChildRefCopied()
							{
								NewParentContainerPropertyTag = containerPropertyTag[i],
								ObjectId = referencedOIDs[i],
							};

							// The indexer throws if an OID is missing from the category map.
							Converters.OID.SetNullableCategoryOID(ref info.ObjectCategory, objectsSecsCategories[info.ObjectId]);

							info.DestinationParentObjectId = addToobjectsIds[i];
							Converters.OID.SetNullableCategoryOID(ref info.DestinationParentObjectCategory,
								objectsSecsCategories[info.DestinationParentObjectId]); ;

							eevent.Info.SetaChildRefCopied(info);

							events.Add(eevent);
						}

						// Events are queued before the commit below.
						_EventsQueueManager.Send(events);
					}
				}

				locker.CommitTransaction();

				return results;
			}
		}

		/// <summary>
		/// Groups removal entries by container tag, then by OID, creating each dictionary level on
		/// first use. Before each add, indices gets containerIndex and the object's position i.
		/// </summary>
		private void _AddContainerIndices(
			Dictionary<DS.TPropertyTag, Dictionary<DS.OID, List<ObjectToRemoveIndices>>> removeContainers,
			DS.TPropertyTag containerTag, DS.OID[] objects, int containerIndex, ref ObjectToRemoveIndices indices)
		{
			Dictionary<DS.OID, List<ObjectToRemoveIndices>> objectsByTag;
			if (!removeContainers.TryGetValue(containerTag, out objectsByTag))
				removeContainers[containerTag] =
					objectsByTag = new Dictionary<DS.OID, List<ObjectToRemoveIndices>>(Converters.OID.EqualityComparer.Instance);

			indices.ContainerIndex = containerIndex;

			for (int i = 0; i < objects.Length; i++)
			{
				List<ObjectToRemoveIndices> removeOjects;
				if (!objectsByTag.TryGetValue(objects[i], out removeOjects))
				{
					objectsByTag[objects[i]] = removeOjects = new List<ObjectToRemoveIndices>();
				}

				indices.ObjectIndex = i;
				removeOjects.Add(indices);
			}
		}

		/// <summary>
		/// Wraps one object, one container tag and its OIDs into the batch form.
		/// </summary>
		public void RemoveChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.OID[] objectOIDsToRemove)
		{
			RemoveChildren(new DS.OID[] { objectOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { containerPropertyTag } },
				new DS.OID[][][] { new DS.OID[][] { objectOIDsToRemove } });
		}

		/// <summary>
		/// Applies the same container tag to every object; objectOIDsToRemove[i] lists what is
		/// removed from objectOIDs[i].
		/// </summary>
		public ObjectModificationResult2[] RemoveChildren2(DS.OID[] objectOIDs, DS.TPropertyTag containerPropertyTag,
			DS.OID[][] objectOIDsToRemove)
		{
			if (objectOIDs == null || objectOIDs.Length == 0)
				throw new System.ArgumentNullException("objectOIDs");

			if (objectOIDsToRemove == null || objectOIDsToRemove.Length == 0)
				throw new System.ArgumentNullException("objectOIDsToRemove");

			if (objectOIDs.Length != objectOIDsToRemove.Length)
				throw new System.ArgumentException("objectOIDs.Length != objectOIDsToRemove.Length");

			// Reshapes the input to [object][single container][oids] for the batch RemoveChildren.
			DS.OID[][][] oidsNew = new DS.OID[objectOIDs.Length][][];
			DS.TPropertyTag[][] tagsNew = new DS.TPropertyTag[objectOIDs.Length][];

			for (int i = 0; i < objectOIDs.Length; i++)
			{
				tagsNew[i] = new DS.TPropertyTag[] { containerPropertyTag };
				oidsNew[i] = new DS.OID[][] { objectOIDsToRemove[i] };
			}

			return this.RemoveChildren(objectOIDs, tagsNew, oidsNew);
		}

		#endregion
	}
}
