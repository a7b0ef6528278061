/*
 * Creates objects under parents, moves object references between parents and writes object
 * properties, each inside one write-locked transaction that is committed only after every check
 * and write has succeeded. Before a new object is stored it gets ACL properties derived from its
 * parent's effective ACLs, an explicit allow-all entry for the calling user, a creation time, a
 * modification time if missing and, when a parent is given, a default category. A child is then
 * linked to its parent either by writing its OID as a property value on the parent, when the
 * container tag has the type held in UidPropertyTagType, or by adding an object reference. Moving
 * references also moves the ACL parent of objects whose recorded parent loses them, copying ACLs
 * before the move and setting new parents after it.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	/// <summary>
	/// Represents functions for access control
	/// </summary>
	internal partial class Manager : MarshalByRefObject, IAccessControlManagerComplex, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager, IManager,
		IAccessControlManagerInternal, IDisposable, IUserManagmentFactory, IObjectDataManagerFactory
	{
		/// <summary>
		/// Property tag type of containers that hold their children as property values.
		/// </summary>
		private const int UidPropertyTagType = 3840;

		#region Private methods

		/// <summary>
		/// Adds the creation time.
		/// </summary>
		/// <param name="properties">The properties.</param>
		private static void _AddCreationTime(List<UserProperty> properties)
		{
			// Fails fast so the property list passed by the caller is never replaced silently.
			if (properties == null)
				throw new ArgumentNullException("properties");

			// Appends unconditionally, so a creation time already in the list is not replaced and
			// a second entry is added.
			properties.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime(), PropertyTags.ObjectCreationTime));
		}

		/// <summary>
		/// Adds the category if not set.
		/// </summary>
		/// <param name="properties">The properties.</param>
		private static void _AddCategoryIfNotSet(List<UserProperty> properties)
		{
			if (properties == null)
				throw new ArgumentNullException("properties");

			// Linear scan; the first property whose tag matches the category tag leaves the list
			// unchanged.
			for (var i = 0; i < properties.Count; i++)
				if (PropertyTag.Equals(properties[i].UserTag.Tag, PropertyTags.ObjectCategoryOID))
					return;

			// Reached only when no category property was found, so a caller-supplied category
			// always wins over the schema default.
			properties.Add(UserPropertyBuilder.Create(Categories.Schema.Categories.CategoryObjectOID, PropertyTags.ObjectCategoryOID));
		}

		/// <summary>
		/// Adds the last modification time.
		/// </summary>
		/// <param name="properties">The properties.</param>
		private static void _AddLastModificationTime(List<UserProperty> properties)
		{
			if (properties == null)
				throw new ArgumentNullException("properties");

			// Unlike the creation time, a caller-supplied modification time is kept and no second
			// entry is added.
			var isAlreadySet = false;

			foreach (var prop in properties)
				if (DS.TPropertyTagExtensions.IsEquals(prop.UserTag.Tag, PropertyTags.ObjectModificationTime))
				{
					isAlreadySet = true;
					break;
				}

			if (isAlreadySet)
				return;

			properties.Add(UserPropertyBuilder.Create(ContinualTimeSource.GetTime(), PropertyTags.ObjectModificationTime));
		}

		#endregion

		#region IAccessControlManager Members

		/// <inheritdoc />
		public void WriteObjectProperties(DS.OID objectOID, List<UserProperty> properties)
		{
			// A null list becomes an empty write, which still checks that the object exists.
			if (properties == null)
				properties = new List<UserProperty>();

			using (var locker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				// The batch overload is called with one object and one property array, so index 0
				// of the results belongs to objectOID.
				var results = WriteObjectProperties(new[] { objectOID }, new[] { properties.ToArray() }, false);

				// A missing or empty result array is treated as an internal error rather than a
				// silent success.
				if ((results == null) || (results.Length == 0))
					throw new JalmeZoException(Resource.UnexpextedNullResult);
				else
					if (results[0].ObjectResult == ObjectResult.NotExist)
						throw new ObjectNotExists();

				// Reached only when the object exists; any exception above leaves the transaction
				// uncommitted.
				locker.CommitTransaction();
			}
		}

		#endregion

		#region Private members

		private partial class ObjectsRemover
		{
			private readonly Manager _Manager;

			private readonly bool _SkipAccessRightsValidation;

			/// <summary>
			/// Nested map keyed by OID, then by property tag, then by OID, each level using the OID
			/// equality comparer where OIDs are keys.
			/// </summary>
			private readonly Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> _ObjectsToObjectsRemoveFrom =
				new Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>>(OID.EqualityComparer.Instance);

			/// <summary>
			/// Maps an object OID to a single OID, keyed with the OID equality comparer.
			/// </summary>
			private readonly Dictionary<DS.OID, DS.OID> _ObjectsToACLParents = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);

			private readonly Dictionary<DS.OID, object> _ObjectsToRemove = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

			/// <summary>
			/// Nested map keyed by OID, then by OID, then by property tag.
			/// </summary>
			private readonly Dictionary< DS.OID, Dictionary< DS.OID, Dictionary< DS.TPropertyTag, object> > > _ParentCandidates = 
				new Dictionary< DS.OID, Dictionary< DS.OID, Dictionary<DS.TPropertyTag, object> > >(OID.EqualityComparer.Instance);

			/// <summary>
			/// Maps an OID to a list of OIDs, keyed with the OID equality comparer.
			/// </summary>
			private readonly Dictionary<DS.OID, List<DS.OID>> _ParentsToChildren =
				new Dictionary<DS.OID, List<DS.OID>>(OID.EqualityComparer.Instance);

			static ObjectsRemover()
			{
				Validator.GetWeakContainerTags(new[] { AccessControl.Schema.PropertyTags.ParentObjectOID });
			}

			public ObjectsRemover(Manager manager, bool skipAccessRightsValidation)
			{
				_Manager = manager;
				_SkipAccessRightsValidation = skipAccessRightsValidation;
			}
		}

		/// <inheritdoc />
		public void CreateObject(DS.OID? parentOID, DS.TPropertyTag? containerTag, DS.OID objectOID, List<UserProperty> properties)
		{
			// The lock is taken before the existence checks so that the checks and the writes
			// happen in the same transaction.
			using (var locker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				// The caller's list, when given, is extended in place with the generated ACL,
				// category and time properties.
				if (properties == null)
					properties = new List<UserProperty>();

				ObjectInformation parentInformation;

				bool[] existencies;

				if (parentOID == null)
				{
					parentInformation = null;

					// Without a parent only the new object is checked, so existencies has one
					// element.
					existencies = locker.Connection.GetObjectsExistance(new[] { objectOID });
				}
				else
				{
					// The new object inherits the parent's effective ACLs and the calling user
					// gets an explicit allow-all entry, so the creator can always reach the new
					// object.
					parentInformation = new ObjectInformation(
						InheritanceModificationFlags.Set, Connection.UserOID, parentOID.Value);

					parentInformation.ACLs.InheritedActorsACLs = GetObjectACLs(new[] { parentOID.Value })[0].ACLs.EffectiveACLs;

					var internalACL = new InternalACL();

					internalACL.AllowAll();

					parentInformation.ACLs.ExplicitActorsACLs.UserACLs.Add(Connection.UserOID, internalACL);

					properties.AddRange(parentInformation.ToUserProperty());

					// Index 0 is the object to create and index 1 is the parent, matching the
					// checks below.
					existencies = locker.Connection.GetObjectsExistance(new[] { objectOID, parentOID.Value });

					if (!existencies[1])
						throw new ObjectNotExists(Resource.ParentObjectNotExists1);
				}

				// Creating over an existing OID is refused before any property is written.
				if (existencies[0])
					throw new ObjectAlreadyExists(Resource.ParentObjectAlreadyExists1);

				// Note: This seams to me inconsistent: If a new instance is created without passing
				// a parent object an object without a category is created. If create is called with a
				// parent object but without passing a specific category a default category is assigned.
				if (parentOID != null) _AddCategoryIfNotSet(properties);

				_AddCreationTime(properties);

				_AddLastModificationTime(properties);

				// The final argument true asks for creation; anything other than a Created result
				// aborts before the parent is linked.
				var results = locker.Connection.WriteObjectProperties(
					new[] { objectOID }, new[] { properties.ToArray() }, true);

				if (results[0].ObjectResult != ObjectResult.Created)
					throw new JalmeZoException(Resource.ObjectCreationError);

				// Without a container tag the object is written but not linked to the parent, and
				// its ACLs are neither serialized nor cached.
				if ((parentOID != null) && (containerTag != null))
				{
					if (containerTag.Value.Type == UidPropertyTagType)
					{
						WriteObjectProperties(new[] { parentOID.Value }, new[] { new[] { UserPropertyBuilder.Create(objectOID, containerTag.Value) } }, false);
					}
					else
						locker.Connection.AddObjectReferences(
							new[] { parentOID.Value },
							new[] { new[] { containerTag.Value } },
							new[] { new[] { new[] { objectOID } } });

					// parentInformation is assigned in every path where parentOID is non-null, so
					// inside this block the else branch is the one that runs.
					if (parentInformation == null)
					{
						CalculateObjectACL(parentOID.Value, null, new[] { objectOID }, null, null, true);
					}
					else
					{
						// The ACLs built above are persisted for the new object and mirrored in
						// the cache so later lookups match storage.
						parentInformation.ACLs.Serialize(objectOID, locker.Connection);

						ACLCache.StoreObjectACLs(objectOID, parentInformation);
					}
				}

				locker.CommitTransaction();
			}
		}

		#endregion

		#region IAccessControlManagerComplex Members

		/// <inheritdoc />
		public ObjectModificationResult[] MoveObjectReferences(DS.OID[] sourceParentObjects, DS.TPropertyTag[] sourceContainerTags,
		                                                       DS.OID[] destinationParentObjects, DS.TPropertyTag[] destinationContainerTags,
		                                                       DS.OID[][] objectsToMoveArray)
		{
			using (var locker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				// Collect not implicitly moved objects...

				// List of parents that shall recieve implicitly moved objects.
				var parentObjects = new List<DS.OID>();

				// List of parents that shall implicitly lose objects.
				var sourceParents = new List<DS.OID>();

				// List of objects that will be implicitly moved.
				var objects = new List<DS.OID>();

				// Records each object already seen across all groups; a second occurrence of the
				// same OID throws.
				var objectsToMoveMap = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

				// Only these weak container tags are used to find an object's current parents.
				var parentContainerTags = Validator.GetWeakContainerTags(new[] { AccessControl.Schema.PropertyTags.ParentObjectOID });

				var objectsToMove = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);

				// Every object of every group is collected once into a map keyed by OID, so shared
				// objects are looked up only once.
				for (var i = 0; i < objectsToMoveArray.Length; i++)
					objectsToMove.FillDictionary( objectsToMoveArray[i], null);

				var objectsToMoveKeys = objectsToMove.GetKeyArray();

				// Stores the parent that GetParents returns for each object against that object.
				var objectsToMoveValues = GetParents(objectsToMoveKeys);

				for (var i = 0; i < objectsToMoveKeys.Length; i++)
					objectsToMove[objectsToMoveKeys[i]] = objectsToMoveValues[i];

				// Read the parents of all objects to move...
				var result = locker.Connection.GetParentObjectsSet(
					objectsToMoveKeys,
					parentContainerTags,
					false);

				for (var i = 0; i < objectsToMoveArray.Length; i++)
				{
					// Moving within the same parent and container tag is rejected, and the message
					// lists the OIDs of the affected group joined with ";".
					if (OID.Equals(sourceParentObjects[i], destinationParentObjects[i]) &&
					    PropertyTag.Equals(sourceContainerTags[i], destinationContainerTags[i]))
					{
						var ids = String.Empty;

						var objectsToMoveArrayElement = objectsToMoveArray[i];

						if ((objectsToMoveArrayElement != null) && (objectsToMoveArrayElement.Length != 0))
							ids = String.Join(";", OID.ToStrings(objectsToMoveArrayElement));

						throw new ArgumentException(String.Format(Resource.UnableToMoveBecauseOfParentDuplicate, DS.OIDExtensions.ToStringRepresentation(sourceParentObjects[i]), ids));
					}

					var objects1 = objectsToMoveArray[i];

					for (var j = 0; j < objects1.Length; j++)
					{
						var parentOID = objectsToMove[objects1[j]];

						if (objectsToMoveMap.ContainsKey(objects1[j]))
							throw new JalmeZoException(
								String.Format(
									Resource.ObjectDubleInObjectsToMoveArray,
									objectsToMoveArray[i][j],
									i, j));
							
						objectsToMoveMap[objects1[j]] = null;

						Dictionary< DS.TPropertyTag, Dictionary<DS.OID, object> > containerTags;

						// The ACL parent changes only when the object's recorded parent is this
						// group's source parent and the object is known to the parent lookup.
						if (OID.Equals(parentOID, sourceParentObjects[i]) && result.TryGetValue(objects1[j], out containerTags))
						{
							// Counts in how many weak parent containers the source parent holds
							// the object. Example: held by P under one such tag and moved from P
							// to Q gives 1, so the object is queued; held by P under two tags
							// gives 2, so P stays its parent.
							var numberOfContainersWithObject = 0;

							foreach (var containerTag in containerTags)
								if (containerTag.Value.ContainsKey(parentOID))
									numberOfContainersWithObject++;

							if (numberOfContainersWithObject <= 1 && !OID.Equals(parentOID, destinationParentObjects[i]))
							{
								// The three lists grow together, so index k of each describes the
								// same object, its old parent and its new parent.
								sourceParents.Add(sourceParentObjects[i]);

								parentObjects.Add(destinationParentObjects[i]);

								objects.Add(objects1[j]);
							}
						}
					}
				}
			
				// Caching all objects that shall be removed...
				var map = new ObjectsRemover(this, false).MoveReferences(sourceParentObjects, sourceContainerTags, objectsToMoveArray);

				// A non-null map is searched for every source and destination parent; finding
				// either one there refuses the whole move.
				if (map != null)
				{
					for (var i = 0; i < sourceParentObjects.Length; i++)
					{
						if (map.ContainsKey(sourceParentObjects[i]))
							throw new ArgumentException(Resource.UnableToMoveBecauseOfSubobjectDestination);

						if (map.ContainsKey(destinationParentObjects[i]))
							throw new ArgumentException(Resource.UnableToMoveBecauseOfSubobjectDestination);
					}
				}

				var objectsMoved = objects.ToArray();

				// ACLs are copied from the old parents before references move, while the objects
				// are still held by those parents.
				if (objectsMoved.Length != 0)
					CopyObjectACLs(sourceParents.ToArray(), objectsMoved, true);

				var results = locker.Connection.MoveObjectReferences(
					sourceParentObjects, sourceContainerTags, destinationParentObjects, destinationContainerTags, objectsToMoveArray);

				// New parents are set only after the references have moved, using the same index
				// order as the collected lists.
				if (objectsMoved.Length != 0) SetParents(objectsMoved, parentObjects.ToArray());

				locker.CommitTransaction();

				return results;
			}
		}

		/// <inheritdoc />
		public bool[] CreateObjects(DS.OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags, DS.OID[] objectOIDs, List<List<UserProperty>> properties)
		{
			using (var locker = new TransactionLocker(Connection, DatabaseProvider.Transactions.LockType.Write))
			{
				// Each array must be non-empty; null and empty are both reported as a null
				// argument.
				if ((parentOIDs == null) || (parentOIDs.Length == 0))
					throw new ArgumentNullException(nameof(parentOIDs));

				if ((containerPropertyTags == null) || (containerPropertyTags.Length == 0))
					throw new ArgumentNullException(nameof(containerPropertyTags));

				if ((objectOIDs == null) || (objectOIDs.Length == 0))
					throw new ArgumentNullException(nameof(objectOIDs));

				// Null or empty properties become one empty list per parent, so the length check
				// below then passes.
				if ((properties == null) || (properties.Count <= 0))
				{
					properties = new List<List<UserProperty>>();

					for (var i = 0; i < parentOIDs.Length; i++)
						properties.Add(new List<UserProperty>());
				}

				if (parentOIDs.Length != containerPropertyTags.Length)
					throw new ArgumentException("parentOIDs.Length != containerPropertyTags.Length");

				if (parentOIDs.Length != objectOIDs.Length)
					throw new ArgumentException("parentOIDs.Length != objectOIDs.Length");

				if (parentOIDs.Length != properties.Count)
					throw new ArgumentException("parentOIDs.Length != properties.Length");

				var result = new bool[parentOIDs.Length];

				// Parents come first and objects second. Example: with 2 parents and 2 objects,
				// indexes 0 and 1 are parents and indexes 2 and 3 are objects, so index 3 reports
				// objectOIDs[1].
				var allOIDs = new List<DS.OID>(parentOIDs.Length + objectOIDs.Length);

				allOIDs.AddRange(parentOIDs);

				allOIDs.AddRange(objectOIDs);

				var existencies = locker.Connection.GetObjectsExistance(allOIDs.ToArray());

				var countOfEntriesInCollectionsObject = 0;

				// The loop relies on one existence flag per OID, in the order the OIDs were
				// passed.
				for (var i = 0; i < existencies.Length; i++)
				{
					if (i < parentOIDs.Length)
					{
						if (!existencies[i])  // checking, if *_Parent Object* exists in JalmeZo
							throw new ObjectNotExists(
								String.Format(Resource.ParentObjectNotExists, OID.ToString(parentOIDs[i]), i));

						// Counts the entries whose child will be written as a property value on
						// its parent; this count selects the linking mode below.
						if (containerPropertyTags[i].Type == UidPropertyTagType)
							countOfEntriesInCollectionsObject++;
					}
					else
					{
						if (existencies[i]) // checking, if *_Object* exists in JalmeZo
							throw new ObjectAlreadyExists(
								String.Format(
									Resource.ParentObjectAlreadyExists,
									OID.ToString(objectOIDs[i - parentOIDs.Length]),
									i - parentOIDs.Length));
					}
				}

				var parentsACLs = GetObjectACLs(parentOIDs);

				var parentsInformation = new ObjectInformation[parentOIDs.Length];

				var propertiesArray = new UserProperty[objectOIDs.Length][];

				var collectionContainerPropertyTags = (DS.TPropertyTag[][]) null;

				var collectionObjectIDs = (DS.OID[][][]) null;

				var collectionsObjectParentObjectIDs = (List<DS.OID>) null;

				var collectionsObjectContainerPropertyTags = (List<DS.TPropertyTag[]>) null;

				var collectionsObjectObjectOIDs = (List<DS.OID[][]>) null;

				var collectionsObject = (Dictionary<DS.OID, List<UserProperty>>) null;

				// Three modes follow: no such entries fills per-index reference arrays; only such
				// entries uses collectionsObject alone; a mix uses both. Example: tags [U, R, U]
				// give a count of 2 of 3, so index 1 goes to the reference lists and indexes 0 and
				// 2 to collectionsObject.
				if (countOfEntriesInCollectionsObject != 0)
				{
					// If all provided collections are so-called "collections objects" we don't need to
					// create the additional object references.
					if (parentOIDs.Length != countOfEntriesInCollectionsObject)
					{
						collectionsObjectParentObjectIDs = new List<DS.OID>();

						collectionsObjectContainerPropertyTags = new List<DS.TPropertyTag[]>();

						collectionsObjectObjectOIDs = new List<DS.OID[][]>();
					}

					collectionsObject = new Dictionary<DS.OID, List<UserProperty>>(OID.EqualityComparer.Instance);
				}
				else
				{
					collectionContainerPropertyTags = new DS.TPropertyTag[parentOIDs.Length][];

					collectionObjectIDs = new DS.OID[parentOIDs.Length][][];
				}

				for (var i = 0; i < parentOIDs.Length; i++)
				{
					// Creating ACLs...
					parentsInformation[i] = new ObjectInformation(InheritanceModificationFlags.Set, Connection.UserOID, parentOIDs[i]);

					parentsInformation[i].ACLs.InheritedActorsACLs = parentsACLs[i].ACLs.EffectiveACLs;

					var internalACL = new InternalACL();

					internalACL.AllowAll();

					parentsInformation[i].ACLs.ExplicitActorsACLs.UserACLs.Add(Connection.UserOID, internalACL);

					// The caller's inner lists are extended in place, and the array is taken only
					// after all generated properties were added.
					properties[i].AddRange(parentsInformation[i].ToUserProperty());

					_AddCategoryIfNotSet(properties[i]);

					_AddCreationTime(properties[i]);

					_AddLastModificationTime(properties[i]);

					propertiesArray[i] = properties[i].ToArray();

					if (containerPropertyTags[i].Type == UidPropertyTagType)
					{
						// Creating container properties with values...
						if (collectionsObject != null)
						{
							List<UserProperty> parentsProperties;

							// Children of the same parent are grouped, so each parent gets a
							// single property write for all its new children.
							if (!collectionsObject.TryGetValue(parentOIDs[i], out parentsProperties))
							{
								parentsProperties = new List<UserProperty>();
								collectionsObject.Add(parentOIDs[i], parentsProperties);
							}

							parentsProperties.Add(UserPropertyBuilder.Create(objectOIDs[i], containerPropertyTags[i]));
						}
					}
					else
					{
						// This array is allocated only when no entry uses property-value linking,
						// so every index is filled and the arrays stay aligned with parentOIDs.
						if (collectionContainerPropertyTags != null)
						{
							collectionContainerPropertyTags[i] = new[] { containerPropertyTags[i] };

							collectionObjectIDs[i] = new[] { new[] { objectOIDs[i] } };
						}
						else
						{
							if (collectionsObjectParentObjectIDs != null)
								collectionsObjectParentObjectIDs.Add(parentOIDs[i]);

							if (collectionsObjectContainerPropertyTags != null)
								collectionsObjectContainerPropertyTags.Add(new[] { containerPropertyTags[i] });

							if (collectionsObjectObjectOIDs != null)
								collectionsObjectObjectOIDs.Add(new[] { new[] { objectOIDs[i] } });
						}
					}
				}

				// Objects are created before any link is added, so references and property values
				// point at stored objects.
				var results = locker.Connection.WriteObjectProperties(
					objectOIDs, propertiesArray, true);

				// Both Created and NoError count as success for the returned flags.
				for (var i = 0; i < results.Length; i++)
					result[i] = (results[i].ObjectResult == ObjectResult.Created) || (results[i].ObjectResult == ObjectResult.NoError);

				if (collectionContainerPropertyTags != null)
					locker.Connection.AddObjectReferences(
						parentOIDs, collectionContainerPropertyTags, collectionObjectIDs);
				else
				{
					if (collectionsObjectContainerPropertyTags != null)
						locker.Connection.AddObjectReferences(
							collectionsObjectParentObjectIDs.ToArray(),
							collectionsObjectContainerPropertyTags.ToArray(),
							collectionsObjectObjectOIDs.ToArray());

					if ((collectionsObject != null) && (collectionsObject.Count != 0))
					{
						// Adding new objects to the CollectionsObject...

						var oids = collectionsObject.GetKeyArray();

						var values = new List<UserProperty[]>();

						foreach (var values1 in collectionsObject)
							values.Add(values1.Value.ToArray());

						WriteObjectProperties(oids, values.ToArray(), false, false);
					}
				}

				// Each object's ACLs are serialized to a byte array, cached, and then stored for
				// all objects in one call, aligned with objectOIDs.
				var data = new byte[parentsInformation.Length][];

				for (var i = 0; i < parentsInformation.Length; i++)
				{
					using (var memoryStream = new MemoryStream())
					{
						parentsInformation[i].ACLs.Serialize(memoryStream);

						data[i] = memoryStream.ToArray();
					}

					// Caching ACLs...
					ACLCache.StoreObjectACLs(objectOIDs[i], parentsInformation[i]);
				}

				// Storing ACLs...
				locker.Connection.SetACLInfos(objectOIDs, data);

				// The transaction is committed only after objects, links and ACLs have all been
				// written.
				locker.CommitTransaction();

				return result;
			}
		}

		#endregion
	}
}
