using System;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	/// <summary>
	/// Represent's subscriber's interface, which will be notified about 
	/// new events in the event manager.
	/// Класс, реализующий данный интерфейс, должен быть наследником MarshalByRefObject,
	/// так как DotNet'овская система обеспечения работы удаленных объектов (.Net
	/// Remoting) требует высвобождения соединения с объектом сервера при завершении
	/// работы этого процесса
	/// </summary>
	public interface IEventSubscriber
	{
		/// <summary>
		/// This method will be called when new events occure
		/// </summary>
		/// <param name="events">Array of new event</param>
		void OnEvent(DS.Events._Event[] events);
	}

	/// <summary>
	/// Получатель уведомлений о новых событиях
	/// </summary>
	public interface INotificatable
	{
		/// <summary>
		/// This signals only that new events exist. The receiver then fetches them, for example
		/// with ReceiveEvents.
		/// </summary>
		void OnNewEvent();
	}

	/// <summary>
	/// Менеджер событий (простой)
	/// </summary>
	public interface IEventManager : INotificatable
	{
		/// <summary>
		/// Subscribers should derive from MarshalByRefObject so callbacks reach the client object
		/// rather than a copy.
		/// </summary>
		void AddSubscriber(IEventSubscriber eventSubscriber);
		void RemoveSubscriber(IEventSubscriber eventSubscriber);
		void AdviseOnContainerEvents(IObjectContainerNotifierBase subscriber);
		void UnadviseFromContainerEvents(IObjectContainerNotifierBase subscriber);
		void OnNewEventSynchronized();
	}

	public enum SubscriptionLifetimePolicy
	{
		/// <summary>
		/// Transient suits a client that connects once. Persistent keeps the subscription across
		/// reconnects.
		/// </summary>
		Transient,// Used for short connections when client системы connected only once
		Persistent// Used when client will connect and reconnect several times
	}

    /// <summary>
    /// Marker for group several events as single unit.
    /// </summary>
    public interface IEventsMarker : IDisposable
    {
        /// <summary>
        /// Mark stored event by specified contexts.
        /// </summary>
        /// <param name="contexts">Contexts</param>
        void MarkEvents(params string[] contexts);
        /// <summary>
        /// Remove contexts from stored event marked by this marker.
        /// </summary>
        /// <param name="contexts">Contexts</param>
        void UnMarkEvents(params string[] contexts);
    }
		
}
