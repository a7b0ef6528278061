/*
 * Holds one route loaded from a session, plus a lazily created route manager, so several callers
 * can read and edit the loaded route and its points in memory. The route is loaded on the first
 * read of Route, with all fields and any extra tags collected beforehand. The edit methods change
 * only that in-memory copy and do nothing until it has been loaded. Lifetime is reference counted:
 * the constructor takes the first reference, AddRef adds more, and each disposing call releases
 * one. Cleanup and the Disposing event happen only when the count reaches zero, and the
 * synchronized methods and the explicit lock statements share one monitor, this instance.
 */
using System;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
   /// <summary> Контекст для создания маршрута </summary>
   public class RouteContext : DisposableMarshalByRefObject, IRouteContext
   {
      #region Fields
      /// <summary>
      /// Cleared on the final release, after which Session returns null.
      /// </summary>
      private ISession _Session;
      private IRouteManagerFactory _Factory;
      /// <summary>
      /// Kept after the final release, so Disposing handlers can still read OID.
      /// </summary>
      private DS.OID _RouteOID;
      private Route _Route;
      /// <summary>
      /// Starts at zero and becomes 1 in the constructor. It changes only through Interlocked, so
      /// AddRef and Release can run on different threads.
      /// </summary>
      private int _RefCount = 0 ;
      /// <summary>
      /// Extra tags requested at load time; they only take effect if added before Route is first
      /// read.
      /// </summary>
      private PropertyTagSet _AdditionalTagsForRoute;
      private PropertyTagSet _AdditionalTagsForRoutePoint;
      private IRouteManager _Manager;
      #endregion

      #region Construction
      /// <summary>Создает контекст в котором можно будет расширять загруженные точки и маршруты</summary>
      internal RouteContext( ISession session, IRouteManagerFactory factory, DS.OID routeOID, RouteQueryContext queryContext )
      {
         _Session = session ?? throw new ArgumentNullException( "session" );
         _Factory = factory ?? throw new ArgumentNullException( "factory" );

         _RouteOID = routeOID;

         QueryContext = queryContext;

         // This first reference belongs to the creator and is balanced by one disposing call.
         AddRef();
      }//public RouteContext()

      #endregion

      

      /// <summary>
      /// Контекст получения маршрута
      /// </summary>
      public RouteQueryContext QueryContext { get; private set; }

      #region Events

      /// <summary>
      /// Инфраструктура контекстов маршрутов очищает конуретный контекст 
      /// </summary>
      internal event EventHandler Disposing;

      #endregion

      /// <summary>
      /// Returns the new count. RouteContextsHolder calls this when it hands out an already cached
      /// context.
      /// </summary>
      internal int AddRef()
      {
         return Interlocked.Increment( ref _RefCount );
      }

      /// <summary>
      /// Returns the count after the decrement; Dispose uses a result of 0 to trigger cleanup.
      /// </summary>
      internal int Release()
      {
         return Interlocked.Decrement( ref _RefCount );
      }

      #region IRouteContext Members
      /// <summary>
      /// MethodImplOptions.Synchronized locks this instance for the whole call. That is the same
      /// monitor as the lock statements in Route, Manager and Dispose, so edits do not interleave.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      public void UpdateRoute( params DS.ObjectProperty[] properties )
      {
         // A null array, or a route not loaded yet, makes the call a no-op. The check reads the
         // field, so it does not trigger loading.
         if ( properties == null )
            return;

         if ( _Route == null )
            return;

         foreach ( var property in properties )
         {
            // Each property is tested against four route tags and unrecognized tags are ignored. A
            // later property with the same tag overwrites an earlier one.
            if ( PropertyTag.Equals( property.PropertyTag, Schema.Route.Attributes.Author.Tag ) )
               Route.Author = property.Value.GetoidVal();

            // Date values arrive as Windows file times (100-nanosecond intervals since 1601 UTC)
            // and are stored as local time. The StartDate tag fills BeginDate.
            if ( PropertyTag.Equals( property.PropertyTag, Schema.Route.Attributes.FinishDate.Tag ) )
               Route.FinishDate = DateTime.FromFileTime( property.Value.GettVal() ).ToLocalTime();

            if ( PropertyTag.Equals( property.PropertyTag, Schema.Route.Attributes.LinkedDocument.Tag ) )
               Route.LinkedDocument = property.Value.GetoidVal();

            if ( PropertyTag.Equals( property.PropertyTag, Schema.Route.Attributes.StartDate.Tag ) )
               Route.BeginDate = DateTime.FromFileTime( property.Value.GettVal() ).ToLocalTime();
         }// foreach

      }// public void UpdateRoute

      /// <summary> Обновить маршрут путем добавления точки </summary>
      /// <param name="pointOID">Точка маршрута</param>
      /// <param name="nextPointsOIDs">Точки, которые следуют за этой</param>
      /// <param name="properties">Свойства</param>
      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      public void AddPoint( DS.OID pointOID, DS.OID[] nextPointsOIDs, params DS.ObjectProperty[] properties )
      {
         // As in the other edit methods, only an already loaded route is changed, and only in
         // memory.
         if ( _Route == null )
            return;

         // update route and add point
         var points = new List<RoutePoint>( this.Route.Points );
         // The new point starts with just its OID and a back reference to the route; its next
         // points and properties come from the UpdatePoint call below. No check is made for an OID
         // already present, and UpdatePoint then changes only the first point with that OID.
         var point = new RoutePoint();
         point.OID = pointOID;
         point.Route = this.Route;
         points.Add( point );
         // Points is replaced with a new array rather than changed in place, so an array read
         // earlier by another caller keeps its old contents.
         this.Route.Points = points.ToArray();

         UpdatePoint( pointOID, nextPointsOIDs, properties );
      }// public void AddPoint

      /// <summary> Удалить точку из маршрута </summary>
      /// <param name="pointOID">OID</param>
      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      public void DeletePoint( DS.OID pointOID )
      {
         if ( _Route == null )
            return;

         var points = new List<RoutePoint>( this.Route.Points );

         // Only the first point with a matching OID is removed. If none matches, Points is left
         // unchanged and is not reassigned.
         for ( int i = 0; i < points.Count; i++ )
         {
            if ( Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals( points[i].OID, pointOID ) )
            {
               points.RemoveAt( i );
               this.Route.Points = points.ToArray();
               return;
            }// if
         }// for
      }//public void DeletePoint()

      [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
      public void UpdatePoint( DS.OID pointOID, DS.OID[] nextPointsOIDs, params DS.ObjectProperty[] properties )
      {
         // Returns without change if the route is not loaded or has no points array. A pointOID
         // that is not found leaves every point as it was, though Points is still reassigned with
         // the same array.
         if ( _Route == null )
            return;

         RoutePoint[] points = this.Route.Points;

         if ( points == null )
            return;

         for ( int i = 0; i < points.Length; i++ )
         {
            RoutePoint point = points[i];
            if ( Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals( point.OID, pointOID ) )
            {
               // A null nextPointsOIDs keeps the existing links, which is how PointsUpdater
               // changes properties without touching the graph.
               if ( nextPointsOIDs != null )
                  point.NextPointsOIDs = nextPointsOIDs;

               if ( properties != null )
               {
                  // Uses the same mapping style as UpdateRoute, with seven tags recognized.
                  // StartDate fills BeginDate and the object category tag fills CategoryOID. Dates
                  // are file times stored as local time, and other tags are ignored.
                  foreach ( DS.ObjectProperty property in properties )
                  {
                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.Active.Tag ) )
                        point.Active = property.Value.GetbVal();

                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.Author.Tag ) )
                        point.AuthorOID = property.Value.GetoidVal();

                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag ) )
                        point.EstimatedFinishDate = DateTime.FromFileTime( property.Value.GettVal() ).ToLocalTime();

                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.Executor.Tag ) )
                        point.ExecutorOID = property.Value.GetoidVal();

                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.FinishDate.Tag ) )
                        point.FinishDate = DateTime.FromFileTime( property.Value.GettVal() ).ToLocalTime();

                     if ( PropertyTag.Equals( property.PropertyTag, Schema.RoutePoint.Attributes.StartDate.Tag ) )
                        point.BeginDate = DateTime.FromFileTime( property.Value.GettVal() ).ToLocalTime();

                     if ( PropertyTag.Equals( property.PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID ) )
                        point.CategoryOID = property.Value.GetoidVal();
                  }// foreach
               }
               points[i] = point;
               // Stops after the first match, so a duplicated OID updates only its first
               // occurrence.
               break;
            }// if
         }// for
         this.Route.Points = points;
      }

      /// <summary> Сессия, в рамках которой работает данный контекст </summary>
      public ISession Session
      {
         // Synchronizing the getter makes a read wait for any edit in progress on this instance.
         [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
         get
         {
            return _Session;
         }//get
      }//public ISession Session

      /// <summary> OID маршрута, представленного в контексте </summary>
      public DS.OID OID
      {
         [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
         get
         {
            return _RouteOID;
         }//get
      }//public OID OID
      #endregion

      /// <summary>
      /// Created on first access without locking. The set is passed to RouteLoader only when Route
      /// is first loaded.
      /// </summary>
      internal PropertyTagSet AdditionalTagsForRoute
      {
         get
         {
            if ( _AdditionalTagsForRoute == null )
               _AdditionalTagsForRoute = new PropertyTagSet();
            return _AdditionalTagsForRoute;
         }//get
      }//internal PropertyTagSet AdditionalTagsForRoute

      internal PropertyTagSet AdditionalTagsForRoutePoint
      {
         get
         {
            if ( _AdditionalTagsForRoutePoint == null )
               _AdditionalTagsForRoutePoint = new PropertyTagSet();
            return _AdditionalTagsForRoutePoint;
         }//get
      }//internal PropertyTagSet AdditionalTagsForRoutePoint

      public Route Route
      {
         get
         {
            if ( _Route == null )
            {
               // The loader runs outside the lock, so two threads reading Route at once may both
               // load; the inner check keeps only the first result.
               var loader = new RouteLoader( new[] { OID }, RouteFields.All, RoutePointFields.All, RouteFilter.None, Session, true, AdditionalTagsForRoute.ToArray(), AdditionalTagsForRoutePoint.ToArray() );
               // An empty load result throws instead of leaving _Route null.
               if ( loader.PlainRoutes == null || loader.PlainRoutes.Length == 0 )
                  throw new ApplicationException( "RouteContext - route " + DS.OIDExtensions.ToStringRepresentation( OID ) + " loader.PlainRoutes empty" );
               lock ( this )
               {
                  if ( _Route == null )
                     _Route = loader.PlainRoutes[0];
               }//lock
            }//if
            return _Route;
         }//get
      }//public Route Route

      /// <summary>
      /// The manager is created from the factory with this context's session on first read. As with
      /// Route, a second manager created in a race is dropped, and only the first one stored is
      /// returned.
      /// </summary>
      public IRouteManager Manager
      {
         get
         {
            if ( _Manager == null )
            {
               var manager = _Factory.CreateRouteManager(this.Session);
               lock(this)
               {
                  if ( _Manager == null )
                     _Manager = manager;
               }
            }
            // The final read also takes the lock, so it sees the value stored by whichever thread
            // won.
            lock ( this )
               return _Manager;
         }
      }

      #region DisposableMarshalByRefObject Members

      /// <summary>
      /// Raised before any field is cleared, so handlers still see a live context.
      /// </summary>
      protected virtual void OnDisposing( EventArgs e )
      {
         if ( Disposing != null )
            Disposing( this, e );
      }

      /// <summary>
      /// Each disposing call releases one reference. Only the call that brings the count to zero
      /// raises Disposing, disposes the manager and clears the session, factory and route; calls
      /// with disposing false change nothing.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && Release() == 0 )
         {
            OnDisposing( EventArgs.Empty );
            lock ( this )
            {
               Disposable.TryDisposeAndClear( ref _Manager );
               _Factory = null;
               _Session = null;
               _Route = null;
            }
         }
      }

      #endregion
   }
}
