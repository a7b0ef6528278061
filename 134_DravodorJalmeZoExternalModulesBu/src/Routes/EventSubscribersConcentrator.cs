/*
 * Keeps, per event type, a set of route-event subscribers and relays each route manager callback
 * to the subscribers registered for that type. Advise splits the requested mask into single enum
 * values and files the subscriber under each one. Every On... method passes a lambda to
 * _CallSubscribers, which takes the subscriber array for that one type under the lock and then
 * invokes the lambda for each entry outside it. The same instance lock guards registration,
 * removal, lookup and Dispose. Before callbacks run, the thread culture is set to the culture
 * given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{

	/// <summary>
	/// Аккумулирует подписчиков событий и перенаправляет им события
	/// </summary>
   class EventSubscribersConcentrator : IRouteManagerEventsNotificatable2, IRouteEventsSubscribe, IDisposable
   {
      #region Fields
      /// <summary>
      /// Adapter that each event method builds to call one specific callback on a subscriber, so
      /// the dispatch logic is written once in _CallSubscribers.
      /// </summary>
      private delegate void RouteEvent( IRouteManagerEventsNotificatable subscriber );
      /// <summary>
      /// Applied to the current thread's culture and UI culture before every dispatch that has
      /// subscribers.
      /// </summary>
      private System.Globalization.CultureInfo _CultureInfo;
      /// <summary>Словарь событие - список подписчиков </summary>
      private Dictionary<int, Dictionary<IRouteManagerEventsNotificatable, Object>> _Noticatables = new Dictionary<int, Dictionary<IRouteManagerEventsNotificatable, object>>();
      #endregion


      #region Construction
      /// <summary>
      /// The culture is stored as given; a null value is not checked here.
      /// </summary>
      public EventSubscribersConcentrator( System.Globalization.CultureInfo cultureInfo )
      {
         _CultureInfo = cultureInfo;
      }
      #endregion


      #region IRouteEventsSubscribe Members
      /// <summary>
      /// Every value of RouteManagerEventType whose bits overlap the mask registers the subscriber
      /// under that value. For example, a value 4 with mask 6 gives 4 &amp; 6 = 4, so it is added,
      /// while a value 1 gives 0 and is skipped. Registering the same subscriber again only
      /// overwrites its entry.
      /// </summary>
      public void Advise( IRouteManagerEventsNotificatable notificatable, RouteManagerEventType evTypesToReceive )
      {
         foreach ( int type in Enum.GetValues( typeof( RouteManagerEventType ) ) )
         {
            if ( ( type & (int)evTypesToReceive ) != 0 )
               _AddSubscriber( notificatable, type );
         }
      }
      #endregion

      /// <summary>
      /// Creates the inner set for an event type on first use. The dictionary serves as a set, so
      /// the null value carries no meaning and a duplicate subscriber stays a single entry.
      /// </summary>
      private void _AddSubscriber( IRouteManagerEventsNotificatable notificatable, int evTypesToReceive )
      {
         lock ( this )
         {
            if ( !_Noticatables.TryGetValue( evTypesToReceive, out Dictionary<IRouteManagerEventsNotificatable, Object> listeners ) )
               _Noticatables[evTypesToReceive] = listeners = new Dictionary<IRouteManagerEventsNotificatable, object>();
            listeners[notificatable] = null;
         }
      }

      /// <summary>
      /// Returns null when nothing was ever registered for the type, and an array otherwise, which
      /// may be empty after Unadvise. The lookup matches the event value exactly, not by bit
      /// overlap.
      /// </summary>
      private IRouteManagerEventsNotificatable[] _GetSubscribers( RouteManagerEventType evType )
      {
         IRouteManagerEventsNotificatable[] res = null;
         lock ( this )
         {
            Dictionary<IRouteManagerEventsNotificatable, Object> listeners;
            if ( !_Noticatables.TryGetValue( (int)evType, out listeners ) )
               return null;
            // The array is taken while the lock is held so the callbacks can run after the lock is
            // released.
            res = listeners.GetKeyArray();
         }
         return res;
      }

      /// <summary>
      /// Removes the subscriber from every event type's set. Empty sets are left in place, and a
      /// subscriber that was never advised is ignored.
      /// </summary>
      public void Unadvise( IRouteManagerEventsNotificatable notificatable )
      {
         lock ( this )
         {
            foreach ( var item in _Noticatables )
            {
               item.Value.Remove( notificatable );
            }               
         }
      }

      private void _CallSubscribers( RouteManagerEventType evType, RouteEvent action )
      {
         var array = _GetSubscribers( evType );
         if ( array == null )
            return;
         // Set before the loop and left set after return, so subscriber code formats and localizes
         // with the concentrator's culture.
         Thread.CurrentThread.CurrentCulture = _CultureInfo;
         Thread.CurrentThread.CurrentUICulture = _CultureInfo;
         for ( int i = 0; i < array.Length; i++ )
         {
            // An exception thrown by one subscriber leaves this loop, so subscribers later in the
            // array are not called for that event.
            action( array[i] );
         }
      }

      #region IRouteManagerEvents Members
      public void OnAfterRouteCreated( IRouteContext evContext )
      {
         // Each route and point event maps to the enum value of the same name. The lambda captures
         // the event arguments, so the same evContext, and the same pointsOIDs array for point
         // events, reaches every subscriber.
         _CallSubscribers( RouteManagerEventType.OnAfterRouteCreated, ( subscriber ) => subscriber.OnAfterRouteCreated( evContext ) );
      }

      public void OnAfterRouteStarted( IRouteContext evContext )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterRouteStarted, ( subscriber ) => subscriber.OnAfterRouteStarted( evContext ) );
      }

      public void OnAfterRouteFinished( IRouteContext evContext )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterRouteFinished, ( subscriber ) => subscriber.OnAfterRouteFinished( evContext ) );
      }

      public void OnAfterPointsAdded( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterPointsAdded, ( subscriber ) => subscriber.OnAfterPointsAdded( evContext, pointsOIDs ) );
      }

      public void OnBeforePointsDeleted( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnBeforePointsDeleted, ( subscriber ) => subscriber.OnBeforePointsDeleted( evContext, pointsOIDs ) );
      }

      public void OnBeforePointsStarted( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnBeforePointsStarted, ( subscriber ) => subscriber.OnBeforePointsStarted( evContext, pointsOIDs ) );
      }

      public void OnBeforePointsFinished( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnBeforePointsFinished, ( subscriber ) => subscriber.OnBeforePointsFinished( evContext, pointsOIDs ) );
      }

      public void OnAfterPointsStarted( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterPointsStarted, ( subscriber ) => subscriber.OnAfterPointsStarted( evContext, pointsOIDs ) );
      }

      public void OnAfterPointsFinished( IRouteContext evContext, params DS.OID[] pointsOIDs )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterPointsFinished, ( subscriber ) => subscriber.OnAfterPointsFinished( evContext, pointsOIDs ) );
      }
      #endregion

      #region IRouteManagerEvents Member
      public void OnBeforeTemplateCreate( TemplateCreateEventArgs templateCreateArgs )
      {
         // Template events are registered like the others, but subscribers that do not also
         // implement IRouteManagerEventsNotificatable2 are skipped silently.
         _CallSubscribers( RouteManagerEventType.OnBeforeTemplateCreate,
            ( subscriber ) =>
            {
               var receiver = subscriber as IRouteManagerEventsNotificatable2;
               if ( receiver == null )
                  return;
               receiver.OnBeforeTemplateCreate( templateCreateArgs );
            } );
      }

      public void OnAfterTemplateCreate( TemplateCreateEventArgs templateCreateArgs )
      {
         _CallSubscribers( RouteManagerEventType.OnAfterTemplateCreate,
            ( subscriber ) =>
            {
               var receiver = subscriber as IRouteManagerEventsNotificatable2;
               if ( receiver == null )
                  return;
               receiver.OnAfterTemplateCreate( templateCreateArgs );
            } );
      }

      #endregion

      #region IDisposable Members

      /// <summary>
      /// Dispose(true) drops all registrations. The dictionary itself is kept, so the object still
      /// accepts new Advise calls afterward.
      /// </summary>
      public void Dispose()
      {
         Dispose( true );
      }
      protected virtual void Dispose( bool disposing )
      {
         if ( disposing )
         {
            lock ( this )
               _Noticatables.Clear();
         }
      }

      #endregion
   }
}
