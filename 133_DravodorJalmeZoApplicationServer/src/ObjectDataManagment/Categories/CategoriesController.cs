/*
 * Keeps in-memory caches of the data schema and drops them when change events touch schema
 * storage. The cached data covers category and attribute descriptions, category name lookups, the
 * category OID list, inheritance answers and a parent category map. Initialize opens an internal
 * administrative session and subscribes to its events, Start fills the description caches
 * synchronously, and Dispose unsubscribes and disposes the session. Callers read through the
 * TryGet methods and write back through the Store methods; while caching is disabled, reads report
 * a miss and writes are ignored. Most state is guarded by _CacheLock, but the inheritance relation
 * cache is locked on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

using DS;
using Convert = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.ObjectsCategoryCache;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
   using DataSchemaObjects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects;

   internal class CategoriesController : ICategoriesController, IDisposable, IEventSubscriber, IObjectContainerNotifier
   {
      #region Fields

      /// <summary>
      /// Guards the name and description dictionaries, the category OID array, the parent map, the
      /// read-ahead thread field and disposal of the session.
      /// </summary>
      private readonly object _CacheLock = new object();

      /// <summary>
      /// Null before Initialize and after Dispose; _EnsureNotDisposed uses null as the disposed
      /// signal.
      /// </summary>
      private ISession _AdministrativeSession = null;

      private ISessionFactory _SessionFactory = null;

      /// <summary>
      /// Volatile so readers on other threads see a disable at once and stop returning cached
      /// entries.
      /// </summary>
      private volatile bool _CacheEnabled = true;

      private MonitoredThread _CacheReadAheadThread = null;
      /// <summary>
      /// Category name to OID, filled as a side effect of storing category descriptions; keys use
      /// the default string comparer, so lookups are case-sensitive.
      /// </summary>
      private readonly Dictionary<string, OID> _CategoryNamesCache = new Dictionary<string, OID>();
      /// <summary>
      /// Two separate description caches keyed by category OID, one holding descriptions without
      /// inherited attributes and one with them, so the same category can sit in both.
      /// </summary>
      private readonly Dictionary<OID, CategoryDescription> _CategoryDescriptionsCache = new Dictionary<OID, CategoryDescription>( Convert.OID.EqualityComparer.Instance );
      private readonly Dictionary<OID, CategoryDescription> _CategoryDescriptionsWithInheritedAttributesCache = new Dictionary<OID, CategoryDescription>( Convert.OID.EqualityComparer.Instance );
      private readonly Dictionary<OID, AttributeDescription> _AttributeDescriptionsCache = new Dictionary<OID, AttributeDescription>( Convert.OID.EqualityComparer.Instance );
      private IObjectToCategoryCache _ObjectToCategoryCache = null;
      private ReservedAttributeIDsCache _ReservedAttributeIDsCache = null;
      /// <summary>
      /// Null means the list is not cached; GetCachedCategoryOIDs returns it as is.
      /// </summary>
      private OID[] _CategoryOIDsCache = null;
      /// <summary>
      /// Two-level map: category, then a candidate ancestor, then whether it inherits; locked on
      /// itself rather than _CacheLock.
      /// </summary>
      private Dictionary<OID, Dictionary<OID, bool>> _CategoryInheritanceRelationCache = new Dictionary<OID, Dictionary<OID, bool>>( Convert.OID.EqualityComparer.Instance );
      /// <summary>
      /// Category OID to its direct parents, with the dictionary used as a set and values always
      /// null; null until _CacheParentCategories builds it and again after invalidation.
      /// </summary>
      private Dictionary<OID, Dictionary<OID, object>> _CategoryOnParents = null;

      #endregion

      #region Ctor/Dispose

      public CategoriesController( ISessionFactory sessionFactory, IObjectToCategoryCache objectToCategoryCache )
      {
         if( sessionFactory == null )
            throw new ArgumentNullException( "sessionFactory" );
         if( objectToCategoryCache == null )
            throw new ArgumentNullException( "objectToCategoryCache" );
         _SessionFactory = sessionFactory;
         _ObjectToCategoryCache = objectToCategoryCache;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Must run before Start, AttributeIDsCache or GetParentCategories, all of which use the
      /// administrative session created here.
      /// </summary>
      public void Initialize()
      {
         _AdministrativeSession = _SessionFactory.CreateInternalAdministrativeSession();
         _ObjectToCategoryCache.Initialize( _AdministrativeSession.ObjectDataManager );

         _AdministrativeSession.EventsManagerSimple.AddSubscriber( this );
      }

      public void Start()
      {
         TraceSource.Instance.TraceInformation( "Load categories cache started..." );
         Stopwatch sw = Stopwatch.StartNew();

         // Runs on the calling thread, so Start returns only after both description passes have
         // finished.
         _UploadAllToCache();

         TraceSource.Instance.TraceInformation( "Load categories cache completed in {0}.", sw.Elapsed );
      }

      #endregion

      #region ICategoriesController Members

      /// <summary>
      /// Lets callers treat a missing controller and a disabled cache the same way.
      /// </summary>
      public static bool IsNullOrCacheDisabled( ICategoriesController cc )
      {
         return
            cc == null ||
            !
            cc.CacheEnabled;
      }

      public bool CacheEnabled
      {
         get
         {
            return _CacheEnabled;
         }
         set
         {
            // Clears only on a true-to-false change, and before the flag flips:
            // _InvalidateCategoryOIDsCache goes through StoreCategoryOIDsInCache, which returns
            // early once disabled, so clearing later would leave the old OID array in place.
            if( _CacheEnabled && !value )
               InvalidateAllCaches();

            _CacheEnabled = value;
         }
      }

      /// <summary>
      /// The description results are discarded; both calls are made only for their effect through
      /// the categories manager, once without and once with inherited attributes, with parent
      /// category OIDs excluded from the requested fields.
      /// </summary>
      private void _UploadAllToCache()
      {
         IManager manager = _AdministrativeSession.ObjectDataManager.CategoriesManager;

         OID[] allCategoryOids = manager.Categories;

         // without inherited attributes
         manager.GetCategoryDescriptions(
            allCategoryOids,
            CategoryDescription.Fields.All
            & ~ CategoryDescription.Fields.ParentCategoryOIDs,
            AttributeDescription.Fields.All,
            false );

         // with inherited attributes
         manager.GetCategoryDescriptions(
            allCategoryOids,
            CategoryDescription.Fields.All
            & ~ CategoryDescription.Fields.ParentCategoryOIDs,
            AttributeDescription.Fields.All,
            true );
      }

      /// <summary>
      /// Waits five seconds, then loads the cache; load errors are swallowed so only the completion
      /// trace appears. An interrupt, such as from Dispose during the sleep, ends the procedure
      /// silently, and an abort is rethrown so the thread can end.
      /// </summary>
      private void _CacheBackroundUploadProcedure()
      {
         try
         {
            Thread.Sleep( 5000 );

            Stopwatch sw = Stopwatch.StartNew();
            TraceSource.Instance.TraceInformation( "Read ahead caching of data schema started." );

            try
            {
               _UploadAllToCache();
            }
            catch( ThreadAbortException )
            {
               throw;
            }
            catch
            {
            }

            TraceSource.Instance.TraceInformation( "Read ahead caching of data schema completed in {0}.", sw.Elapsed );

            // Clearing the field under the lock tells Dispose there is no running thread left to
            // stop.
            lock( _CacheLock )
            {
               _CacheReadAheadThread = null;
            }
         }
         catch( ThreadAbortException )
         {
            throw;
         }
         catch( ThreadInterruptedException )
         {
         }
         catch( Exception exc )
         {
            TraceSource.Instance.TraceInformation( "Read ahead caching of data schema completed with error: {0}", exc );
         }
      }

      public void Dispose()
      {
         if( _AdministrativeSession != null )
            _AdministrativeSession.EventsManagerSimple.RemoveSubscriber( this );

         // The field is read under the lock but the thread is stopped outside it, so _CacheLock is
         // not held while the other thread runs its own lock to clear the field.
         MonitoredThread mt;
         lock( _CacheLock )
         {
            mt = _CacheReadAheadThread;
         }
         if( mt != null )
         {
            try
            {
               // Interrupt breaks the thread out of Thread.Sleep; Abort follows in case it has
               // already passed the sleep. Failures are only traced so disposal continues.
               mt.Interrupt();
               mt.Abort();
            }
            catch( Exception exc )
            {
               TraceSource.Instance.TraceWarning( exc.ToString() );
            }
            lock( _CacheLock )
            {
               _CacheReadAheadThread = null;
            }
         }

         lock( _CacheLock )
         {
            // Done under _CacheLock so disposal does not overlap other work that holds the lock;
            // afterwards OnEvent throws ObjectDisposedException.
            Disposable.TryDisposeAndClear( ref _AdministrativeSession );
         }
      }

      public ReservedAttributeIDsCache AttributeIDsCache
      {
         get
         {
            // Created on first access from the administrative session, so Initialize must have
            // run; it is not cleared by InvalidateAllCaches.
            if( _ReservedAttributeIDsCache == null )
               _ReservedAttributeIDsCache = new ReservedAttributeIDsCache( _AdministrativeSession.ObjectDataManager );
            return _ReservedAttributeIDsCache;
         }
      }

      /// <summary>
      /// Stops at the first OID whose base matches the categories storage and clears everything
      /// once; an empty array does nothing.
      /// </summary>
      public void ForceInvalidateAllCachesIfAnyObjectBelongsToDataSchema( params OID[] oids )
      {
         for( int i = 0; i < oids.Length; ++i )
         {
            if( _IsCategoryStorageOIDBase( oids[ i ] ) )
            {
               InvalidateAllCaches();
               return;
            }
         }
      }

      #endregion

      #region Caching operations

      /// <summary>
      /// Name, description and parent-map state are cleared under _CacheLock, then the OID list and
      /// inheritance cache through their own paths; the object-to-category cache and reserved
      /// attribute ID cache are left untouched.
      /// </summary>
      public void InvalidateAllCaches()
      {
         lock( _CacheLock )
         {
            _CategoryNamesCache.Clear();
            _CategoryDescriptionsCache.Clear();
            _CategoryDescriptionsWithInheritedAttributesCache.Clear();
            _AttributeDescriptionsCache.Clear();

            _CategoryOnParents = null;
         }
         _InvalidateCategoryOIDsCache();
         _InvalidateCategoryInheritanceRelationCache();

      }

      /// <summary>
      /// Answers from the cache only, so it is false for a real category that is not yet cached,
      /// and always false while caching is disabled.
      /// </summary>
      public bool IsCategory( OID categoryOID )
      {
         if( !_CacheEnabled )
            return false;

         lock( _CacheLock )
         {
            return _CategoryDescriptionsCache.ContainsKey( categoryOID );
         }
      }

      /// <summary>
      /// The flag picks which of the two description caches is read; a hit in one says nothing
      /// about the other.
      /// </summary>
      public bool TryGetCachedCategoryDescription( OID categoryOID, bool includeAttributesFromParentCategories, out CategoryDescription categoryDescription )
      {
         if( !_CacheEnabled )
         {
            categoryDescription = null;
            return false;
         }

         if( includeAttributesFromParentCategories )
         {
            lock( _CacheLock )
            {
               return _CategoryDescriptionsWithInheritedAttributesCache.TryGetValue( categoryOID, out categoryDescription );
            }

         }

         lock( _CacheLock )
         {
            return _CategoryDescriptionsCache.TryGetValue( categoryOID, out categoryDescription );
         }
      }

      public void StoreCategoryDescriptionInCache( bool includeAttributesFromParentCategories, CategoryDescription categoryDescription )
      {
         if( !_CacheEnabled )
            return;
         lock( _CacheLock )
         {
            if( includeAttributesFromParentCategories )
            {
               _CategoryDescriptionsWithInheritedAttributesCache[ categoryDescription.CategoryOID ] = categoryDescription;
            }
            else
            {
               _CategoryDescriptionsCache[ categoryDescription.CategoryOID ] = categoryDescription;
            }
            // Also records the description's name for TryGetCachedCategoryOID; the nested lock in
            // StoreCategoryNameOID is allowed because Monitor locks are reentrant.
            StoreCategoryNameOID( categoryDescription.Name, categoryDescription.CategoryOID );
         }
      }

      public bool TryGetCachedAttributeDescription( OID attributeOID, out AttributeDescription attributeDescription )
      {
         if( !_CacheEnabled )
         {
            attributeDescription = null;
            return false;
         }

         lock( _CacheLock )
         {
            return _AttributeDescriptionsCache.TryGetValue( attributeOID, out attributeDescription );
         }
      }

      public void StoreAttributeDescriptionInCache( AttributeDescription attributeDescription )
      {
         if( !_CacheEnabled )
            return;

         lock( _CacheLock )
         {
            _AttributeDescriptionsCache[ attributeDescription.AttributeOID ] = attributeDescription;
            // Attribute names are not stored in cache because there is no
            // performance kick getting proper attribute OID using its name.
         }
      }

      #endregion

      #region Private help methods

      /// <summary>
      /// Synchronized locks on this instance, not on _CacheLock.
      /// </summary>
      [MethodImpl( MethodImplOptions.Synchronized )]
      private void _EnsureNotDisposed()
      {
         if( _AdministrativeSession == null )
            throw new ObjectDisposedException( this.ToString() );
      }
      #endregion
      #region IEventSubscriber members
      /// <summary>
      /// The disposed check comes before the empty check, so even an empty batch throws after
      /// Dispose. Errors from translation are written to the trace and swallowed, so one bad batch
      /// does not reach the event source.
      /// </summary>
      public void OnEvent( DS.Events._Event[] events )
      {
         _EnsureNotDisposed();

         if( events == null || events.Length == 0 )
            return;
         try
         {
            EventTranslator.Translate( events, this );
         }
         catch( Exception exc )
         {
            System.Diagnostics.Trace.WriteLine( "Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoriesController.OnEvent: ERROR:" );
            System.Diagnostics.Trace.WriteLine( exc );
         }
      }

      /// <summary>
      /// True only for rows under the categories storage base whose container tag is Dictionary,
      /// ContainedCategory or ViewCategory, the same optional references the serializer writes.
      /// </summary>
      private static bool _IsAttributeChanged( OID parentOID, TPropertyTag containerTag )
      {
         bool invalidateAll = false;

         if( !_IsCategoryStorageOIDBase( parentOID ) )
            return invalidateAll;

         if( Schema.PropertyTags.Dictionary.IsEquals( containerTag )
         || Schema.PropertyTags.ContainedCategory.IsEquals( containerTag )
         || Schema.PropertyTags.ViewCategory.IsEquals( containerTag )
         )
            invalidateAll = true;

         return invalidateAll;
      }

      private static bool _IsAttributeContainerChanged( OID parentOID, TPropertyTag containerTag )
      {
         if( !Convert.PropertyTag.Equals( containerTag, Schema.PropertyTags.AttributesContainer ) )
            return false;
         if( !_IsCategoryStorageOIDBase( parentOID ) )
            return false;

         return true;
      }

      private static bool _IsParentCategoryContainerChanged( OID parentOID, TPropertyTag containerTag )
      {
         if( !Convert.PropertyTag.Equals( containerTag, Schema.PropertyTags.ParentCategories ) )
            return false;
         if( !_IsCategoryStorageOIDBase( parentOID ) )
            return false;

         return true;
      }

      /// <summary>
      /// Unlike the other checks this needs the full storage OID, not just a matching base, plus
      /// the CategoriesContainer tag.
      /// </summary>
      private static bool _IsCategoryContainerChanged( OID parentOID, TPropertyTag containerTag )
      {
         return
            parentOID.IsEquals( DataSchemaObjects.CategoriesStorageOID )
            && containerTag.IsEquals( Schema.PropertyTags.CategoriesContainer );
      }

      /// <summary>
      /// Compares only the _base part, so any OID sharing the base of CategoriesStorageOID counts
      /// as schema storage.
      /// </summary>
      private static bool _IsCategoryStorageOIDBase( OID oid )
      {
         return oid._base == DataSchemaObjects.CategoriesStorageOID._base;
      }

      /// <summary>
      /// parentOIDs and containerTags are parallel arrays read by the same index. Rows under the
      /// ObjectCategoryOID tag drop their parent from the object-to-category cache. Schema matches
      /// only set a flag, so a batch of many schema rows clears the caches once.
      /// </summary>
      public void OnRowsAdded( OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs )
      {
         bool invalidateAll = false;
         for( int i = 0; i < parentOIDs.Length; ++i )
         {
            OID parentOID = parentOIDs[ i ];

            if( containerTags[ i ].IsEquals( ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ) )
            {
               _ObjectToCategoryCache.RemoveFromCache( parentOID );
            }

            TPropertyTag containerTag = containerTags[ i ];
            // A matching row clears everything once, after the loop has dropped the cached
            // category entries of every row.
            if( _IsAttributeContainerChanged( parentOID, containerTag )
            || _IsParentCategoryContainerChanged( parentOID, containerTag )
            || _IsCategoryContainerChanged( parentOID, containerTag )
            || _IsAttributeChanged( parentOID, containerTag )
            )
            {
               invalidateAll = true;
            }
         }
         if( invalidateAll )
            InvalidateAllCaches();
      }

      public void OnRowsDeleted( OID[] parentOIDs, TPropertyTag[] containerTags, OID[] objectOIDs )
      {
         bool invalidateAll = false;
         for( int i = 0; i < parentOIDs.Length; ++i )
         {
            OID parentOID = parentOIDs[ i ];

            if( containerTags[ i ].IsEquals( ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ) )
            {
               _ObjectToCategoryCache.RemoveFromCache( parentOID );
            }

            TPropertyTag containerTag = containerTags[ i ];
            if( _IsCategoryContainerChanged( parentOID, containerTag )
                || _IsAttributeContainerChanged( parentOID, containerTag )
                || _IsParentCategoryContainerChanged( parentOID, containerTag )
                || _IsAttributeChanged( parentOID, containerTag )
            )
            {
               invalidateAll = true;
            }
         }
         if( invalidateAll )
            InvalidateAllCaches();
      }

      /// <summary>
      /// modifiedTags[i] lists the changed tags for objectOIDs[i]. Any modified object under the
      /// storage base clears all caches whatever tags changed, while an ObjectCategoryOID change
      /// only evicts that object's category entry.
      /// </summary>
      public void OnRowsModified( OID[] objectOIDs, TPropertyTag[][] modifiedTags )
      {
         bool invalidateAll = false;
         for( int i = 0; i < objectOIDs.Length; ++i )
         {
            OID objectOID = objectOIDs[ i ];

            for( int j = 0; j < modifiedTags[ i ].Length; ++j )
            {
               if( modifiedTags[ i ][ j ].IsEquals( ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ) )
               {
                  _ObjectToCategoryCache.RemoveFromCache( objectOID );
               }
            }

            if( _IsCategoryStorageOIDBase( objectOID ) )
            {
               invalidateAll = true;
            }
         }
         if( invalidateAll )
            InvalidateAllCaches();
      }

      #endregion

      #region IObjectContainerNotifier Members

      public OID NeutralUserForCacheFilling
      {
         get
         {
            // Cache filling is done as the administrator user.
            return ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID;
         }
      }

      /// <summary>
      /// Returns null both when disabled and when not cached, so callers must treat null as a miss;
      /// the stored array itself is returned.
      /// </summary>
      public OID[] GetCachedCategoryOIDs()
      {
         if( !_CacheEnabled )
            return null;

         lock( _CacheLock )
         {
            return _CategoryOIDsCache;
         }
      }

      public void StoreCategoryOIDsInCache( OID[] categoryOIDs )
      {
         if( !_CacheEnabled )
            return;

         lock( _CacheLock )
         {
            _CategoryOIDsCache = categoryOIDs;
         }
      }

      private void _InvalidateCategoryOIDsCache()
      {
         StoreCategoryOIDsInCache( null );
      }

      /// <summary>
      /// Both levels must hit for true; inherited is false on every miss.
      /// </summary>
      public bool TryGetCachedCategoryInheritanceRelation( OID whatCategory, OID fromWhatCategory, out bool inherited )
      {
         if( !_CacheEnabled )
         {
            inherited = false;
            return false;
         }

         inherited = false;
         lock( _CategoryInheritanceRelationCache )
         {
            Dictionary<OID, bool> subDictionary;
            if( !_CategoryInheritanceRelationCache.TryGetValue( whatCategory, out subDictionary ) )
               return false;
            if( !subDictionary.TryGetValue( fromWhatCategory, out inherited ) )
               return false;
            return true;
         }
      }

      public void StoreCategoryInheritanceRelationInCache( OID whatCategory, OID fromWhatCategory, bool inherited )
      {
         if( !_CacheEnabled )
            return;

         lock( _CategoryInheritanceRelationCache )
         {
            Dictionary<OID, bool> subDictionary;
            // The inner dictionary is created on the first answer stored for whatCategory, and a
            // later store for the same pair overwrites the earlier answer.
            if( !_CategoryInheritanceRelationCache.TryGetValue( whatCategory, out subDictionary ) )
            {
               subDictionary = new Dictionary<OID, bool>( Convert.OID.EqualityComparer.Instance );
               _CategoryInheritanceRelationCache.Add( whatCategory, subDictionary );
            }
            subDictionary[ fromWhatCategory ] = inherited;
         }
      }

      private void _InvalidateCategoryInheritanceRelationCache()
      {
         lock( _CategoryInheritanceRelationCache )
         {
            _CategoryInheritanceRelationCache.Clear();
         }
      }

      /// <summary>
      /// Reads the name cache even when caching is disabled.
      /// </summary>
      public bool TryGetCachedCategoryOID( string name, out OID categoryOID )
      {
         lock( _CacheLock )
         {
            return _CategoryNamesCache.TryGetValue( name, out categoryOID );
         }
      }

      public void StoreCategoryNameOID( string name, OID categoryOID )
      {
         // Null or empty names are skipped; a repeated name is remapped to the latest OID.
         if( string.IsNullOrEmpty( name ) )
            return;

         lock( _CacheLock )
         {
            _CategoryNamesCache[ name ] = categoryOID;
         }
      }

      /// <summary>
      /// Builds the parent map if needed, then answers from it. A category with no entry gets an
      /// empty array, and null is returned if the map was invalidated between build and read. When
      /// onlyCloseCategories is false the result is every ancestor: with A having parent B and B
      /// parent C, A yields B and C.
      /// </summary>
      public OID[] GetParentCategories( OID categoryOID, bool onlyCloseCategories )
      {
         _CacheParentCategories();

         lock( _CacheLock )
         {
            if( _CategoryOnParents == null )
               return null;

            Dictionary<OID, object> parentCategories;
            if( !_CategoryOnParents.TryGetValue( categoryOID, out parentCategories ) )
            {
               return new OID[ 0 ];
            }

            if( !onlyCloseCategories )
            {
               Dictionary<OID, object> cache = new Dictionary<OID, object>( Convert.OID.EqualityComparer.Instance );
               _InternalCollectParentCategories( parentCategories, cache );
               parentCategories = cache;
            }

            return parentCategories.GetKeyArray<OID, object>();
         }
      }

      /// <summary>
      /// Depth-first walk where processed serves as the result and the visited set, so shared
      /// ancestors appear once and cycles end. A-&gt;B-&gt;A yields B and A, which includes the
      /// category itself.
      /// </summary>
      private void _InternalCollectParentCategories( Dictionary<OID, object> items, Dictionary<OID, object> processed )
      {
         foreach( KeyValuePair<OID, object> item in items )
         {
            if( !processed.ContainsKey( item.Key ) )
            {
               processed[ item.Key ] = null;
               Dictionary<OID, object> subItems;
               if( _CategoryOnParents.TryGetValue( item.Key, out subItems ) )
               {
                  _InternalCollectParentCategories( subItems, processed );
               }
            }
         }
      }

      /// <summary>
      /// The check is done under the lock but the map is built outside it, so concurrent callers
      /// may each build one; the last stored map is kept.
      /// </summary>
      private void _CacheParentCategories()
      {
         lock( _CacheLock )
         {
            if( _CategoryOnParents != null )
               return;
         }

         Dictionary<OID, Dictionary<OID, object>> cachedCategories
            = new Dictionary<OID, Dictionary<OID, object>>( Convert.OID.EqualityComparer.Instance );

         OID[] categories = _AdministrativeSession.ObjectDataManager.GetChildren(
            DataSchemaObjects.CategoriesStorageOID, Schema.PropertyTags.CategoriesContainer );

         // A single tag is requested, so each non-null row holds one property at index 0, and rows
         // line up with categories by index.
         ObjectProperty[][] props = _AdministrativeSession.ObjectDataManager.GetProperties( categories, new TPropertyTag[] { Schema.PropertyTags.ParentCategories } );

         for( int i = 0; i < props.Length; ++i )
         {
            // A null row gives the category no entry, so GetParentCategories returns an empty
            // array for it.
            if( props[ i ] != null )
            {
               Dictionary<OID, object> parentCategories = cachedCategories[ categories[ i ] ] = new Dictionary<OID, object>( Convert.OID.EqualityComparer.Instance );

               // An entry is created even when the discriminator does not match, giving that
               // category an empty parent set; only the matching case reads the OID array.
               if( props[ i ][ 0 ].Value.Discriminator == 7936 )
               {
                  OID[] origOIDs = props[ i ][ 0 ].Value.GetMVoidVal();
                  parentCategories.FillDictionary( origOIDs );
               }
            }
         }

         lock( _CacheLock )
         {
            _CategoryOnParents = cachedCategories;
         }
      }

      #endregion

      #region IObjectToCategoryCacheManager Members

      /// <summary>
      /// Delegates to the object-to-category cache, which the row event handlers keep current by
      /// evicting changed objects.
      /// </summary>
      public OID[] GetCachedCategoryOIDs( OID[] objectOIDs )
      {
         return _ObjectToCategoryCache.GetCachedCategoryOIDs( objectOIDs );
      }


      #endregion
   }
}
