using System.Collections.Generic;
using Fd = Dravodor.JalmeZo;
using Af = Dravodor.JalmeZo.ApplicationServer;
using Am = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Om = Dravodor.JalmeZo.ObjectModel;
using Odm = Dravodor.JalmeZo.ObjectModel.Data;
using Cache = Dravodor.JalmeZo.ObjectModel.Data.Cache;
using System;
using System.IO;
using System.Windows.Forms;
namespace Dravodor.JalmeZo.ObjectModel.Data
{
	using System.Diagnostics.CodeAnalysis;

	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ObjectModel.Data.Collections;
	using Dravodor.TemplateLibrary;


	using SynchronizeInvoker = Dravodor.TemplateLibrary.SynchronizeInvoker;

	/// <summary>This class represents an object collection
	/// </summary>
	[SuppressMessage( "Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ProcessedObject", Justification = "Compatibility with previous code." )]
	[SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Need to refactor this class" )]
	[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Need to refactor this class" )]
	[SuppressMessage( "Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Can't overdrive internal classes." )]
	[SuppressMessage( "Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "itemsToAdvise", Justification = "May be must be refactored" )]
	[SuppressMessage( "Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "queryAsChildrenContainer", Justification = "May be must be refactored" )]
	internal class ObjectContainer
		: MarshalByRefObject
		, IObjectContainer
		, IFetchedAttributes
		, Fd.ApplicationServer.Utilities.Events.IObjectContainerNotifierEx
	{
		#region Container Properties

		private Dictionary<DS.OID, object> ParentObjectOIDsDictionary
		{
			get { return this._ParentObjectOIDsDictionary; }
		}
		Dictionary<DS.OID, object> _ParentObjectOIDsDictionary = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );

		/// <summary>
		/// Setting this rebuilds the lookup dictionary used for event filtering; null leaves it
		/// empty.
		/// </summary>
		private DS.OID[] ParentObjectOIDs
		{
			get { return this._ParentObjectOIDs; }
			set
			{
				this._ParentObjectOIDsDictionary.Clear();
				this._ParentObjectOIDs = value;
				if ( this._ParentObjectOIDs != null )
					foreach ( var oid in this._ParentObjectOIDs )
						this._ParentObjectOIDsDictionary[oid] = null;
			}
		}

		private Dictionary<DS.TPropertyTag, object> ContainerTagsDictionary
		{
			get { return this._ContainerTagsDictionary; }
		}
		Dictionary<DS.TPropertyTag, object> _ContainerTagsDictionary = new Dictionary<DS.TPropertyTag, object>( Af.Converters.PropertyTag.EqualityComparer.Instance );

		/// <summary>
		/// Same as ParentObjectOIDs: the dictionary mirrors the array for fast lookup.
		/// </summary>
		private DS.TPropertyTag[] ContainerTags
		{
			get { return this._ContainerTags; }
			set
			{
				this._ContainerTagsDictionary.Clear();
				this._ContainerTags = value;
				if ( this._ContainerTags == null )
					return;

				foreach ( var tag in this._ContainerTags )
					this._ContainerTagsDictionary[tag] = null;
			}
		}

		#endregion


		#region Fields

		Dictionary<DS.OID, IObjectHolder> _OpenedObjects = new Dictionary<DS.OID, IObjectHolder>( Af.Converters.OID.EqualityComparer.Instance );
		Dictionary<DS.IContainerTableEvents, object> _ItemsToAdvise = new Dictionary<DS.IContainerTableEvents, object>();

		/// <summary>
		/// Indicates that the internal query objects will be deleted, when the object 
		/// collection is disposed or if on object is removed from the table.
		/// </summary>
		bool _AutoDisposeQueryObjects = true;

		Dictionary<DS.OID, object> _HiddenObjectOIDs = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );

		Dictionary<DS.OID, object> _AddedObjects = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );
		Dictionary<DS.OID, object> _RemovedObjects = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );

		#endregion


		#region Construction / Destruction

		/// <summary>
		/// Creates the object that represents custom container with contained tag.
		/// </summary>
		/// <param name="parentObjectOIDs">OIDs of the parent objects.</param>
		/// <param name="containerTags">Tags of the container attributes.</param>
		/// <param name="queryAsChildrenContainer">Indicates that the container is queried as the children container.</param>
		/// <param name="cacheManager">The cache manager.</param>
		/// <param name="session">The session.</param>
		/// <param name="parentObject">The parent object.</param>
		/// <param name="containerAttribute">The container attribute.</param>
		internal ObjectContainer( DS.OID[] parentObjectOIDs, DS.TPropertyTag[] containerTags, bool queryAsChildrenContainer, Cache.CacheManager cacheManager, IJalmeZoSession session, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute )
		{
			if ( cacheManager == null )
				throw new ArgumentNullException( "cacheManager" );

			this._ContainerAttribute = containerAttribute;
			this.ParentObjectOIDs = parentObjectOIDs;
			this.ContainerTags = containerTags;
			this._QueryAsChildrenContainer = queryAsChildrenContainer;

			this._Cache = cacheManager;
			this._ParentObject = parentObject;
			this._Session = session;

			this._TableObjectRules = new TableObjectRules();
			this._SortOrders = new SortOrders();
			this._SortOrders.Changed += this._SortOrders_Changed;
			this._OneLevelOnly = true;
		}

		/// <exclude />
		/// <summary>Destroys the object that represents table.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer", Justification = "Design is OK")]
		public void Dispose()
		{
			// Clears a number of internal collections.
			if ( this._AttributeCollection != null )
			{
				this._AttributeCollection.Clear();
				this._AttributeCollection = null;
			}

			{
				lock ( this )
				{
					this._ItemsToAdvise.Clear();
				}
			}

			// Disconnects from the event notifying...
			if ( this._Session != null && this._Session.EventManager != null )
				this._Session.EventManager.UnadviseFromContainerEvents( this );

			// Disconnects from parent object and containing table.
			var parentObject = this._ParentObject as ObjectHolder;
			if ( parentObject != null )
				parentObject.DetachCorrectedTable( this );

			lock ( this )
			{
				this._Cache = null;
				this._ParentObject = null;
				this._TableObjectRules = null;
				this._SortOrders = null;
				this._ObjectOIDs = null;
				this._Position = 0;
			}

			// Opened holders are disposed only when auto-dispose is on; errors from disposing them
			// are ignored.
			this._ClearObjectCache();

			System.Runtime.Remoting.RemotingServices.Disconnect( this );

			GC.SuppressFinalize( this );
		}

		/// <summary> Clears cache of the container. </summary>
		private void _ClearObjectCache()
		{
			if ( this._AutoDisposeQueryObjects && this._OpenedObjects != null )
				foreach ( KeyValuePair<DS.OID, IObjectHolder> pair in this._OpenedObjects )
				{
					IObjectHolder obj = pair.Value;
					try
					{
						Disposable.TryDisposeAndClear( ref obj );
					}
					catch { /* suppress the errors */ }
				}

			if ( this._OpenedObjects != null )
			{
				this._OpenedObjects.Clear();
				this._OpenedObjects = null;
			}
		}

		#endregion

		#region IObjectContainer Members

		public IAttributeDescriptionHolder ContainerAttribute
		{
			get { return this._ContainerAttribute; }
		}

		/// <summary>
		/// Gets collection of attributes fetched with 
		/// container objects (parameter tags of the method Open of the interface IJalmeZoSession).
		/// </summary>
		public IAttributeCollection FetchedAttributes
		{
			get
			{
				// Columns default to the single-value attributes of the view category, or else of
				// the contained category.
				if ( this._AttributeCollection == null )
				{
					ICategoryDescriptionHolder baseCategory = null;
					if ( this._ContainerAttribute != null )
					{
						if ( this._ContainerAttribute.ViewCategory != null )
							baseCategory = this._ContainerAttribute.ViewCategory;
						else if ( this._ContainerAttribute.ContainedCategory != null )
							baseCategory = this._ContainerAttribute.ContainedCategory;
					}

					if ( baseCategory != null )
						this._AttributeCollection = new AttributeCollection( baseCategory.SingleValueAttributes );
					else
						this._AttributeCollection = new AttributeCollection();
				}

				return this._AttributeCollection;
			}
		}

		/// <summary>
		/// Resets the fetched attributes by the names of the contained category attributes.
		/// </summary>
		/// <param name="attributeNames">Names of the attributes.</param>
		/// <returns>Flags showing which attributes were set.</returns>
		public bool[] ReSetFetchedAttributes( params string[] attributeNames )
		{
			if ( this._ContainerAttribute == null )
				throw new ApplicationException( Resource.UnknownContainerAttribute );

			ICategoryDescriptionHolder containedCategory = this._ContainerAttribute.ContainedCategory;
			if ( containedCategory == null )
				throw new ApplicationException( Resource.CantObtainContainedCategoryFromContainerAttribute );

			this.FetchedAttributes.Clear();
			if ( attributeNames == null )
				return new bool[0];

			IAttributeDescriptionHolder[] attributes = new IAttributeDescriptionHolder[attributeNames.Length];
			for ( int i = 0; i < attributeNames.Length; i++ )
				attributes[i] = containedCategory[attributeNames[i]];

			return this.ReSetFetchedAttributes( attributes );
		}

		/// <summary>
		/// Resets the fetched attributes by the tags.
		/// </summary>
		/// <param name="tags">Tags of the attributes.</param>
		public void ReSetFetchedAttributes( params DS.TPropertyTag[] tags )
		{
			this.FetchedAttributes.AssignFrom( tags );
		}

		/// <summary>
		/// Resets the fetched attributes by the attribute descriptions.
		/// </summary>
		/// <param name="attributes">The attribute descriptions.</param>
		/// <returns>Flags showing which attributes were set.</returns>
		public bool[] ReSetFetchedAttributes( params IAttributeDescriptionHolder[] attributes )
		{
			return this.FetchedAttributes.AssignFrom( attributes );
		}

		/// <summary>
		/// Clears container objects restriction.
		/// </summary>
		public void ClearRestriction()
		{
			this._TableRestriction = null;
			this.OnRestrictionChanged();
		}

		/// <summary>
		/// Gets or sets container objects restriction.
		/// </summary>
		public DS.TableRestriction Restriction
		{
			// A shared empty restriction is returned when none is set; assigning null through
			// ClearRestriction also forces a reload.
			get { return this._TableRestriction ?? _TableRestrictionEmpty; }
			set
			{
				this._TableRestriction = value;
				this.OnRestrictionChanged();
			}
		}
		static DS.TableRestriction _TableRestrictionEmpty = new DS.TableRestriction();

		/// <summary>
		/// Gets the container rules of creating the collection objects.
		/// </summary>
		public ITableObjectRules ObjectRules
		{
			get { return this._TableObjectRules; }
		}

		/// <summary>
		/// Gets object list with rules of sorting
		/// </summary>
		public ISortOrders SortOrders
		{
			get { return this._SortOrders; }
		}



		/// <summary>
		/// Searches object to restriction depend on the search parameters.
		/// </summary>
		/// <param name="restriction">Search restriction.</param>
		/// <param name="origin">Determines the staring seek pointer.</param>
		/// <param name="directionForward">Determines the searching direction.</param>
		/// <returns></returns>
		public bool FindObject( DS.TableRestriction restriction, SeekOrigin origin, bool directionForward )
		{
			DS.OID[] rowOIDs = this._InternalGetTable( restriction, null );
			if ( rowOIDs == null || rowOIDs.Length == 0 )
				return false;
			if ( this.Count == 0 )
				return false;

			int curPos;
			switch ( origin )
			{
				case SeekOrigin.Begin:
					curPos = 0;
					break;
				case SeekOrigin.Current:
					curPos = this.Position;
					break;
				case SeekOrigin.End:
					curPos = this.Count - 1;
					break;
				default:
					curPos = 0;
					break;
			}

			int ct = directionForward ? 1 : -1;
			DS.OID[] oids = this.ObjectOIDs;
			for ( int j = curPos; j >= 0 && j < oids.Length; j += ct )
				if ( OID.Equals( oids[j], rowOIDs[0] ) )
				{
					this.Position = j;
					return true;
				}
			return false;
		}

		/// <summary>
		/// Gets amount of the found objects.
		/// </summary>
		public int Count
		{
			get { return this.ObjectOIDs.Length; }
		}

		/// <summary>
		/// Gets or sets current position in the found object list.
		/// </summary>
		public int Position
		{
			get { return this._Position; }
			set
			{
				int rows;
				this.Seek( SeekOrigin.Begin, value, out rows );
			}
		}

		/// <summary>
		/// Moves pointer on the position to the row in the container objects.
		/// </summary>
		/// <param name="origin">Determines the moving pointer origin.</param>
		/// <param name="rowCount">Determines the row shift.</param>
		/// <param name="rowsSought">Actual number of rows to shifting.</param>
		public void Seek( SeekOrigin origin, int rowCount, out int rowsSought )
		{
			this.InternalSeek( origin, rowCount, out rowsSought, false );
		}

		/// <summary>
		/// Clamps the move to the range 0..Count. Position may equal Count, which means past the
		/// last row. When noAdvance is true the clamped count is computed but the position stays
		/// the same. When clamping at the upper end, rowsSought is measured from the origin, as in
		/// the other branches.
		/// </summary>
		private void InternalSeek( SeekOrigin origin, int rowCount, out int rowsSought, bool noAdvance )
		{
			int newPos;
			int total = this.Count;
			switch ( origin )
			{
				case SeekOrigin.Begin:
					newPos = 0;
					break;
				case SeekOrigin.End:
					newPos = this.Count;
					break;
				default:
					newPos = this.Position;
					break;
			}

			// Example: Count 10, Position 7, rowCount 5 gives newPos 10 and rowsSought 3.
			if ( newPos + rowCount > total )
			{
				rowsSought = total - newPos;
				newPos = total;
			}
			else if ( newPos + rowCount < 0 )
			{
				rowsSought = newPos;
				newPos = 0;
			}
			else
			{
				newPos += rowCount;
				rowsSought = rowCount;
			}
			if ( !noAdvance )
				this._Position = newPos;
		}

		/// <summary>
		/// Gets object OID found in the container. Moves fetching position pointer.
		/// </summary>
		/// <param name="count">Determines objects amount to fetching.</param>
		/// <param name="noAdvance">Determines necessity to move on the position pointer.</param>
		/// <returns>Array of OID objects found in the container.</returns>
		public DS.OID[] GetObjectOIDs( int count, bool noAdvance )
		{
			// With count 0 and noAdvance the whole list is returned regardless of position.
			if ( count == 0 && noAdvance )
				return this.ObjectOIDs;
			DS.OID[] objectOIDs = this.ObjectOIDs;
			if ( objectOIDs.Length == 0 )
				return objectOIDs;
			int rowNumber = this.Position;
			if ( count == 0 )
				count = this.Count - rowNumber;

			if ( count == 0 )
				return new DS.OID[0];

			int rowsSought;

			this.InternalSeek( SeekOrigin.Current, count, out rowsSought, noAdvance );

			// A backward move may give a negative rowsSought, so its magnitude sizes the array.
			DS.OID[] result = new DS.OID[Math.Abs( rowsSought )];
			if ( count > 0 )
				Array.Copy( objectOIDs, rowNumber, result, 0, rowsSought );
			else if ( count < 0 )
			{
				// Reverse copy starts at the row before Position: Position 5 with count -3 gives
				// rows 4, 3, 2.
				for ( int i = 0; i < result.Length; i++ )
					result[i] = objectOIDs[--rowNumber];
			}
			return result;
		}

		/// <summary>
		/// Gets or sets the parameter "one level only". 
		/// The parameter target is working with recurse container.
		/// </summary>
		public bool OneLevelOnly
		{
			get { return this._OneLevelOnly; }
			set { this._OneLevelOnly = value; }
		}

		/// <summary>
		/// 	<para>Queries table class objects.</para>
		/// </summary>
		/// <param name="count">Records count for getting.</param>
		/// <param name="noAdvance">Indicates that position isn't must be advanced.</param>
		/// <returns>Array with objects gotten from container.</returns>
		public IObjectHolder[] QueryObjects( int count, bool noAdvance )
		{
			DS.OID[] objectOIDs = this.GetObjectOIDs( count, noAdvance );

			IObjectHolder[] result = new IObjectHolder[objectOIDs.Length];
			if ( result.Length == 0 )
				return result;

			bool tryGet = true;
			// A new parent has no stored children, so each row is opened through the parent, which
			// holds the unsaved objects.
			if ( this._ParentObject != null && this._ParentObject.IsNew )
				for ( int i = 0; i < objectOIDs.Length; ++i )
					if ( !this._OpenedObjects.ContainsKey( objectOIDs[i] ) )
						this._OpenedObjects[objectOIDs[i]] = this._ParentObject.OpenObject( null, objectOIDs[i] );

			for ( int i = 0; i < objectOIDs.Length; ++i )
				if ( !this._OpenedObjects.TryGetValue( objectOIDs[i], out result[i] ) )
					tryGet = false;

			if ( tryGet == false )
			{
				// The object category OID must be fetched so each holder can be given its
				// category.
				if ( !this.FetchedAttributes.Contains( PropertyTags.ObjectCategoryOID ) )
					this.FetchedAttributes.Add( new[] { PropertyTags.ObjectCategoryOID } );
				Cache.CacheManager.ObjectValues[] properties = this._Cache.GetProperties( objectOIDs, this.FetchedAttributes.ToArray() );

				DS.OID[] necessaryCategories = new DS.OID[properties.Length];
				for ( int i = 0; i < properties.Length; ++i )
					if ( result[i] == null )
					{
						Cache.CacheManager.PropertyValueHolder propertyValueObject = properties[i].GetProperty( PropertyTags.ObjectCategoryOID );
						if ( propertyValueObject != null && propertyValueObject.Exists )
							necessaryCategories[i] = propertyValueObject.Property.GetoidVal();
						else
							necessaryCategories[i] = Am.Categories.Schema.Categories.CategoryObjectOID;
					}

				ICategoryDescriptionHolder[] categories = this._Session.CategoriesManager.GetCategories( necessaryCategories );

				for ( int i = 0; i < properties.Length; ++i )
					if ( result[i] == null )
						this._OpenedObjects[objectOIDs[i]] = result[i] = new ObjectHolder( ( JalmeZoSession ) this._Session, objectOIDs[i], this._ContainerAttribute, categories[i], this._ParentObject, properties[i], this.FetchedAttributes, false );
			}

			if ( this._TableObjectRules.Count != 0 && result != null && result.Length != 0 )
			{
				Dictionary<DS.OID, object> propertiesByColumnDictionary = new Dictionary<DS.OID, object>( this._TableObjectRules.Count, Af.Converters.OID.EqualityComparer.Instance );
				Dictionary<DS.TPropertyTag, object> propertiesByClassDictionary = new Dictionary<DS.TPropertyTag, object>( this._TableObjectRules.Count, Af.Converters.PropertyTag.EqualityComparer.Instance );
				Dictionary<DS.TPropertyTag, object> tagsByColumn = new Dictionary<DS.TPropertyTag, object>( this._TableObjectRules.Count );
				for ( int i = 0; i < this._TableObjectRules.Count; i++ )
				{
					if ( this._TableObjectRules[i].ColumnIndex < this.FetchedAttributes.Count )
					{
						DS.TPropertyTag tag = this.FetchedAttributes[this._TableObjectRules[i].ColumnIndex];
						// Only columns whose type, with flags removed, is a single or multi object
						// reference take part in the linked-value prefetch.
						if ( PropertyTag.TypeRemoveFlags( tag.Type ) == 0x0F00 )
						{
							tagsByColumn[tag] = null;
							propertiesByClassDictionary[this._TableObjectRules[i].RecivePropertyTag] = null;
						}
					}
				}
				propertiesByClassDictionary[PropertyTags.ObjectCategoryOID] = null;

				for ( int j = 0; j < result.Length; j++ )
					foreach ( KeyValuePair<DS.TPropertyTag, object> pair in tagsByColumn )
					{
						IObjectPropertyHolder holder = result[j][pair.Key];
						if ( !holder.Exists )
							continue;
						switch ( holder.Tag.Type )
						{
							case 0x0F00:
								propertiesByColumnDictionary[holder.OID] = null;
								break;
							case 0x1F00:
								DS.OID[] objects = holder.OIDs;
								for ( int i = 0; i < objects.Length; ++i )
									propertiesByColumnDictionary[objects[i]] = null;
								break;
						}

					}

				if ( propertiesByColumnDictionary.Count > 0 )
				{
					DS.OID[] oids = new DS.OID[propertiesByColumnDictionary.Count];
					propertiesByColumnDictionary.Keys.CopyTo( oids, 0 );

					DS.TPropertyTag[] tags = new DS.TPropertyTag[propertiesByClassDictionary.Count];
					propertiesByClassDictionary.Keys.CopyTo( tags, 0 );

					// The result is discarded; this call only fills the cache.
					this._Cache.GetProperties( oids, tags );
				}
			}

			return result;
		}

		/// <summary>
		/// Gets next object found in the container.
		/// </summary>
		public IObjectHolder NextObject
		{
			get
			{
				// Fetches without moving the position, then steps it by one, so each call returns
				// the next row or null past the end.
				IObjectHolder[] objects = this.QueryObjects( 100, true );
				this.Position++;
				if ( objects != null && objects.Length != 0 )
					return objects[0];
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the parameter "Auto Dispose Query Objects". This parameter 
		/// determinates the mechanism of removing from cache generated query objects.
		/// </summary>
		public bool AutoDisposeQueryObjects
		{
			get { return this._AutoDisposeQueryObjects; }
			set { this._AutoDisposeQueryObjects = value; }
		}

		/// <summary>
		/// The container subscribes to the session's container events only when its first listener
		/// arrives. The count is read outside the event manager call so that call is not made while
		/// holding the lock.
		/// </summary>
		public void Advise( DS.IContainerTableEvents containerEvents )
		{
			int count;
			lock ( this )
			{
				count = this._ItemsToAdvise.Count;
			}
			if ( count == 0 )
				this._Session.EventManager.AdviseOnContainerEvents( this );
			lock ( this )
			{
				this._ItemsToAdvise[containerEvents] = null;
			}
		}

		/// <summary>
		/// The last listener to leave ends the session subscription.
		/// </summary>
		public void Unadvise( DS.IContainerTableEvents containerEvents )
		{
			int count;
			lock ( this )
			{
				this._ItemsToAdvise.Remove( containerEvents );
				count = this._ItemsToAdvise.Count;
			}
			if ( count == 0 )
				this._Session.EventManager.UnadviseFromContainerEvents( this );
		}

		public IJalmeZoSession Session { get { return this._Session; } }

		#endregion

		#region Fields

		/// <summary>
		/// Holds the base interface of the object, 
		/// that instance of the object contains
		/// </summary>
		protected IJalmeZoSession _Session;

		DS.OID[] _ParentObjectOIDs;

		DS.TPropertyTag[] _ContainerTags;

		private Cache.CacheManager _Cache;


		/// <summary>
		/// Holds the property determines the use of this collection,
		/// like as the children container.
		/// </summary>
		bool _QueryAsChildrenContainer;

		IAttributeDescriptionHolder _ContainerAttribute;

		IObjectHolder _ParentObject;

		/// <summary>
		/// Holds object OIDs found in container
		/// </summary>
		protected DS.OID[] _ObjectOIDs;

		/// <summary>
		/// Holds the inner state of the container.
		/// </summary>
		int _Position = 0;

		/// <summary>Stores values of attributes that will be fetched with container objects
		/// (parameter tags of the method Open of the interface IJalmeZoSession).</summary>
		AttributeCollection _AttributeCollection;

		/// <summary>
		/// Holds the parameter "one level only". 
		/// The parameter target is working with recurse container.
		/// </summary>
		bool _OneLevelOnly = false;

		/// <summary>Stores the container objects restriction.</summary>
		DS.TableRestriction? _TableRestriction = null;

		/// <summary>Stores the container rules of creating the collection objects.</summary>
		TableObjectRules _TableObjectRules = null;

		/// <summary>Stores sorting rules for objects in container.</summary>
		SortOrders _SortOrders;

		#endregion

		#region Implementation

		#region Restriction and Container Attribute

		/// <summary>
		/// Gets object OIDs found in the container, loading them when needed.
		/// </summary>
		private DS.OID[] ObjectOIDs
		{
			get
			{
				bool notLoaded;
				lock ( this )
				{
					notLoaded = this._ObjectOIDs == null;
				}
				if ( notLoaded )
					this._InternalLoadTable();
				lock ( this )
				{
					return this._ObjectOIDs;
				}
			}
		}

		/// <summary>
		/// Clear the internal object list (refetch with next call).
		/// </summary>
		private void _InternalClearTable()
		{
			lock ( this )
			{
				this._ObjectOIDs = null;
			}
			this._Position = 0;
		}

		// Get the objects form the specified table from DB.
		// restriction: The objects restriction for searching
		// sortOrders: The sorting for the container objects
		protected virtual DS.OID[] _InternalGetTable( DS.TableRestriction restriction, ISortOrders sortOrders )
		{

			// With no parents, objects are looked up by container tag across all containers. For a
			// recursive query, sort orders are not passed to the server.
			if ( this.ParentObjectOIDs == null )
				return this._Session.ObjectDataManager.GetObjectsInContainers( this._ContainerTags, restriction, sortOrders?.SortOrderSet ?? default( DS.SortOrderSet ) );

			if ( this._QueryAsChildrenContainer )
			{
				if ( !this._OneLevelOnly )
					return this._Session.ObjectDataManager.GetChildren( this.ParentObjectOIDs, this._ContainerTags, restriction, this._OneLevelOnly, true );
				else
					return this._Session.ObjectDataManager.GetChildren( this.ParentObjectOIDs, this._ContainerTags, restriction, sortOrders?.SortOrderSet ?? default( DS.SortOrderSet ), true );
			}
			else
			{
				if ( !this._OneLevelOnly )
					return this._Session.ObjectDataManager.GetParents( this.ParentObjectOIDs, this._ContainerTags, restriction, this._OneLevelOnly, true );
				else
					return this._Session.ObjectDataManager.GetParents( this.ParentObjectOIDs, this._ContainerTags, restriction, sortOrders?.SortOrderSet ?? default( DS.SortOrderSet ), true );
			}
		}

		/// <summary>
		/// Two paths share one lock. If the OID list is already loaded, only unsaved edits of the
		/// parent are merged in. If not, the list is queried from the server (skipped for a new
		/// parent, which has nothing stored yet), hidden OIDs are filtered out, and the edits are
		/// merged on top. Events are raised after the lock is released, so listeners that call back
		/// into the container do not run while it is held.
		/// </summary>
		protected virtual void _InternalLoadTable()
		{
			Dictionary<DS.OID, object> addedObjects = null;
			Dictionary<DS.OID, object> removedObjects = null;
			ObjectHolder holder = this._ParentObject as ObjectHolder;
			bool correctedTable = false;
			bool changed = false;

			DS.OID[] removedTempList = null, addedTempList = null;

			lock ( this )
			{
				if ( this._ObjectOIDs != null )
				{
					if ( holder != null && this._ContainerTags != null && this._ContainerTags.Length != 0 )
					{
						// Only this path sets changed, so add/remove events fire only when an
						// already-loaded list is corrected, not on a first load.
						changed = correctedTable = holder.CorrectTable( out addedObjects, out removedObjects, this );
					}
				}
				else
				{
					DS.OID[] res = null;
					bool noQuery = true;
					if ( this._ParentObject != null && this._ParentObject.IsNew )
						noQuery = false;
					// A new parent object has no server rows, so its contents come only from
					// CorrectTable below.
					if ( noQuery )
						res = this._InternalGetTable( this.Restriction, this.SortOrders );

					{
						if ( holder != null && this._ContainerTags != null && this._ContainerTags.Length != 0 )
						{
							correctedTable = holder.CorrectTable( out addedObjects, out removedObjects, this );
						}
					}

					if ( res == null )
						res = new DS.OID[0];

					if ( this._HiddenObjectOIDs.Count != 0 )
					{
						List<DS.OID> olist = new List<DS.OID>();
						for ( int i = 0; i < res.Length; i++ )
							if ( !this._HiddenObjectOIDs.ContainsKey( res[i] ) )
								olist.Add( res[i] );
						res = olist.ToArray();
					}

					{
						this._ChangeObjectOIDsAndPosition( res );
					}
				}

				if ( this.ContainerAttribute == null )
					return;

				// The previous added/removed sets are kept as snapshots first. The events below
				// then report only the OIDs that are new compared with the last correction. For
				// example, if the earlier set held {A} and it now holds {A, B}, only B is
				// announced.
				if ( correctedTable )
				{
					addedTempList = new DS.OID[this._AddedObjects.Count];
					this._AddedObjects.Keys.CopyTo( addedTempList, 0 );
					removedTempList = new DS.OID[this._RemovedObjects.Count];
					this._RemovedObjects.Keys.CopyTo( removedTempList, 0 );

					if ( removedObjects == null )
						this._RemovedObjects.Clear();
					else
						this._RemovedObjects = removedObjects;
					if ( addedObjects == null )
						this._AddedObjects.Clear();
					else
						this._AddedObjects = addedObjects;

					if ( this._AddedObjects.Count != 0 )
					{
						foreach ( var item in this._AddedObjects )
						{
							IObjectHolder cloneObject;
							if ( holder.CreatedObjects.TryGetValue( item.Key, out cloneObject ) )
								this._OpenedObjects[item.Key] = ( ( ObjectHolder ) cloneObject ).InternalClone( true );
						}
					}
				}

				if ( this._RemovedObjects.Count == 0 && this._AddedObjects.Count == 0 )
					return;

				{
					// Removed and added OIDs are taken out first and the added ones appended at
					// the end, so an OID that is both stored and added appears once and added rows
					// always come last.
					List<DS.OID> list = new List<DS.OID>( this._ObjectOIDs.Length );
					for ( int i = 0; i < this._ObjectOIDs.Length; ++i )
						if ( !this._RemovedObjects.ContainsKey( this._ObjectOIDs[i] ) && !this._AddedObjects.ContainsKey( this._ObjectOIDs[i] ) )
							list.Add( this._ObjectOIDs[i] );
					list.AddRange( this._AddedObjects.Keys );
					this._ChangeObjectOIDsAndPosition( list.ToArray() );
				}
			}

			// отсылаю события вне блокировки
			// send events out of blocking

			if ( this.ContainerAttribute != null && changed )
			{
				DS.OID[] added = new DS.OID[this._AddedObjects.Count];
				DS.OID[] removed = new DS.OID[this._RemovedObjects.Count];
				lock ( this )
				{
					this._AddedObjects.Keys.CopyTo( added, 0 );
					this._RemovedObjects.Keys.CopyTo( removed, 0 );
				}

				// Sets.Subtract receives the snapshots taken under the lock; these are null when
				// no correction happened in this call.
				DS.OID[] filteredAdded = Sets.Subtract( added, addedTempList, OID.EqualityComparer.Instance );
				DS.OID[] filteredRemoved = Sets.Subtract( removed, removedTempList, OID.EqualityComparer.Instance );

				if ( filteredRemoved.Length != 0 )
					this._NotifyAdvisers( EventType.RowsDeleted, filteredRemoved, new [] { this.ContainerAttribute.Tag }, null );
				if ( filteredAdded.Length != 0 )
					this._NotifyAdvisers( EventType.RowsAdded, filteredAdded, new [] { this.ContainerAttribute.Tag }, null );
			}
		}

		/// <summary>
		/// Keeps Position within 0..Length after the list shrinks.
		/// </summary>
		private void _ChangeObjectOIDsAndPosition( DS.OID[] objectOIDs )
		{
			lock ( this )
			{
				this._ObjectOIDs = objectOIDs;
				if ( this._Position > this._ObjectOIDs.Length )
				{
					this._Position = this._ObjectOIDs.Length;
				}
			}
		}

		private void OnRestrictionChanged()
		{
			lock ( this )
			{
				this._SortOrdersAndRestrictionTags = null;
			}
			this._InternalClearTable();
		}

		private void _SortOrders_Changed( object sender, EventArgs e )
		{
			lock ( this )
			{
				this._SortOrdersAndRestrictionTags = null;
			}
			this._InternalClearTable();
		}

		#endregion

		#region Container Table Events

		private DS.IContainerTableEvents[] _GetItemsToNotify()
		{
			lock ( this )
			{
				DS.IContainerTableEvents[] items = new DS.IContainerTableEvents[this._ItemsToAdvise.Count];
				this._ItemsToAdvise.Keys.CopyTo( items, 0 );
				return items;
			}
		}

		#endregion

		/// <summary>
		/// String object representation. 
		/// </summary>
		/// <returns>string object representation.</returns>
		[SuppressMessage( "Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords" )]
		public override string ToString()
		{
			if ( this._ParentObject != null && this._ContainerAttribute != null )
				return string.Format( "{0}\\{1}", this._ParentObject, this._ContainerAttribute );
			return base.ToString();
		}

		/// <summary>
		/// Removes privilege of remoting marshal by reference predetermined in base calss.
		/// </summary>
		/// <returns>Null.</returns>
		[SuppressMessage( "Microsoft.Design", "CA1023:IndexersShouldNotBeMultidimensional" )]
		public override object InitializeLifetimeService()
		{ return null; }

		#region IObjectContainerNotifierEx Members

		public void OnRowsAdded( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events )
		{
			if ( this._CheckReferencePropertiesModified( parentOIDs, containerTags ) )
			{
				this.OnTableReload();
				return;
			}

			// Row-level forwarding is done only for children containers that have parents. A
			// change is forwarded either when it affects a watched parent through a watched
			// container tag, or when it affects one of the rows already listed; in the second case
			// the listed row itself is reported.
			if ( this.ParentObjectOIDs == null || !this._QueryAsChildrenContainer )
				return;

			// attribute container from container type
			Dictionary<DS.OID, object> _ParentObjectOIDsDictionary = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );
			if ( this._ObjectOIDs != null )
				Sets.FillDictionary( _ParentObjectOIDsDictionary, this._ObjectOIDs );

			List<DS.OID> objectOIDs = new List<DS.OID>();
			List<DS.TPropertyTag> tags = new List<DS.TPropertyTag>();
			for ( int i = 0; i < parentOIDs.Length; ++i )
			{
				//all relations between containers and categories
				DS.OID parent = parentOIDs[i];
				DS.TPropertyTag containerAttribute = containerTags[i];

				if ( this.ContainerTagsDictionary.ContainsKey( containerAttribute ) && this.ParentObjectOIDsDictionary.ContainsKey( parent ) )
				{
					objectOIDs.Add( newObjectOIDs[i] );
					tags.Add( containerAttribute );
				}
				else if ( _ParentObjectOIDsDictionary.ContainsKey( parent ) )
				{
					objectOIDs.Add( parent );
					tags.Add( containerTags[i] );
				}
			}

			if ( objectOIDs.Count == 0 )
				return;

			this.OnRowsAdded( objectOIDs.ToArray(), tags.ToArray() );
		}

		public void OnRowsDeleted( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events )
		{
			if ( this._CheckReferencePropertiesModified( parentOIDs, containerTags ) )
			{
				this.OnTableReload();
				return;
			}

			if ( this.ParentObjectOIDs == null || !this._QueryAsChildrenContainer )
				return;

			// attribute container from container type
			Dictionary<DS.OID, object> _ParentObjectOIDsDictionary = new Dictionary<DS.OID, object>( Af.Converters.OID.EqualityComparer.Instance );
			if ( this._ObjectOIDs != null )
				Sets.FillDictionary( _ParentObjectOIDsDictionary, this._ObjectOIDs );

			List<DS.OID> temp = new List<DS.OID>();
			List<DS.TPropertyTag> tags = new List<DS.TPropertyTag>();
			for ( int i = 0; i < parentOIDs.Length; ++i )
			{
				//all relations between containers and categories
				DS.OID parent = parentOIDs[i];
				DS.TPropertyTag containerAttribute = containerTags[i];

				if ( this.ContainerTagsDictionary.ContainsKey( containerAttribute ) && this.ParentObjectOIDsDictionary.ContainsKey( parent ) )
				{
					temp.Add( objectOIDs[i] );
					tags.Add( containerAttribute );
				}

				else if ( _ParentObjectOIDsDictionary.ContainsKey( parent ) )
				{
					temp.Add( parent );
					tags.Add( containerTags[i] );
				}
			}

			if ( temp.Count == 0 )
				return;

			this.OnRowsDeleted( temp.ToArray(), tags.ToArray() );
		}

		/// <summary>
		/// A server change on a column used for sorting or filtering can change membership or
		/// order, so the caller then reloads the whole table. With a restriction any such change
		/// counts. Without one, only changes whose parent is already in the list count.
		/// </summary>
		private bool _CheckReferencePropertiesModified( DS.OID[] parentOIDs, DS.TPropertyTag[] containerTags )
		{
			if ( this._ObjectOIDs == null )
				return false;
			bool hasRestriction = this._TableRestriction.HasValue;
			var sortAndRestrictionTags = this.SortOrdersAndRestrictionTags;
			for ( int i = 0; i < containerTags.Length; i++ )
				if ( sortAndRestrictionTags.ContainsKey( containerTags[i] ) )
				{
					if ( hasRestriction )
						return true;
					for ( int j = 0; j < this._ObjectOIDs.Length; j++ )
						if ( DS.OIDExtensions.IsEquals( parentOIDs[i], this._ObjectOIDs[j] ) )
							return true;
				}
			return false;
		}

		/// <summary>
		/// Rows that are not in the loaded list are ignored. If a modified tag is used for sorting
		/// or filtering, a full reload is issued in place of row events.
		/// </summary>
		public void OnRowsModified( DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events )
		{
			if ( this._ObjectOIDs == null )
				return;
			Dictionary<DS.OID, int> changedObjects = new Dictionary<DS.OID, int>( Af.Converters.OID.EqualityComparer.Instance );
			for ( int i = 0; i < objectOIDs.Length; ++i )
				changedObjects[objectOIDs[i]] = i;

			var sortAndRestrictionTags = this.SortOrdersAndRestrictionTags;
			bool refreshWholeTable = false;

			// attribute container from container type
			List<DS.OID> temp = new List<DS.OID>();
			List<DS.TPropertyTag[]> tempTags = new List<DS.TPropertyTag[]>();
			for ( int i = 0; i < this._ObjectOIDs.Length; ++i )
			{
				int changedInx;
				if ( changedObjects.TryGetValue( this._ObjectOIDs[i], out changedInx ) )
				{
					temp.Add( objectOIDs[changedInx] );
					tempTags.Add( modifiedTags[changedInx] );

					if ( !refreshWholeTable && sortAndRestrictionTags.Count != 0 )
						foreach ( var tag in modifiedTags[changedInx] )
							if ( sortAndRestrictionTags.ContainsKey( tag ) )
							{
								refreshWholeTable = true;
								break;
							}
				}
			}

			if ( refreshWholeTable )
			{
				this.OnTableReload();
				return;
			}

			if ( temp.Count == 0 )
				return;

			this.OnRowsModified( temp.ToArray(), tempTags.ToArray() );
		}

		/// <summary>
		/// Built lazily and reset when the restriction or sort order changes. Tags from sort orders
		/// given by tag or by name are included, plus every tag the restriction touches.
		/// </summary>
		private Dictionary<DS.TPropertyTag, object> SortOrdersAndRestrictionTags
		{
			get
			{
				lock ( this )
				{
					if ( this._SortOrdersAndRestrictionTags != null )
						return this._SortOrdersAndRestrictionTags;

					this._SortOrdersAndRestrictionTags = new Dictionary<DS.TPropertyTag, object>( Af.Converters.PropertyTag.EqualityComparer.Instance );
					foreach ( DS.SortOrder order in this.SortOrders )
						switch ( order.SortProperty.Discriminator )
						{
							case DS.PropertySortEnum.eSimpleProperty:
								this._SortOrdersAndRestrictionTags[order.SortProperty.GetPropertyTag()] = null;
								break;
							case DS.PropertySortEnum.eObjectProperty:
								this._SortOrdersAndRestrictionTags[order.SortProperty.GetObjectPropertyTag().ObjectPropertyTag] = null;
								break;
							default:
								break;
						}

					this._FillRestrictionTags( this._TableRestriction );
					return this._SortOrdersAndRestrictionTags;
				}
			}
		}

		private static object[] _SkipAllCommentRestrictions( object[] restriction )
		{
			if ( restriction == null )
				return null;
			List<object> filtered = new List<object>();
			for ( int i = 0; i < restriction.Length; ++i )
				if ( restriction[i].GetType() != typeof( DS.CommentRestriction ) )
					filtered.Add( restriction[i] );
			return filtered.ToArray();
		}

		Dictionary<DS.TPropertyTag, object> _SortOrdersAndRestrictionTags;
		/// <summary>
		/// Comment restrictions are removed, or unwrapped when the root is one, before the tags are
		/// gathered. And, Or and Not recurse into their children, and Sub recurses into its nested
		/// restriction.
		/// </summary>
		private void _FillRestrictionTags( DS.TableRestriction? tableRestriction )
		{
			if ( tableRestriction == null )
				return;
			DS.TableRestriction restriction = tableRestriction.Value;

			// Restriction is a local copy of the struct, so rewriting it here leaves the stored
			// restriction unchanged.
			if ( ( object[] ) restriction.Restriction == null )
				return;

			if ( restriction.RestrictionType == DS.resComment.ConstVal )
			{
				DS.CommentRestriction comment = ( DS.CommentRestriction ) ( ( object[] ) restriction.Restriction )[0];
				restriction.Restriction = comment.Restriction.Restriction;
				restriction.RestrictionType = comment.Restriction.RestrictionType;
			}
			else
				restriction.Restriction = _SkipAllCommentRestrictions( ( object[] ) restriction.Restriction );

			if ( ( object[] ) restriction.Restriction == null )
				return;

			switch ( restriction.RestrictionType )
			{
				case DS.resAND.ConstVal:
				case DS.resOR.ConstVal:
				case DS.resNOT.ConstVal:
					foreach ( var r in ( object[] ) restriction.Restriction )
						if ( r != null )
							this._FillRestrictionTags( Af.Converters.Restrictions.TableRestrictionHelper.ToTableRestriction( r ) );
					break;
				case DS.resBitMask.ConstVal:
					DS.BitMaskRestriction bitMask = ( DS.BitMaskRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[bitMask.PropertyTag] = null;
					break;
				case DS.resCompareProperties.ConstVal:
					DS.ComparePropertiesRestriction compareMask = ( DS.ComparePropertiesRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[compareMask.PropertyTag1] = null;
					this._SortOrdersAndRestrictionTags[compareMask.PropertyTag2] = null;
					break;
				case DS.resContent.ConstVal:
					DS.ContentRestriction contentMask = ( DS.ContentRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[contentMask.PropertyTag] = null;
					this._SortOrdersAndRestrictionTags[contentMask.PropertyValue.PropertyTag] = null;
					break;
				case DS.resExist.ConstVal:
					DS.ExistRestriction existMask = ( DS.ExistRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[existMask.PropertyTag] = null;
					break;
				case DS.resProperty.ConstVal:
					DS.PropertyRestriction propMask = ( DS.PropertyRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[propMask.PropertyTag] = null;
					this._SortOrdersAndRestrictionTags[propMask.PropertyValue.PropertyTag] = null;
					break;
				case DS.resSize.ConstVal:
					DS.SizeRestriction sizeMask = ( DS.SizeRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[sizeMask.PropertyTag] = null;
					break;
				case DS.resSubRestriction.ConstVal:
					DS.SubRestriction subMask = ( DS.SubRestriction ) ( ( object[] ) restriction.Restriction )[0];
					this._SortOrdersAndRestrictionTags[subMask.PropertyTagSubObject] = null;
					this._FillRestrictionTags( subMask.Restriction );
					break;
				default:
					break;
			}
		}

		#endregion

		#region IObjectContainer Members

		/// <summary>
		/// Hides items from container. Items will be shown after Close().
		/// </summary>
		/// <param name="hiddenObjectOIDs">List of hidden property OIDs.</param>
		public void HideObjects( DS.OID[] hiddenObjectOIDs )
		{
			this._HiddenObjectOIDs.Clear();
			if ( hiddenObjectOIDs == null )
			{
				lock ( this )
				{
					this._ObjectOIDs = null;
				}
				return;
			}

			foreach ( DS.OID item in hiddenObjectOIDs )
				this._HiddenObjectOIDs[item] = null;

			lock ( this )
			{
				this._ObjectOIDs = null;
			}
		}

		/// <summary>
		/// Indicates that new object added in the conatiner.
		/// </summary>
		/// <param name="rowOIDs">OIDs of the added objects.</param>
		/// <param name="containerTags">Container tags for the added objects.</param>
		public void OnRowsAdded( DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags )
		{
			// The list is only invalidated here; it is reloaded the next time it is read.
			lock ( this )
			{
				this._ObjectOIDs = null;
			}
			this._NotifyAdvisers( EventType.RowsAdded, rowOIDs, containerTags, null );
		}

		/// <summary>
		/// Indicates that object was removed from the container.
		/// </summary>
		/// <param name="rowOIDs">OIDs of the removed objects.</param>
		/// <param name="containerTags">Container tags for the removed objects.</param>
		public void OnRowsDeleted( DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags )
		{
			lock ( this )
			{
				if ( this._ObjectOIDs != null )
				{
					Dictionary<DS.OID, DS.TPropertyTag> removedOids = new Dictionary<DS.OID, DS.TPropertyTag>( Af.Converters.OID.EqualityComparer.Instance );
					for ( int i = 0; i < rowOIDs.Length; ++i )
					{
						removedOids[rowOIDs[i]] = containerTags[i];
						IObjectHolder doc;
						if ( this._AutoDisposeQueryObjects && this._OpenedObjects.TryGetValue( rowOIDs[i], out doc ) )
						{
							this._OpenedObjects.Remove( rowOIDs[i] );
							doc.Dispose();
						}
					}

					List<DS.OID> temp = new List<DS.OID>( this._ObjectOIDs.Length );
					for ( int i = 0; i < this._ObjectOIDs.Length; ++i )
					{
						DS.TPropertyTag tag;
						if ( !removedOids.TryGetValue( this._ObjectOIDs[i], out tag ) ||
							this.ContainerAttribute == null ||
							!DS.TPropertyTagExtensions.IsEquals( this.ContainerAttribute.Tag, tag ) )
							temp.Add( this._ObjectOIDs[i] );
					}
					this._ChangeObjectOIDsAndPosition( temp.ToArray() );
				}
			}

			this._NotifyAdvisers( EventType.RowsDeleted, rowOIDs, containerTags, null );
		}

		/// <summary>
		/// Indicates that object was modified.
		/// </summary>
		/// <param name="rowOIDs">OIDs of the modified objects.</param>
		/// <param name="modifiedTags">Modified tags of the objects.</param>
		public void OnRowsModified( DS.OID[] rowOIDs, DS.TPropertyTag[][] modifiedTags )
		{
			this._NotifyAdvisers( EventType.RowsModified, rowOIDs, null, modifiedTags );
		}

		/// <summary>
		/// Indicates that table was reloaded.
		/// </summary>
		public void OnTableReload()
		{
			lock ( this )
			{
				this._ObjectOIDs = null;
			}

			this._NotifyAdvisers( EventType.TableReload, null, null, null );
		}

		public virtual void Reload()
		{
			this._InternalClearTable();
		}

		/// <summary>
		/// Each listener is called in turn; a listener that is a Control needing a marshalled call
		/// is invoked on its UI thread, others are called directly. Any exception from a listener
		/// unadvises that listener, so one failing subscriber is dropped and the rest still get the
		/// event.
		/// </summary>
		private void _NotifyAdvisers( EventType eventType, DS.OID[] rowOIDs, DS.TPropertyTag[] containerTags, DS.TPropertyTag[][] modifiedTags )
		{
			// The listener list is copied under the lock, so listeners may advise or unadvise
			// during notification without disturbing this loop.
			var items = this._GetItemsToNotify();
			for ( int i = 0; i < items.Length; i++ )
			{
				var listener = items[i] as Control;

				// The lambda captures the loop variable i. With a synchronous invoke it runs
				// before i advances; if the call were deferred it would read a later index.
				var invoker = new SynchronizeInvoker.VoidInvoker( () =>
				{
					switch ( eventType )
					{
						case EventType.RowsAdded:
							items[i].OnRowsAdded( rowOIDs, containerTags );
							break;
						case EventType.RowsDeleted:
							items[i].OnRowsDeleted( rowOIDs, containerTags );
							break;
						case EventType.RowsModified:
							items[i].OnRowsModified( rowOIDs, modifiedTags );
							break;
						case EventType.TableReload:
							items[i].OnTableReload();
							break;
						default:
							break;
					}
				} );
				try
				{
					if ( listener != null &&
						listener.InvokeRequired )
						SynchronizeInvoker.Invoke( listener, invoker );
					else
						invoker();
				}
				catch
				{
					this.Unadvise( items[i] );
				}
			}
		}

		#endregion

		#endregion
	}
}
