/*
 * Plain container for one subscription's settings: its name, public flag, event and subscription
 * lifetimes, lifetime policy, and the event types and object advises to subscribe to. The
 * constructor stores each argument as given, so the two arrays are shared with the caller and not
 * copied.
 */
using System;
using DS.Events;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class SubscriptionHolder
	{
		public string Name;
		public bool Pubilc;
		public TimeSpan EventLifeTime;
		public TimeSpan SubscriptionLifeTime;
		public SubscriptionLifetimePolicy LifetimePolicy;
		public EventTypeEnum[] EventsToSubscribe;
		public DS.IAdviseManager_package.AdviseInfo[] ObjectEventsToSubscribe;

		public SubscriptionHolder(
			string name, 
			bool pubilc, 
			TimeSpan eventLifeTime, 
			TimeSpan subscriptionLifeTime,
			SubscriptionLifetimePolicy lifetimePolicy,
			EventTypeEnum[] eventsToSubscribe,
			DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe
			)
		{
			this.Name = name;
			this.Pubilc = pubilc;
			this.EventLifeTime = eventLifeTime;
			this.SubscriptionLifeTime = subscriptionLifeTime;
			this.LifetimePolicy = lifetimePolicy;
			this.EventsToSubscribe = eventsToSubscribe;
			this.ObjectEventsToSubscribe = objectEventsToSubscribe;
		}
	}
}
