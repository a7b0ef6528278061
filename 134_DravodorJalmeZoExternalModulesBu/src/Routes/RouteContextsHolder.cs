/*
 * Caches route contexts per thread by route OID and hands out shared, reference-counted instances.
 * GetContext either adds a reference to a cached context or creates a new one. A new context is
 * subscribed to through its Disposing event, stored, and announced with RouteContextCreated so
 * listeners can prepare it. When a context's last reference is released, its Disposing event
 * removes it from the cache. RouteContextCreatedEventArgs carries the new context to those
 * listeners.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
   /// <summary>
   /// Класс предназначен для хрангения контекстов маршрутов в рамках коннекта т.е. треда для данного объекта со стороны клиента.
   /// </summary>
   internal class RouteContextsHolder : IRouteContextsHolder, IDisposable
   {
      #region Fields

      private IRouteManagerFactory _RouteManagerFactory;

      #endregion

      #region Construction
      public RouteContextsHolder( IRouteManagerFactory factory )
      {
         _RouteManagerFactory = factory ?? throw new ArgumentNullException( "factory" );
      }
      #endregion

      #region Events

      /// <summary>
      /// Связь между контекстами создания маршрута
      /// </summary>
      public event RouteContextCreatedEventHandler RouteContextCreated;

      protected virtual void OnRouteContextCreated( RouteContextCreatedEventArgs e )
      {
         if ( RouteContextCreated != null )
            RouteContextCreated( this, e );
      }
      #endregion

      /// <summary> Словарь контекстов идентификтаторами </summary>
      [ThreadStatic]
      private static Dictionary<DS.OID, RouteContext> _RoutesContexts;
      /// <summary>
      /// The field is ThreadStatic, so each thread lazily gets its own dictionary, shared by every
      /// holder instance on that thread.
      /// </summary>
      private static Dictionary<DS.OID, RouteContext> RoutesContexts
      {
         get
         {
            if ( _RoutesContexts == null )
               _RoutesContexts = new Dictionary<DS.OID, RouteContext>( OID.EqualityComparer.Instance );
            return _RoutesContexts;
         }
      }

      public RouteContext GetContext( ISession session, DS.OID routeOID, RouteQueryContext queryContext )
      {
         RouteContext ctxt;
         // On a hit, the session and query context arguments are ignored, and the cached context
         // keeps the ones it was created with.
         if ( !RoutesContexts.TryGetValue( routeOID, out ctxt ) )
         {
            // After Dispose the factory is null, so creating a new context here throws
            // ArgumentNullException from the RouteContext constructor.
            ctxt = new RouteContext( session, _RouteManagerFactory, routeOID, queryContext );
            ctxt.Disposing += _Context_Disposing;
            RoutesContexts[routeOID] = ctxt;

            // создание контекста ивент для предзагрузки контекста
            var ctxCreatedArgs = new RouteContextCreatedEventArgs( ctxt );
            // Raised after the context is stored, so a handler that calls GetContext for the same
            // OID receives this instance with an added reference.
            OnRouteContextCreated( ctxCreatedArgs );
         }
         else
         {
            ctxt.AddRef();
         }
         return ctxt;
      }


      private void _Context_Disposing( object sender, EventArgs e )
      {
         var ctxt = sender as RouteContext;
         if ( ctxt == null )
            return;
         // Unsubscribes and removes the entry from the current thread's dictionary. This relies on
         // OID still being readable during disposal.
         ctxt.Disposing -= _Context_Disposing;
         RoutesContexts.Remove( ctxt.OID );
      }

      #region IDisposable Members

      public void Dispose()
      {
         Dispose( true );
      }
      protected virtual void Dispose( bool disposing )
      {
         if ( disposing )
         {
            _RouteManagerFactory = null;
         }
      }

      #endregion

   }

   class RouteContextCreatedEventArgs : EventArgs
   {
      public RouteContextCreatedEventArgs( RouteContext routeContext )
      {
         RouteContext = routeContext;
      }

      public RouteContext RouteContext { get; private set; }
   }
}
