/*
 * Defines the client object model layered over the application server's object data manager. A
 * session opens objects and containers, serves category metadata and exposes the service managers.
 * Category and attribute holders describe metadata, while an object holder wraps one server
 * object, reaches its properties by attribute name or tag, opens and creates children through a
 * container attribute, and raises save and dispose events. Containers are cursors over the
 * children or parents of one or more objects, with a restriction, sort orders, a position and
 * seeking. Configuration answers yes or no per attribute, form or command, and keeps a list of
 * providers that answer with graded Visibility values.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data {
    using System;
    using System.Globalization;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.IO;


    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using ObjectModel.Data.Collections;
    using ObjectModel.Data.Views;
	using Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks;
	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data.Cache;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
    using Dravodor.JalmeZo.ApplicationServer.Events;
    using Dravodor.JalmeZo.ObjectModel.Data.Library;
	using Dravodor.JalmeZo.ObjectModel.Data.LockUI;

    /// <summary>
    /// BeforeSave and AfterSave use these two delegates, and each delegate has its own event args
    /// type.
    /// </summary>
    public delegate void BeforeSaveObjectHolderEventHandler(object sender, BeforeSaveObjectHolderEventArgs e);
    public delegate void AfterSaveObjectHolderEventHandler(object sender, AfterSaveObjectHolderEventArgs e);

    /// <summary>
    /// The values are ordered. Positive means shown, negative means hidden and zero means no
    /// opinion, and the Explicit values have twice the magnitude of the plain ones, so numerically
    /// ExplicitVisible (20) ranks above Visible (10) and ExplicitInvisible (-20) below Invisible
    /// (-10).
    /// </summary>
    [Serializable]
    public enum Visibility { ExplicitVisible = 20, Visible = 10, Ignore = 0, Invisible = -10, ExplicitInvisible = -20 }

	/// <summary>
	/// Read is the only value without write access, the two Create values also allow creating the
	/// stream, and CreateAndWrite is the only one without read access.
	/// </summary>
	public enum StreamAccess {
		Read,                   // Read access
		ReadAndWrite,           // Read and write access
		CreateAndReadWrite,     // Create and read and write access
		CreateAndWrite          // Create and write-only access
	}

    /// <summary>
    /// Represents a category description holder. It is an additional layer app. server category description instance based on the server object data manager
    /// </summary>
    public interface ICategoryDescriptionHolder : ISessionHolder, IInfoManagerSupport {
        IAttributeDescriptionHolder[] Attributes { get; }
        IAttributeDescriptionHolder[] CloseAttributes { get; }
        ApplicationServer.ObjectDataManagment.Categories.CategoryDescription Category { get; }
        IAttributeDescriptionHolder[] ContainerAttributes { get; }
        IAttributeDescriptionHolder DisplayAttribute { get; }
        string DisplayName { get; }
        DS.OID Id { get; }
        /// <summary>
        /// Unlike the fixed attribute arrays, this one is produced per call from a query context
        /// and a set of category names.
        /// </summary>
        IAttributeDescriptionHolder[] GetMultiContainerAttributes(AttributesQueryContext context, CategoriesNamesCollection categoriesNamesCollection);
        string Name { get; }
        string Description { get; }
        /// <summary>
        /// These two overloads make the same check, one by unique category name and one by category
        /// OID.
        /// </summary>
        bool IsOrInheritedFrom(string uniqueCategoryName);
        bool IsOrInheritedFrom(DS.OID categoryOID);
        ICategoryDescriptionHolder[] ParentCategories { get; }
        IAttributeDescriptionHolder[] SingleContainerAttributes { get; }
        IAttributeDescriptionHolder[] SingleValueAttributes { get; }
        IAttributeDescriptionHolder[] SimpleValueAttributes { get; }
        /// <summary>
        /// Three indexers reach a single attribute by position, by unique name or by property tag.
        /// </summary>
        IAttributeDescriptionHolder this[int attributeIndex] { get; }
        IAttributeDescriptionHolder this[string uniqueName] { get; }
        IAttributeDescriptionHolder this[DS.TPropertyTag tag] { get; }
		ICategoriesManagerHolder CategoriesManagerHolder { get; }

        DS.OID[] ScriptOIDs { get; }
    }

	/// <summary>
	/// State is loaded from and saved to a stream that the caller passes in; Dirty reports whether
	/// there are changes not yet saved.
	/// </summary>
	public interface IPersistStream {
		// Dirty flag
		bool Dirty { get; }
		void Load(Stream stream);

		void Save(Stream stream);
	}
    /// <summary>
    /// Represents an attribute description holder. It is an additional layer app. server category description instance based on the server object data manager
    /// </summary>
    public interface IAttributeDescriptionHolder : ISessionHolder
      {
        /// <summary>
        /// AttributeCategory, ContainedCategory, ParentCategory, OriginalParentCategory and
        /// ViewCategory each link this attribute to a category holder, so moving from an attribute
        /// back into category metadata goes through these properties.
        /// </summary>
        ICategoryDescriptionHolder AttributeCategory { get; }
        ApplicationServer.ObjectDataManagment.Categories.AttributeDescription AttributeDescription { get; }
        ICategoryDescriptionHolder ContainedCategory { get; }
        string DisplayName { get; }
        string Name { get; }
        ICategoryDescriptionHolder ParentCategory { get; }
        ICategoryDescriptionHolder OriginalParentCategory { get; }
        DS.TPropertyTag Tag { get; }
        ICategoryDescriptionHolder ViewCategory { get; }
        ApplicationServer.ObjectDataManagment.Categories.AttributeFormat Format { get; }
        IObjectHolder OpenObject();
    }

    /// <summary>
    /// A name-keyed bag of untyped values behind one indexer, so callers cast what they read.
    /// </summary>
    public interface IAdvancedInterfaces {
        object this[string name] { set; get; }
    }

    /// <summary>
    /// Represants an object holder. It is an additional layer above the app. server object data manager instance
    /// </summary>
    public interface IObjectHolder : IFetchedAttributes, ISessionHolder
                                   , DS.ITransactiveEntity, FD.XInterface, FD.IPingable
                                   , Ch.Elca.Iiop.Idl.IIdlEntity
                                   , IDisposable
      {
        /// <summary>
        /// Category and CategoryId are both settable, so an object's category can be set either as
        /// a holder or as an OID.
        /// </summary>
        ICategoryDescriptionHolder Category { set; get; }
        DS.OID CategoryId { set; get; }
        string DisplayName { get; }
        DS.OID Id { set; get; }
        IAdvancedInterfaces AdvancedInterfaces { get; }
        bool IsRoot { get; }
        bool IsNew { get; }
        bool Locked { get; set; }
        IObjectHolder Parent { get; }
        IObjectHolder ACLParent { get; }
        IAttributeDescriptionHolder ParentContainerAttribute { get; }
        bool Dirty { get; }
        /// <summary>
        /// A property is reached by attribute name or by tag, and either way the result is an
        /// IObjectPropertyHolder for reading and writing its value.
        /// </summary>
        IObjectPropertyHolder this[string attributeName] { get; }
        IObjectPropertyHolder this[DS.TPropertyTag tag] { get; }
        DS.IObject OpenDataObject();
        /// <summary>
        /// Children are reached through one of this object's container attributes. Opening takes
        /// the OID of an existing child, and creating takes the category of the new one.
        /// </summary>
        IObjectHolder OpenObject(IAttributeDescriptionHolder containerAttribute, DS.OID objectOID);
        IObjectHolder CreateObject(IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder objectCategory);
        /// <summary>
        /// The flag tells whether default values also replace fields that already hold values.
        /// </summary>
        void LoadDefaultValues(bool replaceFieldsWithValues);
        IObjectHolder Clone();
        /// <summary>
        /// Six overloads add or remove children in a container that is named by tag or by attribute
        /// holder, with the children given as OIDs or as holders. Only the OID form has a tag
        /// overload, and params lets one call pass one or many children.
        /// </summary>
        void RemoveObjects(DS.TPropertyTag containerAttributeTag, params DS.OID[] objectOIDs); 
        void AddObjects(DS.TPropertyTag containerAttributeTag, params DS.OID[] objectOIDs);
        void AddObjects(IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects) ;
        void RemoveObjects(IAttributeDescriptionHolder containerAttribute, params IObjectHolder[] objects); 
        void AddObjects(IAttributeDescriptionHolder containerAttribute, params DS.OID[] objectOIDs) ;
        void RemoveObjects(IAttributeDescriptionHolder containerAttribute, params DS.OID[] objectOIDs) ;

        /// <summary>
        /// Both calls take a LocationStringDetection mode that steers how the parent container
        /// attribute or the location string is worked out.
        /// </summary>
        IAttributeDescriptionHolder GetParentContainerAttribute(LocationStringDetection locationStringDetection);

        string GetLocationString(LocationStringDetection locationStringDetection);

        void SetRoot();

        //events
        event BeforeSaveObjectHolderEventHandler BeforeSave;
        /// <summary>
        /// AfterSave pairs with BeforeSave; Disposing lets listeners react before the holder goes
        /// away.
        /// </summary>
        event AfterSaveObjectHolderEventHandler AfterSave;
        event EventHandler Disposing;

        /// <summary>
        /// A notifier registered with Advise is removed with the matching Unadvise call on the same
        /// holder.
        /// </summary>
        void AdviseOnObjectHolderEvents(IObjectHolderEventsNotifier objHolderEvents);
        void UnadviseFromObjectHolderEvents(IObjectHolderEventsNotifier objHolderEvents);

		/// <summary>
		/// Copy attributes from this ObjectHolder to a given ObjectHolder.
		/// </summary>
		void CopyTo(IObjectHolder destinationObject, params DS.TPropertyTag[] tagsExclude);

		/// <summary>
		/// Copy attributes from this ObjectHolder to a given ObjectHolder.
		/// </summary>
		void PartialCopyTo(IObjectHolder destinationObject, params DS.TPropertyTag[] tagsExclude);

        /// <summary>
        /// Metadata is a string-keyed store of untyped values on the holder, kept apart from the
        /// attribute properties.
        /// </summary>
        object GetMetadataValue(string key);
        void SetMetadataValue(string key, object value);

        /// <summary>
        /// Takes an array of file paths and returns the resulting attachment OIDs as an array.
        /// </summary>
        DS.OID[] CreateAttachments(string[] filePaths);
    }

    /// <summary>
    /// CommitCreatedObject is told whether the new child already exists on the server, and the
    /// added and removed object count is kept per container tag.
    /// </summary>
    public interface IObjectHolderExtender {
        void CommitCreatedObject(IObjectHolder newChildrenObject, bool isCreatedOnServer);
        int GetAddedAndRemovedObjectsCount(DS.TPropertyTag tag);
        bool IncludeUnsavedObjectsInContainers { get; set; }
        bool AllowSavingToServer { set; get; }
    }
    /// <summary>
    /// Receives callbacks from an object holder. Both save callbacks say whether the save goes to
    /// the server, and AfterSaveChanges also says whether it succeeded. Progress and Status are
    /// write-only, so the notifier only receives them.
    /// </summary>
    public interface IObjectHolderEventsNotifier {
        void ObjectDisposed(IObjectHolder sender);
        void BeforeSaveChanges(IObjectHolder sender, bool savingToServer);
        void AfterSaveChanges(IObjectHolder sender, bool succeeded, bool savingToServer);
        double Progress { set; }
        string Status { set; }        
    }

    /// <summary>
    /// A cursor over objects. Position and Seek move the current row, FindObject searches by
    /// restriction, and QueryObjects and GetObjectOIDs read a given count of rows, with a noAdvance
    /// flag passed along.
    /// </summary>
    public interface IObjectContainer : IFetchedAttributes, IDisposable {
        void ClearRestriction();
        DS.TableRestriction Restriction { set; get; }
        
        ITableObjectRules ObjectRules { get; }
        ISortOrders SortOrders { get; }
        
        /// <summary>
        /// The search starts from a SeekOrigin and runs forwards or backwards, and the boolean
        /// result reports whether a match was found.
        /// </summary>
        bool FindObject(DS.TableRestriction restriction, SeekOrigin origin, bool directionForward);
        int Count { get; }
        int Position { set; get; }
        /// <summary>
        /// The out parameter rowsSought returns the number of rows actually moved, so the caller
        /// can compare it with rowCount.
        /// </summary>
        void Seek(SeekOrigin origin, int rowCount, out int rowsSought);
        bool OneLevelOnly { set; get; }
        IObjectHolder[] QueryObjects(int count, bool noAdvance);
        DS.OID[] GetObjectOIDs(int count, bool noAdvance);
        IObjectHolder NextObject { get; }
        bool AutoDisposeQueryObjects { set; get; }
        void Advise(DS.IContainerTableEvents containerEvents);
        void Unadvise(DS.IContainerTableEvents containerEvents);
        IAttributeDescriptionHolder ContainerAttribute { get; }

        IJalmeZoSession Session { get; }
        void Reload();
        void HideObjects(DS.OID[] hiddenObjectOIDs);
    }

	/// <summary>
	/// Use this interface to gain access to attribute values.
	/// </summary>
	public interface IFetchedAttributes {
        /// <summary>
        /// There are three ReSetFetchedAttributes overloads. The ones taking names or attribute
        /// holders return a bool array, while the tag overload returns nothing.
        /// </summary>
        IAttributeCollection FetchedAttributes { get; }

        bool[] ReSetFetchedAttributes(params string[] attributeNames);
        void ReSetFetchedAttributes(params DS.TPropertyTag[] tags); 
        bool[] ReSetFetchedAttributes(params IAttributeDescriptionHolder[] attributes); 
    }

	/// <summary>
	/// Adds a settable OID list to a container; IJalmeZoSession.OpenDetachedObjectsContainer also
	/// starts from an OID array.
	/// </summary>
	public interface IObjectContainerDetached : IObjectContainer {

		DS.OID[] DetachedObjectsOIDs { get; set; }
	}

    /// <summary>
    /// Lookups are batched through params arrays, so one call can resolve many category or object
    /// OIDs or names.
    /// </summary>
    public interface ICategoriesManagerHolder : ISessionHolder, IInfoManagerSupport {
        ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] GetCategoriesDescription(params DS.OID[] categoryOIDs);
        ICategoryDescriptionHolder[] GetCategories(params DS.OID[] categoryOIDs);
        ICategoryDescriptionHolder[] GetObjectsCategories(params DS.OID[] objectOIDs);
        ICategoryDescriptionHolder[] FindCategories(params string[] categoryNames);
        DS.OID[] GetObjectsCategoryOIDs(params DS.OID[] objectOIDs);
        DS.TPropertyTag[][] GetPropertyTags(string[] categoryNames, string[][] attributeNames, bool includeParentCategories);
		bool IsOrInheritedFrom(DS.OID what, DS.OID fromWhat);
        bool IsObjectBelongToCategory(DS.OID objectOID, DS.OID categoryOID);

        /// <summary>
        /// This is the batch form of the single IsOrInheritedFrom above, taking OID arrays and
        /// returning a bool array.
        /// </summary>
        bool[] IsOrInheritedFrom(DS.OID[] what, DS.OID[] fromWhat);
        AttributeDescription2[] GetAttributesDescription2(params DS.OID[] attributeOIDs);
        AttributeDescription2[] GetAttributesDescription2(params IAttributeDescriptionHolder[] attributes);
        void InvalidateCache(params DS.OID[] categoryOIDs);
        IInfoManagerProvider InfoManagerProvider { get; }
    }

    [Serializable]
    public enum AttributesQueryContext { Contents, Hierarchy }

    /// <summary>
    /// Providers answer with graded Visibility values, while IConfiguration answers the same three
    /// kinds of question with plain bools and manages the provider list.
    /// </summary>
    public interface IConfigurationProvider {
        string UniqName { get; }
        Visibility[] IsAttributesDisplayable(AttributesQueryContext attributesContext, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes);
        Visibility[] IsFormDisplayable(FormContext formContext, params string[] uniqNames);
        Visibility[] IsCommandsDisplayable(params string[] uniqNames);
    }

    public interface IConfiguration {
        bool[] IsAttributesDisplayable(AttributesQueryContext attributesContext, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes);
        bool[] IsFormsDisplayable(FormContext formContext, params string[] uniqNames);
        bool[] IsCommandsDisplayable(params string[] uniqNames);
        void AddProvider(IConfigurationProvider provider);
        void RemoveProvider(IConfigurationProvider provider);
        IConfigurationProvider[] Providers { get; }
    }

    /// <summary>
    /// The central client entry point. It exposes the server managers, root and user folder OIDs,
    /// object and container opening, property and display-name lookups, copy and move operations,
    /// events and per-session services.
    /// </summary>
    public interface IJalmeZoSession : IDisposable {
		ApplicationServer.Messaging.IManager MessagingManager { get; }
        ApplicationServer.ObjectDataManagment.Views.IViewsManager ViewsManager { get; }
        ApplicationServer.ObjectDataManagment.VirtualContainers.IManager VirtualContainersManager { get; }
        ApplicationServer.ObjectDataManagment.Categories.IManager ObjectDataCategoriesManager { get; }
		ApplicationServer.AccessControl.IManager AccessControlManager { get; }
        Data.Profiles.IProfilesManager ProfilesManager { get; }
		ICategoriesManagerHolder CategoriesManager { get; }
        bool Connected { get; }
        string ConnectionString { get; }
        IObjectDataManager ObjectDataManager { get; }
        ApplicationServer.ExternalModules.IManager ExternalModuleManager { get; }
        IObjectHolder RootObject { get; }
        DS.OID RootObjectId { get; }
        ISession Session { get; }
        string UniqueName { get; } 
        DS.OID UserPublicRootOID { get; }
        DS.OID[] UserPublicRoot2OIDs { get; }

		DS.OID UserPrivateRootOID { get; }

		DS.OID UserAuxilaryRootOID { get; }

        /// <summary>
        /// Objects are opened by location string or by OID, optionally with attributes or tags to
        /// fetch, and the plain OID overload takes nothing else.
        /// </summary>
        IObjectHolder OpenObject(string locationString, params IAttributeDescriptionHolder[] fetchedAttributes); 
        
        IObjectHolder OpenObject(DS.OID objectOID, params IAttributeDescriptionHolder[] fetchedAttributes);
        IObjectHolder OpenObject(DS.OID objectOID, params DS.TPropertyTag[] tags);

        IObjectHolder OpenObject(DS.OID objectOID);
        /// <summary>
        /// The extended open also receives the parent container attribute, the category and the
        /// parent object along with the attributes to fetch.
        /// </summary>
        IObjectHolder OpenObjectEx(DS.OID objectOID, IAttributeDescriptionHolder parentContainerAttribute,
            ICategoryDescriptionHolder category, IObjectHolder parentObject, params IAttributeDescriptionHolder[] fetchedAttributes);
        DS.OID UserId { get; }
        DS.OID ActAsUserOID { get; }
        DS.OID ActingUserOID { get; }

        /// <summary>
        /// The plural overloads return one more array level than the single-object ones, and that
        /// extra level matches the list of objects.
        /// </summary>
        IPropertyValueHolder[][] GetObjectsProperties(DS.OID[] objectOIDs, params DS.TPropertyTag[] propertyTags);
        IPropertyValueHolder[][] GetObjectsProperties(IObjectHolder[] objects, params DS.TPropertyTag[] propertyTags);
        IPropertyValueHolder[] GetObjectProperties(DS.OID objectOID, params DS.TPropertyTag[] propertyTags);
        IPropertyValueHolder[] GetObjectProperties(IObjectHolder objectHolder, params DS.TPropertyTag[] propertyTags);

		string[] GetObjectsDisplayNames(params DS.OID[] objectOIDs);
		string GetObjectDisplayName(DS.OID objectOID);


        //this method allows to move object holders (moves, not copies!) from one parent
        //container to another
        void MoveChildren(IObjectHolder sourceParentObject, 
			IAttributeDescriptionHolder sourceContainerAttribute,
            IObjectHolder destinationParentObject,
            IAttributeDescriptionHolder destinationContainerAttribute,
            params IObjectHolder[] objects2move);
		/// <summary>
		/// Three overloads copy into a destination parent and container attribute, with sources
		/// given as holders or OIDs and, in two of them, attributes to leave out; each returns an
		/// OID array.
		/// </summary>
		DS.OID[] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute,
			IObjectHolder[] sourceObjects, params IAttributeDescriptionHolder[] attributesToExclude);
		DS.OID[] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute,
            params IObjectHolder[] sourceObjects);
        DS.OID[] CopyObjects(IObjectHolder destinationParentObject, IAttributeDescriptionHolder destinationContainerAttribute,
			DS.OID[] sourceObjectsOIDs, params IAttributeDescriptionHolder[] attributesToExclude);

        /// <summary>
        /// Multi-parent containers list either the children or the parents of several objects at
        /// once, for the given container attributes or tags.
        /// </summary>
        IObjectContainer OpenMultiParentChildrenObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes);
        
        IObjectContainer OpenMultiParentParentObjectsContainer(IObjectHolder[] parentObjects, params IAttributeDescriptionHolder[] containerAttributes) ;
        IObjectContainer OpenMultiParentParentObjectsContainer(DS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes);
        IObjectContainer OpenMultiParentChildrenObjectsContainer(DS.OID[] parentOIDs, params IAttributeDescriptionHolder[] containerAttributes);
        IObjectContainer OpenMultiParentChildrenObjectsContainer(DS.OID[] parentOIDs, params DS.TPropertyTag[] containerTags);
        IObjectContainer OpenGlobalObjectsContainer(IAttributeDescriptionHolder[] containerAttributes);
        IObjectContainer OpenDetachedObjectsContainer(DS.OID[] objectOIDs); 

		IViewSite ViewSite { get; set; }

		/// <summary>
		/// Returns Event Manager interface.
		/// </summary>

		IEventManager EventManager { get; }

        /// <summary>
        /// Returns Cache Manager interface.
        /// </summary>

        ICacheManager CacheManager { get; }


		/// <summary>
		/// The unique ID of this session instance.
		/// </summary>
		Guid UniqueInstanceIdentifier { get; }

		/// <summary>
		/// Returns Background Task Manager interface.
		/// </summary>

		IBackgroundTaskManager BackgroundTaskManager { get; }

        /// <summary>
        /// Returns Business Logic Manager interface.
        /// </summary>

        IBusinessLogicManager BusinessLogicManager { get; }

		/// <summary>
		/// Returns server's GUID
		/// </summary>

		Guid ServerGUID { get; }

        /// <summary>
        /// Returns Configuration interface.
        /// </summary>
        IConfiguration Configuration { get; }

		/// <summary>
		/// Returns Transaction Manager interface.
		/// </summary>

		ITransactionManager TransactionManager { get; }

        /// <summary>
        /// Gets the ViewManager instance.
        /// </summary>
        IViewManager ViewManager{ get; }

        /// <summary>
        /// Disposing and Disposed let listeners act before and after the session ends, and
        /// ConnectedToServer lets them act once a connection is made.
        /// </summary>
        event EventHandler Disposing;
        event EventHandler Disposed;
        event EventHandler ConnectedToServer;

        DS.OID CurrentProfile { get; }

        IProfileResolver ProfileResolver { set; get; }

        /// <summary>
        /// Connection providers are added and removed through this pair of calls.
        /// </summary>
        void AddConnectionProvider(IJalmeZoSessionConnectionProvider connectionProvider);
        void RemoveConnectionProvider(IJalmeZoSessionConnectionProvider connectionProvider);

        IUserSettingsManager UserSettingsManager { get; }

        bool[] IsUserInGroups(params DS.OID[] groups);

        IDocumentTypeManager DocumentTypeManager { get; }

		ILibraryManager LibraryManager { get; }

        DateTime UTCTime { get; }

		IInfoManagerProvider InfoManagerProvider { set; get; }

		string GetLicenseValue(string keyName);

		ApplicationServer.Features FeaturesProvider { get; }

		DS.OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] folderTypes);

		DS.OID GetSpecialMessagingFolder(SpecialMessagingFolder folderType);

		/// <summary>
		/// Returns nothing, so the only way it can refuse object creation is by throwing.
		/// </summary>
		void EnsureObjectCreationAllowed();

		DS.OID[] UsersCurrentUserCanActAs { get; }

		ILockUIManager LockUIManager { get; }

		System.Globalization.CultureInfo ServerCultureInfo { get; }
    }

	/// <summary>
	/// connectionString is passed by ref, so the provider can replace the caller's string while
	/// returning the server session.
	/// </summary>
	public interface IJalmeZoSessionConnectionProvider {
		ISession GetServerSession(ref string connectionString);
	}

    /// <summary>
    /// Every holder here that implements this interface gives access to its session.
    /// </summary>
    public interface ISessionHolder {
        IJalmeZoSession Session { get; }
    }
}
