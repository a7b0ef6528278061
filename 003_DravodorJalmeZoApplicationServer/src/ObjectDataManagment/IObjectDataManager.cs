using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	/// <summary>
	/// Describes access mode for the updatable stream of the value
	/// of a binary property.
	/// </summary>
	public enum BinaryStreamAccessMode
	{
		/// <summary>
		/// Read-only access with
		/// <code>DataChanged</code> functionality
		/// </summary>
		Read,

		/// <summary>
		/// Full read/write access with
		/// <code>DataChanged</code> functionality
		/// </summary>
		ReadAndWrite,

		/// <summary>
		/// Write access with backup of the property data.
		/// If the stream is not comitted the original data is restored.
		/// </summary>
		CreateAndReadWrite
	}

    /// <summary>
    /// Exports chosen objects with their scheme dump, and imports them again, as XML streams.
    /// </summary>
    public interface IXmlObjectDeployer
    {
        XmlObjectDeployerFlags Flags { get; set; }
        /// <summary>
        /// Export2 takes its own depth and flags arguments instead of these properties.
        /// </summary>
        int MaxDeepLevel { get; set; }
        /// <summary>
        /// Categories and attributes listed here are left out of the deployment.
        /// </summary>
        CategoryNameAndAttributeNames[] CategoryNameAndAttributeNamesToExclude { get; set; }
        /// <summary>
        /// Write-only: set it before Import or Export to receive progress.
        /// </summary>
        DS.IProgressCallback Progress { set; }

        IO.StreamEx Log { get;}

        void Import(IO.StreamEx objectDumpStream, IO.StreamEx schemeDump);

        /// <summary>
        /// Imports objects with the object corresponding scheme from the given stream
        /// </summary>
        /// <param name="objectDumpStream">Stream containig the objects dump</param>
        /// <param name="forceVersion">
        /// Is used only in the interactive mode to skip interactive question whether the different versions of the compared schemes is not important
        /// </param>
        void Import(IO.StreamEx objectDumpStream, IO.StreamEx schemeDump, bool forceVersion);
        /// <summary>
        /// Takes a resource manager instead of a scheme dump stream.
        /// </summary>
        void LocalizableImport(IO.StreamEx objectDumpStream, Resources.IResourceManager resourceManager);
        void LocalizableImport(IO.StreamEx objectDumpStream, Resources.IResourceManager resourceManager, bool forceVersion);
        void Export(IO.StreamEx objectDumpStream, IO.StreamEx schemeDump, params DS.OID[] objectOIDs);

        /// <summary>
        /// Returns the dump as a new stream, whereas Export writes into streams the caller passes.
        /// </summary>
        IO.StreamEx Export2(DS.OID[] objectOIDs, int maxDeepLevel, XmlObjectDeployerFlags flags);
    }

	/// <summary>
	/// Server access to objects by OID: properties, parent and child links through container
	/// property tags, locks, copies and deployment.
	/// </summary>
	public interface IObjectDataManager
	{
		Features Features
		{
			get;
		}

		/// <summary>
		/// Enables access to the object access control functionality
		/// </summary>
		AccessControl.IManager AccessControlManager
		{
			get;
		}

		/// <summary>
		/// Enables access to the logging manager
		/// </summary>
		Logging.IManager LoggingManager
		{
			get;
		}

		/// <summary>
		/// Enables access to the virtual container functionality
		/// </summary>
		VirtualContainers.IManager VirtualContainersManager
		{
			get;
		}

		/// <summary>
		/// Enables access to the category functionality
		/// </summary>
		Categories.IManager CategoriesManager
		{
			get;
		}

		/// <summary>
		/// Whole-store import and export (IDeployer takes no OIDs), unlike XmlObjectDeployer, which
		/// exports chosen objects.
		/// </summary>
		IDeployer Deployer
		{
			get;
		}

		IXmlObjectDeployer XmlObjectDeployer
		{
			get;
		}

		/// <summary>
		/// Locks an object
		/// </summary>
		/// <param name="objectOID">
		/// OID of the object to lock
		/// </param>
		/// <exception cref="FD.Messaging.LockError">
		/// Thrown if the specified object was already locked
		/// </exception>
		void LockObject(DS.OID objectOID);

		/// <summary>
		/// Locks inutil fro the specified object
		/// </summary>
		void LockObject2(DS.OID objectOID, TimeSpan lockTime);

		/// <summary>
		/// Tries to lock an object. Does not throw an exception if it is not possible
		/// </summary>
		/// <param name="objectOID">
		/// OID of the object to lock
		/// </param>
		/// <param name="userOID">
		/// OID of the user who has locked the object, if the method returns false
		/// otherwise it is missing value
		/// </param>
		/// <returns>
		/// Whether it was possible to lock the object
		/// </returns>
		bool TryLockObject2(DS.OID objectOID, out DS.OID userOID, TimeSpan lockTime);
		/// <summary>
		/// TryLockObject2 without a lock time; on false, userOID holds the user who holds the lock.
		/// </summary>
		bool TryLockObject(DS.OID objectOID, out DS.OID userOID);

		/// <summary>
		/// Tries to obtain an information whether the specified object
		/// is locked
		/// </summary>
		/// <param name="objectOID">
		/// Object OID
		/// </param>
		/// <param name="userOID">
		/// OID of the user who has locked the object, if the method returns true
		/// otherwise it is missing value
		/// </param>
		/// <returns>
		/// True if the specified object is locked, and false otherwise
		/// </returns>
		bool TryGetLockObjectInfo(DS.OID objectOID, out DS.OID userOID);

		/// <summary>
		/// Gets object lock info for all objects locked within this
		/// object data manager instance. This is only the locks that were set
		/// via <code>IDataObject.lock</code> method, not read locks.
		/// </summary>
		/// <param name="objectOIDs">
		/// OIDs of locked objects
		/// </param>
		/// <param name="userOIDs">
		/// OIDs of users who have locked the objects
		/// </param>
		void GetLockObjectsInfo(out DS.OID[] objectOIDs, out DS.OID[] userOIDs);

		/// <summary>
		/// Unlocks an object locked with the LockObject method
		/// </summary>
		void UnlockObject(DS.OID objectOID);

		/// <summary>
		/// Unlocks all objects in the provided array
		/// </summary>
		/// <param name="objectOIDs">
		/// An array of OIDs of objects that should be unlocked
		/// </param>
		void UnlockObjects(params DS.OID[] objectOIDs);

		/// <summary>
		/// Releases objects that have not been unlocked in the time specified
		/// during the LockObject call
		/// </summary>
		void UnlockObjectsByTimeout();

		/// <summary>
		/// Start ignore of object locks set by the current thread
		/// </summary>
		/// <returns>Object locks ignore guard</returns>
		IDisposable BeginIgnoreObjectLocks();

		/// <summary>
		/// Gets the tags of all simple properties of the objects
		/// </summary>
		/// <returns>A two-dimensional array with the firstindex designating
		/// an index of the object in the input
		/// and the second index designating
		/// an index of the property in the returned properties collection</returns>
		DS.TPropertyTag[][] GetSimplePropertiesTags(params DS.OID[] objectOIDs);

		/// <summary>
		/// Gets the tags of all container properties of the objects
		/// </summary>
		/// <returns>A two-dimensional array with the firstindex designating
		/// an index of the object in the input
		/// and the second index designating
		/// an index of the property in the returned properties collection</returns>
		DS.TPropertyTag[][] GetContainerPropertiesTags(params DS.OID[] objectOIDs);

		/// <summary>
		/// Gets the tags of all properties of the objects
		/// </summary>
		/// <returns>A two-dimensional array with the firstindex designating
		/// an index of the object in the input
		/// and the second index designating
		/// an index of the property in the returned properties collection</returns>
		DS.TPropertyTag[][] GetAllPropertiesTags(params DS.OID[] objectOIDs);

		/// <summary>
		/// These overloads take UserProperty; the later ones take DS.ObjectProperty.
		/// </summary>
		void SetProperties(DS.OID objectOID, params UserProperty[] properties);

		/// <summary>
		/// properties[i] goes to objectOIDs[i], so both arrays must have the same length.
		/// </summary>
		ObjectModificationResult[] SetProperties(
			DS.OID[] objectOIDs, UserProperty[][] properties);

		/// <summary>
		/// Applies the same property set to every object in objectOIDs.
		/// </summary>
		ObjectModificationResult[] SetProperties(
			DS.OID[] objectOIDs, params UserProperty[] properties);

		/// <summary>
		/// Three parallel arrays indexed alike: parentOIDs[i], objectOIDs[i] and properties[i]
		/// describe one object.
		/// </summary>
		ObjectModificationResult[] SetProperties(
			DS.OID[] parentOIDs, DS.OID[] objectOIDs, DS.ObjectProperty[][] properties);

		ObjectModificationResult[] SetProperties(
			DS.OID[] objectOIDs, DS.ObjectProperty[][] properties);

		ObjectModificationResult[] SetProperties(DS.OID[] objectOIDs, params DS.ObjectProperty[] properties);

		void SetProperties(DS.OID parentOID, DS.OID objectOID, params DS.ObjectProperty[] properties);

		void SetProperties(DS.OID objectOID, params DS.ObjectProperty[] properties);

		/// <summary>
		/// Marked [Obsolete], so callers get a compiler warning.
		/// </summary>
		[Obsolete]
		void ValidateObjectModificationResultSuccess(params ObjectModificationResult[] results);

		/// <summary>
		/// propertyTags[i] lists the tags removed from objectOIDs[i].
		/// </summary>
		ObjectModificationResult[] DeleteProperties(DS.OID[] objectOIDs, DS.TPropertyTag[][] propertyTags);

		ObjectModificationResult[] DeleteAllUserProperties(DS.OID[] objectOIDs, DS.TPropertyTag[][] propertyTags);

		/// <summary>
		/// Gets an input or input/output stream for the object property of <code>long binary</code>
		/// data type.
		/// </summary>
		/// <param name="objectOID">Object OID</param>
		/// <param name="propertyTag">Property tag</param>
		/// <param name="binaryStreamAccessMode">Access mode of the stream</param>
		/// <returns>Updatable stream of an object value property</returns>
		/// <exception cref="ApplicationException">
		/// Thrown if there is no such property for the specified object or the specified object
		/// could not be found
		/// </exception>		
		IO.StreamEx UpdateBinaryStream(DS.OID objectOID, DS.TPropertyTag propertyTag, BinaryStreamAccessMode binaryStreamAccessMode);

		/// <summary>
		/// Gets properties of the object in the specified context. The property list
		/// can be empty (<code>null</code>) if the specified properties
		/// do not exist or the specified object
		/// could not be found
		/// </summary>
		/// <param name="objectOID">An object OID</param>
		/// <param name="propertyTags">A list of property tags to get. If the argument is null
		/// then all properties of the object are returned</param>
		/// <returns>Array of the requested properties</returns>
		DS.ObjectProperty[] GetProperties(DS.OID objectOID, params DS.TPropertyTag[] propertyTags);

		/// <summary>
		/// Gets all properties of the objects. The property list
		/// can be empty (<code>null</code>) if the specified properties
		/// do not exist or the specified object
		/// could not be found
		/// </summary>
		/// <param name="objectOIDs">An objects OIDs</param>
		/// <param name="propertyTags">A list of property tags to get. If the argument is null
		/// then all properties of the object are returned</param>
		/// <returns>Array of the requested properties</returns>
		DS.ObjectProperty[][] GetProperties(DS.OID[] objectOIDs, params DS.TPropertyTag[] propertyTags);

		/// <summary>
		/// propertyTags[i] selects the tags read from objectOIDs[i]; the params overload above
		/// reads one tag list for every object.
		/// </summary>
		DS.ObjectProperty[][] GetProperties(DS.OID[] objectOIDs, DS.TPropertyTag[][] propertyTags);

		/// <summary>
		/// Pairs source[i] with destination[i] and copies every property except the excluded tags;
		/// one bool is returned per pair.
		/// </summary>
		bool[] CopyProperties(DS.OID[] sourceObjectsOIDs, DS.OID[] destinationObjectsOIDs,
			params DS.TPropertyTag[] propertiesTagsToExclude);

		/// <summary>
		/// Copies objects "sourceObjectOID" and all their property children
		/// recursively to objects "destinationParentObjectsOIDs" in the container with the property
		/// <code>destinationContainerTag</code>. This routine does not copy
		/// the properties datatypes DTObject and DTObjectByRef. The resulting objects' OIDs
		/// are written to the array "destinationObjectOIDs" in the corresponding order.
		/// </summary>
		/// <param name="sourceObjectsOIDs">
		/// OIDs of objects to be copied
		/// </param>
		/// <param name="destinationParentObjectsOIDs">
		/// An array of OIDs of objects from which containers the copies
		/// of objects should be placed
		/// </param>
		/// <returns>
		/// Newly created objects OIDs array. Might be empty OIDs.
		/// </returns> 
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		DS.OID[][] CopyObjects(DS.OID[][] sourceObjectsOIDs,
			DS.OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags,
			params DS.TPropertyTag[] propertiesTagsToExclude);

		/// <summary>
		/// The extra out arrays pair source and copy OIDs by index across the whole copy.
		/// </summary>
		DS.OID[][] CopyObjects(DS.OID[][] sourceObjectsOIDs,
			DS.OID[] destinationParentObjectsOIDs, DS.TPropertyTag[] destinationContainerTags,
			out DS.OID[][] allSourceOIDs, out DS.OID[][] allDestOIDs,
			params DS.TPropertyTag[] propertiesTagsToExclude);

		/// <summary>
		/// Copies into one parent and container; the result order follows sourceObjectsOIDs.
		/// </summary>
		DS.OID[] CopyObjects(DS.OID[] sourceObjectsOIDs,
			DS.OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag, 
			params DS.TPropertyTag[] propertiesTagsToExclude);

		/// <summary>
		/// Single-object form; as the summary above says, DTObject and DTObjectByRef properties are
		/// not copied.
		/// </summary>
		DS.OID CopyObject(DS.OID sourceObjectOID,
			DS.OID destinationParentObjectOID, DS.TPropertyTag destinationContainerTag,
			params DS.TPropertyTag[] propertiesTagsToExclude);

		/// <summary>
		/// Gets parents of objects by the provided container property tags
		/// in the specified context
		/// </summary>
		/// <param name="containerPropertyTags">
		/// Property tags to compare with container property tags of the object
		/// to determine whether the absolute parent or one
		/// of container property parents is appropriate
		/// </param>
		/// <param name="searchRestriction">
		/// A restriction describing which parents should be returned. If this parameter
		/// is null then restriction has no effect
		/// </param>
		/// <param name="includeContainerPropertyTags">
		/// Whether the parent container tags should be returned with the parents
		/// </param>
		/// <param name="oneLevelOnly">
		/// If true, then only direct parents of the specified object are
		/// searched and returned, if false then all object parents are
		/// searched and returned
		/// </param>
		/// <param name="childOIDs">
		/// OIDs of objects to get parents objects for
		/// </param>
		/// <returns>Array of OIDs of parent objects</returns>		
		DS.OID[] GetParents(DS.OID[] childOIDs, DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction, bool oneLevelOnly, bool includeContainerPropertyTags);			
		
		/// <summary>
		/// Returns parent and children groupings instead of a flat OID list.
		/// </summary>
		ParentAndChildren[] GetParents(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);

		/// <summary>
		/// Adds a sort order to the restricted parent search.
		/// </summary>
		DS.OID[] GetParents(DS.OID[] objectOIDs, DS.TPropertyTag[] containerTags, DS.TableRestriction searchRestriction, DS.SortOrderSet sort, bool includeContainerPropertyTags);
		/// <summary>
		/// One count per input OID.
		/// </summary>
		int[] GetParentsCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);

		ParentAndChildren[] GetChildren(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags, bool inculdeTags);

		/// <summary>
		/// deepLevelLimit bounds how many levels are walked, unlike the all-or-one oneLevelOnly
		/// switch.
		/// </summary>
		ParentAndChildren[] GetParentObjectsWithDeepLevel(DS.OID[] objectOIDs, 
			DS.TPropertyTag[] containerTags, bool includeTags, 
			DS.TableRestriction searchRestriction, int deepLevelLimit);

		/// <summary>
		/// Same depth bound as GetParentObjectsWithDeepLevel, walking down to children.
		/// </summary>
		ParentAndChildren[] GetChildrenObjectsWithDeepLevel(DS.OID[] objectOIDs, 
			DS.TPropertyTag[] containerTags, bool includeTags,
			DS.TableRestriction searchRestriction, int deepLevelLimit);
		
		int[] GetChildrenCount(DS.OID[] objectOIDs, DS.TPropertyTag[] containerPropertyTags,
			bool inculdeTags);

		/// <summary>
		/// Gets children of objects by the provided container property tags
		/// in the specified context
		/// </summary>
		/// <param name="containerPropertyTags">
		/// Property tags to compare with container property tags of the child
		/// objects to determine whether the absolute parent or one
		/// of container property parents is appropriate
		/// </param>
		/// <param name="searchRestriction">
		/// A restriction describing which children should be returned. If this parameter
		/// is null then restriction has no effect
		/// </param>
		/// <param name="includeContainerPropertyTags">
		/// Whether the parent container tags should be returned with the children
		/// </param>
		/// <param name="oneLevelOnly">
		/// If true, then only direct children of the specified object are
		/// searched and returned, if false then all object children are
		/// searched and returned
		/// </param>
		/// <param name="parentObjectOIDs">
		/// OIDs of objects to get children objects for
		/// </param>
		/// <returns>Array of OIDs of children objects</returns>
		DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction, bool oneLevelOnly, bool includeContainerPropertyTags);

		/// <summary>
		/// Gets one level children of an object
		/// </summary>
		/// <param name="parentObjectOIDs">OIDs of objects to get children objects for</param>
		/// <param name="containerPropertyTags">
		/// Property tags to compare with container property tags of the child
		/// objects to determine whether the absolute parent or one
		/// of container property parents is appropriate
		/// </param>
		/// <param name="searchRestriction">
		/// A restriction describing which children should be returned. If this parameter
		/// is null then restriction has no effect
		/// </param>
		/// <returns>Array of OIDs of children objects</returns>
		DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction);

		DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction, bool oneLevelOnly);

		DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag,
			DS.TableRestriction searchRestriction);

		DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag,
			DS.TableRestriction searchRestriction, bool oneLevelOnly);

		/// <summary>
		/// Single-parent form with a sort order.
		/// </summary>
		DS.OID[] GetChildren(DS.OID parentObjectOID, DS.TPropertyTag containerPropertyTag, DS.TableRestriction searchRestriction, DS.SortOrderSet sort);
		/// <summary>
		/// The shortest form: one parent, one container tag and no restriction.
		/// </summary>
		DS.OID[] GetChildren(DS.OID oid, DS.TPropertyTag tag);

		DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags,
			DS.TableRestriction searchRestriction, DS.SortOrderSet sort);

		DS.OID[] GetChildren(DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags,
			DS.TableRestriction searchRestriction, DS.SortOrderSet sort, bool includeContainerPropertyTags);

		int GetChildrenCount(DS.OID parentObjectOID, DS.TPropertyTag containerTag, DS.TableRestriction searchRestriction);

		int GetChildrenCount(DS.OID parentObjectOID, DS.TPropertyTag containerTag, 
			DS.TableRestriction searchRestriction, bool includeContainerPropertyTags);

		/// <summary>
		/// parentObjectOIDs is jagged: each group parentObjectOIDs[i] goes with containerTags[i].
		/// </summary>
		int[] GetChildrenCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[] containerTags,
			DS.TableRestriction searchRestriction, bool includeContainerPropertyTags);

		/// <summary>
		/// includeContainerPropertyTags comes before searchRestriction here, the reverse of the
		/// overload above; check argument order when switching overloads.
		/// </summary>
		int[] GetChildrenCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags, 
			bool includeContainerPropertyTags, DS.TableRestriction searchRestriction);

		/// <summary>
		/// includeContainerPropertyTags[i] applies to group i, not to all groups.
		/// </summary>
		int[] GetChildrenCount(DS.OID[][] parentObjectOIDs, DS.TPropertyTag[][] containerTags,
			bool[] includeContainerPropertyTags, DS.TableRestriction searchRestriction);

		/// <summary>
		/// Gets objects that are in containers that bear given tags
		/// in a given context
		/// </summary>
		/// <param name="containerPropertyTags">
		/// Container property tags to use to find objects
		/// </param>
		/// <param name="searchRestriction">
		/// A restriction describing which objects should be returned. If this parameter
		/// is null then restriction has no effect
		/// </param>
		/// <returns>
		/// OIDs of objects that are in given containers
		/// </returns>
		DS.OID[] GetObjectsInContainers(DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction, DS.SortOrderSet sort);

		/// <summary>
		/// Count form of GetObjectsInContainers; it takes no sort order.
		/// </summary>
		int GetObjectsInContainersCount(DS.TPropertyTag[] containerPropertyTags,
			DS.TableRestriction searchRestriction);

		/// <summary>
		/// Links an existing object as a child under the given container property of objectOID.
		/// </summary>
		void AddChild(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.OID objectOIDToAdd);

		/// <summary>
		/// Same signature as AddChild; the [Obsolete] attribute directs callers to it.
		/// </summary>
		[Obsolete("Этот метод имеет неправильное название. Используйте метод AddChild.")]
		void AddChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag, DS.OID objectOIDToAdd);

		/// <summary>
		/// Adds several children under one container; params also allows a single OID.
		/// </summary>
		void AddChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag,
			params DS.OID[] objectOIDsToAdd);

		/// <summary>
		/// objectOIDsToAdd[i][j] holds the children added to objectOIDs[i] under
		/// containerPropertyTags[i][j]. IDL has no overloading, so keep FirstOverloadSignature on
		/// this overload when overloads change.
		/// </summary>
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		ObjectModificationResult2[] AddChildren(DS.OID[] objectOIDs,
			DS.TPropertyTag[][] containerPropertyTags, DS.OID[][][] objectOIDsToAdd);

		/// <summary>
		/// Indexed like AddChildren: objectOIDsToRemove[i][j] leaves objectOIDs[i] under
		/// containerPropertyTags[i][j].
		/// </summary>
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		ObjectModificationResult2[] RemoveChildren(DS.OID[] objectOIDs, DS.TPropertyTag[][] containerPropertyTags,
			DS.OID[][][] objectOIDsToRemove);

		/// <summary>
		/// One container tag shared by all parents; objectOIDsToRemove[i] leaves objectOIDs[i].
		/// </summary>
		ObjectModificationResult2[] RemoveChildren2(DS.OID[] objectOIDs, DS.TPropertyTag containerPropertyTag,
			DS.OID[][] objectOIDsToRemove);

		void RemoveChildren(DS.OID objectOID, DS.TPropertyTag containerPropertyTag,
			DS.OID[] objectOIDsToRemove);

		void RemoveChild(DS.OID objectOID, DS.TPropertyTag containerPropertyTag,
			DS.OID objectOIDToRemove);

		/// <summary>
		/// All arrays are indexed alike: objectsToMoveArray[i] moves from sourceParentObjects[i]
		/// under sourceContainerTags[i] to destinationParentObjects[i] under
		/// destinationContainerTags[i].
		/// </summary>
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		ObjectModificationResult[] MoveChildren(DS.OID[] sourceParentObjects,
			DS.TPropertyTag[] sourceContainerTags, DS.OID[] destinationParentObjects,
			DS.TPropertyTag[] destinationContainerTags, DS.OID[][] objectsToMoveArray);

		void MoveChildren(DS.OID sourceParentObject, DS.TPropertyTag sourceContainerTag,
			DS.OID destinationParentObject, DS.TPropertyTag destinationContainerTag,
			params DS.OID[] objectsToMove);

		void MoveChild(DS.OID sourceParentObject, DS.TPropertyTag sourceContainerTag,
						DS.OID destinationParentObject, DS.TPropertyTag destinationContainerTag, DS.OID objectToMove);

		/// <summary>
		/// Creates a new object
		/// </summary>
		/// <param name="parentOID">
		/// OID of the object which will be the container object for the new object
		/// procerty tag
		/// </param>
		/// <param name="containerPropertyTag">
		/// Property of property type "container" for the newly created object
		/// </param>
		/// <param name="properties">
		/// Properties of the new object as can be retrieved via GetProperties/SetProperties metods.
		/// This parameter can be null if no appropriate properties are to be set on the new object.
		/// </param>
		/// <returns>
		/// OID of the newly created object
		/// </returns>
		DS.OID CreateObject(DS.OID parentOID, DS.TPropertyTag containerPropertyTag,
			params DS.ObjectProperty[] properties);
		
		/// <summary>
		/// Creates objects under caller-chosen OIDs; all four arrays are indexed alike, with one
		/// bool per entry.
		/// </summary>
		bool[] CreateObjectsWithOID(DS.OID[] parentOIDs,
			DS.TPropertyTag[] containerPropertyTags, DS.OID[] objectOIDs,
			DS.ObjectProperty[][] properties);

		/// <summary>
		/// parentOIDs, containerPropertyTags and properties are indexed alike.
		/// </summary>
		bool[] CreateObjects(DS.OID[] parentOIDs, DS.TPropertyTag[] containerPropertyTags,
			DS.ObjectProperty[][] properties);

		void CreateObjectWithOID(DS.OID parentOID, DS.TPropertyTag containerPropertyTag,
			DS.OID objectOID, params DS.ObjectProperty[] properties);

		/// <summary>
		/// One bool per OID; a call with no arguments passes an empty array.
		/// </summary>
		bool[] DeleteObjects(params DS.OID[] objectOIDs);

		bool[] GetExistance(params DS.OID[] OIDs);

		bool GetExistance(DS.OID OID);

		/// <summary>
		/// oldObjectOIDs[i] becomes newObjectOIDs[i], so both arrays must have the same length.
		/// </summary>
		ObjectResult[] ChangeOIDs(DS.OID[] oldObjectOIDs, DS.OID[] newObjectOIDs);

		/// <summary>
		/// locationStringDetection[i] chooses whether objectOIDs[i] is traced through single, multi
		/// or all containers.
		/// </summary>
		string[] GetObjectLocationStrings(DS.OID[] objectOIDs, 
			LocationStringDetection[] locationStringDetection);

		int[] RestrictObjects(DS.OID[] objectOIDs, DS.TableRestriction tableRestriction, 
			DS.SortOrderSet sortOrderSet);

		string GetObjectDisplayString(DS.OID oid);

		string[] GetObjectDisplayStrings(params DS.OID[] oids);

		/// <summary>
		/// The category display name is returned through the out parameter.
		/// </summary>
		string GetObjectDisplayStringAndCategoryDisplayName(DS.OID oid,
			out string categoryDisplayName);

		string[] GetObjectDisplayStringsAndCategoryDisplayNames(DS.OID[] oids,
			out string[] categoryDisplayNames);

		DigitalSignature.IManager DigitalSignatureManager
		{
			get;
		}

		string[] GetObjectDisplayNames(params DS.OID[] oids);
		string GetObjectDisplayName(DS.OID oid);

		/// <summary>
		/// Sizes are long, so values above int.MaxValue (2,147,483,647) fit.
		/// </summary>
		long[] GetObjectSizes(params DS.OID[] oids);

		DataValidation.IValidator CreateDataValidator();

		Views.IViewsManager ViewsManager
		{
			get;
		}

		DS.ObjectProperty[] GetDefaultValues(DS.OID categoryOID, DS.OID parentOID, DS.TPropertyTag containerTag);

		DS.ObjectProperty GetDefaultValueForField(DS.OID parentCategoryOID, DS.OID attributeOID,
			out bool isCurrentUser, out bool isDateNow, out bool isDateToday, out bool isLinkToTheParentDocument);

		DS.ObjectProperty GetDefaultValueForField(DS.OID parentCategoryOID, DS.OID attributeOID, out string macrosCode);

		void SetDefaultValueForField(DS.OID categoryAttributeOID,
		 DS.TPropertyTag attributeTag, object value, DS.TPropertyTag parentAttributeTag);

		IFullDataSearchTagsCollection FullDataSearchTagsCollection
		{
			get;
		}

		/// <summary>
		/// Maps an OID to an int id; GetOIDById goes the other way.
		/// </summary>
		int GetIdByOID(DS.OID objectOID);
		DS.OID GetOIDById(int id);
	}

	public enum ObjectCorrespondence
	{
		Corresponding,
		NotCorresponding,
		NotExist
	}

	/// <summary>
	/// Passed to GetObjectLocationStrings, one value per object.
	/// </summary>
	public enum LocationStringDetection
	{
		DetectBySingleContainers,
		DetectByMultiContainers,
		DetectByAllContainers
	}

	public interface IDeployer
	{
		void Import(IO.StreamEx stream, bool clear, DS.IProgressCallback progress);
		/// <summary>
		/// Import with an extra generateNewServerUID switch.
		/// </summary>
		void Import2(IO.StreamEx stream, bool clear, bool generateNewServerUID, DS.IProgressCallback progress);
		void Export(IO.StreamEx stream, DS.IProgressCallback progress);
	}
}
