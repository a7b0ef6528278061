/*
 * Declares two internal contracts for the event subsystem. IEventsController manages named
 * subscriptions, the notification callbacks attached to them, reading and receiving queued events,
 * and transaction bracketing per subscription. ISender pushes event messages into the system, one
 * at a time or in a batch. CreateEffectiveSender links the two by building a sender from an
 * IEventManagerInternal. A subscription is created under a unique name, and the later subscription
 * calls identify it by that name string.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;


namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    /// <summary>
    /// Manages event subsctiptions and notifications. Internal.
    /// </summary>
    internal interface IEventsController
    {
        IEffectiveSender CreateEffectiveSender(IEventManagerInternal eventManager );

        bool IsSubscriptionExist( string subscriptionUniqueName );
        void SubscribeOnEvents( string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, DS.Events.EventTypeEnum [] eventsToSubscribe );
        /// <summary>
        /// Takes the same lifetime and policy arguments as SubscribeOnEvents, but subscribes to
        /// object advise records instead of event types.
        /// </summary>
        void SubscribeOnObjectEvents( string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, DS.IAdviseManager_package.AdviseInfo [] objectEventsToSubscribe );
        bool Unsubscribe( string subscriptionName );

        // Notify:
        void Notify( string subscriptionName, INotificatable notifierCallback );
        void RemoveNotification( string subscriptionName, INotificatable notifierCallback );
        void NotifyClientAlive( INotificatable eventNotifier );

        // Received events:
        DS.Events._Event[] PeekEvents( string subscriptionName, int maxCount, ref DateTime fromDate );
        /// <summary>
        /// Unlike PeekEvents, this call takes no fromDate. PeekEvents takes fromDate by ref, so the
        /// call can change the caller's value.
        /// </summary>
        DS.Events._Event[] ReceiveEvents( string subscriptionName, int maxCount );

        // Transaction management:
        bool StartTransaction( string subscriptionUniqueName, Transaction transaction );
        /// <summary>
        /// Pairs with StartTransaction, which reports a bool result. EndTransaction takes only the
        /// subscription name, not the Transaction object.
        /// </summary>
        void EndTransaction( string subscriptionUniqueName );
    }

    /// <summary>
    /// Used for sending event message. Iternal.
    /// </summary>
    internal interface ISender
    {
        bool NeedGenerateEvents { get; }

        // Send events:
        void Send( DS.Events._Event jalmezoEvent );
        void Send( IList<DS.Events._Event> events );
    }
}
