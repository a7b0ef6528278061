/*
 * Receives event notifications from the server for one session, pulls the pending events in
 * transactional batches, drops object changes that only touch size or modification time, and
 * writes the formatted rest through the event tracer while also passing each event to the
 * important-event analyser. The constructor takes the managers from the session, registers the
 * session with a ClientSponsor so its remoting lease is renewed, and subscribes under a fixed
 * subscription name. OnNewEvent hands the batch loop to a queue worker. Dispose sets the session
 * to null, and both the disposed and connection-lost checks read that field under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;

using FUIS = Dravodor.FUIS;
using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ThreadManagement;

using Dravodor.JalmeZo.ExternalModules.EventLogger.Properties;
using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Important;


using Dravodor.JalmeZo.ApplicationServer.Licensing;
using IManager = Dravodor.JalmeZo.ApplicationServer.Events.IManager;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>Обработчик событий от сервера</summary>
	internal class EventSubscriber : MarshalByRefObject, INotificatable, IDisposable
	{
		////////////////////////////////////////////////////////////////////////////
		// Экземпляр обработчика

		/// <summary>Конструктор</summary>
		/// <param name="serverSession">Сессия с сервером для обработчика событий</param>
		/// <param name="eventTracer">Объект для вывода событий (LogSink, LogFile, Debug)</param>
		/// <param name="eventImportantAnalyser">Aнализатор важных событий</param>
		/// <param name="serverInstanceName">Имя сервера</param>
		public EventSubscriber(ISession serverSession, IEventTracer eventTracer, IEventImportantAnalyser eventImportantAnalyser, string serverInstanceName)
		{
			_Session = serverSession;
			_ServerInstanceName = serverInstanceName;

			// The managers are taken from the session once here; Dispose later nulls them, so the
			// worker copies _EventManager and _EventTracer under the lock before using them.
			_EventManager = serverSession.EventsManager;
			_ObjectDataManager = serverSession.ObjectDataManager;
			_UserManager = serverSession.AccessControlManager.UserManagment;

			_EventFormatter = new EventFormatter();
			_EventTracer = eventTracer;
			// Only the analyser is checked for null; the tracer is stored as given.
			_EventImportantAnalyser = eventImportantAnalyser ?? throw new ArgumentNullException("eventImportantAnalyser");

			// The sponsor renews the remoting lease of the session object so the proxy does not
			// expire while the subscriber runs; Dispose unregisters and closes it.
			_ClientSponsor = new ClientSponsor();
			_ClientSponsor.Register(_Session as MarshalByRefObject);

			// Subscribing last means notifications can only arrive after every field above is set.
			_Subscribe();
		}

		private void _Subscribe()
		{
			IManager eventManager;
			lock (this) eventManager = _EventManager;

			// The subscription is created with maximal time spans, a persistent lifetime policy
			// and an empty event-type array; this object is then registered to be notified of new
			// events.
			eventManager.SubscribeOnEvents(_SubscriptionName, TimeSpan.MaxValue, TimeSpan.MaxValue, SubscriptionLifetimePolicy.Persistent, new EventTypeEnum[] { });
			eventManager.NotifyOnNewEvents(_SubscriptionName, this);

			Main.Instance.TraceInformation(Resource.EventSubscribe, EventFormatter.Time, _ServerInstanceName);
		}

		private void _Unsubscribe()
		{
			IManager eventManager;
			lock (this) eventManager = _EventManager;

			eventManager.UnsubscribeFromEvents(_SubscriptionName);

			Main.Instance.TraceInformation(Resource.EventUnsubscribe, EventFormatter.Time, _ServerInstanceName);
		}

		////////////////////////////////////////////////////////////////////////////
		// Получение и обработка события

		/// <summary>Событие - новое событие получено</summary>
		public void OnNewEvent()
		{
			// Localization is applied on the thread that delivers the notification, before the
			// disposed check.
			Localization.ApplyLocalizationSettingsToCurrentThread();

			// After Dispose a notification is only traced, and nothing is queued.
			if (this._Disposed)
			{
				Main.Instance.TraceInformation(Resource.UnableToLogBecauseOfSessionDestroyed, EventFormatter.Time, _ServerInstanceName);
				return;
			}

			_NotificationsProcessor.EnqueueAction(
				delegate()
				{
					try
					{
						IManager eventManager;
						IEventTracer eventTracer;
						// Both references are copied once per queued run, so Dispose nulling the
						// fields cannot change them mid-loop.
						lock (this) { eventManager = _EventManager; eventTracer = _EventTracer; }

						// Each pass opens a transaction, receives up to _MaxEventCount (200)
						// events, traces them and commits. The loop ends on an empty batch, on a
						// batch shorter than 200, or on a lost connection. Example: 450 pending
						// events give batches of 200, 200 and 50, and the batch of 50 ends the
						// loop.
						while (true)
						{
							bool needToCommit = true;

							_Event[] eventsFromServer;
							ITransaction tr = eventManager.BeginTransaction(_SubscriptionName);
							try
							{
								eventsFromServer = eventManager.ReceiveEvents(_SubscriptionName, _MaxEventCount);

								// Нет больше событий
								if (eventsFromServer.Length == 0) break;

								List<string> formattedEvents = new List<string>(eventsFromServer.Length);
								for (int i = 0; i < eventsFromServer.Length; i++)
								{
									// Records whether this event's text was already added, so the
									// fallback below does not add it a second time when only the
									// analyser failed.
									bool formatted = false;
									try
									{
										// Skipped events are neither traced nor analysed.
										if (_NeedToSkipEvent(ref eventsFromServer[i]))
											continue;

										formattedEvents.Add(this._EventFormatter.TraceEvent(ref eventsFromServer[i],
											eventsFromServer[i].AuthorInfo.AgentId, eventsFromServer[i].ActingAuthorInfo.AgentId) + Environment.NewLine);
										formatted = true;
										_EventImportantAnalyser.ProcessEvent(ref eventsFromServer[i], ref eventsFromServer[i].AuthorInfo.AgentId, ref eventsFromServer[i].ActingAuthorInfo.AgentId);
									}
									catch (Exception exc)  // В случае ошибки. пытаемся вывести события пока так как есть.
									{
										// The session is pinged here; if it is gone or the ping
										// throws, the rest of the batch is abandoned and the
										// transaction is disposed without Commit.
										if (_ConnectionLost)
										{
											Main.Instance.TraceInformation(Resource.UnableToLogBecauseOfConnectionLost, EventFormatter.Time, this._ServerInstanceName);

											// Откатываем транзакцию
											needToCommit = false;
											break;
										}
										else
										{
											// Соединение не разрушено. Вызванно чем то иным;
											try // Пытаемся логировать так как есть.
											{
												// On any other failure the error is logged with the
												// event's discriminator and timestamp, and
												// formatting is tried once more if it had not
												// succeeded.
												Main.Instance.TraceInformation(Resource.UnableToGetMetadata,
													EventFormatter.Time, eventsFromServer[i].Info.Discriminator, EventFormatter.FormatTime(eventsFromServer[i].Timestamp), _ServerInstanceName, exc.ToString()
												);

												if (!formatted)
												formattedEvents.Add(this._EventFormatter.TraceEvent(ref eventsFromServer[i],
													eventsFromServer[i].AuthorInfo.AgentId, eventsFromServer[i].ActingAuthorInfo.AgentId) + Environment.NewLine);
											}
											catch (Exception exc2) // В случае возникновения ошибки при трейсе трейсим это
											{
												// A second failure is only logged, so one bad event
												// does not stop the rest of the batch.
												Main.Instance.TraceInformation(Resource.UnexpectedExceptionWhileTraceEvents, DateTime.Now, _ServerInstanceName, exc2.ToString());
											}
										}
									}
								}

								// Leaving here skips both tracing and Commit, so nothing from this
								// batch is written.
								if (!needToCommit)
									break;

								// Вывод событий
								eventTracer.TraceEvents(formattedEvents);

								// Проверка на окончание цикла получения событий
								if (eventsFromServer.Length < _MaxEventCount) break;
							}
							finally
							{
								// Commit and Dispose failures are swallowed so a dropped
								// connection during cleanup does not escape the queued action.
								try
								{
									if (needToCommit)
										tr.Commit();
								}
								catch { }

								try { tr.Dispose(); }
								catch { }
							} // Конец транзакции
						}
					}
					catch (System.InvalidOperationException)
					{
						// Возможно, просто отключились в процессе работы BeginTransaction
					}
					catch (Exception exc)
					{
						// Errors that occur after Dispose are dropped silently; otherwise they are
						// traced and the run ends.
						if (_Disposed) return; // Выходим, если обработчик отключен
						Main.Instance.TraceInformation(Resource.UnexpectedExceptionWhileTraceEvents, EventFormatter.Time, _ServerInstanceName, exc.ToString());
					}
				}, "EventLogger.OnNewEvent");
		}

		/// <summary>
		/// Returns true for eObjectModified events whose changed property tags include object size,
		/// own size or modification time. One such tag is enough to skip the whole event, even if
		/// other properties changed as well. Other event types and a null tag list return false.
		/// </summary>
		private bool _NeedToSkipEvent(ref _Event eventFromServer)
		{
			// Пропускаем все изменения размера объкта
			if (eventFromServer.Info.Discriminator == EventTypeEnum.eObjectModified)
			{
				ObjectModified om = eventFromServer.Info.GetaObjectModified();
				if (om.ObjectPropertyTags != null)
				{
					foreach (var opt in om.ObjectPropertyTags)
					{
						if (opt.IsEquals(PropertyTags.ObjectSize) ||
							opt.IsEquals(PropertyTags.ObjectSizeOwn) ||
							opt.IsEquals(PropertyTags.ObjectModificationTime))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		public void Dispose()
		{
			lock (this)
			{
				// A null _Session marks the subscriber as disposed, so a second call returns at
				// once.
				if (this._Session == null) return;

				// Each cleanup step has its own try, so a dropped session does not stop the later
				// steps.
				try { this._ClientSponsor.Unregister(this._Session as MarshalByRefObject); }
				catch { }

				try { this._ClientSponsor.Close(); }
				catch { } // На случай, если сессия отключена

				// Removes this object as the notification target for the subscription.
				try { this._EventManager.RemoveNotificationOnNewEvents(_SubscriptionName, this); }
				catch { }

				// _Disposed and _ConnectionLost both read this null.
				this._Session = null;
				this._EventManager = null;
				this._ObjectDataManager = null;
				this._UserManager = null;
				this._EventFormatter = null;
				this._EventTracer = null;
			}
		}

		////////////////////////////////////////////////////////////////////////////
		// Private

		private const int _MaxEventCount = 200;
		/// <summary>
		/// The same name is used for subscribing, notification, transactions, receiving and
		/// unsubscribing.
		/// </summary>
		private const string _SubscriptionName = "JalmeZoEventLogger";

		private ISession _Session;
		private IManager _EventManager;
		private IObjectDataManager _ObjectDataManager;
		private IUserManagment _UserManager;
		private EventFormatter _EventFormatter;

		private IEventTracer _EventTracer;
		private ClientSponsor _ClientSponsor;

		private readonly string _ServerInstanceName;

		private IEventImportantAnalyser _EventImportantAnalyser;

		private bool _Disposed { get { lock (this) return this._Session == null; } }
		/// <summary>
		/// Reports true when disposed or when pinging the session throws; the ping runs while
		/// lock(this) is held.
		/// </summary>
		private bool _ConnectionLost
		{
			get
			{
				lock (this)
				{
					if (this._Session == null)
						return true;

					try
					{
						((FD.IPingable)this._Session).Ping();
						return false;
					}
					catch
					{
						return true;
					}
				}
			}
		}

		/// <summary>
		/// OnNewEvent enqueues its processing delegates here under the label
		/// "EventLogger.OnNewEvent".
		/// </summary>
		private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);
	} // class EventSubscriber
}
