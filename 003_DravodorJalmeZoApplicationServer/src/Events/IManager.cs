/*
 * Extended event management keyed by a subscription unique name. A caller subscribes to event
 * types or object events, giving event and subscription lifetimes. It then reads events by peeking
 * or receiving, or registers an INotificatable to be told of new ones. Transactions are opened per
 * subscription, and event markers per list of contexts.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	/// <summary>
	/// Менеджер событий (расширенный)
	/// </summary>
	public interface IManager
	{
		bool GenerateEvents { get; set; }

		bool IsSubscriptionExist(string subscriptionUniqueName);

		void SubscribeOnEvents(string subscriptionUniqueName, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.Events.EventTypeEnum[] eventsToSubscribe);
		void SubscribeOnEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.Events.EventTypeEnum[] eventsToSubscribe);
		void SubscribeOnObjectEvents(string subscriptionUniqueName, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe);
		void SubscribeOnObjectEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe);
		void UnsubscribeFromEvents(string subscriptionUniqueName);

		void NotifyOnNewEvents(string subscriptionUniqueName, INotificatable eventNotifier);
		void NotifyClientAlive(INotificatable eventNotifier);
		void RemoveNotificationOnNewEvents(string subscriptionUniqueName, INotificatable eventNotifier);

		/// <summary>
		/// fromDate is passed by ref, so the callee can hand back an updated date for the caller to
		/// pass into the next call.
		/// </summary>
		DS.Events._Event[] PeekEvents(string subscriptionUniqueName, int maxEvents, ref DateTime fromDate);
		/// <summary>
		/// Calls to this overload draw an Obsolete compiler warning; the fromDate overload above is
		/// the other way to peek.
		/// </summary>
		[Obsolete]
		DS.Events._Event[] PeekEvents(string subscriptionUniqueName, int maxEvents);
		DS.Events._Event[] ReceiveEvents(string subscriptionUniqueName, int maxEvents);

		ITransaction BeginTransaction(string subscriptionUniqueName);
		IEventsMarker CreateEventsMarker(params string[] contexts);
	}
}
